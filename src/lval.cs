/*
 * A borderless, upper-case TextBox tied to one subsection, through which typing edits that
 * subsection's subname. Boxes at section index 0 are cleared, and the last section's box is held
 * at subname.
 */
using System;
using System.Windows.Forms;

namespace ElreMex
{
	[Serializable()]
	public class lval : System.Windows.Forms.TextBox
	{
		public subsection spassed;
		public int index=0;
		public double dval=0;
		public double maxpoints=0;
		public bool selected = false;
		public bool changed = false;
		public lval(subsection spass)
		{
			spassed = spass;
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txb_on_keypress);
			this.KeyUp += new KeyEventHandler(txb_on_keyup);
			this.GotFocus += new EventHandler(on_foc);
			this.TextChanged += new EventHandler(on_ch);
			BorderStyle = BorderStyle.None;
			this.AcceptsTab = false;
			this.HideSelection = true;
			this.CharacterCasing = CharacterCasing.Upper;
			this.TabIndex = 3000;

		}
		public void tupdate()
		{
		}
		public void on_foc(object sender, EventArgs e)
		{
			this.SelectAll();
			selected = true;
		}
		protected override void OnLostFocus(EventArgs e)
		{
            // An empty box gets "DEF" on leaving, and on_ch then stores "DEF" as subname for a
            // normal box.
            if (Text == "")
            {
                Text = "DEF";
            }
		}
		public void on_ch(object sender, EventArgs e)
		{
			if (spassed.secindex == 0)//assignment name
			{
				this.Text = "";
			}
			else//subsection
			{
				if (spassed.secindex == mygradebookmain.gbook.nsections - 1)//this is the average box, so don't change it!
				{
					this.Text = spassed.subname;
				}
				else//a normal subsection box; allow it to change, but keep it at less than 4 characters.
				{
					// Setting Text raises TextChanged again, and the second pass finds at most
					// three characters and stops; typing "ABCD" leaves "ABC" in both the box and
					// subname.
					if (Text.Length > 3)
					{
						Text = Text.Remove(3,Text.Length-3);
					}
					spassed.subname = Text;

				}
			}
		}
		public void txb_on_keypress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar=='\r')
			{
				Multiline=true;
				this.AcceptsReturn=true;
			}
			if (Left >= 40 && e.KeyChar == ' ')
			{
				tupdate();
			}
			// Both Enter blocks run in the same call, so the box is single-line again afterwards.
			if (e.KeyChar == '\r')
			{
				Multiline=false;
				this.AcceptsReturn=false;
				tupdate();
			}
		}
		public void txb_on_keyup(object sender,KeyEventArgs e)
		{
		}
	}
}

/*
 * Text box that edits a subsection's point value and feeds it into the gradebook recalculation.
 * Each text change is checked against the owning subsection's section position, stored in dval and
 * in the subsection's points, and followed by gbook.calculate; Return, and Space in boxes away
 * from the left edge, also trigger that recalculation.
 */
using System;
using System.Windows.Forms;

namespace ElreMex
{
	[Serializable()]
	public class sval : TextBox
	{
		
		/// <summary>
		/// Owning subsection, whose secindex decides how edits are handled and whose points
		/// receives the parsed value.
		/// </summary>
		public subsection spassed;
		public int index = 0;
		public double dval = 0;
		public double maxpoints = 0;
		public bool selected = false;
		public bool changed = false;
		public sval(subsection spass)
		{
			spassed = spass; 
			this.KeyPress += new KeyPressEventHandler (this.txb_on_keypress);
			this.KeyUp += new KeyEventHandler (this.txb_on_keyup);
			this.GotFocus += new System.EventHandler(on_foc);
			this.TextChanged += new System.EventHandler(on_ch);
			this.BorderStyle = BorderStyle.None;
			this.AcceptsTab = false;
			this.HideSelection = true;
			this.TabIndex = 3001;
		}
		
		public void tupdate()
		{
			mygradebookmain.gbook.calculate();	
		}
		/// <summary>
		/// Accepts only digits and at most one '.', so signs, spaces and commas fail; an empty
		/// string passes.
		/// </summary>
		public bool isnum(string look)
		{
			bool ret = true;
			char c;
			int psum = 0;
			for(int is_=0;is_<look.Length;is_++)
			{
				c=look[is_];
				if(c!='0' && c!='1' && c!='2' && c!='3' && c!='4' && c!='5' && 
				   c !='6' && c!='7' && c!='8' && c!='9' && c!='.')
					ret = false;
				if(c=='.')
					psum++;
			}
			if(psum>1)
				ret = false;
			return ret;
		}
		/// <summary>
		/// Strings longer than three characters must contain a '.', so 1234 fails while 12.5 and
		/// 100 pass.
		/// </summary>
		public bool isvalid(string look)
		{
			bool cont = false;
			if(look.Length>3)
			{
				for(int ci=0;ci<look.Length;ci++)
				{
					if(look[ci]=='.')
						cont = true;
				}
				return cont;
			}
			else
				return true;
		}

		public void on_foc(object sender, EventArgs e)
		{
			this.SelectAll();
			selected = true;
		}

		protected override void OnLostFocus(EventArgs e)
		{
			
			// An emptied box becomes 0; setting Text here also runs on_ch.
			if(this.Text == "")
			{
				this.Text = "0";
				dval = 0;
			}
		}

		public void on_ch(object sender, EventArgs e)
		{
			
			// Middle sections take edited values, the last section is fixed at 100 and the first
			// section is kept blank.
			if(spassed.secindex!=0 && spassed.secindex!=mygradebookmain.gbook.nsections-1)
			{
				if((isnum(this.Text)==true) && (this.Text!=".") && 
				   (this.Text !="..") && (this.Text!="...")
				   && (this.Text!="....") && (this.Text!=" ")
				   && (isvalid(this.Text)==true) )
					{							
						if(this.Text.Length>0)
						{
							// Cutting the text to four characters raises TextChanged again, which
							// re-enters this handler with the shortened text.
							if(this.Text.Length>4)
								this.Text = this.Text.Remove(4,this.Text.Length-4);
							// isnum allows only '.' as the decimal point.
							dval = Double.Parse(this.Text, System.Globalization.CultureInfo.InvariantCulture);
							spassed.points = dval;
							this.tupdate();
						}
					}
				else
					{
						// Rejected input resets the box and the points to 0 and still
						// recalculates.
						this.Text = "0";
						dval = 0;
						spassed.points = dval;
						this.tupdate();
					}
			}
			else if(spassed.secindex!=0 && spassed.secindex == mygradebookmain.gbook.nsections-1)
			{
				dval = 100;
				spassed.points = dval;
				this.Text = dval.ToString();
			}
			else
			{
				this.Text = "";
			}
		}
		public void txb_on_keypress(object sender,System.Windows.Forms.KeyPressEventArgs e)
		{
			// Return briefly turns on multi-line mode, then turns it off again and recalculates.
			if(e.KeyChar == (char)Keys.Return)
			{
				this.Multiline = true;
				this.AcceptsReturn = true;
			}
			// Space is swallowed in boxes at x 40 or more and triggers a recalculation.
			if(this.Left>=40 && e.KeyChar == ' ')
			{
				e.Handled = true;
				this.tupdate();
			}
			if(e.KeyChar == (char)Keys.Return)
			{
				this.Multiline = false;
				this.AcceptsReturn = false;
				this.tupdate();
			}
		}

		public void txb_on_keyup(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
	}
}

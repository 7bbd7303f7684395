/*
 * Edits one section of mygradebookmain.gbook, chosen by the index given to the constructor. Load
 * copies the section's name and weight into the controls. ADD and REMOVE change the section's
 * columns at once and call the main form's showbook to redraw. OK compares the fields with the
 * section before writing the name. The two public flags tell the caller what happened: ischange
 * for any edit, and needtoredraw only for a changed name or weight.
 */
namespace ElreMex
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Section dialog: the section's name and weight, and its columns. ADD and REMOVE write
	/// straight into mygradebookmain.gbook and the main form's controls; the name is written on
	/// OK, and the caller takes the weight from trackBar1 on OK.
	/// </summary>
	public class addedit : System.Windows.Forms.Form
	{
		/// <summary>
		/// Position in gbook.sections. The load and button handlers each look the section up afresh
		/// through it.
		/// </summary>
		public int index;
		/// <summary>
		/// ADD and REMOVE also set this, and their edits are already in the book, so it stays true
		/// even when the dialog ends with Cancel.
		/// </summary>
		public bool ischange = false;
		public bool needtoredraw = false;
		public System.Windows.Forms.TrackBar trackBar1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblpercent;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtcol;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox txtpoints;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Label lblmsg;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public addedit(int i)
		{
			index = i;
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.lblpercent = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtcol = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtpoints = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.lblmsg = new System.Windows.Forms.Label();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 20);
			this.label1.TabIndex = 7;
			this.label1.Text = "Name:";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(72, 16);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(160, 20);
			this.textBox1.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 20);
			this.label2.TabIndex = 8;
			this.label2.Text = "Weight:";
			// 
			// trackBar1
			// 
			this.trackBar1.Location = new System.Drawing.Point(72, 44);
			this.trackBar1.Maximum = 100;
			this.trackBar1.Minimum = 0;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(160, 45);
			this.trackBar1.TabIndex = 1;
			this.trackBar1.TickFrequency = 10;
			this.trackBar1.ValueChanged += new System.EventHandler(this.trackBar1_ValueChanged);
			// 
			// lblpercent
			// 
			this.lblpercent.Location = new System.Drawing.Point(240, 48);
			this.lblpercent.Name = "lblpercent";
			this.lblpercent.Size = new System.Drawing.Size(48, 20);
			this.lblpercent.TabIndex = 9;
			this.lblpercent.Text = "0%";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 24);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 20);
			this.label3.TabIndex = 5;
			this.label3.Text = "Column name:";
			// 
			// txtcol
			// 
			this.txtcol.Location = new System.Drawing.Point(96, 20);
			this.txtcol.Name = "txtcol";
			this.txtcol.Size = new System.Drawing.Size(72, 20);
			this.txtcol.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 52);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(80, 20);
			this.label4.TabIndex = 6;
			this.label4.Text = "Points:";
			// 
			// txtpoints
			// 
			this.txtpoints.Location = new System.Drawing.Point(96, 48);
			this.txtpoints.Name = "txtpoints";
			this.txtpoints.Size = new System.Drawing.Size(72, 20);
			this.txtpoints.TabIndex = 1;
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(176, 18);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(80, 24);
			this.button1.TabIndex = 2;
			this.button1.Text = "ADD";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(176, 46);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(80, 24);
			this.button2.TabIndex = 3;
			this.button2.Text = "REMOVE";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// lblmsg
			// 
			this.lblmsg.ForeColor = System.Drawing.Color.Red;
			this.lblmsg.Location = new System.Drawing.Point(8, 80);
			this.lblmsg.Name = "lblmsg";
			this.lblmsg.Size = new System.Drawing.Size(248, 20);
			this.lblmsg.TabIndex = 4;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label3,
																					this.txtcol,
																					this.label4,
																					this.txtpoints,
																					this.button1,
																					this.button2,
																					this.lblmsg});
			this.groupBox1.Location = new System.Drawing.Point(16, 96);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(264, 108);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Add or Remove last column";
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(16, 216);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(120, 32);
			this.buttonOk.TabIndex = 3;
			this.buttonOk.Text = "OK";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(160, 216);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(120, 32);
			this.buttonCancel.TabIndex = 4;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// addedit
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(296, 260);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.label1,
																		  this.textBox1,
																		  this.label2,
																		  this.trackBar1,
																		  this.lblpercent,
																		  this.groupBox1,
																		  this.buttonOk,
																		  this.buttonCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "addedit";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Section";
			this.Load += new System.EventHandler(this.addedit_Load);
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void addedit_Load(object sender, System.EventArgs e)
		{
			textBox1.Text = mygradebookmain.gbook.sections[index].secname;
			// The TrackBar's range is 0 to 100, so a stored percent outside it makes this
			// assignment throw.
			trackBar1.Value = mygradebookmain.gbook.sections[index].percent;
			lblpercent.Text = trackBar1.Value.ToString() + "%";
		}

		private void trackBar1_ValueChanged(object sender, System.EventArgs e)
		{
			lblpercent.Text = trackBar1.Value.ToString() + "%";
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			int points;
			// addsubfunc labels the column with the name's first letter, so a name is needed.
			if (txtcol.Text == "")
			{
				lblmsg.Text = "The column needs a name.";
				return;
			}
			// TryParse accepts signed whole numbers, so "-5" passes while "12.5" or an empty box
			// is refused.
			if (!int.TryParse(txtpoints.Text, out points))
			{
				lblmsg.Text = "The points must be a whole number.";
				return;
			}
			lblmsg.Text = "";
			ischange = true;
			mygradebookmain.mainform.haschanged = true;
			section sec = mygradebookmain.gbook.sections[index];
			// The column count is passed as the position argument: with three columns, 3.
			sec.addsubfunc(txtcol.Text, points, sec.nsubsec, false);
			mygradebookmain.mainform.showbook();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			section sec = mygradebookmain.gbook.sections[index];
			// With no columns there is nothing to remove, and the index nsubsec - 1 below would be
			// -1.
			if (sec.nsubsec == 0)
				return;
			ischange = true;
			mygradebookmain.mainform.haschanged = true;
			// The slot is emptied, since set_controls looks at the fourth slot to place the next
			// section.
			sec.subsections[sec.nsubsec - 1].rem_controls();
			sec.subsections[sec.nsubsec - 1].destroy();
			sec.subsections[sec.nsubsec - 1] = null;
			sec.nsubsec--;
			mygradebookmain.mainform.showbook();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			section sec = mygradebookmain.gbook.sections[index];
			// Example: moving the weight from 20 to 30 with the name unchanged sets both flags. OK
			// with nothing changed leaves them as ADD or REMOVE left them.
			if (textBox1.Text != sec.secname || trackBar1.Value != sec.percent)
			{
				ischange = true;
				needtoredraw = true;
			}
			sec.secname = textBox1.Text;
			// Setting DialogResult on a form shown with ShowDialog closes it and returns this
			// value.
			this.DialogResult = DialogResult.OK;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
	}
}

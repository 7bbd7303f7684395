/*
 * A fixed dialog that edits the student rows of the gradebook in mygradebookmain.gbook, which are
 * shown on mygradebookmain.mainform. ADD and REMOVE grow or shrink the row count nstu at the
 * bottom. DEL copies the text of each row below the selected one up by one place and then drops
 * the last row. The two sort buttons reorder whole rows by the first or last word of the name.
 * Every handler sets mainform.haschanged, and those that change rows reach the cells of every
 * section and subsection in step, rerun gbook.calculate, and refill the list box from the names in
 * section 0, subsection 0.
 */
namespace ElreMex
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class editstu : System.Windows.Forms.Form
	{
		System.Windows.Forms.Button buttonOk;
		System.Windows.Forms.Button buttonCancel;
		System.Windows.Forms.ListBox listBox1;
		System.Windows.Forms.Button button2;
		public int index;
		private System.Windows.Forms.Button button4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Button button5;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblnstu;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox groupBox1;

		/// <summary>
		/// Static, so one selection is shared by every editstu instance. It is written by
		/// listBox1_SelectedIndexChanged and read by DEL as the first row to overwrite. It is -1
		/// when the list has no selection.
		/// </summary>
		private static int nselectedindex;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public editstu(int i)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(editstu));
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.button4 = new System.Windows.Forms.Button();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.button2 = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.button5 = new System.Windows.Forms.Button();
			this.button6 = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.lblnstu = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.TabIndex = 0;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 0;
			// 
			// button4
			// 
			this.button4.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.button4.Location = new System.Drawing.Point(144, 208);
			this.button4.Name = "button4";
			this.button4.Size = new System.Drawing.Size(88, 32);
			this.button4.TabIndex = 3;
			this.button4.Text = "DEL";
			this.button4.Click += new System.EventHandler(this.button4_Click);
			// 
			// listBox1
			// 
			this.listBox1.AllowDrop = true;
			this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBox1.Location = new System.Drawing.Point(8, 8);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(128, 236);
			this.listBox1.TabIndex = 2;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// button2
			// 
			this.button2.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.button2.Location = new System.Drawing.Point(16, 384);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(240, 32);
			this.button2.TabIndex = 6;
			this.button2.Text = "OK";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 56);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 7;
			this.label1.Text = "*data is lost";
			this.label1.Click += new System.EventHandler(this.label1_Click);
			// 
			// button1
			// 
			this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.button1.Location = new System.Drawing.Point(16, 24);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(104, 32);
			this.button1.TabIndex = 0;
			this.button1.Text = "ADD";
			this.button1.Click += new System.EventHandler(this.button1_Click_1);
			// 
			// button3
			// 
			this.button3.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.button3.Location = new System.Drawing.Point(120, 24);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(104, 32);
			this.button3.TabIndex = 1;
			this.button3.Text = "REMOVE";
			this.button3.Click += new System.EventHandler(this.button3_Click_1);
			// 
			// button5
			// 
			this.button5.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.button5.Location = new System.Drawing.Point(144, 8);
			this.button5.Name = "button5";
			this.button5.Size = new System.Drawing.Size(88, 96);
			this.button5.TabIndex = 4;
			this.button5.Text = "Sort by First Word";
			this.button5.Click += new System.EventHandler(this.button5_Click);
			// 
			// button6
			// 
			this.button6.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
			this.button6.Location = new System.Drawing.Point(144, 104);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(88, 96);
			this.button6.TabIndex = 5;
			this.button6.Text = "Sort by Last Word";
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(16, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 23);
			this.label2.TabIndex = 13;
			this.label2.Text = "Number of Students:";
			// 
			// lblnstu
			// 
			this.lblnstu.Location = new System.Drawing.Point(120, 8);
			this.lblnstu.Name = "lblnstu";
			this.lblnstu.Size = new System.Drawing.Size(48, 23);
			this.lblnstu.TabIndex = 14;
			this.lblnstu.Text = "nstu";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.listBox1,
																				 this.button5,
																				 this.button6,
																				 this.button4});
			this.panel1.Location = new System.Drawing.Point(16, 120);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 256);
			this.panel1.TabIndex = 15;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.button1,
																					this.button3,
																					this.label1});
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.groupBox1.Location = new System.Drawing.Point(16, 32);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(240, 80);
			this.groupBox1.TabIndex = 16;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Add or Remove bottom row";
			// 
			// editstu
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(274, 423);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox1,
																		  this.panel1,
																		  this.lblnstu,
																		  this.label2,
																		  this.button2});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "editstu";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Students";
			this.Load += new System.EventHandler(this.editstu_Load_1);
			this.panel1.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void button2_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;

		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			nselectedindex = listBox1.SelectedIndex;
			// Enabling DEL only for a real selection keeps button4_Click from starting its shift
			// at index -1.
			button4.Enabled = nselectedindex >= 0;
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			button4.Enabled = false;
			mygradebookmain.mainform.haschanged = true;
			mygradebookmain.mainform.AutoScroll = false;



			// nocalc stays raised while cells are rewritten and is cleared just before the single
			// calculate call at the end of the handler.
			mygradebookmain.gbook.nocalc = true;

			// copy out entry;
			int j;
			// Each row from the selection onward takes the Text of the row after it, in every
			// subsection. Only the text moves; the cell objects stay in place. Example: with nstu
			// 4 and row 1 selected, rows 2 and 3 move up to 1 and 2, and row 3 takes row 4's text
			// if that cell exists.
			for (int i = 0; i < mygradebookmain.gbook.nsections; i++)
			{
				for (j = 0; j < mygradebookmain.gbook.sections[i].nsubsec; j++)
				{
					for (int k = nselectedindex; k < mygradebookmain.gbook.nstu; k++) 
					{
						// Slots past the rows in use may hold no cell, so the copy is skipped for
						// them.
						if(mygradebookmain.gbook.sections[i].subsections[j].txb_svalin[k+1] != null) 
						{
							mygradebookmain.gbook.sections[i].subsections[j].txb_svalin[k].Text = mygradebookmain.gbook.sections[i].subsections[j].txb_svalin[k+1].Text;
						}
					}
				}
			}
			// When nstu is already 0, only the shift above runs and the count is left alone.
			if (mygradebookmain.gbook.nstu > 0) 
			{
				button4.Enabled = false;
				mygradebookmain.mainform.haschanged = true;

				mygradebookmain.gbook.nstu--;
				mygradebookmain.mainform.AutoScroll = false;
				mygradebookmain.gbook.set_controls(30);

				// remove back from screen
				for (int i = 0; i < mygradebookmain.gbook.nsections; i++)
				{
					for ( j = 0; j < mygradebookmain.gbook.sections[i].nsubsec; j++)
					{
						// After the decrement, nstu is the index of the old last row, so these are
						// that row's controls.
						mygradebookmain.mainform.Controls.Remove(mygradebookmain.gbook.sections[i].subsections[j].txb_svalin[mygradebookmain.gbook.nstu]);
					}
				}
				mygradebookmain.mainform.Controls.Remove(mygradebookmain.gbook.lbl_num[mygradebookmain.gbook.nstu]);
			}
			mygradebookmain.mainform.AutoScroll = true;
			mygradebookmain.gbook.nocalc = false;
			mygradebookmain.gbook.calculate();

			// The list is rebuilt from section 0, subsection 0. A name that is blank or all spaces
			// shows as "(empty)"; any other name is shown untrimmed.
			listBox1.Items.Clear();
			string st;
			for (int i = 0; i < mygradebookmain.gbook.nstu; i++)
			{
				st = mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[i].stuname.TrimEnd(' ');
				if ( st == "") 
					listBox1.Items.Add("(empty)");
				else
                    listBox1.Items.Add(mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[i].stuname);	
			}
			// Keeps the count label in line with gbook.nstu after the delete.
			lblnstu.Text = mygradebookmain.gbook.nstu.ToString();
		}

		private void button1_Click_1(object sender, System.EventArgs e)
		{
			mygradebookmain.mainform.haschanged = true;
			// The count is raised first, so nstu-1 below is the index of the new bottom row.
			mygradebookmain.gbook.nstu++;
			mygradebookmain.gbook.nocalc = true;

			int i, j;
			for (i = 0; i < mygradebookmain.gbook.nsections; i++)
			{
				for (j = 0; j < mygradebookmain.gbook.sections[i].nsubsec; j++)
				{
					// A new datacell replaces whatever that slot held, with zero values and an
					// empty name. After REMOVE then ADD, the row comes back blank rather than with
					// its old values.
					mygradebookmain.gbook.sections[i].subsections[j].txb_svalin[mygradebookmain.gbook.nstu-1] = new datacell(mygradebookmain.gbook.nstu-1);
					mygradebookmain.gbook.sections[i].subsections[j].txb_svalin[mygradebookmain.gbook.nstu-1].dval = 0;
					mygradebookmain.gbook.sections[i].subsections[j].txb_svalin[mygradebookmain.gbook.nstu-1].stuname = "";
					mygradebookmain.gbook.sections[i].subsections[j].txb_svalin[mygradebookmain.gbook.nstu-1].maxpoints = 0;
				}
			}
			mygradebookmain.mainform.AutoScroll = false;
            mygradebookmain.gbook.set_controls(30);

			for ( i = 0; i < mygradebookmain.gbook.nsections; i++)
			{
				for ( j = 0; j < mygradebookmain.gbook.sections[i].nsubsec; j++)
				{
					mygradebookmain.mainform.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                                     mygradebookmain.gbook.sections[i].subsections[j].txb_svalin[mygradebookmain.gbook.nstu-1]});
				}
        	}

			mygradebookmain.mainform.AutoScroll = true;
			// A number label left over from an earlier row at this index is reused. Only a missing
			// one is created. Example: the fourth row (nstu 4) gets text "4." at Y = 4*20+56+50 =
			// 186.
			if (mygradebookmain.gbook.lbl_num[mygradebookmain.gbook.nstu - 1] == null) 
			{
				mygradebookmain.gbook.lbl_num[mygradebookmain.gbook.nstu - 1] = new numlbl(mygradebookmain.gbook.nstu - 1);
				mygradebookmain.gbook.lbl_num[mygradebookmain.gbook.nstu - 1].Text = mygradebookmain.gbook.nstu.ToString() + ".";
				mygradebookmain.gbook.lbl_num[mygradebookmain.gbook.nstu - 1].Height = 12;
				mygradebookmain.gbook.lbl_num[mygradebookmain.gbook.nstu - 1].Width = 25;
				Point pt = new Point();
				pt.X = 0;
                pt.Y = mygradebookmain.gbook.nstu * 20 + 56 + 50;
				mygradebookmain.gbook.lbl_num[mygradebookmain.gbook.nstu-1].Location = pt;

			}
			// The label is added to the main form whether it was just created or reused.
			mygradebookmain.mainform.Controls.AddRange(new System.Windows.Forms.Control[] {mygradebookmain.gbook.lbl_num[mygradebookmain.gbook.nstu-1] });
			mygradebookmain.gbook.nocalc = false;
			mygradebookmain.gbook.calculate();

			string st;
			listBox1.Items.Clear();
			for (i = 0; i < mygradebookmain.gbook.nstu; i++)
			{
				st = mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[i].stuname.TrimEnd(' ');
				if ( st == "") 
					listBox1.Items.Add("(empty)");
				else
					listBox1.Items.Add(mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[i].stuname);	
			}			
			lblnstu.Text = mygradebookmain.gbook.nstu.ToString();
		}

		private void button3_Click_1(object sender, System.EventArgs e)
		{
			mygradebookmain.mainform.haschanged = true;
			// With no rows, only the haschanged flag is set.
			if (mygradebookmain.gbook.nstu > 0) 
			{
				// Only the count drops. The removed row's cells stay in the arrays until a later
				// ADD overwrites them.
				mygradebookmain.gbook.nstu--;
				int i, j;
				listBox1.Items.Clear();
				string st;
				for ( i = 0; i < mygradebookmain.gbook.nstu; i++)
				{
					st = mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[i].stuname.TrimEnd(' ');
					if ( st == "") 
						listBox1.Items.Add("(empty)");
					else
						listBox1.Items.Add(mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[i].stuname);	
				}
				mygradebookmain.mainform.AutoScroll = false;
				mygradebookmain.gbook.set_controls(30);

				// remove back from screen
				for (i = 0; i < mygradebookmain.gbook.nsections; i++)
				{
					for ( j = 0; j < mygradebookmain.gbook.sections[i].nsubsec; j++)
					{
						// Index nstu is now the old bottom row, so its cells and number label come
						// off the main form.
						mygradebookmain.mainform.Controls.Remove(mygradebookmain.gbook.sections[i].subsections[j].txb_svalin[mygradebookmain.gbook.nstu]);
					}
				}
				mygradebookmain.mainform.Controls.Remove(mygradebookmain.gbook.lbl_num[mygradebookmain.gbook.nstu]);
				mygradebookmain.mainform.AutoScroll = true;

				// Unlike DEL and ADD, this handler leaves nocalc alone before calling calculate.
				mygradebookmain.gbook.calculate();				
				lblnstu.Text = mygradebookmain.gbook.nstu.ToString();
			}
		}

		private void editstu_Load_1(object sender, System.EventArgs e)
		{
			lblnstu.Text = mygradebookmain.gbook.nstu.ToString();
			// DEL starts disabled until the user selects a row in the list.
			button4.Enabled = false;

			string st;
			for ( int i = 0; i < mygradebookmain.gbook.nstu; i++)
			{
				st = mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[i].stuname.TrimEnd(' ');
				if ( st == "") 
					listBox1.Items.Add("(empty)");
				else
					listBox1.Items.Add(mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[i].stuname);	
			}
		}

		private void button5_Click(object sender, System.EventArgs e)
		{
			mygradebookmain.mainform.haschanged = true;
			datacell tmpcell;

			// Bubble sort with nstu-1 full passes over adjacent pairs. With 0 or 1 rows, no pass
			// runs.
			for (int i = 0; i < mygradebookmain.gbook.nstu - 1; i++)
			{
				for (int j = 0; j < mygradebookmain.gbook.nstu - 1; j++)
				{
					// The sort key comes from the Text of the section 0, subsection 0 cell. The
					// list box, by contrast, shows stuname.
					string a = mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[j].Text;
					string b = mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[j+1].Text;

					a = a.Trim();
					b = b.Trim();

					int k;
					// After this scan, k is the index of the first space, or the length when there
					// is none. The Substring then keeps just the first word.
					for (k = 0; k < a.Length; k++)
					{
						if (a[k] == ' ')
							break;
					}

					
					a = a.Substring(0,k);

					for (k = 0; k < b.Length; k++)
					{
						if (b[k] == ' ')
							break;
					}

					b = b.Substring(0,k);

					// An empty key always sinks below the row after it. A non-empty key swaps down
					// only past a non-empty key that sorts lower. Example: "Lee Ann" over "Kim Bo"
					// swaps, while "Lee Ann" over "" stays put, so blank rows collect at the
					// bottom.
					if (a.CompareTo("") == 0) 
					{
						for (k = 0; k < mygradebookmain.gbook.nsections; k++) 
						{
							for (int m = 0; m < mygradebookmain.gbook.sections[k].nsubsec; m++) 
							{
								// Swapping the cell references in every subsection keeps each
								// student's whole row together.
								tmpcell = mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j];
								mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j] = mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j+1];
								mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j+1] = tmpcell;
							}
						}
					} 
					else if ((a.CompareTo(b) > 0) && (b.CompareTo("") != 0)) 
					{
						for (k = 0; k < mygradebookmain.gbook.nsections; k++) 
						{
							for (int m = 0; m < mygradebookmain.gbook.sections[k].nsubsec; m++) 
							{
								tmpcell = mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j];
								mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j] = mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j+1];
								mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j+1] = tmpcell;
							}
						}
					}
				}
			}
			// After the reorder, set_controls(30) is called between two calculate calls, and the
			// main form is refreshed so the rows redraw in their new order.
			mygradebookmain.gbook.calculate();

			mygradebookmain.gbook.set_controls(30);
			mygradebookmain.gbook.calculate();
			mygradebookmain.mainform.Refresh();

			string st;
			listBox1.Items.Clear();
			for (int i = 0; i < mygradebookmain.gbook.nstu; i++)
			{
				st = mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[i].stuname.TrimEnd(' ');
				if ( st == "") 
					listBox1.Items.Add("(empty)");
				else
					listBox1.Items.Add(mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[i].stuname);	
			}
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			mygradebookmain.mainform.haschanged = true;
			datacell tmpcell;
			for (int i = 0; i < mygradebookmain.gbook.nstu - 1; i++)
			{
				for (int j = 0; j < mygradebookmain.gbook.nstu - 1; j++)
				{
					// The same bubble sort as the first-word sort, with the last word as the key.
					string a = mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[j].Text;
					string b = mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[j+1].Text;

					a = a.Trim();
					b = b.Trim();

					int k;
					// careful some names do not have last name.
					if (a != "") 
					{
						// The scan stops at the last space, or at index 0 when the name has no
						// space.
						for (k = a.Length-1; k > 0; k--)
						{
							if (a[k] == ' ')
								break;
						}
						
						// The space before the last word is trimmed off the key. Example: "Ann Lee"
						// gives "Lee", and a one-word name gives the whole name.
						a = a.Substring(k,a.Length - k).Trim();
					}

					if (b != "") 
					{
						for (k = b.Length-1; k > 0; k--)
						{
							if (b[k] == ' ')
								break;
						}
					
						b = b.Substring(k,b.Length - k).Trim();
					}
					

					// Same swap rule as the first-word sort: empty last-word keys sink and
					// non-empty keys sort in ascending string order.
					if (a.CompareTo("") == 0) 
					{
						for (k = 0; k < mygradebookmain.gbook.nsections; k++) 
						{
							for (int m = 0; m < mygradebookmain.gbook.sections[k].nsubsec; m++) 
							{
								tmpcell = mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j];
								mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j] = mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j+1];
								mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j+1] = tmpcell;
							}
						}
					} 
					else if ((a.CompareTo(b) > 0) && (b.CompareTo("") != 0)) 
					{
						for (k = 0; k < mygradebookmain.gbook.nsections; k++) 
						{
							for (int m = 0; m < mygradebookmain.gbook.sections[k].nsubsec; m++) 
							{
								tmpcell = mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j];
								mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j] = mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j+1];
								mygradebookmain.gbook.sections[k].subsections[m].txb_svalin[j+1] = tmpcell;
							}
						}
					}
				}
			}
			// The same recalculation and redraw sequence as after the first-word sort.
			mygradebookmain.gbook.calculate();
			mygradebookmain.gbook.set_controls(30);
			mygradebookmain.gbook.calculate();
			mygradebookmain.mainform.Refresh();

			string st;
			listBox1.Items.Clear();
			for (int i = 0; i < mygradebookmain.gbook.nstu; i++)
			{
				st = mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[i].stuname.TrimEnd(' ');
				if ( st == "") 
					listBox1.Items.Add("(empty)");
				else
					listBox1.Items.Add(mygradebookmain.gbook.sections[0].subsections[0].txb_svalin[i].stuname);	
			}

		}

		private void label1_Click(object sender, System.EventArgs e)
		{
		
		}

 
	}
}

/*
 * Edits the book-wide GPA and letter settings of mygradebookmain.gbook. Load copies the four
 * cut-offs and six source flags into the controls, then builds 100 cells for each table, which
 * showtables fills. The cut-offs reach the book only through APPLY, which also rebuilds gpaset and
 * charset and recalculates. The source flags reach it only through OK. Both buttons mark the main
 * form as changed, and Cancel only closes, so whatever APPLY or a cell has already written stays.
 */
namespace ElreMex
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Totals dialog: the GPA and letter cut-offs (gpaletbounds), where the GPA and the letter are
	/// taken from (gpaletcalc), and the GPA and letter tables (gpaset, charset), a cell for each
	/// whole percentage. A cell edited by hand writes its own slot; APPLY rebuilds both tables
	/// from the cut-offs; OK takes the sources.
	/// </summary>
	public class totaledit : System.Windows.Forms.Form
	{
		public int index;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.NumericUpDown numgpatop;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown numgpabot;
		private System.Windows.Forms.RadioButton rgpa0;
		private System.Windows.Forms.RadioButton rgpa1;
		private System.Windows.Forms.RadioButton rgpa2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown numlettop;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.NumericUpDown numletbot;
		private System.Windows.Forms.RadioButton rlet0;
		private System.Windows.Forms.RadioButton rlet1;
		private System.Windows.Forms.RadioButton rlet2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnapply;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Slot i is the row for percentage i + 1, matching gpaset[i] and charset[i].
		/// </summary>
		private gpacell[] gcells = new gpacell[100];
		private lettcell[] lcells = new lettcell[100];
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public totaledit(int i)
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
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.numgpatop = new System.Windows.Forms.NumericUpDown();
			this.label2 = new System.Windows.Forms.Label();
			this.numgpabot = new System.Windows.Forms.NumericUpDown();
			this.rgpa0 = new System.Windows.Forms.RadioButton();
			this.rgpa1 = new System.Windows.Forms.RadioButton();
			this.rgpa2 = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.numlettop = new System.Windows.Forms.NumericUpDown();
			this.label4 = new System.Windows.Forms.Label();
			this.numletbot = new System.Windows.Forms.NumericUpDown();
			this.rlet0 = new System.Windows.Forms.RadioButton();
			this.rlet1 = new System.Windows.Forms.RadioButton();
			this.rlet2 = new System.Windows.Forms.RadioButton();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnapply = new System.Windows.Forms.Button();
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numgpatop)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numgpabot)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numlettop)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numletbot)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(72, 20);
			this.label1.Text = "Top %:";
			// 
			// numgpatop
			// 
			this.numgpatop.Location = new System.Drawing.Point(88, 18);
			this.numgpatop.Maximum = 100;
			this.numgpatop.Minimum = 1;
			this.numgpatop.Name = "numgpatop";
			this.numgpatop.Size = new System.Drawing.Size(56, 20);
			this.numgpatop.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(72, 20);
			this.label2.Text = "Bottom %:";
			// 
			// numgpabot
			// 
			this.numgpabot.Location = new System.Drawing.Point(88, 42);
			this.numgpabot.Maximum = 100;
			this.numgpabot.Minimum = 1;
			this.numgpabot.Name = "numgpabot";
			this.numgpabot.Size = new System.Drawing.Size(56, 20);
			this.numgpabot.TabIndex = 1;
			// 
			// rgpa0
			// 
			this.rgpa0.Location = new System.Drawing.Point(8, 70);
			this.rgpa0.Name = "rgpa0";
			this.rgpa0.Size = new System.Drawing.Size(188, 20);
			this.rgpa0.TabIndex = 2;
			this.rgpa0.Text = "from the total %";
			// 
			// rgpa1
			// 
			this.rgpa1.Location = new System.Drawing.Point(8, 94);
			this.rgpa1.Name = "rgpa1";
			this.rgpa1.Size = new System.Drawing.Size(188, 20);
			this.rgpa1.TabIndex = 3;
			this.rgpa1.Text = "from avT";
			// 
			// rgpa2
			// 
			this.rgpa2.Location = new System.Drawing.Point(8, 118);
			this.rgpa2.Name = "rgpa2";
			this.rgpa2.Size = new System.Drawing.Size(188, 20);
			this.rgpa2.TabIndex = 4;
			this.rgpa2.Text = "from T";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label1,
																					this.numgpatop,
																					this.label2,
																					this.numgpabot,
																					this.rgpa0,
																					this.rgpa1,
																					this.rgpa2});
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(204, 148);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "GPA";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 20);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(72, 20);
			this.label3.Text = "Top %:";
			// 
			// numlettop
			// 
			this.numlettop.Location = new System.Drawing.Point(88, 18);
			this.numlettop.Maximum = 100;
			this.numlettop.Minimum = 1;
			this.numlettop.Name = "numlettop";
			this.numlettop.Size = new System.Drawing.Size(56, 20);
			this.numlettop.TabIndex = 0;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 44);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(72, 20);
			this.label4.Text = "Bottom %:";
			// 
			// numletbot
			// 
			this.numletbot.Location = new System.Drawing.Point(88, 42);
			this.numletbot.Maximum = 100;
			this.numletbot.Minimum = 1;
			this.numletbot.Name = "numletbot";
			this.numletbot.Size = new System.Drawing.Size(56, 20);
			this.numletbot.TabIndex = 1;
			// 
			// rlet0
			// 
			this.rlet0.Location = new System.Drawing.Point(8, 70);
			this.rlet0.Name = "rlet0";
			this.rlet0.Size = new System.Drawing.Size(188, 20);
			this.rlet0.TabIndex = 2;
			this.rlet0.Text = "from the total %";
			// 
			// rlet1
			// 
			this.rlet1.Location = new System.Drawing.Point(8, 94);
			this.rlet1.Name = "rlet1";
			this.rlet1.Size = new System.Drawing.Size(188, 20);
			this.rlet1.TabIndex = 3;
			this.rlet1.Text = "from avT";
			// 
			// rlet2
			// 
			this.rlet2.Location = new System.Drawing.Point(8, 118);
			this.rlet2.Name = "rlet2";
			this.rlet2.Size = new System.Drawing.Size(188, 20);
			this.rlet2.TabIndex = 4;
			this.rlet2.Text = "from T";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.label3,
																					this.numlettop,
																					this.label4,
																					this.numletbot,
																					this.rlet0,
																					this.rlet1,
																					this.rlet2});
			this.groupBox2.Location = new System.Drawing.Point(220, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(204, 148);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Letter";
			// 
			// panel1
			// 
			this.panel1.AutoScroll = true;
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Location = new System.Drawing.Point(8, 164);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(204, 240);
			this.panel1.TabIndex = 2;
			// 
			// panel2
			// 
			this.panel2.AutoScroll = true;
			this.panel2.BackColor = System.Drawing.Color.White;
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Location = new System.Drawing.Point(220, 164);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(204, 240);
			this.panel2.TabIndex = 3;
			// 
			// btnapply
			// 
			this.btnapply.Location = new System.Drawing.Point(8, 412);
			this.btnapply.Name = "btnapply";
			this.btnapply.Size = new System.Drawing.Size(128, 32);
			this.btnapply.TabIndex = 4;
			this.btnapply.Text = "APPLY";
			this.btnapply.Click += new System.EventHandler(this.btnapply_Click);
			// 
			// buttonOk
			// 
			this.buttonOk.Location = new System.Drawing.Point(152, 412);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(128, 32);
			this.buttonOk.TabIndex = 5;
			this.buttonOk.Text = "OK";
			this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(296, 412);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(128, 32);
			this.buttonCancel.TabIndex = 6;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// totaledit
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(432, 452);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox1,
																		  this.groupBox2,
																		  this.panel1,
																		  this.panel2,
																		  this.btnapply,
																		  this.buttonOk,
																		  this.buttonCancel});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "totaledit";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Totals";
			this.Load += new System.EventHandler(this.totaledit_Load);
			((System.ComponentModel.ISupportInitialize)(this.numgpatop)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numgpabot)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numlettop)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numletbot)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void totaledit_Load(object sender, System.EventArgs e)
		{
			gradebook g = mygradebookmain.gbook;
			// The NumericUpDown range is 1 to 100, so a stored cut-off of 0 or above 100 makes
			// these assignments throw.
			numgpatop.Value = g.gpaletbounds[0];
			numgpabot.Value = g.gpaletbounds[1];
			numlettop.Value = g.gpaletbounds[2];
			numletbot.Value = g.gpaletbounds[3];
			// Each set of three radio buttons shares a group box, so clicking one clears the other
			// two. OK writes all six back as they stand.
			rgpa0.Checked = g.gpaletcalc[0];
			rgpa1.Checked = g.gpaletcalc[1];
			rgpa2.Checked = g.gpaletcalc[2];
			rlet0.Checked = g.gpaletcalc[3];
			rlet1.Checked = g.gpaletcalc[4];
			rlet2.Checked = g.gpaletcalc[5];
			// The cells sit at x 40 in their panel, where their Space and Enter keys commit, with
			// their percentage beside them.
			for (int i = 0; i < 100; i++)
			{
				gcells[i] = new gpacell(i, panel1);
				// Rows are 20 pixels apart, so cell 99 sits at y 1980, far below the 240-pixel
				// panel, which scrolls through AutoScroll.
				gcells[i].Location = new Point(40, i * 20);
				gcells[i].Width = 60;
				gcells[i].TabIndex = i;
				lcells[i] = new lettcell(i, panel2);
				lcells[i].Location = new Point(40, i * 20);
				lcells[i].Width = 60;
				lcells[i].TabIndex = i;
				panel1.Controls.AddRange(new Control[] { percentlabel(i), gcells[i] });
				panel2.Controls.AddRange(new Control[] { percentlabel(i), lcells[i] });
			}
			showtables();
		}

		private Label percentlabel(int i)
		{
			Label lbl = new Label();
			lbl.Location = new Point(0, i * 20);
			lbl.Size = new Size(36, 20);
			// The labels count from 1: i = 0 gives "1%" and i = 99 gives "100%".
			lbl.Text = (i + 1).ToString() + "%";
			return lbl;
		}

		/// <summary>
		/// Runs after Load and after APPLY, so the cells show the tables the book holds at that
		/// point.
		/// </summary>
		private void showtables()
		{
			for (int i = 0; i < 100; i++)
			{
				gcells[i].Text = mygradebookmain.gbook.gpaset[i].ToString();
				lcells[i].Text = mygradebookmain.gbook.charset[i];
			}
		}

		private void btnapply_Click(object sender, System.EventArgs e)
		{
			gradebook g = mygradebookmain.gbook;
			mygradebookmain.mainform.haschanged = true;
			g.gpaletbounds[0] = (int)numgpatop.Value;
			g.gpaletbounds[1] = (int)numgpabot.Value;
			g.gpaletbounds[2] = (int)numlettop.Value;
			g.gpaletbounds[3] = (int)numletbot.Value;
			// setgpa and setchar must follow the writes above to use the new cut-offs. The radio
			// buttons are not read here, so a changed source takes effect only on OK.
			g.setgpa();
			g.setchar();
			showtables();
			g.calculate();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			gradebook g = mygradebookmain.gbook;
			mygradebookmain.mainform.haschanged = true;
			// The cut-off boxes are not read here, so values changed without APPLY are lost on OK.
			g.gpaletcalc[0] = rgpa0.Checked;
			g.gpaletcalc[1] = rgpa1.Checked;
			g.gpaletcalc[2] = rgpa2.Checked;
			g.gpaletcalc[3] = rlet0.Checked;
			g.gpaletcalc[4] = rlet1.Checked;
			g.gpaletcalc[5] = rlet2.Checked;
			g.calculate();
			this.DialogResult = DialogResult.OK;
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
	}
}

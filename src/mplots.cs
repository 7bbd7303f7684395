/*
 * Shows a grid of scores in a charting control on a form. The constructor receives the grid, its
 * size and its student and column offsets, clears the chart to one blank cell and, only for plot
 * number 4, draws a 2D line chart through Plotvsstu. Button1 then toggles between that layout and
 * the transposed one from Plotvscom. Both plot methods label one axis from the gradebook's
 * subsection labels, using scc as a start index that they advance and then restore. Chart type and
 * title follow the combo box and text box, and printing copies the chart through the clipboard
 * into a hidden picture box before drawing it on the page.
 */
namespace ElreMex
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Resources;
	using System.Drawing.Printing;
	using System.Drawing.Imaging;
	using MSChart20Lib;
	
	public class mplots : System.Windows.Forms.Form
	{
		System.Windows.Forms.Button printButton;
		AxMSChart20Lib.AxMSChart axMSChart2;
		System.Windows.Forms.Button Button1;
		System.Windows.Forms.PictureBox pictureBox1;
		System.Windows.Forms.Label label1;
		System.Windows.Forms.TextBox textBox1;
		System.Windows.Forms.Label label2;
		System.Windows.Forms.ComboBox comboBox1;
		System.Windows.Forms.HelpProvider helpProvider1;
		private PrintDocument print_document;
		private PageSettings pgSettings;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Scores indexed [student][column], rr by cc; the constructor keeps the caller's array
		/// itself, so later changes by the caller appear on the next redraw.
		/// </summary>
		public double[][] toplot;
		public int rr;
		public int cc;
		/// <summary>
		/// srr is added to a 1-based student number to make the "S" labels; scc is the position of
		/// the first column label in the flattened student, section and subsection order.
		/// </summary>
		public int srr;
		public int scc;
		public Color[] cwheel;
		/// <summary>
		/// Counter for nextPlot_Click; when it reaches 9 it is reset to 0 and the chart is set to a
		/// 2D line, so the next call starts again at 3D line.
		/// </summary>
		private int current_plot = 9;
		public int ptype = 0; // 0 = rows-> columns 1= columns -> rows

		void Plotvscom()
		{
			// plot scores versus component
			int c;
			int r;
			double[][] lplot;
			// Transposes the grid so that lplot[c] holds column c for every student, because in
			// this layout columns of toplot become chart rows.
			lplot= new double [cc][];

			for (c=0; c<cc; c++)
			{
				lplot[c]= new double[rr];
				for (r=0; r<rr; r++)
				{
					lplot[c][r]= toplot[r][c];
				}
			}
		
			// Setting all counts to zero and refreshing empties the chart before it is resized, so
			// no old labels or values carry over into the new layout.
			axMSChart2.RowCount = 0;
			axMSChart2.ColumnCount = 0;
			axMSChart2.RandomFill = false;
			axMSChart2.ColumnLabelCount = 0;
			axMSChart2.RowLabelCount = 0;
			axMSChart2.Refresh();
			// Counts are one more than the data, so the last row and column get no data from the
			// loops below.
			axMSChart2.RowCount = (short)(cc+1);
			axMSChart2.ColumnCount = (short)(rr+1);
			axMSChart2.RandomFill = false;
			axMSChart2.ColumnLabelCount = (short)(rr+1);
			axMSChart2.RowLabelCount = (short)(cc+1);
			int sn;
			int s;
			int cnt;
			for (c=1; c<=cc; c++)
			{
				// select row
				axMSChart2.Row = (short)c;
			
				for (s=1; s<=rr; s++)
				{
					// Student labels are offset by srr; with srr 10 the first column is labelled
					// S11.
					sn= srr+s;
					axMSChart2.Column = (short)s;
					axMSChart2.ColumnLabel = "S" + sn.ToString();
					axMSChart2.Data = lplot[c-1][s-1].ToString();
				}
			}
			// sel counts positions in the order student, section, subsection, and a label is
			// written only when sel equals scc, which then moves one step on, so the rows get up
			// to cc labels starting at position scc. The order repeats for each student, so labels
			// can run into the next round: sections of 3 and 2 subsections with scc 4 and cc 3
			// give section 1's second subsection, then section 0's first and second.
			int sel=0;
			cnt=1;
			int save_scc=scc;
			for (int j=0; j<mygradebookmain.gbook.nstu; j++)
			{
				for (int k=0; k<mygradebookmain.gbook.nsections; k++)
				{
					for (int i=0; i<mygradebookmain.gbook.sections[k].nsubsec; i++)
					{
						if (sel == scc && cnt <= cc)
						{
							axMSChart2.Row = (short)cnt;
							axMSChart2.RowLabel = mygradebookmain.gbook.sections[k].subsections[i].lbl_sub.Text;
							cnt++;
							scc++;
						}
						sel++;
					}
				}
			}
			axMSChart2.Refresh();
			// The loop above advanced scc; without restoring it, the next layout switch would
			// start its labels further along.
			scc=save_scc;
		}

		void Plotvsstu()
		{
			// plot score versus student
			axMSChart2.RowCount = 0;
			axMSChart2.ColumnCount = 0;
			axMSChart2.RandomFill = false;
			axMSChart2.ColumnLabelCount = 0;
			axMSChart2.RowLabelCount = 0;
			axMSChart2.Refresh();
			// Students become chart rows and columns of toplot become chart columns, the reverse
			// of Plotvscom, so the data is read straight from toplot without transposing.
			axMSChart2.RowCount = (short)(rr+1);
			axMSChart2.ColumnCount = (short)(cc+1);
			axMSChart2.RandomFill = false;
			axMSChart2.ColumnLabelCount = (short)(cc+1);
			axMSChart2.RowLabelCount = (short)(rr+1);
			int r;
			int sno;
			for (r=1; r<=rr; r++)
			{
				// select row
				sno=srr+r;
				axMSChart2.Row = (short)r;
				axMSChart2.RowLabel = "S" + sno.ToString();
				for (int j=1; j<=cc; j++)
				{
					axMSChart2.Column = (short)j;
					axMSChart2.Data = toplot[r-1][j-1].ToString();
				}
			}
			// Same label walk as in Plotvscom, applied to column labels instead of row labels.
			int sel=0;
			int cnt=1;
			int save_scc=scc;
			for (int j=0; j<mygradebookmain.gbook.nstu; j++)
			{
				for (int k=0; k<mygradebookmain.gbook.nsections; k++)
				{
					for (int i=0; i<mygradebookmain.gbook.sections[k].nsubsec; i++)
					{
						if (sel == scc && cnt <= cc)
						{
							axMSChart2.Column = (short)cnt;
							axMSChart2.ColumnLabel = mygradebookmain.gbook.sections[k].subsections[i].lbl_sub.Text;
							cnt++;
							scc++;
						}
						sel++;
					}
				}
			}
			scc=save_scc;
			axMSChart2.Refresh();
		}
		

		/// <summary>
		/// Constructor
		/// </summary>
		public mplots(int pn, double[][] pa, int r, int c, int sr, int sc)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			cwheel= new Color[20];
			srr=sr; scc=sc;
			cwheel[0]=Color.DarkRed;
			cwheel[1]=Color.Magenta;
			cwheel[2]=Color.DarkViolet;
			cwheel[3]=Color.ForestGreen;
			cwheel[4]=Color.Black;
			cwheel[5]=Color.BlanchedAlmond;
			cwheel[6]=Color.Blue;
			cwheel[7]=Color.MediumPurple;
			cwheel[8]=Color.Brown;
			cwheel[9]=Color.SteelBlue;
			cwheel[10]=Color.CornflowerBlue;
			cwheel[11]=Color.Crimson;
			cwheel[12]=Color.Cyan;
			cwheel[13]=Color.DarkBlue;
			cwheel[14]=Color.DarkGoldenrod;
			cwheel[15]=Color.DarkGray;
			cwheel[16]=Color.DarkGreen;
			cwheel[17]=Color.DarkKhaki;
			cwheel[18]=Color.DarkMagenta;
			cwheel[19]=Color.DarkOrange;
			
			
			toplot=pa; rr=r; cc=c;
			// Print settings are created once per form and reused for every print; pd_PrintPage
			// draws the page.
			pgSettings  = new PageSettings();
			print_document = new PrintDocument();
			print_document.DefaultPageSettings = pgSettings;
			print_document.PrintPage += new PrintPageEventHandler(pd_PrintPage);
		
			// Starts from a single blank cell so that plot numbers other than 4 show an empty
			// chart; this needs axMSChart2, which exists only after InitializeComponent has run.
			axMSChart2.RowCount = 1;
			axMSChart2.ColumnCount = 1;
			axMSChart2.RandomFill = false;
			axMSChart2.ColumnLabelCount = 1;
			axMSChart2.RowLabelCount = 1;
			axMSChart2.Row = 1;
			axMSChart2.Column = 1;
			axMSChart2.ColumnLabel = "";
			axMSChart2.RowLabel = "";
			axMSChart2.Refresh();
			// Only pn 4 draws anything; 1 to 3, 5, 6 and any other value keep the blank chart.
			switch (pn)
			{
				case 1:
					break;
				case 2:
					break;
				case 3:
					break;
				case 4:
					
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType2dLine;
					Plotvsstu();
					break;
				
				case 5:
					break;
				case 6:
					break;
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(mplots));
			this.printButton = new System.Windows.Forms.Button();
			this.Button1 = new System.Windows.Forms.Button();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.axMSChart2 = new AxMSChart20Lib.AxMSChart();
			((System.ComponentModel.ISupportInitialize)(this.axMSChart2)).BeginInit();
			this.SuspendLayout();
			// 
			// printButton
			// 
			this.printButton.Location = new System.Drawing.Point(632, 8);
			this.printButton.Name = "printButton";
			this.printButton.Size = new System.Drawing.Size(152, 23);
			this.printButton.TabIndex = 3;
			this.printButton.Text = "Print";
			this.printButton.Click += new System.EventHandler(this.printButton_Click);
			// 
			// Button1
			// 
			this.Button1.Location = new System.Drawing.Point(464, 8);
			this.Button1.Name = "Button1";
			this.Button1.Size = new System.Drawing.Size(152, 24);
			this.Button1.TabIndex = 2;
			this.Button1.Text = "Rows -> Colums";
			this.Button1.Click += new System.EventHandler(this.Button1_Click);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.SystemColors.Control;
			this.pictureBox1.Location = new System.Drawing.Point(664, 72);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(100, 24);
			this.pictureBox1.TabIndex = 12;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Visible = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(0, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 23);
			this.label1.TabIndex = 13;
			this.label1.Text = "Title:";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(32, 8);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(240, 20);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "";
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(288, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 23);
			this.label2.TabIndex = 15;
			this.label2.Text = "Chart Type:";
			this.label2.Click += new System.EventHandler(this.label2_Click);
			// 
			// comboBox1
			// 
			this.comboBox1.Items.AddRange(new object[] {
														   "2DLine",
														   "3DLine",
														   "2DBar",
														   "3DBar",
														   "2DPie",
														   "2DArea",
														   "3DArea",
														   "2DStep",
														   "3DStep"});
			this.comboBox1.Location = new System.Drawing.Point(352, 8);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(96, 21);
			this.comboBox1.TabIndex = 1;
			this.comboBox1.Text = "2Dline";
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// axMSChart2
			// 
			this.axMSChart2.DataSource = null;
			this.axMSChart2.Location = new System.Drawing.Point(0, 40);
			this.axMSChart2.Name = "axMSChart2";
			this.axMSChart2.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMSChart2.OcxState")));
			this.axMSChart2.Size = new System.Drawing.Size(792, 520);
			this.axMSChart2.TabIndex = 0;
			// 
			// mplots
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(800, 573);
			this.Controls.Add(this.axMSChart2);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this.Button1);
			this.Controls.Add(this.printButton);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "mplots";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Quick Chart";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Resize += new System.EventHandler(this.rresize);
			this.Load += new System.EventHandler(this.mplots_Load);
			((System.ComponentModel.ISupportInitialize)(this.axMSChart2)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void quit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void nextPlot_Click(object sender, System.EventArgs e)
		{
			current_plot++;
			switch (current_plot)
			{
				case 1:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType3dLine;
					break;
				case 2:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType2dBar;
					break;
				case 3:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType3dBar;
					break;
				case 4:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType2dPie;
					break;
				case 5:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType2dArea;
					break;
				case 6:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType3dArea;
					break;
				case 7:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType2dStep;
					break;
				case 8:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType3dStep;
					break;
				case 9:
					current_plot=0;
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType2dLine;
					break;

			}
			axMSChart2.AllowSeriesSelection = true;
			axMSChart2.AllowSelections = true;
			// redraw chart
			axMSChart2.Refresh();
		}

		private void clear_Click(object sender, System.EventArgs e)
		{
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
		
		}

		private void printButton_Click(object sender, System.EventArgs e)
		{
			try 
			{
				// Print raises PrintPage, handled by pd_PrintPage; an exception from the dialog or
				// the printer is shown as a message rather than passed to the caller.
				PrintDialog printDlg = new PrintDialog();
				printDlg.Document	= print_document;
				if ( printDlg.ShowDialog() == DialogResult.OK ) 
				{
					print_document.Print();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error printer not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void pd_PrintPage(object sender,
			System.Drawing.Printing.PrintPageEventArgs ev)
		{
			string copyCommand = String.Empty;
			// The chart image is obtained by copying it to the clipboard and reading it back as a
			// bitmap, so whatever the clipboard held before is replaced.
			axMSChart2.EditCopy();
			IDataObject data = Clipboard.GetDataObject();
			// The picture of the last print is released before it is replaced.
			if (this.pictureBox1.Image != null)
				this.pictureBox1.Image.Dispose();
			this.pictureBox1.Image = (Image)data.GetData(DataFormats.Bitmap, true);
			
			// Puts copyCommand on the clipboard in place of the chart image.
			Clipboard.SetDataObject(copyCommand);
			
			int leftMargin = print_document.PrinterSettings.DefaultPageSettings.Margins.Left/2;
			int topMargin = print_document.PrinterSettings.DefaultPageSettings.Margins.Top;
		
			int xpos;
			int xcent = print_document.PrinterSettings.DefaultPageSettings.PaperSize.Width;
			// The page is measured in hundredths of an inch, so the image's width is taken in them
			// too, as DrawImage prints it at its own resolution.
			int ximgsize =(int)(this.pictureBox1.Image.Width*100/this.pictureBox1.Image.HorizontalResolution);
			// Centres the image on the paper. For a width of 850 and a chart 792 pixels wide at
			// 96 dpi (825) this gives 12.
			xpos=(xcent - ximgsize)/2;
		
			// HasMorePages is left unset, so each print job produces one page.
			ev.Graphics.DrawImage (this.pictureBox1.Image,xpos,topMargin);
			
		}
		private void mplots_Load(object sender, System.EventArgs e)
		{

		}

		private void rresize(object sender, System.EventArgs e)
		{
			System.Drawing.Size nsz;
			Point mp;
			mp = new Point();
			// Keeps the chart 50 narrower and 100 shorter than the form, leaving room for the row
			// of controls above it; an 800 by 600 form gives a 750 by 500 chart.
			mp.X = this.Width - 50;
			mp.Y = this.Height - 100;
			nsz = new System.Drawing.Size(mp);
			this.axMSChart2.Size = nsz;
			
		}

		private void Button1_Click(object sender, System.EventArgs e)
		{
			// ptype 0 means the student layout is showing; each click draws the other layout and
			// sets the button text to describe the next switch.
			if (ptype == 0)
			{
				Button1.Text = "Colums -> Rows";
				Plotvscom();
				ptype = 1;
			}
			else
			{
				Plotvsstu();
				ptype = 0;
				Button1.Text = "Rows -> Colums";
			}
			axMSChart2.AllowSeriesSelection = true;
			axMSChart2.AllowSelections = true;
			axMSChart2.Refresh();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
		
		}

		private void textBox1_TextChanged(object sender, System.EventArgs e)
		{
			// The chart title is updated and redrawn on every keystroke.
			axMSChart2.Title.Text = textBox1.Text;
			axMSChart2.Refresh();
		}

		private void pictureBox1_Click(object sender, System.EventArgs e)
		{
		
		}

		private void label2_Click(object sender, System.EventArgs e)
		{
		
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int v;
			// SelectedIndex is 0-based and follows the item order, so 2DLine maps to 1; with no
			// selection it is -1, v is 0, no case matches and the chart type is left unchanged.
			v = comboBox1.SelectedIndex + 1;
			switch (v)
			{
				case 1:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType2dLine;
					break;
				case 2:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType3dLine;
					break;
				case 3:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType2dBar;
					break;
				case 4:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType3dBar;
					break;
				case 5:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType2dPie;
					break;
				case 6:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType2dArea;
					break;
				case 7:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType3dArea;
					break;
				case 8:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType2dStep;
					break;
				case 9:
					axMSChart2.chartType = MSChart20Lib.VtChChartType.VtChChartType3dStep;
					break;
				
			}
			axMSChart2.AllowSeriesSelection = true;
			axMSChart2.AllowSelections = true;
			// redraw chart
			axMSChart2.Refresh();
		}

	}

}

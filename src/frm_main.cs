namespace ElreMex
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Binary;
	using System.Windows.Forms;

	/// <summary>
	/// The main window. It holds the grid of mygradebookmain.gbook, which is built when the form
	/// loads (the grid's controls reach the window through mygradebookmain.mainform), the File
	/// menu, and the handlers of each cell's menu.
	/// </summary>
	public class frm_main : System.Windows.Forms.Form
	{
		public bool haschanged = false;
		public string path;
		private bool load;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuOpen;
		private System.Windows.Forms.MenuItem menuSave;
		private System.Windows.Forms.MenuItem menuExit;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// With pload true the gradebook file ppath is opened when the form loads, else a new
		/// book is made.
		/// </summary>
		public frm_main(string ppath, bool pload)
		{
			path = ppath;
			load = pload;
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
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuOpen = new System.Windows.Forms.MenuItem();
			this.menuSave = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuFile});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuOpen,
																					 this.menuSave,
																					 this.menuExit});
			this.menuFile.Text = "File";
			// 
			// menuOpen
			// 
			this.menuOpen.Index = 0;
			this.menuOpen.Text = "Open...";
			this.menuOpen.Click += new System.EventHandler(this.menuOpen_Click);
			// 
			// menuSave
			// 
			this.menuSave.Index = 1;
			this.menuSave.Text = "Save";
			this.menuSave.Click += new System.EventHandler(this.menuSave_Click);
			// 
			// menuExit
			// 
			this.menuExit.Index = 2;
			this.menuExit.Text = "Exit";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// openFileDialog1
			// 
			this.openFileDialog1.Filter = "Gradebook files (*.gbk)|*.gbk";
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = "gbk";
			this.saveFileDialog1.Filter = "Gradebook files (*.gbk)|*.gbk";
			// 
			// frm_main
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.AutoScroll = true;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(680, 240);
			this.Menu = this.mainMenu1;
			this.Name = "frm_main";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Gradebook";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frm_main_Closing);
			this.Load += new System.EventHandler(this.frm_main_Load);

		}
		#endregion

		private void frm_main_Load(object sender, System.EventArgs e)
		{
			// A file that can't be opened at the start leaves a new book, with no file, in its
			// place.
			if (!load || !open(path))
			{
				path = "";
				newbook();
			}
		}

		/// <summary>
		/// The sample book of gradebook(true). Its subsections were built while the old book was
		/// current, so each gets a cell for each of the new book's students here.
		/// </summary>
		public void newbook()
		{
			gradebook g = new gradebook(true);
			mygradebookmain.gbook = g;
			foreach (subsection s in columns())
			{
				for (int k = 0; k < g.nstu; k++)
				{
					s.txb_svalin[k] = new datacell(k);
					s.txb_svalin[k].MaxLength = 256;
				}
			}
			g.setgpa();
			g.setchar();
			showbook();
		}

		/// <summary>
		/// Lays the grid out on the window and recalculates it.
		/// </summary>
		public void showbook()
		{
			mygradebookmain.gbook.set_controls(30);
			mygradebookmain.gbook.add_controls();
			mygradebookmain.gbook.calculate();
		}

		/// <summary>
		/// The file is one BinaryFormatter stream: the gradebook, then each section followed by
		/// its subsections, each subsection followed by its cells.
		/// </summary>
		public void savebook(string file)
		{
			gradebook g = mygradebookmain.gbook;
			BinaryFormatter bf = new BinaryFormatter();
			using (FileStream fs = File.Create(file))
			{
				bf.Serialize(fs, g);
				for (int i = 0; i < g.nsections; i++)
				{
					bf.Serialize(fs, g.sections[i]);
					for (int j = 0; j < g.sections[i].nsubsec; j++)
					{
						bf.Serialize(fs, g.sections[i].subsections[j]);
						for (int k = 0; k < g.nstu; k++)
							bf.Serialize(fs, g.sections[i].subsections[j].txb_svalin[k]);
					}
				}
			}
			path = file;
			haschanged = false;
		}

		/// <summary>
		/// Reads the file in savebook's order and puts each object into its slot. A file that
		/// can't be read throws before the current book is touched.
		/// </summary>
		public void openbook(string file)
		{
			gradebook g;
			BinaryFormatter bf = new BinaryFormatter();
			using (FileStream fs = File.OpenRead(file))
			{
				g = (gradebook)bf.Deserialize(fs);
				for (int i = 0; i < g.nsections; i++)
				{
					g.sections[i] = (section)bf.Deserialize(fs);
					for (int j = 0; j < g.sections[i].nsubsec; j++)
					{
						g.sections[i].subsections[j] = (subsection)bf.Deserialize(fs);
						for (int k = 0; k < g.nstu; k++)
							g.sections[i].subsections[j].txb_svalin[k] = (datacell)bf.Deserialize(fs);
					}
				}
			}
			mygradebookmain.gbook.rem_controls();
			mygradebookmain.gbook = g;
			path = file;
			haschanged = false;
			showbook();
		}

		private bool open(string file)
		{
			try
			{
				openbook(file);
				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Can't open " + file, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		/// <summary>
		/// Saves to the open file, or asks for a name when there is none; false when the user
		/// gives none.
		/// </summary>
		private bool save()
		{
			if (path == "")
			{
				if (saveFileDialog1.ShowDialog() != DialogResult.OK)
					return false;
				path = saveFileDialog1.FileName;
			}
			savebook(path);
			return true;
		}

		private void menuOpen_Click(object sender, System.EventArgs e)
		{
			if (openFileDialog1.ShowDialog() == DialogResult.OK)
				open(openFileDialog1.FileName);
		}

		private void menuSave_Click(object sender, System.EventArgs e)
		{
			save();
		}

		private void menuExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void frm_main_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!haschanged)
				return;
			DialogResult dr = MessageBox.Show("Save the changes to this gradebook?", "Gradebook", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			if (dr == DialogResult.Cancel || (dr == DialogResult.Yes && !save()))
				e.Cancel = true;
		}

		/// <summary>
		/// The columns in grid order: the subsections section by section, from section 0's name
		/// column on.
		/// </summary>
		private List<subsection> columns()
		{
			List<subsection> cols = new List<subsection>();
			for (int i = 0; i < mygradebookmain.gbook.nsections; i++)
				for (int j = 0; j < mygradebookmain.gbook.sections[i].nsubsec; j++)
					cols.Add(mygradebookmain.gbook.sections[i].subsections[j]);
			return cols;
		}

		/// <summary>
		/// The selected cells' texts as lines of tab-separated values, a line for each student
		/// that has a selected cell.
		/// </summary>
		public void OnCopy(object sender, System.EventArgs e)
		{
			List<subsection> cols = columns();
			string text = "";
			for (int k = 0; k < mygradebookmain.gbook.nstu; k++)
			{
				string line = null;
				foreach (subsection s in cols)
				{
					if (s.txb_svalin[k].selected)
						line = (line == null ? "" : line + "\t") + s.txb_svalin[k].Text;
				}
				if (line != null)
					text += line + "\r\n";
			}
			if (text != "")
				Clipboard.SetDataObject(text, true);
		}

		/// <summary>
		/// Pastes the clipboard's lines down through the students and its values right through
		/// the columns, from the cell the menu was opened on; what falls outside the grid is
		/// dropped. Each cell keeps its old value for Undo.
		/// </summary>
		public void OnPaste(object sender, System.EventArgs e)
		{
			datacell start = (datacell)((MenuItem)sender).GetContextMenu().SourceControl;
			string text = Clipboard.GetText().TrimEnd('\r', '\n');
			if (text == "")
				return;
			List<subsection> cols = columns();
			int c0 = 0, r0 = 0;
			for (int c = 0; c < cols.Count; c++)
			{
				for (int k = 0; k < mygradebookmain.gbook.nstu; k++)
				{
					if (cols[c].txb_svalin[k] == start)
					{
						c0 = c;
						r0 = k;
					}
				}
			}
			string[] lines = text.Replace("\r", "").Split('\n');
			for (int r = 0; r < lines.Length && r0 + r < mygradebookmain.gbook.nstu; r++)
			{
				string[] vals = lines[r].Split('\t');
				for (int c = 0; c < vals.Length && c0 + c < cols.Count; c++)
				{
					datacell cell = cols[c0 + c].txb_svalin[r0 + r];
					cell.dchanged();
					cell.Text = vals[c];
				}
			}
		}

		public void OnUndo(object sender, System.EventArgs e)
		{
			foreach (subsection s in columns())
			{
				for (int k = 0; k < mygradebookmain.gbook.nstu; k++)
				{
					if (s.txb_svalin[k].changed)
						s.txb_svalin[k].dunchange();
				}
			}
			mygradebookmain.gbook.calculate();
		}

		/// <summary>
		/// Quick Chart: the selected cells as a table, a row for each student and a column for
		/// each grid column that has a selected cell.
		/// </summary>
		public void OnPlot(object sender, System.EventArgs e)
		{
			List<subsection> cols = columns();
			List<int> rows = new List<int>();
			List<int> places = new List<int>();
			for (int k = 0; k < mygradebookmain.gbook.nstu; k++)
			{
				for (int c = 0; c < cols.Count; c++)
				{
					if (cols[c].txb_svalin[k].selected)
					{
						if (!rows.Contains(k))
							rows.Add(k);
						if (!places.Contains(c))
							places.Add(c);
					}
				}
			}
			if (rows.Count == 0)
				return;
			places.Sort();
			double[][] toplot = new double[rows.Count][];
			for (int r = 0; r < rows.Count; r++)
			{
				toplot[r] = new double[places.Count];
				for (int c = 0; c < places.Count; c++)
					toplot[r][c] = cols[places[c]].txb_svalin[rows[r]].dval;
			}
			mplots plot = new mplots(4, toplot, rows.Count, places.Count, rows[0], places[0]);
			plot.Show();
		}
	}
}

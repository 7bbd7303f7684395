// STAND-IN for the ActiveX MSChart control (AxMSChart20Lib.AxMSChart and MSChart20Lib), which needs
// COM and can't be had on this platform. It is not a renderer: it keeps the grid of values and
// labels that mplots fills (1-based Row/Column cursor) and paints it plainly, a line per column
// across the rows, with the row labels along the bottom and the title and column labels as text
// along the top.
// Only the members that mplots calls are here.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MSChart20Lib
{
	public enum VtChChartType
	{
		VtChChartType3dBar,
		VtChChartType2dBar,
		VtChChartType3dLine,
		VtChChartType2dLine,
		VtChChartType3dArea,
		VtChChartType2dArea,
		VtChChartType3dStep,
		VtChChartType2dStep,
		VtChChartType2dPie
	}
}

namespace AxMSChart20Lib
{
	public class Title
	{
		public string Text = "";
	}

	public class AxMSChart : Control, ISupportInitialize
	{
		string[,] data = new string[1, 1];
		string[] rowlabels = new string[1];
		string[] columnlabels = new string[1];
		short row = 1;
		short column = 1;
		public bool RandomFill;
		public bool AllowSelections;
		public bool AllowSeriesSelection;
		public MSChart20Lib.VtChChartType chartType = MSChart20Lib.VtChChartType.VtChChartType2dLine;
		public Title Title = new Title();
		public object DataSource;
		public AxHost.State OcxState;

		public AxMSChart()
		{
			BackColor = Color.White;
			SetStyle(ControlStyles.ResizeRedraw, true);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		public short RowCount
		{
			get { return (short)data.GetLength(0); }
			set { data = new string[value, data.GetLength(1)]; }
		}

		public short ColumnCount
		{
			get { return (short)data.GetLength(1); }
			set { data = new string[data.GetLength(0), value]; }
		}

		public short RowLabelCount
		{
			get { return (short)rowlabels.Length; }
			set { rowlabels = new string[value]; }
		}

		public short ColumnLabelCount
		{
			get { return (short)columnlabels.Length; }
			set { columnlabels = new string[value]; }
		}

		public short Row
		{
			get { return row; }
			set { row = value; }
		}

		public short Column
		{
			get { return column; }
			set { column = value; }
		}

		public string Data
		{
			get { return data[row - 1, column - 1]; }
			set { data[row - 1, column - 1] = value; }
		}

		public string RowLabel
		{
			get { return rowlabels[row - 1]; }
			set { rowlabels[row - 1] = value; }
		}

		public string ColumnLabel
		{
			get { return columnlabels[column - 1]; }
			set { columnlabels[column - 1] = value; }
		}

		// Puts a bitmap of the chart on the clipboard.
		public void EditCopy()
		{
			Bitmap bmp = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1));
			DrawToBitmap(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height));
			Clipboard.SetDataObject(bmp, true);
		}

		static double value(string s)
		{
			double v;
			return double.TryParse(s, out v) ? v : 0;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			int rows = data.GetLength(0);
			int columns = data.GetLength(1);
			double max = 0;
			for (int r = 0; r < rows; r++)
				for (int c = 0; c < columns; c++)
					max = Math.Max(max, value(data[r, c]));
			if (max == 0)
				max = 1;
			Rectangle area = new Rectangle(40, 30, Math.Max(Width - 80, 1), Math.Max(Height - 70, 1));
			g.DrawString(Title.Text, Font, Brushes.Black, 40, 5);
			g.DrawRectangle(Pens.Gray, area);
			float step = rows > 1 ? (float)area.Width / (rows - 1) : 0;
			for (int r = 0; r < rows && r < rowlabels.Length; r++)
				g.DrawString(rowlabels[r], Font, Brushes.Black, area.Left + r * step, area.Bottom + 5);
			Color[] colors = { Color.Blue, Color.Red, Color.Green, Color.Orange, Color.Purple, Color.Brown };
			for (int c = 0; c < columns; c++)
			{
				// Rows that were given no data are left out of the line.
				List<PointF> pts = new List<PointF>();
				for (int r = 0; r < rows; r++)
					if (data[r, c] != null)
						pts.Add(new PointF(area.Left + r * step, area.Bottom - (float)(value(data[r, c]) / max * area.Height)));
				Color color = colors[c % colors.Length];
				if (pts.Count > 1)
					g.DrawLines(new Pen(color, 2), pts.ToArray());
				if (c < columnlabels.Length)
					g.DrawString(columnlabels[c], Font, new SolidBrush(color), area.Left + 240 + c * 70, 5);
			}
		}
	}
}

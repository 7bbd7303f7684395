/*
 * Works the context menu of grid cells through gui.menu, which picks an item by index as if the
 * menu had been opened on the given cell. It then checks the cells, totals and chart that result.
 * The assertions show item 0 copying the selected block, item 1 pasting it, item 2 undoing and
 * item 4 opening the quick chart.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AxMSChart20Lib;
using ElreMex;
using Xunit;

namespace ElreMex.Tests
{
	public class menu_tests
	{
		/// <summary>
		/// Writes the values into section 2's columns for one student, starting at column 0.
		/// </summary>
		static void scores(int stu, params string[] values)
		{
			for (int c = 0; c < values.Length; c++)
				gui.cell(2, c, stu).Text = values[c];
		}

		/// <summary>
		/// Reads count texts from section 2 for one student, starting at column from.
		/// </summary>
		static string[] texts(int stu, int from, int count)
		{
			return Enumerable.Range(from, count).Select(c => gui.cell(2, c, stu).Text).ToArray();
		}

		[Fact]
		public void copy_paste_and_undo_through_the_cells_menu()
		{
			gui.mainwindow();
			gui.book.sections[2].percent = 100;
			for (int c = 0; c < 5; c++)
				gui.book.sections[2].subsections[c].lbl_pval.Text = "10";
			gui.cell(0, 0, 1).Text = "Ann";
			scores(0, "1", "2");
			scores(1, "3", "4");
			// tselect marks the 2 by 2 block 1, 2 over 3, 4 that the copy takes.
			foreach (datacell c in new[] { gui.cell(2, 0, 0), gui.cell(2, 1, 0), gui.cell(2, 0, 1), gui.cell(2, 1, 1) })
				c.tselect();
			gui.menu(gui.cell(2, 0, 0), 0);
			// The paste puts the block's top-left at row 1, column 2, filling columns 2-3 of rows
			// 1 and 2. Row 1 then holds 3, 4, 1, 2 and 0 out of 50 points, a total of 10 / 50 *
			// 100 = 20.
			gui.menu(gui.cell(2, 2, 1), 1);
			Assert.Equal(new[] { "3", "4", "1", "2", "0" }, texts(1, 0, 5));
			Assert.Equal(new[] { "3", "4" }, texts(2, 2, 2));
			Assert.Equal("20", gui.cell(5, 0, 1).Text);
			// From the last student only the first line fits; from a name cell the block runs
			// on into the scores.
			gui.menu(gui.cell(2, 4, 2), 1);
			Assert.Equal("1", gui.cell(2, 4, 2).Text);
			gui.menu(gui.cell(0, 0, 1), 1);
			Assert.Equal("1", gui.cell(0, 0, 1).Text);
			Assert.Equal(new[] { "2", "4", "1", "2", "0" }, texts(1, 0, 5));
			// Undo brings back Ann's name and row 1's scores as they were before the first paste,
			// and row 2's pasted columns go back to 0. The total becomes (3 + 4) / 50 * 100 = 14.
			gui.menu(gui.cell(2, 0, 0), 2);
			Assert.Equal("Ann", gui.cell(0, 0, 1).stuname);
			Assert.Equal("Ann", gui.cell(0, 0, 1).Text);
			Assert.Equal(new[] { "3", "4", "0", "0", "0" }, texts(1, 0, 5));
			Assert.Equal(new[] { "0", "0", "0" }, texts(2, 2, 3));
			Assert.Equal("14", gui.cell(5, 0, 1).Text);
		}

		[Fact]
		public void quick_chart_shows_the_selected_block_and_turns_it()
		{
			gui.mainwindow();
			// With nothing selected, the chart item opens no window.
			gui.menu(gui.cell(2, 0, 0), 4);
			Assert.Empty(Application.OpenForms.OfType<mplots>());
			scores(1, "1", "2", "3");
			scores(2, "4", "5", "6");
			// Selecting rows 1-2 and columns 0-2 gives a 2 by 3 chart: the rows are labelled S2
			// and S3, the columns T0 to T2, and the data reads 1 to 6 in order.
			for (int k = 1; k < 3; k++)
				for (int c = 0; c < 3; c++)
					gui.cell(2, c, k).tselect();
			gui.menu(gui.cell(2, 0, 1), 4);
			mplots m = Application.OpenForms.OfType<mplots>().Single();
			AxMSChart chart = gui.ctl<AxMSChart>(m, "axMSChart2");
			for (short r = 1; r <= 2; r++)
			{
				chart.Row = r;
				Assert.Equal("S" + (r + 1), chart.RowLabel);
				for (short c = 1; c <= 3; c++)
				{
					chart.Column = c;
					Assert.Equal("T" + (c - 1), chart.ColumnLabel);
					Assert.Equal(((r - 1) * 3 + c).ToString(), chart.Data);
				}
			}
			// Turning the chart swaps rows and columns, so chart row 3, column 1 holds student
			// S2's value in column T2, which is 3.
			gui.click(m, "Rows -> Colums");
			chart.Row = 3;
			chart.Column = 1;
			Assert.Equal("T2", chart.RowLabel);
			Assert.Equal("S2", chart.ColumnLabel);
			Assert.Equal("3", chart.Data);
			// Text in the title box goes straight into the chart's title.
			gui.ctl<TextBox>(m, "textBox1").Text = "Quizzes";
			Assert.Equal("Quizzes", chart.Title.Text);
			m.Close();
		}
	}
}

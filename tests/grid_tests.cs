/*
 * Checks the main window's grid: the licence check, the layout of the sample book, recalculation
 * when scores or points change, number parsing under a comma culture, block selection and edge
 * scrolling by mouse drag, and moving between cells by key. Mouse and key handlers are called
 * directly with made-up event arguments. Mouse coordinates are relative to the control that got
 * the mouse down, so a target cell is reached by giving its offset from that control.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ElreMex;
using Xunit;

namespace ElreMex.Tests
{
	public class grid_tests
	{
		/// <summary>
		/// A missing licence file is created with fixed content and refused. The same content is
		/// refused again on the next call, and so are eight other bytes.
		/// </summary>
		[Fact]
		public void licence_check_refuses_the_placeholder_and_other_bytes()
		{
			// The path as checklic names it.
			string lic = Application.StartupPath + @"\License.lic";
			File.Delete(lic);
			Assert.False(mygradebookmain.checklic());
			Assert.Equal("NULLNULL", File.ReadAllText(lic));
			Assert.False(mygradebookmain.checklic());
			File.WriteAllText(lic, "ABCDEFGH");
			Assert.False(mygradebookmain.checklic());
			File.Delete(lic);
		}

		[Fact]
		public void new_book_is_the_sample_with_a_cell_for_each_student_on_the_window()
		{
			frm_main f = gui.mainwindow();
			gradebook g = gui.book;
			// The sample has three students and six sections, from STUDENTS to TOTALS, and TOTALS
			// has five columns. Every cell of every column must be on the form for each student.
			Assert.Equal(3, g.nstu);
			Assert.Equal(6, g.nsections);
			Assert.Equal("STUDENTS", g.sections[0].secname);
			Assert.Equal("TOTALS", g.sections[5].secname);
			Assert.Equal(5, g.sections[5].nsubsec);
			for (int i = 0; i < g.nsections; i++)
				for (int j = 0; j < g.sections[i].nsubsec; j++)
					for (int k = 0; k < g.nstu; k++)
						Assert.True(f.Controls.Contains(gui.cell(i, j, k)));
			Assert.True(f.Controls.Contains(g.lbl_num[2]));
			// The row numbers start beside the first row of cells.
			Assert.Equal(gui.cell(0, 0, 0).Top + 4, g.lbl_num[0].Top);
			// The GPA and letter tables are built from the default cut-offs.
			Assert.Equal(2, g.gpaset[74]);
			Assert.Equal("C+", g.charset[77]);
		}

		[Fact]
		public void a_score_recalculates_the_totals_and_a_score_over_the_points_turns_red()
		{
			gui.mainwindow();
			// Section 2 at 100%, with its first column worth 10 points, makes the total ten times
			// the score, so 8 gives 80.
			gui.book.sections[2].percent = 100;
			gui.book.sections[2].subsections[0].lbl_pval.Text = "10";
			gui.cell(2, 0, 0).Text = "8";
			Assert.Equal("80", gui.cell(5, 0, 0).Text);
			Assert.Equal(Color.Black, gui.cell(5, 0, 0).ForeColor);
			// GPA 2.4 and B- follow from a total of 80 under the default tables. The T score is 50
			// plus ten times (80 - 26.67) / 37.71, about 1.41, from the totals 80, 0 and 0, which
			// gives 64.1.
			Assert.Equal("2.4", gui.cell(5, 1, 0).Text);
			Assert.Equal("B-", gui.cell(5, 2, 0).Text);
			Assert.Equal("64.1", gui.cell(5, 4, 0).Text);
			// The column average of 8, 0 and 0 is 2.666..., shown as 2.66.
			Assert.Equal("2.66", gui.book.sections[2].subsections[0].lbl_ave.Text);
			// 12 is over the column's 10 points, so the cell and the row's total both turn red.
			gui.cell(2, 0, 1).Text = "12";
			Assert.Equal(Color.Red, gui.cell(2, 0, 1).ForeColor);
			Assert.Equal(Color.Red, gui.cell(5, 0, 1).ForeColor);
			// Text that is not a number becomes 0.
			gui.cell(2, 0, 1).Text = "1x";
			Assert.Equal("0", gui.cell(2, 0, 1).Text);
			Assert.Equal("0", gui.cell(5, 0, 1).Text);
			// A cell emptied while it is edited stays empty for the new score, and is 0 when it
			// is left empty.
			datacell c = gui.cell(2, 0, 2);
			c.Focus();
			c.Text = "";
			Assert.Equal("", c.Text);
			gui.type(c, '5');
			Assert.Equal("5", c.Text);
			Assert.Equal(5, c.dval);
			c.Text = "";
			gui.leave(c);
			Assert.Equal("0", c.Text);
			Assert.Equal(0, c.dval);
		}

		[Fact]
		public void numbers_typed_with_a_dot_keep_their_value_under_a_comma_culture()
		{
			gui.mainwindow();
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				gui.book.sections[2].subsections[0].lbl_pval.Text = "2.5";
				Assert.Equal(2.5, gui.book.sections[2].subsections[0].points);
				gui.cell(2, 0, 0).Text = "1.5";
				Assert.Equal(1.5, gui.cell(2, 0, 0).dval);
				totaledit d = new totaledit(5);
				d.Show();
				dialog_tests.gpa(d, 79).Text = "3.5";
				Assert.Equal(3.5, gui.book.gpaset[79]);
				d.Close();
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void header_boxes_set_a_columns_points_and_name()
		{
			gui.mainwindow();
			subsection col = gui.book.sections[2].subsections[1];
			// 20 sets the points, while text that is not a number resets the box and the points to
			// 0. A name is cut to its first three characters.
			col.lbl_pval.Text = "20";
			Assert.Equal(20, col.points);
			col.lbl_pval.Text = "2x";
			Assert.Equal("0", col.lbl_pval.Text);
			Assert.Equal(0, col.points);
			col.lbl_sub.Text = "QUIZ";
			Assert.Equal("QUI", col.subname);
			// The Totals' points stay 100.
			subsection total = gui.book.sections[5].subsections[0];
			total.lbl_pval.Text = "50";
			Assert.Equal("100", total.lbl_pval.Text);
			Assert.Equal(100, total.points);
		}

		[Fact]
		public void dragging_over_cells_or_from_a_row_number_selects_a_block()
		{
			gui.mainwindow();
			datacell a = gui.cell(2, 0, 0);
			datacell b = gui.cell(2, 1, 1);
			// The move's coordinates are relative to cell a, so adding b's offset from a puts the
			// pointer 5 pixels inside b. The block is then the 2 by 2 square of columns 0-1 and
			// rows 0-1.
			a.OnMouseDown(a, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			a.OnMouseMove(a, new MouseEventArgs(MouseButtons.Left, 0, b.Left - a.Left + 5, b.Top - a.Top + 5, 0));
			Assert.True(a.selected && b.selected && gui.cell(2, 1, 0).selected && gui.cell(2, 0, 1).selected);
			Assert.False(gui.cell(2, 2, 0).selected || gui.cell(2, 0, 2).selected || gui.cell(0, 0, 0).selected);
			numlbl n = gui.book.lbl_num[0];
			// A drag that starts on row number 0 selects from that row's name cell through to b,
			// so the name cells of rows 0 and 1 join the block.
			n.OnMouseDown(n, new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
			n.OnMouseMove(n, new MouseEventArgs(MouseButtons.Left, 0, b.Left - n.Left + 5, b.Top - n.Top + 5, 0));
			Assert.True(gui.cell(0, 0, 0).selected && b.selected && gui.cell(0, 0, 1).selected);
			Assert.False(gui.cell(2, 2, 0).selected || gui.cell(0, 0, 2).selected);
		}

		[Fact]
		public void dragging_out_toward_an_edge_scrolls_the_window_that_way()
		{
			// AutoScrollPosition reads back as negative offsets, so scrolling up or left brings Y
			// or X nearer 0, and scrolling right makes X more negative.
			frm_main f = gui.mainwindow();
			// Where the window is on the screen makes no difference.
			f.Location = new Point(0, 0);
			f.ClientSize = new Size(300, 150);
			// From a cell, up and left to the top.
			f.AutoScrollPosition = new Point(0, 1000);
			int y = f.AutoScrollPosition.Y;
			datacell a = gui.cell(2, 1, 2);
			a.OnMouseDown(a, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
			a.OnMouseMove(a, new MouseEventArgs(MouseButtons.Left, 0, -10, 10 - a.Top, 0));
			Assert.True(f.AutoScrollPosition.Y > y);
			// From a row number, up and right past the right margin.
			f.ClientSize = new Size(300, 260);
			f.AutoScrollPosition = new Point(200, 0);
			numlbl n = gui.book.lbl_num[2];
			n.OnMouseDown(n, new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
			n.OnMouseMove(n, new MouseEventArgs(MouseButtons.Left, 0, f.Width - 50 - n.Left, -20, 0));
			Assert.True(f.AutoScrollPosition.X < -200);
			// From a column's points, down and left to the left edge.
			subsection s = gui.book.sections[3].subsections[2];
			// Cell Left is in client coordinates, so the current X, which is negative, is
			// subtracted to get a content offset that leaves section 3's first column 50 pixels
			// from the left edge.
			f.AutoScrollPosition = new Point(gui.cell(3, 0, 0).Left - f.AutoScrollPosition.X - 50, 0);
			int x = f.AutoScrollPosition.X;
			s.OnMouseDown(s.lbl_pval, new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0));
			s.OnMouseMove(s.lbl_pval, new MouseEventArgs(MouseButtons.Left, 0, 55 - s.lbl_pval.Left, 50, 0));
			Assert.True(f.AutoScrollPosition.X > x);
		}

		[Fact]
		public void enter_moves_down_the_right_arrow_moves_right_and_a_space_moves_on_without_typing()
		{
			frm_main f = gui.mainwindow();
			datacell a = gui.cell(2, 0, 0);
			f.ActiveControl = a;
			// Enter moves the focus to the next row in the same column, and the right arrow moves
			// it to the next column in the same row.
			a.txb_on_keypress(a, new KeyPressEventArgs('\r'));
			Assert.Same(gui.cell(2, 0, 1), f.ActiveControl);
			datacell c = gui.cell(2, 0, 1);
			c.txb_on_keyup(c, new KeyEventArgs(Keys.Right));
			Assert.Same(gui.cell(2, 1, 1), f.ActiveControl);
			// A space in a score cell or a points box is a move key, not text.
			datacell d = gui.cell(2, 1, 1);
			d.Text = "15";
			d.SelectAll();
			// The space moves the focus down without replacing the selected 15. In a points box
			// the 12 is kept and is still taken as the points.
			gui.type(d, ' ');
			Assert.Same(gui.cell(2, 1, 2), f.ActiveControl);
			Assert.Equal("15", d.Text);
			sval p = gui.book.sections[2].subsections[1].lbl_pval;
			f.ActiveControl = p;
			p.Text = "12";
			p.SelectAll();
			gui.type(p, ' ');
			Assert.Equal("12", p.Text);
			Assert.Equal(12, gui.book.sections[2].subsections[1].points);
		}
	}
}

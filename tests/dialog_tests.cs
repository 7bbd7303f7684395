/*
 * Drives the student, section and totals dialogs of a new main window through their own buttons
 * and boxes, then checks the gradebook behind gui.book and the controls on the main form. Modal
 * dialogs are answered by gui.whenshown, which must be set up before the click that opens them,
 * because PerformClick returns only once the dialog has closed. Modeless dialogs are made directly
 * and shown. Tests run one at a time, since every test replaces the one main window that
 * mygradebookmain holds.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ElreMex;
using Xunit;

namespace ElreMex.Tests
{
	public class dialog_tests
	{
		/// <summary>
		/// Reads the stuname of each student's name cell in row order, over the nstu rows the book
		/// has at the moment of the call.
		/// </summary>
		static string[] names()
		{
			return Enumerable.Range(0, gui.book.nstu).Select(k => gui.cell(0, 0, k).stuname).ToArray();
		}

		/// <summary>
		/// Reads dval from section 2's first column for each row, so a score can be checked to move
		/// with its name when rows are sorted or deleted.
		/// </summary>
		static double[] scores()
		{
			return Enumerable.Range(0, gui.book.nstu).Select(k => gui.cell(2, 0, k).dval).ToArray();
		}

		[Fact]
		public void students_dialog_adds_sorts_deletes_and_removes()
		{
			frm_main f = gui.mainwindow();
			// The names put the surname second, so sorting by the first word and sorting by the
			// last word give different orders. Row k gets score k+1 so that each name carries its
			// own number.
			string[] typed = { "Cy Brown", "Al Green", "Bo Adams" };
			for (int k = 0; k < 3; k++)
			{
				gui.cell(0, 0, k).Text = typed[k];
				gui.cell(2, 0, k).Text = (k + 1).ToString();
			}
			editstu d = new editstu(0);
			d.Show();
			// ADD appends an empty fourth row, whose cells and row number must join the main form;
			// this is checked through its last Totals cell (5,4,3) and lbl_num[3].
			gui.click(d, "ADD");
			Assert.Equal(4, gui.book.nstu);
			Assert.True(f.Controls.Contains(gui.cell(5, 4, 3)) && f.Controls.Contains(gui.book.lbl_num[3]));
			gui.click(d, "Sort by First Word");
			// The added empty row stays last after the sort, with score 0: Al Green 2, Bo Adams 3,
			// Cy Brown 1.
			Assert.Equal(new[] { "Al Green", "Bo Adams", "Cy Brown", "" }, names());
			Assert.Equal(new double[] { 2, 3, 1, 0 }, scores());
			gui.click(d, "Sort by Last Word");
			Assert.Equal(new[] { "Bo Adams", "Cy Brown", "Al Green", "" }, names());
			// In the last-word order, index 1 is Cy Brown, so DEL takes out that row and its score
			// of 1, leaving 3, 2 and the empty row's 0.
			gui.ctl<ListBox>(d, "listBox1").SelectedIndex = 1;
			gui.click(d, "DEL");
			Assert.Equal(new[] { "Bo Adams", "Al Green", "" }, names());
			Assert.Equal(new double[] { 3, 2, 0 }, scores());
			Assert.True(f.AutoScroll);
			// REMOVE drops the last row, here the empty one; its cells leave the form and the book
			// is marked as changed.
			gui.click(d, "REMOVE");
			Assert.Equal(new[] { "Bo Adams", "Al Green" }, names());
			Assert.False(f.Controls.Contains(gui.cell(2, 0, 2)));
			Assert.True(f.haschanged);
			d.Close();
		}

		[Fact]
		public void section_dialog_adds_a_column_and_takes_name_and_weight_on_ok()
		{
			frm_main f = gui.mainwindow();
			section s = gui.book.sections[1];
			// The handler is queued before the click because btn_sec opens addedit modally.
			gui.whenshown("addedit", d =>
			{
				gui.ctl<TextBox>(d, "txtcol").Text = "Quiz";
				gui.ctl<TextBox>(d, "txtpoints").Text = "10";
				// ADD makes a column named Quiz, worth 10 points, in section 1, which starts with
				// no columns.
				gui.click(d, "ADD");
				gui.ctl<TextBox>(d, "textBox1").Text = "Quizzes";
				((addedit)d).trackBar1.Value = 100;
				gui.click(d, "OK");
			});
			s.btn_sec.PerformClick();
			Assert.Equal(1, s.nsubsec);
			Assert.Equal(10, s.subsections[0].points);
			for (int k = 0; k < 3; k++)
				Assert.True(f.Controls.Contains(gui.cell(1, 0, k)));
			Assert.Equal(100, s.percent);
			// The button shows the weight and the name from textBox1 in upper case.
			Assert.Equal("100% QUIZZES", s.btn_sec.Text);
			Assert.Equal("100% TOTALS", gui.book.sections[5].btn_sec.Text);
			Assert.True(f.haschanged);
			// With Quiz weighted at 100% and worth 10 points, a score of 8 gives a total of 8 / 10
			// * 100 = 80.
			gui.cell(1, 0, 0).Text = "8";
			Assert.Equal("80", gui.cell(5, 0, 0).Text);
		}

		[Fact]
		public void section_dialog_cancel_keeps_the_weight_and_remove_takes_the_last_column_off()
		{
			frm_main f = gui.mainwindow();
			section s = gui.book.sections[2];
			datacell last = gui.cell(2, 4, 0);
			int next = gui.book.sections[3].btn_sec.Left;
			// Cancel throws away the new weight of 60, so percent stays 0. REMOVE has already
			// taken off section 2's fifth column: nsubsec falls from 5 to 4, the slot is nulled
			// and its cell leaves the form.
			gui.whenshown("addedit", d =>
			{
				((addedit)d).trackBar1.Value = 60;
				gui.click(d, "REMOVE");
				gui.click(d, "Cancel");
			});
			s.btn_sec.PerformClick();
			Assert.Equal(0, s.percent);
			Assert.Equal(4, s.nsubsec);
			Assert.Null(s.subsections[4]);
			Assert.False(f.Controls.Contains(last));
			// Sections to the right move left by the width of the removed column, 33 pixels.
			Assert.Equal(next - 33, gui.book.sections[3].btn_sec.Left);
		}

		[Fact]
		public void section_dialog_refuses_a_column_without_a_name_or_a_number()
		{
			gui.mainwindow();
			addedit d = new addedit(1);
			d.Show();
			gui.ctl<TextBox>(d, "txtpoints").Text = "10";
			// ADD with an empty column name puts a message in lblmsg.
			gui.click(d, "ADD");
			Assert.NotEqual("", gui.ctl<Label>(d, "lblmsg").Text);
			gui.ctl<TextBox>(d, "txtcol").Text = "Quiz";
			// Points that are not a number are refused as well, so no column is added and ischange
			// stays false.
			gui.ctl<TextBox>(d, "txtpoints").Text = "ten";
			gui.click(d, "ADD");
			Assert.Equal(0, gui.book.sections[1].nsubsec);
			Assert.False(d.ischange);
			d.Close();
		}

		/// <summary>
		/// Finds the GPA table cell with index i among the cells in panel1; Single expects exactly
		/// one match. grid_tests uses it as well.
		/// </summary>
		internal static gpacell gpa(Form d, int i)
		{
			return gui.ctl<Panel>(d, "panel1").Controls.OfType<gpacell>().Single(c => c.index == i);
		}

		/// <summary>
		/// Finds the letter table cell with index i in the same way, but in panel2.
		/// </summary>
		static lettcell letter(Form d, int i)
		{
			return gui.ctl<Panel>(d, "panel2").Controls.OfType<lettcell>().Single(c => c.index == i);
		}

		[Fact]
		public void totals_dialog_applies_the_cut_offs_and_takes_the_letters_source()
		{
			gui.mainwindow();
			gradebook g = gui.book;
			// Section 2 at 100%, with its first column worth 100 points, makes each total equal
			// its score: 75 for row 0 and 78 for row 1.
			g.sections[2].percent = 100;
			g.sections[2].subsections[0].lbl_pval.Text = "100";
			gui.cell(2, 0, 0).Text = "75";
			gui.cell(2, 0, 1).Text = "78";
			g.gpaletbounds = new int[] { 90, 50, 90, 50 };
			totaledit d = new totaledit(5);
			d.Show();
			gui.ctl<NumericUpDown>(d, "numgpatop").Value = 96;
			gui.ctl<NumericUpDown>(d, "numgpabot").Value = 54;
			gui.ctl<NumericUpDown>(d, "numlettop").Value = 96;
			gui.ctl<NumericUpDown>(d, "numletbot").Value = 59;
			// APPLY rebuilds both tables from the four cut-offs and re-grades the book before OK
			// is pressed: a total of 75 gets GPA 2 and a total of 78 gets C+.
			gui.click(d, "APPLY");
			Assert.Equal("2", gpa(d, 74).Text);
			Assert.Equal("C+", letter(d, 77).Text);
			Assert.Equal("2", gui.cell(5, 1, 0).Text);
			Assert.Equal("C+", gui.cell(5, 2, 1).Text);
			// rlet2 changes where the letter comes from. After OK, only the first and last
			// gpaletcalc flags are set, and row 1's letter becomes F, so it no longer follows the
			// total of 78.
			gui.ctl<RadioButton>(d, "rlet2").Checked = true;
			gui.click(d, "OK");
			Assert.Equal(new[] { true, false, false, false, false, true }, g.gpaletcalc);
			// A T score of 57 for the total of 78 (totals 75, 78 and 0).
			Assert.Equal("57.4", gui.cell(5, 4, 1).Text);
			Assert.Equal("F", gui.cell(5, 2, 1).Text);
		}

		[Fact]
		public void gpa_and_letter_table_cells_write_their_slots_and_fall_back_when_left_empty()
		{
			gui.mainwindow();
			totaledit d = new totaledit(5);
			d.Show();
			gpacell g = gpa(d, 79);
			g.Text = "3.5";
			Assert.Equal(3.5, gui.book.gpaset[79]);
			// A space moves on without being typed into the cell.
			gui.type(g, ' ');
			Assert.Equal("3.5", g.Text);
			Assert.Equal(3.5, gui.book.gpaset[79]);
			g.Text = "5";
			Assert.Equal("0.0", g.Text);
			Assert.Equal(0, gui.book.gpaset[79]);
			g.Text = "2";
			g.Text = "";
			gui.leave(g);
			Assert.Equal("0", g.Text);
			Assert.Equal(0, gui.book.gpaset[79]);
			lettcell l = letter(d, 79);
			l.Text = "B+";
			gui.type(l, ' ');
			Assert.Equal("B+", gui.book.charset[79]);
			l.Text = "";
			gui.leave(l);
			Assert.Equal("F", gui.book.charset[79]);
			d.Close();
		}
	}
}

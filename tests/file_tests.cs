/*
 * Saves a book with savebook and reopens it the way Main opens its argument, then checks that a
 * file which is not a book leaves the current book in place, and that closing with unsaved changes
 * asks first. Files are written to the system temp folder and deleted when each test ends. Message
 * boxes are answered by gui.whenshown handlers that are set up before the call that shows them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ElreMex;
using Xunit;

namespace ElreMex.Tests
{
	public class file_tests
	{
		/// <summary>
		/// Builds a path under the system temp folder from a fixed name, so each test uses a name
		/// of its own.
		/// </summary>
		static string temp(string name)
		{
			return Path.Combine(Path.GetTempPath(), name);
		}

		[Fact]
		public void a_saved_book_opens_with_the_same_names_scores_points_weight_and_totals()
		{
			frm_main f = gui.mainwindow();
			gui.cell(0, 0, 0).Text = "Ann Lee";
			gui.cell(0, 0, 1).Text = "Bo";
			gui.book.sections[2].percent = 100;
			gui.book.sections[2].subsections[0].lbl_pval.Text = "10";
			gui.cell(2, 0, 0).Text = "8";
			gui.cell(2, 0, 1).Text = "5";
			f.haschanged = true;
			string file = temp("saved.gbk");
			f.savebook(file);
			Assert.False(f.haschanged);
			gradebook saved = gui.book;
			// As Main opens its argument.
			frm_main opened = gui.mainwindow(file, true);
			// Opening a file makes a new gradebook instead of filling the old one.
			Assert.NotSame(saved, gui.book);
			Assert.Equal(new[] { "Ann Lee", "Bo", "" }, Enumerable.Range(0, 3).Select(k => gui.cell(0, 0, k).Text));
			Assert.Equal(new[] { "8", "5", "0" }, Enumerable.Range(0, 3).Select(k => gui.cell(2, 0, k).Text));
			Assert.Equal(10, gui.book.sections[2].subsections[0].points);
			Assert.Equal("100% 2", gui.book.sections[2].btn_sec.Text);
			// Totals are worked out again when the book opens: 8 of 10 and 5 of 10, at 100%, give
			// 80 and 50.
			Assert.Equal(new[] { "80", "50", "0" }, Enumerable.Range(0, 3).Select(k => gui.cell(5, 0, k).Text));
			Assert.Equal("B-", gui.cell(5, 2, 0).Text);
			Assert.True(opened.Controls.Contains(gui.cell(5, 4, 2)));
			File.Delete(file);
		}

		[Fact]
		public void a_file_that_is_not_a_gradebook_leaves_the_book_in_place()
		{
			frm_main f = gui.mainwindow();
			gradebook g = gui.book;
			string file = temp("notabook.gbk");
			File.WriteAllText(file, "not a gradebook");
			// Both wrong content and a missing file throw from openbook, and the book and its
			// cells stay as they were.
			Assert.ThrowsAny<Exception>(() => f.openbook(file));
			Assert.ThrowsAny<Exception>(() => f.openbook(temp("missing.gbk")));
			Assert.Same(g, gui.book);
			Assert.True(f.Controls.Contains(gui.cell(2, 0, 0)));
			// Given to Main, it is reported and a new book with no file takes its place.
			gui.whenshown("MessageBoxForm", box => gui.click(box, "OK"));
			frm_main started = gui.mainwindow(file, true);
			// An empty path means the new book is tied to no file; three students means it is the
			// sample book.
			Assert.Equal("", started.path);
			Assert.Equal(3, gui.book.nstu);
			File.Delete(file);
		}

		[Fact]
		public void closing_with_unsaved_changes_asks_and_cancel_keeps_the_window()
		{
			frm_main f = gui.mainwindow();
			f.haschanged = true;
			// Cancel on the save prompt stops the close, so the form stays visible; No closes it
			// without saving.
			gui.whenshown("MessageBoxForm", box => gui.click(box, "Cancel"));
			f.Close();
			Assert.True(f.Visible);
			gui.whenshown("MessageBoxForm", box => gui.click(box, "No"));
			f.Close();
			Assert.False(f.Visible);
		}
	}
}

using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElreMex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElreMex.Tests
{
	/// <summary>
	/// What the tests share. The main window is made as Main makes it once the licence check has
	/// passed; dialogs and menus are worked through their own controls.
	/// </summary>
	static class gui
	{
		public static frm_main mainwindow(string path = "", bool load = false)
		{
			if (mygradebookmain.mainform.Visible)
			{
				mygradebookmain.mainform.haschanged = false;
				mygradebookmain.mainform.Close();
			}
			frm_main f = new frm_main(path, load);
			mygradebookmain.mainform = f;
			f.Show();
			return f;
		}

		public static gradebook book
		{
			get { return mygradebookmain.gbook; }
		}

		public static datacell cell(int sec, int col, int stu)
		{
			return book.sections[sec].subsections[col].txb_svalin[stu];
		}

		public static T ctl<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		public static void click(Control parent, string text)
		{
			button(parent, text).PerformClick();
		}

		static Button button(Control parent, string text)
		{
			foreach (Control c in parent.Controls)
			{
				Button b = c is Button && c.Text == text ? (Button)c : button(c, text);
				if (b != null)
					return b;
			}
			return null;
		}

		/// <summary>
		/// Picks a cell's menu item. Showing the menu would set its SourceControl and then wait
		/// for the mouse, so the field behind SourceControl is set here instead.
		/// </summary>
		public static void menu(datacell c, int item)
		{
			typeof(ContextMenu).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
				.First(f => f.FieldType == typeof(Control)).SetValue(c.ContextMenu, c);
			c.ContextMenu.MenuItems[item].PerformClick();
		}

		/// <summary>
		/// Types a character into a box as a key press from the keyboard reaches it.
		/// </summary>
		public static void type(TextBox box, char key)
		{
			Message m = Message.Create(box.Handle, 0x0102, (IntPtr)key, IntPtr.Zero);
			typeof(TextBox).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(box, new object[] { m });
		}

		/// <summary>
		/// Takes the focus from a box, as a click elsewhere does.
		/// </summary>
		public static void leave(Control box)
		{
			typeof(Control).GetMethod("OnLostFocus", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(box, new object[] { EventArgs.Empty });
		}

		/// <summary>
		/// Runs act on the modal dialog of the given type (or of that type name) once it is up,
		/// from a timer that its own message loop runs.
		/// </summary>
		public static void whenshown(string typename, Action<Form> act)
		{
			Timer t = new Timer();
			t.Interval = 50;
			t.Tick += delegate
			{
				Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.GetType().Name == typename && x.Visible);
				if (f == null)
					return;
				t.Stop();
				act(f);
			};
			t.Start();
		}
	}
}

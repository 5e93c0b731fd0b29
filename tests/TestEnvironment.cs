using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BelneLia.APED.Controls.Tests
{
	/// <summary>
	/// Points the settings at temporary folders before any class reads them, and answers the
	/// message boxes a job raises so that nothing waits for a person; holds the helpers the tests
	/// share to drive the forms.
	/// </summary>
	public static class TestEnvironment
	{
		static TestEnvironment()
		{
			string root = Path.Combine(Path.GetTempPath(), "aped-tests-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("APED_SQLSERVER_ROOT", Path.Combine(root, "sqlserver"));
			Environment.SetEnvironmentVariable("APED_SHARED", Path.Combine(root, "shared"));
			Environment.SetEnvironmentVariable("APED_DATABASES", Path.Combine(root, "databases.cfg"));
			Directory.CreateDirectory(Path.Combine(root, "shared"));
			Root = root;
			// A job's pages must set controls from the controls' own thread only: from a worker
			// they race with the painting (Mono then fails in GDI+ or closes every form).
			Control.CheckForIllegalCrossThreadCalls = true;
		}

		/// <summary>The temporary folder of this run.</summary>
		public static string Root { get; private set; }

		/// <summary>Call first in every test class.</summary>
		public static void Ensure() { }

		/// <summary>
		/// Runs the action while a timer closes every message box that opens, answering it with the
		/// given result; returns the texts the boxes showed.
		/// </summary>
		public static List<string> AnswerMessageBoxes(Action action, DialogResult answer = DialogResult.OK)
		{
			List<string> texts = new List<string>();
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				foreach (Form form in new List<Form>(EnumerateForms()))
				{
					if (form.GetType().Name == "MessageBoxForm")
					{
						texts.Add(AllText(form));
						form.DialogResult = answer;
						form.Close();
					}
				}
			};
			timer.Start();
			try { action(); }
			finally { timer.Stop(); timer.Dispose(); }
			return texts;
		}

		/// <summary>A left click on a cell, as the mouse gives it: down, then up on the same spot.</summary>
		public static void ClickCell(Stingray.Grid.GridControl grid, int row, int col)
		{
			System.Drawing.Rectangle cell = (System.Drawing.Rectangle)typeof(Stingray.Grid.GridControl).GetMethod("CellRect", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { row, col });
			MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
			foreach (string method in new[] { "OnMouseDown", "OnMouseUp" })
				typeof(Stingray.Grid.GridControl).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { e });
		}

		/// <summary>The field of owner named name, public or not, looked up in its type and then its base types.</summary>
		public static object Field(object owner, string name)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
				if (field != null)
					return field.GetValue(owner);
			}
			throw new ArgumentException(name);
		}

		/// <summary>The field of owner named name, as a T.</summary>
		public static T Field<T>(object owner, string name)
		{
			return (T)Field(owner, name);
		}

		/// <summary>Clicks the button in the field of owner and lets the forms handle what follows.</summary>
		public static void Click(object owner, string button)
		{
			Field<Button>(owner, button).PerformClick();
			Application.DoEvents();
		}

		/// <summary>Moves the focus as a user does, so that Enter and Leave handlers run.</summary>
		public static void Focus(object owner, string control)
		{
			Field<Control>(owner, control).Focus();
			Application.DoEvents();
		}

		/// <summary>Focuses a text box and types into it; the focus moves on later, as a user's does.</summary>
		public static void Type(object owner, string box, string text)
		{
			Focus(owner, box);
			Field<Control>(owner, box).Text = text;
		}

		/// <summary>Pumps messages until the condition holds (false after 20 s).</summary>
		public static bool WaitFor(Func<bool> condition)
		{
			DateTime end = DateTime.Now.AddSeconds(20);
			while (!condition())
			{
				if (DateTime.Now > end)
					return false;
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return true;
		}

		/// <summary>The cells of each row below the headings, joined with '|'.</summary>
		public static List<string> Rows(Stingray.Grid.GridControl grid)
		{
			List<string> rows = new List<string>();
			for (int row = 1; row <= grid.RowCount; row++)
			{
				List<string> cells = new List<string>();
				for (int col = 1; col <= grid.ColCount; col++)
					cells.Add(grid[row, col].Style.Value);
				rows.Add(string.Join("|", cells));
			}
			return rows;
		}

		/// <summary>The first control of type T below root, depth first.</summary>
		public static T Child<T>(Control root) where T : Control
		{
			foreach (Control control in root.Controls)
			{
				T found = control as T ?? Child<T>(control);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Runs action, which opens a modal form of type T: once it shows, drive acts on it, then it
		/// is closed. Message boxes are answered; their texts are returned.
		/// </summary>
		public static List<string> WithModal<T>(Action action, Action<T> drive) where T : Form
		{
			bool done = false;
			Exception failure = null;
			Timer timer = new Timer { Interval = 100 };
			timer.Tick += (s, e) =>
			{
				foreach (Form form in Application.OpenForms)
					if (form is T && form.Visible && !done)
					{
						done = true;
						try { drive((T)form); }
						catch (Exception ex) { failure = ex; }
						if (!form.IsDisposed) form.Close();
						break;
					}
			};
			timer.Start();
			List<string> texts;
			try { texts = AnswerMessageBoxes(action); }
			finally { timer.Stop(); timer.Dispose(); }
			if (failure != null) throw new Exception("While driving the dialog", failure);
			Assert.True(done, "The dialog did not show.");
			return texts;
		}

		private static IEnumerable<Form> EnumerateForms()
		{
			foreach (Form form in Application.OpenForms)
				yield return form;
		}

		private static string AllText(Control control)
		{
			System.Reflection.FieldInfo field = control.GetType().GetField("msgbox_text",
				System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			string text = control.Text + (field == null ? "" : " " + field.GetValue(control));
			foreach (Control child in control.Controls)
				text += " " + AllText(child);
			return text;
		}
	}
}

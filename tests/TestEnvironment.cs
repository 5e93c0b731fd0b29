using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace BelneLia.APED.Controls.Tests
{
	/// <summary>
	/// Points the settings at temporary folders before any class reads them, and answers the
	/// message boxes a job raises so that nothing waits for a person.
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

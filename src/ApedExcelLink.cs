using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Sends a table to the spreadsheet program: the rows are written as a tab-separated file,
	/// which is opened with the program registered for it. The link to that program is held until
	/// Release, which the owning control calls when it closes ("ReleaseExcel").
	/// </summary>
	internal class ApedExcelLink
	{
		private Process myProcess;
		private string myFile;

		/// <summary>
		/// Writes headers and rows (string[] each) to a new file named after title in the temporary
		/// folder and opens it. Returns the file written; a program that cannot be started is
		/// reported, and the file stays for the user.
		/// </summary>
		public string Show(string title, string[] headers, IList rows)
		{
			Release();
			StringBuilder text = new StringBuilder();
			text.AppendLine(string.Join("\t", headers));
			foreach (string[] row in rows)
			{
				text.AppendLine(string.Join("\t", row));
			}
			myFile = Path.Combine(Path.GetTempPath(), title + "_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".xls");
			File.WriteAllText(myFile, text.ToString(), Encoding.Unicode);
			try
			{
				ProcessStartInfo start = new ProcessStartInfo(myFile);
				start.UseShellExecute = true;
				myProcess = Process.Start(start);
			}
			catch (Exception ex)
			{
				MessageBox.Show("The table was saved as " + myFile + ", but no program could open it: " + ex.Message,
					"APED", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			return myFile;
		}

		/// <summary>
		/// Lets go of the spreadsheet program (it stays open for the user); nothing happens when no
		/// table was sent.
		/// </summary>
		public void Release()
		{
			if (myProcess != null)
			{
				myProcess.Dispose();
				myProcess = null;
			}
		}
	}
}

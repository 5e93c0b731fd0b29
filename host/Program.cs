using System;
using System.Windows.Forms;

namespace BelneLia.APED.Manager
{
	/// <summary>
	/// Starts the database manager: the shell that hosts the controls of BelneLia.APED.Controls.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new ApedManagerForm());
		}
	}
}

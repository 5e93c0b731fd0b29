/*
 * Receives DTS package callbacks; only errors produce a visible effect. OnError formats the event
 * source, code, source, description, help file and help context into a warning box. Both OnError
 * and OnQueryCancel set the cancel flag to false, so the package is never cancelled from here.
 */
using System.Windows.Forms;
using DTS;

namespace BelneLia.APED.Controls
{
	public class ApedPackageEvents : PackageEvents, IDTSStdObject
	{
		public ApedPackageEvents()
		{
		}

		#region PackageEvents members

		public void OnQueryCancel(string EventSource, ref bool pbCancel)
		{
			pbCancel = false;
		}

		public void OnStart(string EventSource)
		{
		}

		public void OnProgress(	string EventSource, 
								string ProgressDescription, 
								int PercentComplete, 
								int ProgressCountLow, 
								int ProgressCountHigh)
		{
		}

		public void OnError(	string EventSource, 
								int ErrorCode, 
								string Source, 
								string Description, 
								string HelpFile, 
								int HelpContext, 
								string IDofInterfaceWithError, 
								ref bool pbCancel)
		{
			// The six placeholders take the arguments in order. IDofInterfaceWithError is not
			// among them, so it is not shown.
			string message = "Error Copying APED Database. {0}, {1}, {2}, {3}, {4}, {5}";
			message = string.Format(message, 
									EventSource,
									ErrorCode,
									Source, 
									Description,
									HelpFile,
									HelpContext);

			MessageBox.Show(message, "Error Copying APED Database.", System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning); 
			pbCancel = false;
		}

		public void OnFinish(string EventSource)
		{
		}

		#endregion

	}
}

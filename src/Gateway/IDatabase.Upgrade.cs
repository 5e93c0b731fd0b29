using System.Collections;
using System.ComponentModel;

namespace BelneLia.APED.Controls
{
	public partial interface IDatabase
	{
		/// <summary>
		/// Brings the schema from fromVersion up to toVersion (product-year versions, e.g.
		/// 2006.0 to 2006.5): adds what is missing, keeps the data.
		/// </summary>
		void UpgradeDatabaseSchema(double fromVersion, double toVersion);
		/// <summary>
		/// Brings the stored content up to date after a schema upgrade. credentials[0] is the user
		/// name, [1] the password; progress goes to worker.ReportProgress(percent, string message).
		/// </summary>
		void UpgradeDatabaseContent(ArrayList credentials, BackgroundWorker worker, DoWorkEventArgs e);
	}
}

using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using SqlServerStandIn;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// IDatabase.UpgradeDatabaseSchema / UpgradeDatabaseContent: adds the tables a database lacks
	/// and rebuilds the databank bookkeeping of its sundry data.
	/// </summary>
	public partial class SqlServerDatabase
	{
		/// <summary>
		/// Adds the missing tables of this part and raises DatabaseVersion to toVersion (rounded up
		/// to a whole year, e.g. 2006.5 to 2007) and Version to the current schema release; never
		/// lowers either.
		/// </summary>
		public void UpgradeDatabaseSchema(double fromVersion, double toVersion)
		{
			if (toVersion < fromVersion) throw new GatewayException("Cannot upgrade a database from version " + fromVersion + " down to " + toVersion + ".");
			Run(() =>
			{
				CreateDataSchema(Connection);
				int target = (int)Math.Ceiling(toVersion);
				if (DatabaseVersion < target) SetInfo("DatabaseVersion", target.ToString(CultureInfo.InvariantCulture));
				if (Version < ApedGlobal.APED_DB_SCHEMA_MAX_RELEASE_NUMBER)
					SetInfo("Version", ApedGlobal.APED_DB_SCHEMA_MAX_RELEASE_NUMBER.ToString(CultureInfo.InvariantCulture));
				return target;
			});
		}

		/// <summary>
		/// Checks the login (credentials[0] user, "" for Windows authentication; [1] password) on
		/// the database's server, then per databank brings its sundry-data entries in line with
		/// the values it holds: a PureDatabankInfoObject while it holds pure values, the binary and
		/// pair parameters it holds in its InteractionParameterDatabankInformationObject. Reports
		/// (percent, message) to worker; stops with e.Cancel when cancellation is pending.
		/// </summary>
		public void UpgradeDatabaseContent(ArrayList credentials, BackgroundWorker worker, DoWorkEventArgs e)
		{
			string user = credentials != null && credentials.Count > 0 ? credentials[0] as string : null;
			string password = credentials != null && credentials.Count > 1 ? credentials[1] as string : null;
			try
			{
				ApedServerHost.Authenticate(DataSource, user, password);
			}
			catch (Exception ex)
			{
				Report(worker, -1, ex.Message);
				throw new GatewayException(ex.Message, ex);
			}
			IDatabankCollection databanks;
			EnumerateDatabanks(out databanks);
			int done = 0;
			foreach (IDatabank databank in databanks)
			{
				if (worker != null && worker.CancellationPending)
				{
					if (e != null) e.Cancel = true;
					return;
				}
				Report(worker, done * 100 / databanks.Count, "Upgrading databank " + databank.Name);
				UpgradeDatabankInfo(databank);
				done++;
			}
			Report(worker, 100, "Database " + Alias + " has been upgraded.");
		}

		private static void Report(BackgroundWorker worker, int percent, string message)
		{
			if (worker != null && worker.WorkerReportsProgress) worker.ReportProgress(percent, message);
		}

		private void UpgradeDatabankInfo(IDatabank databank)
		{
			string pureKey = PureDatabankInfoObject.GetSundryDataTableEntryName(databank.Name);
			if (!CheckDatabankHasPurePropertyValues(databank)) DeleteItem(pureKey);
			else if (GetItem(pureKey) == null)
			{
				PureDatabankInfoObject pure = new PureDatabankInfoObject(databank.Name);
				pure.DatabankType = pure.DisplayNameMM = pure.Password = databank.Name;
				pure.Product = "";
				pure.PromptMM = databank.Description ?? databank.Name;
				UpdateItem(pure);
			}
			ArrayList parameters = ReadProperties("Id IN (SELECT PropertyId FROM PropertyValue WHERE DatabankId = @p0 AND Kind IN (@p1, @p2))",
				DatabankId(databank), KindBinary, KindPair);
			InteractionParameterDatabankInformationObject old = GetItem(databank.Name) as InteractionParameterDatabankInformationObject;
			if (parameters.Count == 0)
			{
				if (old != null) DeleteItem(databank.Name);
				return;
			}
			InteractionParameterDatabankInformationObject info = new InteractionParameterDatabankInformationObject(databank.Name, null);
			foreach (IProperty parameter in parameters)
			{
				InteractionParameterDatabankInformationObject.GammaModelParameterInformation entry =
					new InteractionParameterDatabankInformationObject.GammaModelParameterInformation();
				entry.ParameterName = parameter.Name;
				int kept = old == null ? -1 : old.ParameterInfoList.IndexOf(entry);
				if (kept >= 0) entry = (InteractionParameterDatabankInformationObject.GammaModelParameterInformation)old.ParameterInfoList[kept];
				else entry.VaporModelName = entry.GammaModelName = "ALL";
				info.ParameterInfoList.Add(entry);
			}
			UpdateItem(info);
		}
	}
}

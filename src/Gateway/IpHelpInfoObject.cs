namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Looks up the stored regression information of a binary parameter value in the sundry
	/// data of Database.
	/// </summary>
	public class IpHelpInfoObject : IIpHelpInfoObject
	{
		private IDatabase myDatabase;
		private IpRegressHelpInfo myInfo;

		public IpHelpInfoObject()
		{
		}

		public IDatabase Database
		{
			get { return myDatabase; }
			set { myDatabase = value; }
		}

		/// <summary>
		/// Loads the information of (databank, parameter, i, j). False, with a null status, when
		/// none is stored or the database keeps no sundry data.
		/// </summary>
		public bool FetchExistingHelpInfo(string databankName, string parameterName, string compoundI, string identifierI,
			string compoundJ, string identifierJ, out string regressionStatus)
		{
			regressionStatus = null;
			myInfo = null;
			ISupportsSundryData sundry = myDatabase as ISupportsSundryData;
			if (sundry == null) return false;
			myInfo = sundry.SundryDataManager.GetItem(IpRegressHelpInfo.GetSundryDataTableEntryName(databankName, parameterName,
				compoundI, identifierI, compoundJ, identifierJ)) as IpRegressHelpInfo;
			if (myInfo == null) return false;
			regressionStatus = myInfo.Status;
			return true;
		}

		public IpHelpInfoType ParamType
		{
			get { return myInfo == null ? (IpHelpInfoType)(-1) : myInfo.ParamType; }
		}

		public IApedVleIpRegressHelpInfo VleInfo
		{
			get { return Of(IpHelpInfoType.IpHelpInfoTypeVLE); }
		}

		public IApedLleIpRegressHelpInfo LleInfo
		{
			get { return Of(IpHelpInfoType.IpHelpInfoTypeLLE); }
		}

		public IApedHenryIpRegressHelpInfo HenryInfo
		{
			get { return Of(IpHelpInfoType.IpHelpInfoTypeHenry); }
		}

		/// <summary>The stored information when it comes from NIST data.</summary>
		public object NistInfo
		{
			get { return Of(IpHelpInfoType.IpHelpInfoTypeNIST); }
		}

		private IpRegressHelpInfo Of(IpHelpInfoType type)
		{
			return myInfo != null && myInfo.ParamType == type ? myInfo : null;
		}
	}
}

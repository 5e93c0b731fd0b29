/*
 * Holds the stored regression record of one binary parameter value: the identity fields given at
 * construction, the regression kind, status, units and sigma, and a limit and a deviation object
 * for each of temperature, pressure, X, X1, X2 and Henry. The record is filed in the sundry data
 * under the string from GetSundryDataTableEntryName, and Key rebuilds that string from its own
 * fields. IpHelpInfoObject.FetchExistingHelpInfo builds the same key to read the record back, then
 * uses ParamType to decide which of its views returns it.
 */
namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Stored regression information of one binary parameter value (databank, parameter,
	/// compound i and j with the identifiers they are named in), kept in the sundry data under
	/// GetSundryDataTableEntryName. Limits and deviations are never null.
	/// </summary>
	public class IpRegressHelpInfo : IDatabaseObject, IApedVleIpRegressHelpInfo, IApedLleIpRegressHelpInfo, IApedHenryIpRegressHelpInfo
	{
		/// <summary>
		/// The six identity fields can only be set here. Each limit and deviation object is created
		/// empty, with all of its members null, so readers can go into them without a null check.
		/// </summary>
		public IpRegressHelpInfo(string databankName, string parameterName, string compoundI, string identifierI,
			string compoundJ, string identifierJ)
		{
			DatabankName = databankName;
			ParameterName = parameterName;
			CompoundI = compoundI;
			IdentifierI = identifierI;
			CompoundJ = compoundJ;
			IdentifierJ = identifierJ;
			Temp_Limits = new IpRegressLimits();
			Pres_Limits = new IpRegressLimits();
			X_Limits = new IpRegressLimits();
			X1_Limits = new IpRegressLimits();
			X2_Limits = new IpRegressLimits();
			Henry_Limits = new IpRegressLimits();
			Temp_Deviation = new IpRegressDeviation();
			Pres_Deviation = new IpRegressDeviation();
			X_Deviation = new IpRegressDeviation();
			X1_Deviation = new IpRegressDeviation();
			X2_Deviation = new IpRegressDeviation();
			Henry_Deviation = new IpRegressDeviation();
		}

		/// <summary>The sundry-data key of the regression information of one parameter value.</summary>
		public static string GetSundryDataTableEntryName(string databankName, string parameterName, string compoundI,
			string identifierI, string compoundJ, string identifierJ)
		{
			// The parts go in a fixed order with each identifier before its compound, e.g. ("DB",
			// "P", "A", "NAME", "B", "CASRN") gives "IpHelpInfo|DB|P|NAME|A|CASRN|B". string.Join
			// writes a null part as an empty one. Swapping i and j gives a different key.
			return string.Join("|", new string[] { "IpHelpInfo", databankName, parameterName, identifierI, compoundI, identifierJ, compoundJ });
		}

		/// <summary>
		/// This must match the key the record was stored under, so the identity fields it reads
		/// have private setters and are fixed after construction.
		/// </summary>
		internal string Key
		{
			get { return GetSundryDataTableEntryName(DatabankName, ParameterName, CompoundI, IdentifierI, CompoundJ, IdentifierJ); }
		}

		public string DatabankName { get; private set; }
		public string ParameterName { get; private set; }
		public string CompoundI { get; private set; }
		public string IdentifierI { get; private set; }
		public string CompoundJ { get; private set; }
		public string IdentifierJ { get; private set; }
		/// <summary>
		/// IpHelpInfoObject returns this record from VleInfo, LleInfo, HenryInfo or NistInfo only
		/// when this value matches.
		/// </summary>
		public IpHelpInfoType ParamType { get; set; }
		/// <summary>Regression status text.</summary>
		public string Status { get; set; }
		public string TUnit { get; set; }
		public string PUnit { get; set; }
		public double? Sigma { get; set; }
		/// <summary>
		/// The limit and deviation objects are never replaced. Callers fill them by setting their
		/// members in place.
		/// </summary>
		public IpRegressLimits Temp_Limits { get; private set; }
		public IpRegressLimits Pres_Limits { get; private set; }
		public IpRegressLimits X_Limits { get; private set; }
		public IpRegressLimits X1_Limits { get; private set; }
		public IpRegressLimits X2_Limits { get; private set; }
		public IpRegressLimits Henry_Limits { get; private set; }
		public IpRegressDeviation Temp_Deviation { get; private set; }
		public IpRegressDeviation Pres_Deviation { get; private set; }
		public IpRegressDeviation X_Deviation { get; private set; }
		public IpRegressDeviation X1_Deviation { get; private set; }
		public IpRegressDeviation X2_Deviation { get; private set; }
		public IpRegressDeviation Henry_Deviation { get; private set; }
	}
}

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Regression information of a binary parameter value; the *Info member of ParamType's kind
	/// is the one filled.
	/// </summary>
	public interface IIpHelpInfoObject
	{
		IpHelpInfoType ParamType { get; }
		IApedVleIpRegressHelpInfo VleInfo { get; }
		IApedLleIpRegressHelpInfo LleInfo { get; }
		IApedHenryIpRegressHelpInfo HenryInfo { get; }
	}
}

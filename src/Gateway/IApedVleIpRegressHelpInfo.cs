namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Conditions and fit quality of a VLE regression.
	/// </summary>
	public interface IApedVleIpRegressHelpInfo
	{
		string TUnit { get; }
		string PUnit { get; }
		double? Sigma { get; }
		IpRegressLimits Temp_Limits { get; }
		IpRegressLimits Pres_Limits { get; }
		IpRegressLimits X_Limits { get; }
		IpRegressDeviation Temp_Deviation { get; }
		IpRegressDeviation Pres_Deviation { get; }
		IpRegressDeviation X_Deviation { get; }
	}
}

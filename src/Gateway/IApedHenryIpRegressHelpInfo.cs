namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Conditions and fit quality of a Henry's constant regression.
	/// </summary>
	public interface IApedHenryIpRegressHelpInfo
	{
		string TUnit { get; }
		string PUnit { get; }
		double? Sigma { get; }
		IpRegressLimits Temp_Limits { get; }
		IpRegressLimits Pres_Limits { get; }
		IpRegressLimits X_Limits { get; }
		IpRegressLimits Henry_Limits { get; }
		IpRegressDeviation Henry_Deviation { get; }
	}
}

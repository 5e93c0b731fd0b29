namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Conditions and fit quality of an LLE regression.
	/// </summary>
	public interface IApedLleIpRegressHelpInfo
	{
		string TUnit { get; }
		double? Sigma { get; }
		IpRegressLimits Temp_Limits { get; }
		IpRegressLimits X1_Limits { get; }
		IpRegressLimits X2_Limits { get; }
		IpRegressDeviation X1_Deviation { get; }
		IpRegressDeviation X2_Deviation { get; }
	}
}

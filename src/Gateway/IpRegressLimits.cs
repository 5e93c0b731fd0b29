namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Range of one regressed quantity; an unknown bound is null.
	/// </summary>
	public class IpRegressLimits
	{
		public double? Lower { get; set; }
		public double? Upper { get; set; }
	}
}

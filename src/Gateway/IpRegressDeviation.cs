namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Deviation of a regression for one quantity: number of points, average absolute relative
	/// (%), average absolute and maximum deviation; unknown members are null.
	/// </summary>
	public class IpRegressDeviation
	{
		public int? Npoints { get; set; }
		public double? Aard { get; set; }
		public double? Aad { get; set; }
		public double? MaxDeviation { get; set; }
	}
}

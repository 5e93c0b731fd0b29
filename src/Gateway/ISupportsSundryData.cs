namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A database that offers the ISundryDataManager.
	/// </summary>
	public interface ISupportsSundryData
	{
		ISundryDataManager SundryDataManager { get; }
	}
}

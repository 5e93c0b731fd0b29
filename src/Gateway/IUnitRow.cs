namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A unit set (quantity type) and its default unit of measure.
	/// </summary>
	public interface IUnitRow
	{
		string UnitRowName { get; }
		string DefaultUOM { get; }
	}
}

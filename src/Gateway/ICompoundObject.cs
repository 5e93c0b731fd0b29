namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A compound object of the data layer.
	/// </summary>
	public interface ICompoundObject
	{
	}
}

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A database that offers the IPropertyManager.
	/// </summary>
	public interface ISupportsProperties
	{
		IPropertyManager PropertyManager { get; }
	}
}

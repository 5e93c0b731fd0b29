namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A database that offers the IPropertyValueManager.
	/// </summary>
	public interface ISupportsPropertyValues
	{
		IPropertyValueManager PropertyValueManager { get; }
	}
}

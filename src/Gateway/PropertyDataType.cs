namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Storage type of a property. Each of the three groups has three names sharing one value:
	/// text, floating point and solid.
	/// </summary>
	public enum PropertyDataType
	{
		Text = 0,
		Integer4 = Text,
		String = Text,
		Float = 1,
		Real8 = Float,
		Primary = Float,
		IsSolid = 2,
		Real4 = IsSolid,
		Secondary = IsSolid
	}
}

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Constants shared by the wizard forms.
	/// </summary>
	public static class CCommon
	{
		public const string EmptyString = "";
	}
}

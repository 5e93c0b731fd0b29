namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Page indexes of the compound tab control: the view page is added first, the edit page second.
	/// </summary>
	public enum TAB_CON
	{
		eView = 0,
		eEdit = 1
	}
}

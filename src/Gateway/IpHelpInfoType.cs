namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Kind of regression behind a binary parameter value. Both spellings are in use and share
	/// their values.
	/// </summary>
	public enum IpHelpInfoType
	{
		IpHelpInfoTypeVLE = 0,
		ipTypeVLE = 0,
		IpHelpInfoTypeLLE = 1,
		ipTypeLLE = 1,
		IpHelpInfoTypeHenry = 2,
		ipTypeHENRY = 2,
		IpHelpInfoTypeNIST = 3
	}
}

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A database that offers the ICitationManager.
	/// </summary>
	public interface ISupportsCitations
	{
		ICitationManager CitationManager { get; }
	}
}

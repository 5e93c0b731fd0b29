using System.Collections;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Creates databanks in a database.
	/// </summary>
	public interface IDatabankManager
	{
		/// <summary>
		/// Creates an empty databank. dataTypes (InteractionType values) declares what it will hold;
		/// null leaves that to its contents. Throws GatewayException when the name is taken.
		/// </summary>
		IDatabank AddDatabank(string name, ICollection dataTypes, string description);
	}
}

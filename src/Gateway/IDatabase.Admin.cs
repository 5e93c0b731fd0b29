namespace BelneLia.APED.Controls
{
	public partial interface IDatabase
	{
		/// <summary>True when the database has no creator password, so its security cannot be changed.</summary>
		bool isPublic { get; }
		/// <summary>True when password is the creator password given when the database was created.</summary>
		bool ConfirmCreatorsPwd(string password);
	}
}

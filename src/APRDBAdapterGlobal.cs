namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Constants of the database versions (IDatabase.DatabaseVersion).
	/// </summary>
	public static class APRDBAdapterGlobal
	{
		/// <summary>The database version without reaction support.</summary>
		public const int APV20_NONE = 2006;
	}
}

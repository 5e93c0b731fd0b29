namespace BelneLia.APED.Controls
{
	/// <summary>
	/// A databank row of a SqlServerDatabase.
	/// </summary>
	internal sealed class SqlServerDatabank : IDatabank
	{
		private SqlServerDatabase myDatabase;
		private long myId;
		private string myName;
		private string myDescription;

		internal SqlServerDatabank(SqlServerDatabase database, long id, string name, string description)
		{
			myDatabase = database;
			myId = id;
			myName = name;
			myDescription = description;
		}

		/// <summary>Row id in the Databank table.</summary>
		internal long Id
		{
			get { return myId; }
		}

		public string Name
		{
			get { return myName; }
		}

		public string Description
		{
			get { return myDescription; }
		}

		public IDatabase Database
		{
			get { return myDatabase; }
		}

		/// <summary>Stores the description; updated is false when it could not be stored.</summary>
		public void UpdateDatabankDescription(string description, out bool updated)
		{
			try
			{
				updated = myDatabase.UpdateDatabankDescription(myId, description);
			}
			catch (GatewayException)
			{
				updated = false;
			}
			if (updated) myDescription = description;
		}
	}
}

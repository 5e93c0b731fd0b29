/*
 * Provides the IApedDatabanks operations for adding and cloning databanks and cloning a whole
 * database. The add and clone-databank methods set their out databank to null, and CloneDatabase
 * returns without touching either database.
 */
using System.Collections;
using System.Windows.Forms;


namespace BelneLia.APED.Controls
{
	public class ApedDatabanks : IApedDatabanks
	{
		public ApedDatabanks()
		{
		}

		public void AddDatabank(ref IDatabase database, string name, string description, ICollection dataTypes, out IDatabank databank)
		{
			databank = null;
		}

		public void CloneDatabase(IDatabase sourceDatabase, ref IDatabase targetDatabase)
		{
		}

		public void CloneDatabank(	IDatabank		sourceDatabank, 
									ref IDatabase	targetDatabase,
									string			targetDatabankName,
									string			targetDatabankDescription,
									out IDatabank	targetDatabank)
		{
			targetDatabank = null;
		}
	}
}

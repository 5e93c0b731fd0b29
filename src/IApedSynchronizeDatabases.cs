/*
 * Offers three bool-returning sync calls, for a database, a single databank or a collection. Each
 * takes its target by ref, so an implementer may replace it.
 */
using System.Collections;

namespace BelneLia.APED.Controls
{
	public interface IApedSynchronizeDatabases
	{
		bool SynchronizeDatabases(IDatabase sourceDatabase, ref IDatabase targetDatabase);
		bool SynchronizeDatabank(IDatabank sourceDatabank, ref IDatabank targetDatabank);
		bool SynchronizeDatabanks(ICollection sourceDatabanks, ref ICollection targetDatabanks);
	}
}

/*
 * Provides the IApedCompounds add and clone operations for compounds. Both methods only set their
 * out compound to null and return, without reading their arguments or changing the database.
 */
using System.Collections;
using System.Windows.Forms;


namespace BelneLia.APED.Controls
{
	public class ApedCompounds : IApedCompounds
	{
		public ApedCompounds()
		{
		}

		public void AddCompound(ref IDatabase database, string name, string alias, string CASNumber, ICollection databanks, out IFoundCompounds compound)
		{
			compound = null;
		}

		public void CloneCompound(ICompound sourceCompound, IDatabank sourceDatabank, ICollection sourceProperties, IDatabank targetDatabank, ref IDatabase targetDatabase, string targetCompoundName, string targetCompoundAlias, out IFoundCompounds targetCompound)
		{
			targetCompound = null;
		}
	}
}

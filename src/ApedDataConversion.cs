/*
 * Provides the IApedDataConversion entry points for converting data files and structure data into
 * databanks. Every method returns false without reading its inputs. The three methods with an out
 * databank or collection set it to null, so a caller must check the bool result before using any
 * output.
 */
using System.Collections;

namespace BelneLia.APED.Controls
{
	public class ApedDataConversion : IApedDataConversion
	{
		public ApedDataConversion()
		{
		}

		public bool ConvertDFMSAndMMTBSFile(ref IDatabase database, string userPassword, string dataFile, out IDatabank databank)
		{
			databank = null;

			return false;
		}

		public bool ConvertDFMSAndMMTBSFiles(ref IDatabase database, string userPassword, ICollection dataFiles, out ICollection databanks)
		{
			databanks = null;

			return false;
		}

		public bool ConvertLSTFiles(ref IDatabase database, string userPassword, ICollection dataFiles, out ICollection databanks)
		{
			databanks = null;

			return false;
		}

		public bool ConvertMoleStructData(ref IDatabase database, string userPassword, ICollection moleStructData)
		{
			return false;
		}

		/// <summary>
		/// This method takes a plain databank list instead of a ref database and has no out value,
		/// but it likewise returns false.
		/// </summary>
		public bool ConvertDIPPRData(ArrayList databankLst, string userPassword, ICollection DIPPRData)
		{
			return false;
		}
	}
}

// Stands in for BelneLia.APED.DipprData.Connections, the maker's transfer of DIPPR data (an Access
// database, and citations.mdb) into a databank: a plain reader of a small text form of the
// same tables that writes through the project's data layer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using BelneLia.APED.APropDataConvertor;
using BelneLia.APED.Controls;

namespace BelneLia.APED.DipprData
{
	/// <summary>
	/// Reads a DIPPR file, text with one record per line ("/*" or "#" starts a comment, "quoted
	/// text" is one word):
	///   COMPONENT id name            a DIPPR component and the NAME of the compound it is
	///   NOTE id property text        (table Notes: becomes the notes of the compound's value)
	///   REFERENCE id property name   (table References: the value's citation)
	///   ERROR id property text       (table Errors: the value's uncertainty)
	///   CITATION name [title [authors [journal [date]]]]   (citations.mdb)
	/// Only values already stored in the databank receive notes, references and errors. A file
	/// that cannot be read, such as a real Access database, throws a "Fatal error".
	/// </summary>
	public class Connections
	{
		private IDatabase myDatabase;
		private string myFile;
		private List<string[]> myRecords = new List<string[]>();

		public Connections()
		{
		}

		/// <summary>Reads the file and keeps the database and databank it goes to.</summary>
		public void SetDbConnections(string mdbPath, IDatabase target, string databankName)
		{
			myDatabase = target;
			myFile = mdbPath;
			myRecords.Clear();
			string text;
			try
			{
				text = File.ReadAllText(mdbPath);
			}
			catch (Exception ex)
			{
				if (!(ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException))
					throw;
				throw new GatewayException("Fatal error: the DIPPR file " + mdbPath + " cannot be read: " + ex.Message);
			}
			if (text.IndexOf('\0') >= 0)
				throw new GatewayException("Fatal error: " + mdbPath + " is not a DIPPR data file this program reads.");
			string[] lines = text.Replace("\r\n", "\n").Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line == "" || line.StartsWith("/*") || line.StartsWith("#"))
					continue;
				List<string> w = Processor.Words(line);
				w[0] = w[0].ToUpperInvariant();
				int need = w[0] == "COMPONENT" ? 3 : w[0] == "CITATION" ? 2 : w[0] == "NOTE" || w[0] == "REFERENCE" || w[0] == "ERROR" ? 4 : -1;
				if (need < 0 || w.Count < need)
					throw new GatewayException("Fatal error: " + mdbPath + " line " + (i + 1) + " is not a DIPPR record.");
				if (w[0] == "NOTE")
					w = new List<string> { w[0], w[1], w[2], string.Join(" ", w.GetRange(3, w.Count - 3).ToArray()) };
				myRecords.Add(w.ToArray());
			}
		}

		/// <summary>Adds the file's citations that the database lacks.</summary>
		public void TransferExtraCitations()
		{
			foreach (string[] r in myRecords)
				if (r[0] == "CITATION")
				{
					List<string> w = new List<string>(r);
					Processor.AddCitation(myDatabase, r[1], Processor.Word(w, 2), Processor.Word(w, 3), Processor.Word(w, 4), Processor.Word(w, 5));
				}
		}

		/// <summary>
		/// One string[] { DIPPR id, compound NAME } per component; the NAME is "" when the compound
		/// is not in the databank or the client is not "Aped".
		/// </summary>
		public void GetComponents(string clientProgram, string databankName, ref ArrayList cids)
		{
			cids = new ArrayList();
			ICollection compounds = null;
			((ISupportsCompounds)myDatabase).CompoundManager.GetAllCompounds(Databank(databankName), ref compounds);
			Hashtable names = new Hashtable(StringComparer.OrdinalIgnoreCase);
			foreach (ICompound compound in compounds == null ? new ArrayList() : compounds)
				names[compound.Compound1Name] = compound;
			foreach (string[] r in myRecords)
				if (r[0] == "COMPONENT")
					cids.Add(new string[] { r[1], clientProgram == "Aped" && names.ContainsKey(r[2]) ? r[2] : "" });
		}

		/// <summary>Moves the component's rows of table Notes, References or Errors onto its values in the databank.</summary>
		public void TransferSundryData(string table, string databankName, string[] cid)
		{
			string record = table == "Notes" ? "NOTE" : table == "References" ? "REFERENCE" : table == "Errors" ? "ERROR" : null;
			if (record == null)
				throw new GatewayException("The DIPPR table " + table + " is not transferred.");
			IDatabank databank = Databank(databankName);
			IPropertyValueManager manager = ((ISupportsPropertyValues)myDatabase).PropertyValueManager;
			ICollection values = null;
			manager.GetAllUnaryPropertyValues(databank, cid[1], "NAME", ref values);
			foreach (string[] r in myRecords)
			{
				if (r[0] != record || r[1] != cid[0])
					continue;
				foreach (IPropertyValue stored in values == null ? new ArrayList() : values)
				{
					if (!string.Equals(stored.Property.Name, r[2], StringComparison.OrdinalIgnoreCase))
						continue;
					IPropertyValue value = stored;
					ICitation citation = stored.Citation;
					if (record == "REFERENCE")
					{
						Processor.AddCitation(myDatabase, r[3], r[3], "", "", "");
						SortedList all = null;
						((ISupportsCitations)myDatabase).CitationManager.GetAllCitations(ref all);
						citation = (ICitation)all[r[3]];
					}
					manager.UpdatePropertyValue(ref value, true, stored.Value, record == "ERROR" ? r[3] : stored.Uncertainty,
						record == "ERROR" ? "DIPPR" : stored.UncertaintySource, stored.DataSourceType, citation, record == "NOTE" ? r[3] : stored.Notes);
				}
			}
		}

		private IDatabank Databank(string name)
		{
			IDatabankCollection databanks;
			myDatabase.EnumerateDatabanks(out databanks);
			IDatabank databank = databanks == null ? null : databanks[name.Trim()];
			if (databank == null)
				throw new GatewayException("The databank " + name + " is not in the database " + myDatabase.Alias + ".");
			return databank;
		}
	}
}

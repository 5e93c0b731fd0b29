// Stands in for BelneLia.APED.APropDataConvertor.Processor, the maker's importer of legacy data
// files (DFMS .inp, MMTBS .dat, list .lst, structure and NIST files, .aprdts transfer scripts): a
// plain reader of one small text format that writes through the project's data layer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using BelneLia.APED.Controls;

namespace BelneLia.APED.APropDataConvertor
{
	/// <summary>
	/// Imports data files into a database. A data file, whatever its extension, is text with one
	/// statement per line ("/*" or "#" starts a comment, "quoted text" is one word):
	///   DATABANK name [description]     databank of what follows, created when missing; without
	///                                   one the file name (upper case); a merge databank replaces both
	///   UNITROW name default-unit       (rcunits.dat)
	///   PROPERTY name UNARY|GLOBAL|BINARY|PAIR|TERNARY FLOAT|TEXT elements unit-rows|* [description]
	///                                   (pplcdefs*.dat; unit rows separated by commas, one per element)
	///   LABELS name label ...           the element labels of a defined property, one per element
	///   VALUELIST name value ...        the values a global text property takes (e.g. COMPCLASS's classes)
	///                                   LABELS and VALUELIST leave labels or values already stored
	///   COMPOUND name [alias [casrn]]
	///   CITATION name [title [authors [journal [date]]]]
	///   Report for PROP (SI Units) from DATABANK in DATABASE   values as CreatePropertyReportFile writes
	///                                   them: an optional "COMPONENT label ..." line, then one row per
	///                                   compound "name value ..." (binary: "name-i name-j value ...";
	///                                   pair: "member-i member-j value ...", a member being a compound
	///                                   or an ion pair "CATION ANION"), up to a blank line
	///   REACTNS ADD name                as CreateReactReportFile writes it: type, species count, one
	///                                   "species coefficient [flag]" line each, then "*" or a line of
	///                                   equilibrium constants and a basis line
	///   STRUCTURE name                  followed by the compound's MDL molfile up to "M  END"
	/// A list file (.lst) holds set name=value and include "path" lines (%name% is replaced; a
	/// relative path is taken from the list's folder). A missing or unreadable file, or one whose
	/// first line is no statement, is a fatal error.
	/// </summary>
	public class Processor
	{
		private static readonly string[] Keywords = { "DATABANK", "UNITROW", "PROPERTY", "LABELS", "VALUELIST", "COMPOUND", "CITATION", "REPORT", "REACTNS", "STRUCTURE" };

		private string myLogPath;
		private ReaderLog myLog;
		private bool mybStopOnError = false;
		private bool mybUpdateExisting = false;
		private bool mybClosed = true;
		private IDatabase myDatabase;
		private IDatabank myMergeDatabank;
		private IDatabank myDatabank;
		private string myFileDatabank;
		private IIdentifier myName, myAlias, myCasrn;
		private Dictionary<string, ICompound> myCompounds;
		private int myFiles, myErrors, myWritten;

		/// <summary>Logs to DataConversion.log in the shared folder.</summary>
		public Processor() : this(Path.Combine(GlobalControl.sharedFilePath, "DataConversion.log"))
		{
		}

		public Processor(string errorLogPath)
		{
			myLogPath = errorLogPath;
			myLog = new ReaderLog(errorLogPath, ReaderLog.LogType.All);
		}

		/// <summary>How much is logged; bStopOnError ends a file at its first error; logFile ("" = keep) redirects the log.</summary>
		public void SetErrorLog(ReaderLog.LogType logType, bool bStopOnError, string logFile)
		{
			if (!string.IsNullOrEmpty(logFile))
				myLogPath = logFile;
			myLog = new ReaderLog(myLogPath, logType);
			mybStopOnError = bStopOnError;
		}

		/// <summary>
		/// Writes into a connected database; bUpdateExisting replaces values already stored (else
		/// they are kept and logged). False when the database cannot be written.
		/// </summary>
		public bool CreateDBwriter(IDatabase database, bool bUpdateExisting)
		{
			myDatabase = null;
			try
			{
				if (!(database is IDatabankManager && database is ISupportsCompounds && database is ISupportsProperties && database is ISupportsPropertyValues))
					throw new GatewayException("The database cannot take imported data.");
				IDatabankCollection databanks;
				database.EnumerateDatabanks(out databanks);
				ICompoundManager compounds = ((ISupportsCompounds)database).CompoundManager;
				compounds.GetIdentifier("NAME", ref myName);
				compounds.GetIdentifier("ALIAS", ref myAlias);
				compounds.GetIdentifier("CASRN", ref myCasrn);
			}
			catch (GatewayException ex)
			{
				myLog.Error("Error: no writer for the database " + (database == null ? "" : database.Alias) + ": " + ex.Message);
				return false;
			}
			myDatabase = database;
			mybUpdateExisting = bUpdateExisting;
			myCompounds = new Dictionary<string, ICompound>(StringComparer.OrdinalIgnoreCase);
			// The error texts and counts in GlobalControl tell of this conversion only.
			GlobalControl.geError = GlobalControl.eError = "";
			GlobalControl.iAlready = GlobalControl.iObject = GlobalControl.iAll = 0;
			return true;
		}

		/// <summary>Connects to the database first; false when that fails.</summary>
		public bool CreateDBwriter(string alias, string dataSource, string databaseName, string userName, string password,
			DatabaseProviderType providerType, bool bUpdateExisting)
		{
			SqlServerDatabase database = new SqlServerDatabase();
			try
			{
				if (!database.Connect(alias, dataSource, userName, password, databaseName))
					throw new GatewayException("The database " + databaseName + " on " + dataSource + " cannot be opened.");
			}
			catch (GatewayException ex)
			{
				myLog.Error("Error: " + ex.Message);
				return false;
			}
			return CreateDBwriter(database, bUpdateExisting);
		}

		/// <summary>All data goes into this databank; null lets each file name its own.</summary>
		public void SetDatabankToMergeData(IDatabank databank)
		{
			myMergeDatabank = databank;
		}

		/// <summary>
		/// Imports one file (a list file: every file it includes). error is "" when all went well,
		/// starts with "Fatal error" when a file could not be read, else tells how many errors the log holds.
		/// </summary>
		public void ProcessFile(string path, ref string error)
		{
			error = "";
			mybClosed = false;
			int errors = myErrors;
			string fatal = myDatabase == null ? "Fatal error: no database to write " + path + " to." : Read(path, 0);
			if (fatal != null)
			{
				myLog.Error(fatal);
				error = fatal;
			}
			else if (myErrors > errors)
				error = (myErrors - errors) + " error(s) in " + path + "; see the log " + myLogPath + ".";
		}

		/// <summary>Writes the summary of the files imported since the last call; a second call writes nothing.</summary>
		public void CloseErrorLog()
		{
			if (mybClosed)
				return;
			mybClosed = true;
			myLog.File("Import finished: " + myFiles + " file(s), " + myWritten + " item(s) written, " + myErrors + " error(s).");
			myFiles = myErrors = myWritten = 0;
		}

		/// <summary>Returns the fatal error, or null.</summary>
		private string Read(string path, int depth)
		{
			string text;
			try
			{
				if (Path.DirectorySeparatorChar == '/')
					path = path.Replace('\\', '/');
				if (!File.Exists(path))
					return "Fatal error: the file " + path + " does not exist.";
				text = File.ReadAllText(path);
			}
			catch (Exception ex)
			{
				if (!(ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException))
					throw;
				return "Fatal error: the file " + path + " cannot be read: " + ex.Message;
			}
			if (text.IndexOf('\0') >= 0)
				return "Fatal error: " + path + " is not a text data file.";
			string[] lines = text.Replace("\r\n", "\n").Split('\n');
			if (Path.GetExtension(path).ToLowerInvariant() == ".lst")
				return depth > 8 ? "Fatal error: " + path + " includes itself." : ReadList(path, lines, depth);

			myFiles++;
			myLog.File("Processing " + path);
			myDatabank = null;
			myFileDatabank = Path.GetFileNameWithoutExtension(path).ToUpperInvariant();
			int errors = myErrors, written = myWritten;
			bool first = true;
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line == "" || line.StartsWith("/*") || line.StartsWith("#"))
					continue;
				string key = Words(line)[0].ToUpperInvariant();
				if (first && Array.IndexOf(Keywords, key) < 0)
					return "Fatal error: " + path + " is not a data file this importer reads (line " + (i + 1) + ").";
				first = false;
				try
				{
					i = Statement(key, line, lines, i, path);
				}
				catch (Exception ex)
				{
					Fail(path, i, ex);
				}
				if (mybStopOnError && myErrors > errors)
					break;
			}
			myLog.File("Processed " + path + ": " + (myWritten - written) + " item(s) written, " + (myErrors - errors) + " error(s).");
			return null;
		}

		private string ReadList(string path, string[] lines, int depth)
		{
			Hashtable names = new Hashtable(StringComparer.OrdinalIgnoreCase);
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i].Trim();
				if (line == "" || line.StartsWith("/*") || line.StartsWith("#"))
					continue;
				if (line.StartsWith("set ", StringComparison.OrdinalIgnoreCase) && line.IndexOf('=') > 4)
					names[line.Substring(4, line.IndexOf('=') - 4).Trim()] = line.Substring(line.IndexOf('=') + 1).Trim();
				else if (line.StartsWith("include", StringComparison.OrdinalIgnoreCase))
				{
					string file = line.Substring(7).Trim().Trim('"');
					file = Regex.Replace(file, "%([^%]+)%", m => names.ContainsKey(m.Groups[1].Value) ? (string)names[m.Groups[1].Value] : m.Value);
					if (Path.DirectorySeparatorChar == '/')
						file = file.Replace('\\', '/');
					string fatal = Read(Path.IsPathRooted(file) ? file : Path.Combine(Path.GetDirectoryName(path), file), depth + 1);
					if (fatal != null)
						return fatal;
				}
				else
					Fail(path, i, new FormatException("a list line is set name=value or include \"file\""));
			}
			return null;
		}

		/// <summary>Runs the statement at line i and returns the last line it used.</summary>
		private int Statement(string key, string line, string[] lines, int i, string path)
		{
			List<string> w = Words(line);
			switch (key)
			{
				case "DATABANK":
					if (myMergeDatabank == null)
						myDatabank = GetDatabank(Word(w, 1), string.Join(" ", w.GetRange(Math.Min(2, w.Count), Math.Max(0, w.Count - 2)).ToArray()));
					return i;
				case "UNITROW":
					AddUnitRow(Word(w, 1), Word(w, 2));
					return i;
				case "PROPERTY":
					AddProperty(w);
					return i;
				case "LABELS":
					AddLabels(w);
					return i;
				case "VALUELIST":
					AddValueList(w);
					return i;
				case "COMPOUND":
					AddCompound(w);
					return i;
				case "CITATION":
					AddCitation(myDatabase, Word(w, 1), Word(w, 2), Word(w, 3), Word(w, 4), Word(w, 5));
					return i;
				case "REPORT":
					return ReadValues(line, lines, i, path);
				case "REACTNS":
					return ReadReaction(Word(w, 2), lines, i);
				case "STRUCTURE":
					return ReadStructure(Word(w, 1), lines, i);
			}
			throw new FormatException("unknown statement " + w[0]);
		}

		private IDatabank CurrentDatabank()
		{
			if (myMergeDatabank != null)
				return myMergeDatabank;
			if (myDatabank == null)
				myDatabank = GetDatabank(myFileDatabank, "");
			return myDatabank;
		}

		private IDatabank GetDatabank(string name, string description)
		{
			if (name == "")
				throw new FormatException("a databank needs a name");
			IDatabankCollection databanks;
			myDatabase.EnumerateDatabanks(out databanks);
			IDatabank databank = databanks == null ? null : databanks[name];
			if (databank == null)
			{
				databank = ((IDatabankManager)myDatabase).AddDatabank(name, null, description);
				myLog.File("Created databank " + name);
				myWritten++;
			}
			return databank;
		}

		/// <summary>Unit rows have no manager method, so they are written to the data layer's UnitRow table.</summary>
		private void AddUnitRow(string name, string defaultUnit)
		{
			SqlServerDatabase database = myDatabase as SqlServerDatabase;
			if (name == "" || defaultUnit == "")
				throw new FormatException("UNITROW needs a name and a default unit");
			if (database == null)
				throw new GatewayException("Unit rows can only be added to a SQL Server database.");
			if (database.Run(() => GatewaySql.Exec(database.Connection, "INSERT OR IGNORE INTO UnitRow(Name, DefaultUOM) VALUES(@p0, @p1)", name, defaultUnit)) > 0)
			{
				myLog.Detail("Added unit row " + name);
				myWritten++;
			}
		}

		private void AddProperty(List<string> w)
		{
			IPropertyManager properties = ((ISupportsProperties)myDatabase).PropertyManager;
			IProperty property;
			properties.GetProperty(Word(w, 1), out property);
			if (property != null)
				return;
			string kind = Word(w, 2).ToUpperInvariant(), type = Word(w, 3).ToUpperInvariant();
			int kindIndex = Array.IndexOf(new string[] { "UNARY", "GLOBAL", "BINARY", "PAIR", "TERNARY" }, kind);
			if (Word(w, 1) == "" || kindIndex < 0 || (type != "FLOAT" && type != "TEXT"))
				throw new FormatException("PROPERTY needs a name, UNARY, GLOBAL, BINARY, PAIR or TERNARY and FLOAT or TEXT");
			InteractionType interaction = new InteractionType[] { InteractionType.Unary, InteractionType.Unary, InteractionType.Binary, InteractionType.Pair, InteractionType.Ternary }[kindIndex];
			int elements = int.Parse(Word(w, 4), CultureInfo.InvariantCulture);
			ICollection rows;
			properties.GetAllUnitRows(out rows);
			IUnitRow[] units = new IUnitRow[elements];
			string[] names = Word(w, 5) == "*" ? new string[0] : Word(w, 5).Split(',');
			for (int k = 0; k < elements && names.Length > 0; k++)
			{
				string unit = names[Math.Min(k, names.Length - 1)];
				foreach (IUnitRow row in rows)
					if (string.Equals(row.UnitRowName, unit, StringComparison.OrdinalIgnoreCase))
						units[k] = row;
				if (units[k] == null)
					throw new FormatException("unknown unit row " + unit);
			}
			string description = string.Join(" ", w.GetRange(Math.Min(6, w.Count), Math.Max(0, w.Count - 6)).ToArray());
			properties.AddProperty(Word(w, 1), description, kind == "GLOBAL", type == "FLOAT" ? PropertyDataType.Float : PropertyDataType.Text,
				interaction, CompoundType.Standard, elements, null, null, units, false, ref property);
			myLog.Detail("Added property " + property.Name);
			myWritten++;
		}

		/// <summary>The property a LABELS or VALUELIST statement names; FormatException when it is not defined.</summary>
		private IProperty DefinedProperty(List<string> w)
		{
			IProperty property;
			((ISupportsProperties)myDatabase).PropertyManager.GetProperty(Word(w, 1), out property);
			if (property == null)
				throw new FormatException(w[0] + " names no defined property: " + Word(w, 1));
			return property;
		}

		private void AddLabels(List<string> w)
		{
			IProperty property = DefinedProperty(w);
			if (property.LabelList != null)
				return;
			if (w.Count - 2 != Math.Max(1, property.ElementCount))
				throw new FormatException(property.Name + " takes " + Math.Max(1, property.ElementCount) + " label(s)");
			((ISupportsProperties)myDatabase).PropertyManager.UpdateProperty(ref property, property.Name, property.Description, property.IsGlobal,
				property.DataType, property.InteractionType, property.CompoundType, property.ElementCount, property.SymmetryList,
				w.GetRange(2, w.Count - 2).ToArray(), property.UnitsTypeList);
			myLog.Detail("Added labels of " + property.Name);
			myWritten++;
		}

		private void AddValueList(List<string> w)
		{
			IProperty property = DefinedProperty(w);
			if (!property.IsGlobal || property.DataType != PropertyDataType.Text || w.Count < 3)
				throw new FormatException("VALUELIST gives values of a global TEXT property");
			IPropertyManager properties = ((ISupportsProperties)myDatabase).PropertyManager;
			ICollection stored = null;
			properties.GetPropertyEnumerations(property.Name, ref stored);
			if (stored != null)
				return;
			properties.UpdatePropertyEnumerations(property, new ArrayList(w.GetRange(2, w.Count - 2)));
			myLog.Detail("Added the value list of " + property.Name);
			myWritten++;
		}

		private void AddCompound(List<string> w)
		{
			ICompound compound = Compound(Word(w, 1));
			ICompoundManager manager = ((ISupportsCompounds)myDatabase).CompoundManager;
			IIdentifier[] identifiers = { myAlias, myCasrn };
			for (int k = 0; k < 2; k++)
			{
				if (Word(w, k + 2) == "" || identifiers[k] == null)
					continue;
				ICompound holder = null;
				manager.GetCompound(Word(w, k + 2), identifiers[k], ref holder);
				if (holder != null)
					continue;
				IIdentifierValue value = null;
				manager.AddIdentifierValue(compound, identifiers[k], new string[] { Word(w, k + 2) }, ref value);
				myWritten++;
			}
		}

		/// <summary>The compound by NAME, created when missing.</summary>
		private ICompound Compound(string name)
		{
			ICompound compound;
			if (name == "")
				throw new FormatException("a compound needs a name");
			if (myCompounds.TryGetValue(name, out compound))
				return compound;
			ICompoundManager manager = ((ISupportsCompounds)myDatabase).CompoundManager;
			manager.GetCompound(name, myName, ref compound);
			if (compound == null)
			{
				manager.AddCompound(name, myName, ref compound);
				myLog.Detail("Added compound " + name);
				myWritten++;
			}
			myCompounds[name] = compound;
			return compound;
		}

		/// <summary>Adds a citation unless one of that name exists; used by DipprData.Connections too.</summary>
		internal static bool AddCitation(IDatabase database, string name, string title, string authors, string journal, string date)
		{
			if (name == "")
				throw new FormatException("a citation needs a name");
			ICitationManager citations = ((ISupportsCitations)database).CitationManager;
			SortedList all = null;
			citations.GetAllCitations(ref all);
			if (all != null && all.ContainsKey(name))
				return false;
			ICitation citation = null;
			citations.AddCitation(name, title, "", journal, date, "", "", "", "", authors, ref citation);
			return true;
		}

		private int ReadValues(string title, string[] lines, int i, string path)
		{
			IProperty property = null;
			IDatabank databank = null;
			try
			{
				Match m = Regex.Match(title, @"^Report for (\S+) \(SI Units\) from (.+) in (.+)$", RegexOptions.IgnoreCase);
				if (!m.Success)
					throw new FormatException("a value table starts with: Report for PROP (SI Units) from DATABANK in DATABASE");
				((ISupportsProperties)myDatabase).PropertyManager.GetProperty(m.Groups[1].Value, out property);
				if (property == null)
					throw new GatewayException("The property " + m.Groups[1].Value + " is not defined.");
				if (property.InteractionType == InteractionType.Ternary)
					throw new FormatException("values of " + property.InteractionType + " parameters are not read");
				databank = property.IsGlobal ? null : myMergeDatabank ?? GetDatabank(m.Groups[2].Value.Trim(), "");
			}
			catch (Exception ex)
			{
				// One error for the title; the rows of its table are passed over.
				Fail(path, i, ex);
				property = null;
			}
			// Blank lines may stand between the title and the table, as the report writer puts them.
			int j = i + 1;
			bool table = false;
			for (; j < lines.Length; j++)
			{
				string line = lines[j].Trim();
				if (line == "" && table)
					break;
				List<string> w = Words(line);
				if (line == "" || line.StartsWith("/*") || line.StartsWith("#"))
					continue;
				table = true;
				if (w[0].ToUpperInvariant() == "COMPONENT")
					continue;
				if (Array.IndexOf(Keywords, w[0].ToUpperInvariant()) >= 0)
					return j - 1;
				try
				{
					if (property != null)
						WriteValue(databank, property, w);
				}
				catch (Exception ex)
				{
					Fail(path, j, ex);
				}
			}
			return j;
		}

		private void WriteValue(IDatabank databank, IProperty property, List<string> w)
		{
			bool binary = property.InteractionType == InteractionType.Binary, pair = property.InteractionType == InteractionType.Pair;
			int first = binary || pair ? 2 : 1;
			if (w.Count - first != Math.Max(1, property.ElementCount))
				throw new FormatException(property.Name + " takes " + Math.Max(1, property.ElementCount) + " value(s) per row");
			object values;
			if (property.DataType == PropertyDataType.Text)
				values = w.GetRange(first, w.Count - first).ToArray();
			else
			{
				double[] numbers = new double[w.Count - first];
				for (int k = 0; k < numbers.Length; k++)
					numbers[k] = double.Parse(w[first + k], NumberStyles.Float, CultureInfo.InvariantCulture);
				values = numbers;
			}
			IPropertyValueManager manager = ((ISupportsPropertyValues)myDatabase).PropertyValueManager;
			IPropertyValue value = null;
			ICompound compound = null;
			if (pair)
			{
				// Each member is a compound or an ion pair "CATION ANION" of two compounds.
				foreach (string member in new string[] { w[0], w[1] })
					foreach (string name in member.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
						Compound(name);
			}
			else
			{
				compound = Compound(w[0]);
				if (binary)
					Compound(w[1]);
			}
			try
			{
				if (pair)
					manager.AddPairPropertyValue(databank, w[0], "", w[1], "", "NAME", property.Name, values, null, null, null, null, null, ref value);
				else if (binary)
					manager.AddBinaryPropertyValue(databank, w[0], w[1], "NAME", property.Name, values, null, null, null, null, null, ref value);
				else
					manager.AddPropertyValue(databank, compound, property, values, null, null, null, null, null, ref value);
			}
			catch (GatewayException ex)
			{
				if (!mybUpdateExisting || !ex.Message.Contains("already"))
					throw;
				if (pair)
					manager.UpdatePairPropertyValue(databank, w[0], "", w[1], "", "NAME", property.Name, false, values, null, null, null, null, null, ref value);
				else if (binary)
					manager.UpdateBinaryPropertyValue(databank, w[0], w[1], "NAME", property.Name, false, values, null, null, null, null, null, ref value);
				else
				{
					ICollection stored = null, identifierValues;
					string structure;
					if (databank == null)
						manager.GetAllGlobalPropertyValues(compound, 0, out structure, out identifierValues, out stored);
					else
						manager.GetAllUnaryPropertyValues(databank, w[0], "NAME", ref stored);
					foreach (IPropertyValue v in stored)
						if (string.Equals(v.Property.Name, property.Name, StringComparison.OrdinalIgnoreCase))
							value = v;
					manager.UpdatePropertyValue(ref value, false, values, null, null, null, null, null);
				}
			}
			myWritten++;
		}

		private int ReadReaction(string name, string[] lines, int i)
		{
			int j = i;
			string type = Next(lines, ref j);
			int count = int.Parse(Next(lines, ref j), CultureInfo.InvariantCulture);
			ArrayList synonyms = new ArrayList(), coefficients = new ArrayList(), constants = new ArrayList();
			for (int k = 0; k < count; k++)
			{
				List<string> w = Words(Next(lines, ref j));
				synonyms.Add(w[0]);
				coefficients.Add(double.Parse(Word(w, 1), NumberStyles.Float, CultureInfo.InvariantCulture));
			}
			// Then "*" (no constants), or the constants and the basis, or nothing.
			string basis = "";
			int end = j + 1;
			while (end < lines.Length && lines[end].Trim() == "")
				end++;
			string after = end < lines.Length ? lines[end].Trim() : "";
			if (after == "*")
				j = end;
			else if (after != "" && Array.TrueForAll(Words(after).ToArray(), t => { double d; return double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out d); }))
			{
				foreach (string s in Words(after))
					constants.Add(double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture));
				j = end;
				if (j + 1 < lines.Length && lines[j + 1].Trim() != "" && Array.IndexOf(Keywords, Words(lines[j + 1].Trim())[0].ToUpperInvariant()) < 0)
					basis = Words(lines[++j].Trim())[0];
			}
			if (name == "")
				throw new FormatException("REACTNS ADD needs a reaction name");
			IReaction reaction = null;
			((ISupportsReactions)myDatabase).ReactionManager.AddReaction(CurrentDatabank(), name, type, synonyms, coefficients, null, constants,
				basis, "", "", null, "", ref reaction);
			myLog.Detail("Added reaction " + name);
			myWritten++;
			return j;
		}

		private int ReadStructure(string name, string[] lines, int i)
		{
			int j = i + 1;
			while (j < lines.Length && lines[j].TrimEnd() != "M  END")
				j++;
			if (j == lines.Length)
				throw new FormatException("the molfile of " + name + " has no M  END line");
			string molfile = string.Join("\n", lines, i + 1, j - i);
			Compound(name);
			((ISupportsMolData)myDatabase).MolDataManager.AddStructureByName(name, "NAME", molfile + "\n", 1);
			myLog.Detail("Added structure of " + name);
			myWritten++;
			return j;
		}

		/// <summary>The next line that is not blank, trimmed; FormatException at the end of the file.</summary>
		private static string Next(string[] lines, ref int j)
		{
			while (++j < lines.Length)
				if (lines[j].Trim() != "")
					return lines[j].Trim();
			throw new FormatException("the file ends inside a statement");
		}

		private void Fail(string path, int line, Exception ex)
		{
			string place = Path.GetFileName(path) + "(" + (line + 1) + "): ";
			if (ex is GatewayException && ex.Message.Contains("already"))
			{
				GlobalControl.iAlready++;
				myLog.File("Warning: " + place + ex.Message);
				return;
			}
			myErrors++;
			if (ex is GatewayException)
				GlobalControl.geError = ex.Message;
			else
				GlobalControl.eError = ex.Message;
			if (ex is NullReferenceException)
				GlobalControl.iObject++;
			else
				GlobalControl.iAll++;
			myLog.Error("Error: " + place + ex.Message);
		}

		/// <summary>Splits a line at blanks; "quoted text" is one word. Used by DipprData.Connections too.</summary>
		internal static List<string> Words(string line)
		{
			List<string> words = new List<string>();
			int i = 0;
			while (i < line.Length)
			{
				if (char.IsWhiteSpace(line[i]))
					i++;
				else if (line[i] == '"')
				{
					int end = line.IndexOf('"', i + 1);
					if (end < 0)
						end = line.Length;
					words.Add(line.Substring(i + 1, end - i - 1));
					i = end + 1;
				}
				else
				{
					int start = i;
					while (i < line.Length && !char.IsWhiteSpace(line[i]))
						i++;
					words.Add(line.Substring(start, i - start));
				}
			}
			if (words.Count == 0)
				words.Add("");
			return words;
		}

		internal static string Word(List<string> words, int k)
		{
			return k < words.Count ? words[k] : "";
		}
	}
}

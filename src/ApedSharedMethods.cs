using System;
using System.Collections;
using System.Windows.Forms;
using BelneLia.APED.Controls;

namespace BelneLia.APED
{
	/// <summary>
	/// Static helpers shared by the tab, edit, report and wizard controls: cache loading, citation
	/// and creation texts, change-flag bookkeeping, grid widths and the checks of typed names.
	/// </summary>
	public class ApedSharedMethods
	{
		/// <summary>Characters a description may not contain (a space is allowed).</summary>
		private const string DescriptionSpecials = "~`!@#$%^&*=+[]{}|\\;:'\"<>?";
		/// <summary>Characters, beside letters and digits, allowed in a compound name.</summary>
		private const string CompoundExtras = "-,()[]{}'.+_";
		/// <summary>Characters, beside letters and digits, allowed in a compound alias.</summary>
		private const string AliasExtras = "-+_.";
		/// <summary>Characters, beside letters and digits, allowed in a databank name.</summary>
		private const string DatabankExtras = "-_";

		private ApedSharedMethods()
		{
		}

		#region Caches

		/// <summary>
		/// Fills apedDatabase.ApedDatabanks with one ApedDatabank (Name, Database, Databank) per
		/// databank of the database, loading the databank collection first when needed.
		/// </summary>
		public static void GetAllDatabanks(IApedDatabase apedDatabase)
		{
			IDatabase database = apedDatabase.Database;
			if (database == null) return;
			ApedUtils.GetAllDatabanks(database, apedDatabase);
			ArrayList apedDatabanks = new ArrayList();
			IDatabankCollection databanks = apedDatabase.Databanks as IDatabankCollection;
			if (databanks != null)
			{
				foreach (IDatabank databank in databanks)
				{
					IApedDatabank apedDatabank = new ApedDatabank();
					apedDatabank.Name = databank.Name;
					apedDatabank.Database = database;
					apedDatabank.Databank = databank;
					apedDatabanks.Add(apedDatabank);
				}
			}
			apedDatabase.ApedDatabanks = apedDatabanks;
		}

		/// <summary>
		/// Loads the compounds of the databank: Compounds and CompoundIds, then the ArrayLists
		/// CompoundNames and CompoundAlias.
		/// </summary>
		public static void GetAllCompounds(IDatabase database, IApedDatabank apedDatabank)
		{
			if (database == null) database = apedDatabank.Database;
			ISupportsCompounds supportsCompounds = database as ISupportsCompounds;
			if (apedDatabank.Databank == null || supportsCompounds == null) return;
			ApedUtils.GetAllCompounds(apedDatabank.Databank, apedDatabank, supportsCompounds.CompoundManager);
			ArrayList names = new ArrayList();
			ArrayList aliases = new ArrayList();
			SortedList compoundInfo = apedDatabank.Compounds as SortedList;
			if (compoundInfo != null)
			{
				foreach (IDbankCompound dbankCompound in compoundInfo.Values)
				{
					if (!string.IsNullOrEmpty(dbankCompound.AspenName)) names.Add(dbankCompound.AspenName);
					if (!string.IsNullOrEmpty(dbankCompound.AspenAlias)) aliases.Add(dbankCompound.AspenAlias);
				}
			}
			apedDatabank.CompoundNames = names;
			apedDatabank.CompoundAlias = aliases;
			apedDatabank.bCompounds = false;
		}

		/// <summary>
		/// Turns ICompounds into DbankCompound entries (name, alias, compound), in the order given.
		/// bMW and bTB tell whether any entry carries a molecular weight or a boiling point.
		/// </summary>
		public static void GetDbankCompounds(ICollection compounds, out ArrayList compoundInfo, out bool bMW, out bool bTB)
		{
			compoundInfo = new ArrayList();
			bMW = false;
			bTB = false;
			foreach (ICompound compound in compounds)
			{
				IDbankCompound dbankCompound = ToDbankCompound(compound);
				if (dbankCompound.MolecularWeight > 0.0) bMW = true;
				if (dbankCompound.BoilingPoint > 0.0) bTB = true;
				compoundInfo.Add(dbankCompound);
			}
		}

		/// <summary>
		/// Turns ICompounds into DbankCompound entries keyed by compound name.
		/// </summary>
		public static void GetDbankCompounds(ArrayList compounds, out SortedList compoundInfo)
		{
			compoundInfo = new SortedList();
			foreach (ICompound compound in compounds)
			{
				if (compound.Compound1Name == null) continue;
				compoundInfo[compound.Compound1Name] = ToDbankCompound(compound);
			}
		}

		/// <summary>
		/// Lists the names (Compound1Name) and the aliases (Compound2Name) of the compounds; empty
		/// values are left out.
		/// </summary>
		public static void GetCompoundNamesAndAlias(ICollection compounds, out ArrayList names, out ArrayList aliases)
		{
			names = new ArrayList();
			aliases = new ArrayList();
			foreach (ICompound compound in compounds)
			{
				if (!string.IsNullOrEmpty(compound.Compound1Name)) names.Add(compound.Compound1Name);
				if (!string.IsNullOrEmpty(compound.Compound2Name)) aliases.Add(compound.Compound2Name);
			}
		}

		private static IDbankCompound ToDbankCompound(ICompound compound)
		{
			IDbankCompound dbankCompound = new DbankCompound();
			dbankCompound.AspenName = compound.Compound1Name;
			dbankCompound.AspenAlias = compound.Compound2Name;
			dbankCompound.Compound = compound;
			return dbankCompound;
		}

		#endregion

		#region Citations

		/// <summary>
		/// Full citation text: authors, title, journal, book, publisher, volume, pages and date,
		/// then the notes.
		/// </summary>
		public static void GetCitationString(ICitation citation, out string citationString)
		{
			citationString = citation == null ? "" : FormatCitation(citation.Authors, citation.Title, citation.Journal,
				citation.Book, citation.Publisher, citation.Volume, citation.Pages, citation.Date, citation.Notes);
		}

		public static void GetCitationString(IApedCitation apedCitation, out string citationString)
		{
			citationString = apedCitation == null ? "" : FormatCitation(apedCitation.Authors, apedCitation.Title, apedCitation.Journal,
				apedCitation.Book, apedCitation.Publisher, apedCitation.Volume, apedCitation.Pages, apedCitation.Date, apedCitation.Notes);
		}

		/// <summary>
		/// The title shown in a grid's citation column; the citation's name when it has no title.
		/// </summary>
		public static void GetCitationTitle(ICitation citation, out string title)
		{
			title = "";
			if (citation != null) title = !string.IsNullOrEmpty(citation.Title) ? citation.Title : (citation.Name ?? "");
		}

		public static void GetCitationTitle(IApedCitation apedCitation, out string title)
		{
			title = "";
			if (apedCitation != null) title = !string.IsNullOrEmpty(apedCitation.Title) ? apedCitation.Title : (apedCitation.Key ?? "");
		}

		private static string FormatCitation(string authors, string title, string journal, string book, string publisher,
			string volume, string pages, string date, string notes)
		{
			ArrayList parts = new ArrayList();
			foreach (string part in new string[] { authors, title, journal, book, publisher })
			{
				if (!string.IsNullOrEmpty(part) && part.Trim() != "") parts.Add(part.Trim());
			}
			if (!string.IsNullOrEmpty(volume) && volume.Trim() != "") parts.Add("Vol. " + volume.Trim());
			if (!string.IsNullOrEmpty(pages) && pages.Trim() != "") parts.Add("p. " + pages.Trim());
			if (!string.IsNullOrEmpty(date) && date.Trim() != "") parts.Add("(" + date.Trim() + ")");
			string text = string.Join(", ", (string[])parts.ToArray(typeof(string)));
			if (text != "") text += ".";
			if (!string.IsNullOrEmpty(notes) && notes.Trim() != "") text = (text + " " + notes.Trim()).Trim();
			return text;
		}

		#endregion

		#region Change flags

		/// <summary>
		/// One ApedAttributeType per field of the property whose change flag is not NoChange.
		/// </summary>
		public static void GetChangedAttributes(IApedProperty apedProperty, out ArrayList attributeList)
		{
			attributeList = new ArrayList();
			AddIfChanged(attributeList, apedProperty.bName, ApedAttributeType.Name);
			AddIfChanged(attributeList, apedProperty.bDescription, ApedAttributeType.Description);
			AddIfChanged(attributeList, apedProperty.bLabelList, ApedAttributeType.Label);
			AddIfChanged(attributeList, apedProperty.bUnitsTypeList, ApedAttributeType.Units);
			AddIfChanged(attributeList, apedProperty.bValue, ApedAttributeType.Value);
		}

		/// <summary>
		/// One ApedAttributeType per field of the value whose change flag is not NoChange.
		/// </summary>
		public static void GetChangedAttributes(IApedPropertyValue apedPropertyValue, out ArrayList attributeList)
		{
			attributeList = new ArrayList();
			AddIfChanged(attributeList, apedPropertyValue.bValue, ApedAttributeType.Value);
			AddIfChanged(attributeList, apedPropertyValue.bUncertainty, ApedAttributeType.Uncertainty);
			AddIfChanged(attributeList, apedPropertyValue.bUncertaintySource, ApedAttributeType.UncertaintySource);
			AddIfChanged(attributeList, apedPropertyValue.bDataSourceType, ApedAttributeType.DataSourceType);
			AddIfChanged(attributeList, apedPropertyValue.bCitation, ApedAttributeType.Citation);
			AddIfChanged(attributeList, apedPropertyValue.bNote, ApedAttributeType.Note);
			AddIfChanged(attributeList, apedPropertyValue.bHistory, ApedAttributeType.History);
			AddIfChanged(attributeList, apedPropertyValue.bRegressionInfo, ApedAttributeType.Regression);
		}

		private static void AddIfChanged(ArrayList attributeList, ApedChangeType changeType, ApedAttributeType attributeType)
		{
			if (changeType != ApedChangeType.NoChange) attributeList.Add(attributeType);
		}

		/// <summary>
		/// Compares the name, description, labels and units types of the edited property with the
		/// original, and sets each flag of newProperty to Change where they differ, else NoChange.
		/// </summary>
		public static void SetAttributeChangedFlags(IApedProperty newProperty, IApedProperty oldProperty)
		{
			newProperty.bName = SameValue(newProperty.Name, oldProperty.Name) ? ApedChangeType.NoChange : ApedChangeType.Change;
			newProperty.bDescription = SameValue(newProperty.Description, oldProperty.Description) ? ApedChangeType.NoChange : ApedChangeType.Change;
			newProperty.bLabelList = SameValue(newProperty.LabelList, oldProperty.LabelList) ? ApedChangeType.NoChange : ApedChangeType.Change;
			newProperty.bUnitsTypeList = SameValue(newProperty.UnitsTypeList, oldProperty.UnitsTypeList) ? ApedChangeType.NoChange : ApedChangeType.Change;
		}

		/// <summary>
		/// Equal strings (null counts as ""), unit rows of one name, or collections with equal
		/// elements in the same order.
		/// </summary>
		private static bool SameValue(object a, object b)
		{
			if (a is IUnitRow || b is IUnitRow)
				return a is IUnitRow && b is IUnitRow && ((IUnitRow)a).UnitRowName == ((IUnitRow)b).UnitRowName;
			ICollection listA = a as ICollection;
			ICollection listB = b as ICollection;
			if (listA == null && listB == null) return (a == null ? "" : a.ToString()) == (b == null ? "" : b.ToString());
			if (listA == null) return a == null && listB.Count == 0;
			if (listB == null) return b == null && listA.Count == 0;
			if (listA.Count != listB.Count) return false;
			IEnumerator enumB = listB.GetEnumerator();
			foreach (object itemA in listA)
			{
				enumB.MoveNext();
				if (!SameValue(itemA, enumB.Current)) return false;
			}
			return true;
		}

		public static bool IsAnyAttributeChanged(IApedProperty apedProperty)
		{
			ArrayList attributeList;
			GetChangedAttributes(apedProperty, out attributeList);
			return attributeList.Count > 0;
		}

		public static bool IsAnyAttributeChanged(IApedPropertyValue apedPropertyValue)
		{
			ArrayList attributeList;
			GetChangedAttributes(apedPropertyValue, out attributeList);
			return attributeList.Count > 0;
		}

		/// <summary>
		/// True while the database holds changed properties or reactions not yet submitted.
		/// </summary>
		public static bool IsAnyPropertyChanged(IApedDatabase apedDatabase)
		{
			if (apedDatabase == null) return false;
			ICollection changedProperties = apedDatabase.AllChangedProperties as ICollection;
			ICollection changedReactions = apedDatabase.AllChangedReactions as ICollection;
			return (changedProperties != null && changedProperties.Count > 0)
				|| (changedReactions != null && changedReactions.Count > 0);
		}

		#endregion

		#region Reports

		/// <summary>
		/// Texts of a creation for the report grids: description (e.g. "New compound"), status
		/// ("Succeeded" or "Failed"), type, databank name and database name.
		/// </summary>
		public static void GetCreationType(IApedCreation creation, out string description, out string status,
			out string creationType, out string databankName, out string databaseName)
		{
			switch (creation.Type)
			{
				case ApedCreationType.File: description = "Data file"; break;
				case ApedCreationType.MoleStruct: description = "Molecular structure data"; break;
				case ApedCreationType.DIPPR: description = "DIPPR data"; break;
				case ApedCreationType.Compound: description = "New compound"; break;
				case ApedCreationType.Databank: description = "New databank"; break;
				case ApedCreationType.Database: description = "New database"; break;
				case ApedCreationType.APRDTS: description = "Data transfer file"; break;
				case ApedCreationType.Citation: description = "Citation data"; break;
				default: description = ""; break;
			}
			status = creation.Status ? "Succeeded" : "Failed";
			creationType = creation.Type == ApedCreationType.Unknown ? "" : creation.Type.ToString();
			IDatabank databank = creation.Databank as IDatabank;
			databankName = databank != null ? databank.Name : (creation.Databank == null ? "" : creation.Databank.ToString());
			IDatabase database = creation.Database as IDatabase;
			databaseName = database != null ? database.Alias : (creation.Database == null ? "" : creation.Database.ToString());
		}

		/// <summary>
		/// Widths of an edit grid: a narrow row header, the first column twice as wide as each of
		/// the others, the client width shared among them.
		/// </summary>
		public static void SetGridColumnWidth(ref Stingray.Grid.GridControl gridControl)
		{
			int nCols = gridControl.ColCount;
			if (nCols <= 0) return;
			int nHeader = 15;
			gridControl.SetColWidth(0, 0, nHeader);
			int nWidth = ColumnWidth(gridControl, nHeader, nCols + 1);
			gridControl.SetColWidth(1, 1, 2 * nWidth);
			if (nCols > 1) gridControl.SetColWidth(2, nCols, nWidth);
		}

		/// <summary>
		/// Widths of a report grid (Name, Description, Status, Database, Databank): a narrow row
		/// header, Name and Description twice as wide as the other columns.
		/// </summary>
		public static void SetGridColumnWidth1(ref Stingray.Grid.GridControl gridControl)
		{
			int nCols = gridControl.ColCount;
			if (nCols <= 0) return;
			int nHeader = 15;
			gridControl.SetColWidth(0, 0, nHeader);
			int nWide = Math.Min(nCols, 2);
			int nWidth = ColumnWidth(gridControl, nHeader, nCols + nWide);
			gridControl.SetColWidth(1, nWide, 2 * nWidth);
			if (nCols > nWide) gridControl.SetColWidth(nWide + 1, nCols, nWidth);
		}

		private static int ColumnWidth(Stingray.Grid.GridControl gridControl, int nHeader, int nShares)
		{
			int nClient = gridControl.ClientRectangle.Right - gridControl.ClientRectangle.Left - nHeader;
			return Math.Max(40, nClient / nShares);
		}

		/// <summary>
		/// Lets the progress page paint before the next step of its work: on the UI thread it
		/// handles the pending messages, on a worker thread it gives the UI thread a moment.
		/// </summary>
		public static void ProgressStep()
		{
			if (Application.MessageLoop)
				Application.DoEvents();
			else
				System.Threading.Thread.Sleep(20);
		}

		/// <summary>Runs an action on the thread that owns the control.</summary>
		public static void OnUi(Control control, MethodInvoker action)
		{
			if (control.InvokeRequired)
			{
				control.Invoke(action);
			}
			else
			{
				action();
			}
		}

		#endregion

		#region Name checks

		public static bool IsFirstALetter(string text)
		{
			return !string.IsNullOrEmpty(text) && IsAsciiLetter(text[0]);
		}

		public static bool IsFirstAUpperLetter(string text)
		{
			return !string.IsNullOrEmpty(text) && text[0] >= 'A' && text[0] <= 'Z';
		}

		/// <summary>
		/// The first character of text, or a space for an empty text.
		/// </summary>
		public static void GetFirstLetter(string text, out char firstLetter)
		{
			firstLetter = string.IsNullOrEmpty(text) ? ' ' : text[0];
		}

		/// <summary>
		/// Names allow letters, digits and '_'; the first other character (a space included) is
		/// returned.
		/// </summary>
		public static bool IsAnySpecialCharacter(string text, out char specialCharacter)
		{
			return FindNotAllowed(text, "_", out specialCharacter);
		}

		/// <summary>
		/// Descriptions allow spaces; the first character of DescriptionSpecials is returned.
		/// </summary>
		public static bool IsAnyNoWhiteSpaceSpecialCharacter(string text, out char specialCharacter)
		{
			specialCharacter = '\0';
			if (text == null) return false;
			int index = text.IndexOfAny(DescriptionSpecials.ToCharArray());
			if (index < 0) return false;
			specialCharacter = text[index];
			return true;
		}

		public static bool IsAnySpecialCharacterForCompound(string text, out char specialCharacter)
		{
			return FindNotAllowed(text, CompoundExtras, out specialCharacter);
		}

		public static bool IsAnySpecialCharacterForAlias(string text, out char specialCharacter)
		{
			return FindNotAllowed(text, AliasExtras, out specialCharacter);
		}

		/// <summary>
		/// A CAS registry number holds digits and '-' only.
		/// </summary>
		public static bool IsAnySpecialCharacterForCAS(string text, out char specialCharacter)
		{
			specialCharacter = '\0';
			if (text == null) return false;
			foreach (char c in text)
			{
				if ((c < '0' || c > '9') && c != '-')
				{
					specialCharacter = c;
					return true;
				}
			}
			return false;
		}

		public static bool IsAnySpecialCharacterForDatabank(string text, out char specialCharacter)
		{
			return FindNotAllowed(text, DatabankExtras, out specialCharacter);
		}

		/// <summary>
		/// Finds the first character that is neither an ASCII letter or digit nor in extras; any
		/// whitespace is reported as ' '.
		/// </summary>
		private static bool FindNotAllowed(string text, string extras, out char specialCharacter)
		{
			specialCharacter = '\0';
			if (text == null) return false;
			foreach (char c in text)
			{
				if (IsAsciiLetter(c) || (c >= '0' && c <= '9') || extras.IndexOf(c) >= 0) continue;
				specialCharacter = char.IsWhiteSpace(c) ? ' ' : c;
				return true;
			}
			return false;
		}

		private static bool IsAsciiLetter(char c)
		{
			return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z');
		}

		#endregion
	}
}

/*
 * Keeps two kinds of data: compound structures in MolStructure, one per compound and format, and
 * sundry items in SundryData, each row holding a kind tag, a databank name and an XML payload.
 * UpdateItem turns an item's public properties into attributes of an item element through
 * WriteFields, with interaction-parameter entries as child parameter elements. GetItem picks the
 * object to build from the kind and fills it back through ReadFields, which reads the same
 * attribute names.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Xml;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// IMolDataManager (MolStructure: a compound's structure per format) and ISundryDataManager
	/// (SundryData: an item's kind, its databank and its fields as XML).
	/// </summary>
	public partial class SqlServerDatabase
	{
		/// <summary>
		/// Values of the Kind column; GetItem builds objects only for these three and returns null
		/// for any other kind.
		/// </summary>
		private const string PureInfoKind = "PureDatabankInfo", IpInfoKind = "IpDatabankInfo", HelpInfoKind = "IpHelpInfo";

		public void AddStructureByName(string compoundValue, string identifierName, string molStructure, int format)
		{
			// The identifier name is resolved first, then the compound carrying that value under
			// it.
			long id = ResolveCompoundId(compoundValue, ResolveIdentifier(identifierName));
			Run(() => GatewaySql.Exec(Connection, "INSERT OR REPLACE INTO MolStructure(CompoundId, Format, Structure) VALUES(@p0, @p1, @p2)",
				id, format, molStructure));
		}

		public void DeleteStructureByName(string compoundValue, string identifierName, int format)
		{
			long id = ResolveCompoundId(compoundValue, ResolveIdentifier(identifierName));
			Run(() => GatewaySql.Exec(Connection, "DELETE FROM MolStructure WHERE CompoundId = @p0 AND Format = @p1", id, format));
		}

		public IDatabaseObject GetItem(string key)
		{
			System.Collections.Generic.List<object[]> rows = Run(() => GatewaySql.Rows(Connection,
				"SELECT Kind, DatabankName, Payload FROM SundryData WHERE Key = @p0", key));
			// A missing key yields null rather than an exception.
			if (rows.Count == 0) return null;
			string kind = GatewaySql.Str(rows[0][0]), databankName = GatewaySql.Str(rows[0][1]);
			XmlDocument document = new XmlDocument();
			// A null payload is read as an empty item, so every property keeps its constructor
			// value.
			document.LoadXml(GatewaySql.Str(rows[0][2]) ?? "<item/>");
			XmlElement root = document.DocumentElement;
			if (kind == PureInfoKind) return (IDatabaseObject)ReadFields(new PureDatabankInfoObject(databankName), root, "");
			if (kind == HelpInfoKind) return (IDatabaseObject)ReadFields(new IpRegressHelpInfo(null, null, null, null, null, null), root, "");
			if (kind != IpInfoKind) return null;
			InteractionParameterDatabankInformationObject info = new InteractionParameterDatabankInformationObject(databankName, null);
			// Each child element is one parameter entry, added in stored order; text and other
			// non-element nodes are skipped.
			foreach (XmlNode node in root.ChildNodes)
				if (node is XmlElement)
					info.ParameterInfoList.Add(ReadFields(new InteractionParameterDatabankInformationObject.GammaModelParameterInformation(), (XmlElement)node, ""));
			return info;
		}

		public void UpdateItem(IDatabaseObject item)
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("item");
			document.AppendChild(root);
			string key, kind, databankName;
			if (item is PureDatabankInfoObject)
			{
				databankName = ((PureDatabankInfoObject)item).DatabankName;
				// Pure info is stored under a key derived from the databank name, while
				// interaction-parameter info uses the databank name itself, so both can exist for
				// one databank.
				key = PureDatabankInfoObject.GetSundryDataTableEntryName(databankName);
				kind = PureInfoKind;
				WriteFields(item, root, "");
			}
			else if (item is InteractionParameterDatabankInformationObject)
			{
				InteractionParameterDatabankInformationObject info = (InteractionParameterDatabankInformationObject)item;
				key = databankName = info.DatabankName;
				kind = IpInfoKind;
				foreach (object parameter in info.ParameterInfoList)
				{
					XmlElement element = document.CreateElement("parameter");
					WriteFields(parameter, element, "");
					root.AppendChild(element);
				}
			}
			else if (item is IpRegressHelpInfo)
			{
				key = ((IpRegressHelpInfo)item).Key;
				databankName = ((IpRegressHelpInfo)item).DatabankName;
				kind = HelpInfoKind;
				WriteFields(item, root, "");
			}
			else throw new GatewayException("The database " + Alias + " cannot store a " + (item == null ? "null item" : item.GetType().Name) + ".");
			// INSERT OR REPLACE lets a later UpdateItem for the same key overwrite the earlier
			// payload instead of failing.
			Run(() => GatewaySql.Exec(Connection, "INSERT OR REPLACE INTO SundryData(Key, Kind, DatabankName, Payload) VALUES(@p0, @p1, @p2, @p3)",
				key, kind, databankName, document.OuterXml));
		}

		public void DeleteItem(string key)
		{
			Run(() => GatewaySql.Exec(Connection, "DELETE FROM SundryData WHERE Key = @p0", key));
		}

		/// <summary>
		/// Writes the public properties of an item (text, numbers, enums; limits and deviations as
		/// "Name.Member") as attributes; null ones are left out.
		/// </summary>
		private static void WriteFields(object item, XmlElement element, string prefix)
		{
			foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				object value = property.GetValue(item, null);
				// Null properties write no attribute, so on reading they keep their default.
				if (value == null) continue;
				// Limits and deviations are flattened into the same element; a Limits property
				// with a Min member becomes attribute "Limits.Min".
				if (value is IpRegressLimits || value is IpRegressDeviation) WriteFields(value, element, prefix + property.Name + ".");
				else element.SetAttribute(prefix + property.Name, value is double ? ((double)value).ToString("R", CultureInfo.InvariantCulture)
					: Convert.ToString(value, CultureInfo.InvariantCulture));
			}
		}

		/// <summary>Sets the properties WriteFields wrote; returns the item.</summary>
		private static object ReadFields(object item, XmlElement element, string prefix)
		{
			foreach (PropertyInfo property in item.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				// Nullable types are unwrapped, so a double? attribute is converted as a double.
				Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
				if (type == typeof(IpRegressLimits) || type == typeof(IpRegressDeviation))
				{
					// The nested object is taken from the getter and filled in place with the same
					// dotted prefix WriteFields used.
					ReadFields(property.GetValue(item, null), element, prefix + property.Name + ".");
					continue;
				}
				// Non-public setters are accepted, so properties with private setters are restored
				// too; properties with no setter are skipped.
				MethodInfo setter = property.GetSetMethod(true);
				if (setter == null || !element.HasAttribute(prefix + property.Name)) continue;
				string text = element.GetAttribute(prefix + property.Name);
				// Doubles were written with "R" and the invariant culture, so they convert back
				// exactly; enums were written by name and are parsed by name.
				object value = type == typeof(string) ? text : type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
				setter.Invoke(item, new object[] { value });
			}
			return item;
		}
	}
}

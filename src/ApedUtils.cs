/*
 * Fills an IApedDatabase or IApedDatabank cache from a database's compound and property managers,
 * which come from casting the database to ISupportsCompounds and ISupportsProperties. The fetch
 * methods read raw collections (databanks, compounds, identifiers, property definitions, unit
 * rows, property values) and turn them into ApedProperty entries. These entries live in
 * SortedLists keyed by name, merged into lists already on the cache where those exist. Boolean
 * members of the cache act as refresh flags: several methods run only when a list is null or a
 * flag is set, and clear the flag when done. GetAllInformation chains databanks, compounds, unit
 * rows and ConvertAllProperties, while CreatePropertiesAndUnits imports two definition files and
 * the version methods map names and numbers to version strings.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace BelneLia.APED.Controls
{
	/// <summary>
	/// Holds only static helpers and keeps no state of its own, so each method works on its
	/// arguments and on static members such as GlobalControl, ApedGlobal and ApedSharedMethods.
	/// </summary>
	public class ApedUtils
	{
		public ApedUtils()
		{
		}

		/// <summary>
		/// Loads compounds only when AllCompounds is null, so a cache that already holds a list is
		/// left unchanged; GetAllCompounds differs by also reloading when bCompounds is set.
		/// </summary>
		public static void GetAllWithDatabase(IDatabase database, IApedDatabase apedDatabase)
		{
			ICompoundManager compoundManager    = null;
			IPropertyManager propertyManager    = null;

			// Each manager comes from an optional interface on the database: the as-cast gives
			// null when the interface is absent, and the manager then stays null.
			ISupportsCompounds  sCompounds      = database as ISupportsCompounds;
			if(sCompounds != null)
				compoundManager = sCompounds.CompoundManager;
			ISupportsProperties sProperties     = database as ISupportsProperties;
			if(sProperties != null)
				propertyManager = sProperties.PropertyManager;

			if(apedDatabase.AllCompounds == null)
			{
				GetCompounds(compoundManager, apedDatabase);
			}
		}
		
		/// <summary>
		/// Performs a full setup: stores the databanks, loads compounds if absent, refetches
		/// property definitions, builds unit rows once, converts the definitions into ApedProperty
		/// lists, then sets bSetup and clears bProperties. The order matters because
		/// ConvertAllProperties reads PropertiesAndParameters, so the definitions must be stored on
		/// the cache before it runs.
		/// </summary>
		public static void GetAllInformation(IDatabase database,  IApedDatabase apedDatabase)
		{
			ICompoundManager compoundManager    = null;
			IPropertyManager propertyManager    = null;

			ISupportsCompounds  sCompounds      = database as ISupportsCompounds;
			if(sCompounds != null)
				compoundManager = sCompounds.CompoundManager;
			ISupportsProperties sProperties     = database as ISupportsProperties;
			if(sProperties != null)
				propertyManager = sProperties.PropertyManager;

			IDatabankCollection databanks   = null;
			ICollection     allProperties   = null;
			ICollection     allUnitRows     = null;

			//get databanks
			database.EnumerateDatabanks(out databanks);
			// A null collection keeps whatever Databanks the cache already held.
			if(databanks	!= null)
			{
				apedDatabase.Databanks		= databanks;
			}

			//get compounds
			if(apedDatabase.AllCompounds == null)
			{
				GetCompounds(compoundManager, apedDatabase);
			}

			//get property definitions
			IDatabank databank = null;
			// The same null databank and false flag are used by GetAllProperties;
			// GetAllPropertyValues passes true, and the databank overload passes its own databank
			// with false.
			bool bRetrieve = false;
			propertyManager.GetAllProperties(databank, bRetrieve, out allProperties);

			if(allProperties != null)
			{
				apedDatabase.PropertiesAndParameters = allProperties;
				// bProperty marks that definitions were fetched; GetAllProperties treats a set
				// bProperty as a reason to fetch again.
				apedDatabase.bProperty = true;
			}

			// Unit rows are built only once per cache: a cache that already has PropertyUnitRows
			// keeps them even when the definitions are reloaded.
			if(apedDatabase.PropertyUnitRows == null)
			{
				propertyManager.GetAllUnitRows(out allUnitRows);
				if(allUnitRows != null)
				{
					// Two parallel lists keyed by UnitRowName, one mapping the name to its
					// DefaultUOM and the other to the IUnitRow itself. SortedList.Add throws
					// ArgumentException on a repeated key, so unit row names must be unique; null
					// rows are skipped.
					SortedList propertyUnitsList = new SortedList();
					SortedList propertyUnitRows = new SortedList();

					foreach (IUnitRow unitRow in allUnitRows)
					{
						if(unitRow != null)
						{
							propertyUnitsList.Add(unitRow.UnitRowName, unitRow.DefaultUOM);
							propertyUnitRows.Add(unitRow.UnitRowName, unitRow);
						}
					}
					// Assigned even when every row was null, in which case both lists are empty
					// rather than null, which is enough to stop later calls from fetching unit
					// rows again.
					apedDatabase.PropertyUnitsList = propertyUnitsList;
					apedDatabase.PropertyUnitRows  = propertyUnitRows;
				}
			}

			//convert property definitions to aped properties
			if(allProperties != null)
			{
				ConvertAllProperties(apedDatabase, propertyManager);
			}

			apedDatabase.bProperties = false;
			apedDatabase.bSetup = true;
		}

		/// <summary>
		/// Turns the raw definitions in PropertiesAndParameters into ApedProperty objects and files
		/// them by scope and interaction type. The global and all-property lists are merged into
		/// the cache's existing SortedLists, where a later definition with the same name replaces
		/// the earlier one. The unary, binary, ternary and pair lists are rebuilt fresh on each
		/// call. A list reaches the cache only when non-empty, so an empty result leaves the
		/// earlier cached value untouched.
		/// </summary>
		private static void ConvertAllProperties(IApedDatabase apedDatabase, IPropertyManager propertyManager)
		{
			// These casts require the cache to hold the concrete types built here; a
			// GlobalProperties or AllProperties of another type throws InvalidCastException.
			ICollection   allProperties   = (ICollection)apedDatabase.PropertiesAndParameters;
			SortedList    allGlobalProps  = null;
			if(apedDatabase.GlobalProperties != null)
				allGlobalProps  = (SortedList)apedDatabase.GlobalProperties;
			else
				allGlobalProps  = new SortedList();
			SortedList    allProps        = null;
			if(apedDatabase.AllProperties != null)
				allProps        = (SortedList)apedDatabase.AllProperties;
			else
				allProps        = new SortedList();
			// The per-interaction lists start empty on every call, so unlike allProps they never
			// carry entries over from an earlier run.
			SortedList    allUnaryProps   = new SortedList();
			SortedList    allBinaryProps  = new SortedList();
			SortedList    allTernaryProps = new SortedList();
			SortedList    allPairProps    = new SortedList();
			ArrayList     allUnaryNames   = new ArrayList();
			ArrayList     allBinaryNames  = new ArrayList();
			ArrayList     allTernaryNames = new ArrayList();
			ArrayList     allPairNames    = new ArrayList();

			foreach (IProperty property in allProperties)
			{
				// Names are matched in upper case, so UnUsedProperties must hold upper-case names
				// for the skip to take effect; a skipped definition appears in no list at all.
				if(GlobalControl.UnUsedProperties.Contains(property.Name.ToUpperInvariant()))
					continue;

				ApedProperty apedProperty = new ApedProperty();
				apedProperty.Name        = property.Name;
				apedProperty.Description = property.Description;
				apedProperty.Property    = property;


				// The boolean Status of the definition becomes the text User when true and System
				// when false.
				if(property.Status == true)
				{
					apedProperty.Status  = "User";
				}
				else
				{
					apedProperty.Status = "System";
				}

				if(property.IsGlobal == true)
				{
					apedProperty.bGlobal = true;
				}

				// Example: a non-global Float with ElementCount 1 becomes Constant, and with
				// ElementCount 3 becomes Vector with ElementCount 3, while a global Float becomes
				// Text or TextList instead. A Float with ElementCount 0 or less, or a data type
				// not listed here, leaves DataType at the ApedProperty default.
				if(property.DataType == PropertyDataType.Text)
				{
					apedProperty.ElementCount = property.ElementCount;
					apedProperty.DataType = ApedDataType.TextList;
				}
				else if(property.DataType == PropertyDataType.Float)
				{
					if(property.IsGlobal == true)
					{
						if(property.ElementCount == 1)
						{
							apedProperty.DataType = ApedDataType.Text;
						}
						else if(property.ElementCount > 1)
						{
							apedProperty.DataType = ApedDataType.TextList;
							apedProperty.ElementCount = property.ElementCount;
						}
					}
					else
					{
						if(property.ElementCount == 1)
						{
							apedProperty.DataType = ApedDataType.Constant;
						}
						else if(property.ElementCount > 1)
						{
							apedProperty.DataType = ApedDataType.Vector;
							apedProperty.ElementCount = property.ElementCount;
						}
					}
				}
				else if(property.DataType == PropertyDataType.IsSolid)
				{
					apedProperty.DataType = ApedDataType.Text;
				}

				// Interaction types outside the four listed leave the ApedProperty default in
				// place.
				switch (property.InteractionType)
				{
					case InteractionType.Unary:
						apedProperty.InteractionType = ApedInteractionType.Unary;
						break;
					case InteractionType.Binary:
						apedProperty.InteractionType = ApedInteractionType.Binary;
						break;
					case InteractionType.Ternary:
						apedProperty.InteractionType = ApedInteractionType.Ternary;
						break;
					case InteractionType.Pair:
						apedProperty.InteractionType = ApedInteractionType.Pair;
						break;
					default:
						break;
				}

				// The labels and unit rows go with it, as GetAllPropertyValues hands them on, so
				// that an edit of the definition compares against and keeps them.
				if(property.UnitsTypeList != null && property.UnitsTypeList.Length > 0)
					apedProperty.UnitsTypeList = property.UnitsTypeList;
				if(property.LabelList != null && property.LabelList.Length > 0)
					apedProperty.LabelList = property.LabelList;

				// Upsert by name: a new name is inserted at its sorted position, while an existing
				// name has its value replaced at the same index, so a repeated name ends with one
				// entry holding the last definition seen.
				if(!allProps.ContainsKey(apedProperty.Name))
				{
					allProps.Add(apedProperty.Name, apedProperty);
				}
				else
				{
					int index = allProps.IndexOfKey(apedProperty.Name);
					allProps.SetByIndex(index, apedProperty);
				}

				if(property.IsGlobal == true)
				{
					//get all old string values
					//this is done so that a save of property to older version can occur
					if(apedDatabase.Database.DatabaseVersion != 2006)
					{
						if(property.DataType == PropertyDataType.Text)
						{
							ICollection allOldValues = null;
							propertyManager.GetPropertyEnumerations(property.Name, ref allOldValues);
							if(allOldValues != null)
							{
								apedProperty.OldValues = allOldValues;
							}
						}
					}

					if(!allGlobalProps.ContainsKey(apedProperty.Name))
					{
						allGlobalProps.Add(apedProperty.Name, apedProperty);
					}
					else
					{
						int index = allGlobalProps.IndexOfKey(apedProperty.Name);
						allGlobalProps.SetByIndex(index, apedProperty);
					}
				}
				else
				{
					// Each non-global definition goes to exactly one interaction list. These use
					// plain Add, so two non-global definitions with the same name in one call
					// throw ArgumentException, unlike the upserts into allProps and
					// allGlobalProps.
					switch (property.InteractionType)
					{
						case InteractionType.Unary:
								allUnaryProps.Add(apedProperty.Name, apedProperty);
								allUnaryNames.Add(apedProperty.Name);
								break;
						case InteractionType.Binary:
								allBinaryProps.Add(apedProperty.Name, apedProperty);
								allBinaryNames.Add(apedProperty.Name);
								break;
						case InteractionType.Ternary:
								allTernaryProps.Add(apedProperty.Name, apedProperty);
								allTernaryNames.Add(apedProperty.Name);
								break;
						case InteractionType.Pair:
								allPairProps.Add(apedProperty.Name, apedProperty);
								allPairNames.Add(apedProperty.Name);
								break;
						default:
								break;
					}
				}
			}

			// Each list reaches the cache only when non-empty, so an empty category leaves the
			// earlier cached list and its flag as they were.
			if(allGlobalProps.Count > 0)
			{
				apedDatabase.GlobalProperties = allGlobalProps;
			}

			if(allProps.Count > 0)
			{
				apedDatabase.AllProperties = allProps;
			}

			if(allUnaryProps.Count > 0)
			{
				apedDatabase.UnaryProperties = allUnaryProps;
				apedDatabase.EditedPairParameters = allUnaryProps;
				apedDatabase.UnaryPropertyNameList = allUnaryNames;
				apedDatabase.bUnaryProperties = true;
			}

			// The binary, ternary and pair lists are each stored as both the parameters and the
			// edited parameters, so the two members refer to one SortedList instance and a change
			// through one shows through the other.
			if(allBinaryProps.Count > 0)
			{
				apedDatabase.BinaryParameters = allBinaryProps;
				apedDatabase.EditedBinaryParameters = allBinaryProps;
				apedDatabase.BinaryParameterNameList = allBinaryNames;
				apedDatabase.bBinaryParameters = true;
			}

			if(allTernaryProps.Count > 0)
			{
				apedDatabase.TernaryParameters = allTernaryProps;
				apedDatabase.EditedTernaryParameters = allTernaryProps;
				apedDatabase.TernaryParameterNameList = allTernaryNames;
				apedDatabase.bTernaryParameters = true;
			}

			if(allPairProps.Count > 0)
			{
				apedDatabase.PairParameters = allPairProps;
				apedDatabase.EditedPairParameters = allPairProps;
				apedDatabase.PairParameterNameList = allPairNames;
				apedDatabase.bPairParameters = true;
			}
		}

		/// <summary>
		/// Converts compound identifiers into global ApedProperty entries and merges them into
		/// GlobalProperties and AllProperties. The collection from GetAllIdentifiers is cast to
		/// SortedList, only its Values are read, and the entry named CompoundIndex is skipped.
		/// bGlobals is cleared whether or not any identifiers came back.
		/// </summary>
		public static void GetAllIdentifiers(IDatabase database, IApedDatabase apedDatabase)
		{
			ICompoundManager compoundManager    = null;
			IPropertyManager propertyManager    = null;

			ISupportsCompounds  sCompounds      = database as ISupportsCompounds;
			if(sCompounds != null)
				compoundManager = sCompounds.CompoundManager;
			ISupportsProperties sProperties     = database as ISupportsProperties;
			if(sProperties != null)
				propertyManager = sProperties.PropertyManager;

			ICollection         allIdentifiers  = null;

			//get compound identifiers
			compoundManager.GetAllIdentifiers(out allIdentifiers);
			if(allIdentifiers != null)
			{
				apedDatabase.Identifiers  = allIdentifiers;
				apedDatabase.bIdentifier  = true;

				SortedList allGlobalProps  = null;
				if(apedDatabase.GlobalProperties != null)
					allGlobalProps  = (SortedList)apedDatabase.GlobalProperties;
				else
					allGlobalProps  = new SortedList();
			
				SortedList allProps        = null;
				if(apedDatabase.AllProperties != null)
					allProps        = (SortedList)apedDatabase.AllProperties;
				else
					allProps        = new SortedList();

				SortedList temp = (SortedList)allIdentifiers;
				foreach (IIdentifier identifier in temp.Values)
				{
					if(identifier.Name != "CompoundIndex")
					{
						ApedProperty apedProperty = new ApedProperty();
						apedProperty.Name        = identifier.Name;
						apedProperty.Description = identifier.Description;
						apedProperty.Property    = identifier;
						apedProperty.bIdentifier = true;

						// Status here comes from membership in GlobalControl.GlobalProperties
						// rather than from the identifier itself, unlike definitions, which read
						// their own Status flag.
						if(GlobalControl.GlobalProperties.Contains(apedProperty.Name))
						{
							apedProperty.Status = "System";
						}
						else
						{
							apedProperty.Status = "User";
						}

						// A single-valued identifier becomes Text; one that allows multiples
						// becomes a TextList with ElementCount 0.
						if(identifier.AllowMultiples == false)
						{
							apedProperty.DataType = ApedDataType.Text;
						}
						else
						{
							apedProperty.DataType = ApedDataType.TextList;
							apedProperty.ElementCount = 0;
						}

						// Both lists are merged by name, so an identifier sharing a name with a
						// property definition replaces that definition's entry in GlobalProperties
						// and AllProperties.
						if(!allGlobalProps.ContainsKey(apedProperty.Name))
						{
							allGlobalProps.Add(apedProperty.Name, apedProperty);
						}
						else
						{
							int index = allGlobalProps.IndexOfKey(apedProperty.Name);
							allGlobalProps.SetByIndex(index, apedProperty);
						}

						if(!allProps.ContainsKey(apedProperty.Name))
						{
							allProps.Add(apedProperty.Name, apedProperty);
						}
						else
						{
							int index = allProps.IndexOfKey(apedProperty.Name);
							allProps.SetByIndex(index, apedProperty);
						}
					}
				}

				if(allGlobalProps.Count > 0)
				{
					apedDatabase.GlobalProperties = allGlobalProps;
				}

				if(allProps.Count > 0)
				{
					apedDatabase.AllProperties = allProps;
				}
			}

			apedDatabase.bGlobals = false;
		}

		/// <summary>
		/// Refreshes the definitions: it builds unit rows once, refetches the definitions when none
		/// are cached or bProperty is set, converts whatever PropertiesAndParameters holds, and
		/// clears bProperties. Conversion runs even when the fetch was skipped, so cached
		/// definitions are filed again into fresh interaction lists.
		/// </summary>
		public static void GetAllProperties(IDatabase database, IApedDatabase apedDatabase)
		{
			ICompoundManager compoundManager    = null;
			IPropertyManager propertyManager    = null;

			ISupportsCompounds  sCompounds      = database as ISupportsCompounds;
			if(sCompounds != null)
				compoundManager = sCompounds.CompoundManager;
			ISupportsProperties sProperties     = database as ISupportsProperties;
			if(sProperties != null)
				propertyManager = sProperties.PropertyManager;

			ICollection allProperties   = null;
			ICollection allUnitRows     = null;

			if(apedDatabase.PropertyUnitRows == null)
			{
				propertyManager.GetAllUnitRows(out allUnitRows);
				if(allUnitRows != null)
				{
					SortedList propertyUnitsList = new SortedList();
					SortedList propertyUnitRows = new SortedList();

					foreach (IUnitRow unitRow in allUnitRows)
					{
						if(unitRow != null)
						{
							propertyUnitsList.Add(unitRow.UnitRowName, unitRow.DefaultUOM);
							propertyUnitRows.Add(unitRow.UnitRowName, unitRow);
						}
					}
					apedDatabase.PropertyUnitsList = propertyUnitsList;
					apedDatabase.PropertyUnitRows  = propertyUnitRows;
				}
			}

			//get property definitions
			if(apedDatabase.PropertiesAndParameters == null || apedDatabase.bProperty == true)
			{
				IDatabank databank = null;
				bool bRetrieve = false;
				propertyManager.GetAllProperties(databank, bRetrieve, out allProperties);

				if(allProperties != null)
				{
					apedDatabase.PropertiesAndParameters = allProperties;
					apedDatabase.bProperty = true;
				}
			}

			//get APED properties
			if(apedDatabase.PropertiesAndParameters != null)
			{
				ConvertAllProperties(apedDatabase, propertyManager);
			}

			apedDatabase.bProperties = false;
		}
		
		/// <summary>
		/// Reloads compounds when none are cached or bCompounds asks for a refresh, then clears
		/// bCompounds so the next call reuses the list.
		/// </summary>
		public static void GetAllCompounds(IDatabase database, IApedDatabase apedDatabase)
		{
			ICompoundManager compoundManager    = null;
			IPropertyManager propertyManager    = null;

			ISupportsCompounds  sCompounds      = database as ISupportsCompounds;
			if(sCompounds != null)
				compoundManager = sCompounds.CompoundManager;
			ISupportsProperties sProperties     = database as ISupportsProperties;
			if(sProperties != null)
				propertyManager = sProperties.PropertyManager;

			if(apedDatabase.AllCompounds == null  || apedDatabase.bCompounds == true)
			{
				GetCompounds(compoundManager, apedDatabase);
				apedDatabase.bCompounds = false;
			}
		}

		/// <summary>
		/// Clears AllCompounds first, so a Find that yields null leaves the cache with no compounds
		/// rather than a stale list, and callers that test AllCompounds for null will then try
		/// again.
		/// </summary>
		public static void GetCompounds(ICompoundManager compoundManager, IApedDatabase apedDatabase)
		{
			apedDatabase.AllCompounds   = null;

			ICollection allCompounds = null;
			// Find's arguments are fixed, so every call asks the manager for the same set of
			// compounds.
			compoundManager.Find(null, 1, "", null, null, null, out allCompounds);
			if(allCompounds != null)
			{
				apedDatabase.AllCompounds   = allCompounds;
				bool bMW = false;
				bool bTB = false;
				// CompoundIds holds the number of compounds, taken from the collection's Count,
				// not the ids themselves.
				apedDatabase.CompoundIds         = allCompounds.Count;
				ArrayList compoundInfo   = null;
				// GetDbankCompounds reports two flags that are copied onto the cache as bMW and
				// bTB; bMWTB is set true whenever this step runs.
				ApedSharedMethods.GetDbankCompounds(allCompounds, out compoundInfo, out bMW, out bTB);
				apedDatabase.Compounds           = compoundInfo;
				apedDatabase.bMW                 = bMW;
				apedDatabase.bTB                 = bTB;
				apedDatabase.bMWTB               = true;

				ArrayList compoundNames     = null;
				ArrayList compoundAlias     = null;
				ApedSharedMethods.GetCompoundNamesAndAlias(allCompounds, out compoundNames, out compoundAlias);
				apedDatabase.CompoundNames       = compoundNames;
				apedDatabase.CompoundAlias       = compoundAlias;
			}
		}

		/// <summary>
		/// Loads databanks in two stages: the full collection only when none is cached, and, when
		/// bDatabanks is set, a fresh enumeration plus the lists split by content type. With both
		/// conditions true on one call, EnumerateDatabanks runs twice. Each split list is stored
		/// only when non-null, so a null result keeps the earlier cached list.
		/// </summary>
		public static void GetAllDatabanks(IDatabase database, IApedDatabase apedDatabase)
		{
			IDatabankCollection databanks   = null;

			ICollection pureDatabanks       = null;
			ICollection binaryDatabanks     = null;
			ICollection ternaryDatabanks    = null;
			ICollection pairDatabanks       = null;
			ICollection reactionDatabanks   = null;
			
			if(apedDatabase.Databanks == null)
			{
				database.EnumerateDatabanks(out databanks);
				apedDatabase.Databanks      = databanks;
			}

			if(apedDatabase.bDatabanks == true)
			{
				database.EnumerateDatabanks(out databanks);
				database.GetDbanksByContentDataTypes(out pureDatabanks, out binaryDatabanks, out ternaryDatabanks, out pairDatabanks, out reactionDatabanks);

				apedDatabase.Databanks      = databanks;

				if(pureDatabanks       != null)
				{
					apedDatabase.PureDatabanks      = pureDatabanks;
				}
				if(binaryDatabanks     != null)
				{
					apedDatabase.BinaryDatabanks    = binaryDatabanks;
				}
				if(ternaryDatabanks    != null)
				{
					apedDatabase.TernaryDatabanks   = ternaryDatabanks;
				}
				if(pairDatabanks       != null)
				{
					apedDatabase.PairDatabanks     = pairDatabanks;
				}
				if(reactionDatabanks    != null)
				{
					apedDatabase.ReactionDatabanks   = reactionDatabanks;
				}

				// Clearing the flag makes later calls skip the split lookup until bDatabanks is
				// set again.
				apedDatabase.bDatabanks = false;
			}
		}

		/// <summary>
		/// Builds GlobalPropertyValues from the compound identifiers: each entry except
		/// CompoundIndex gets the name, the identifier and Status System, with no description or
		/// data type. An existing entry with the same name is replaced, and bGlobalValues is
		/// cleared even when no identifiers come back.
		/// </summary>
		public static void GetAllIdentifierValues(IDatabase database, IApedDatabase apedDatabase)
		{
			ICompoundManager compoundManager    = null;
			IPropertyManager propertyManager    = null;

			ISupportsCompounds  sCompounds      = database as ISupportsCompounds;
			if(sCompounds != null)
				compoundManager = sCompounds.CompoundManager;
			ISupportsProperties sProperties     = database as ISupportsProperties;
			if(sProperties != null)
				propertyManager = sProperties.PropertyManager;

			ICollection         allIdentifiers  = null;

			//get compound identifiers
			compoundManager.GetAllIdentifiers(out allIdentifiers);
			if(allIdentifiers != null)
			{
				SortedList allGlobalProps  = null;
				if(apedDatabase.GlobalPropertyValues != null)
					allGlobalProps  = (SortedList)apedDatabase.GlobalPropertyValues;
				else
					allGlobalProps  = new SortedList();

				// The identifier collection is cast to SortedList, so the manager must return one;
				// its Values are walked in key order.
				SortedList temp = (SortedList)allIdentifiers;
				foreach (IIdentifier identifier in temp.Values)
				{
					if(identifier.Name != "CompoundIndex")
					{
						ApedProperty apedProperty = new ApedProperty();
						apedProperty.Name        = identifier.Name;
						apedProperty.Property    = identifier;
						apedProperty.bIdentifier = true;
						apedProperty.Status      = "System";

						if(!allGlobalProps.ContainsKey(apedProperty.Name))
						{
							allGlobalProps.Add(apedProperty.Name, apedProperty);
						}
						else
						{
							int index = allGlobalProps.IndexOfKey(apedProperty.Name);
							allGlobalProps.SetByIndex(index, apedProperty);
						}
					}
				}

				if(allGlobalProps.Count > 0)
				{
					apedDatabase.GlobalPropertyValues = allGlobalProps;
				}
			}

			apedDatabase.bGlobalValues = false;
		}
		
		/// <summary>
		/// Fetches definitions with bRetrieve true and sorts them into value lists: global ones
		/// merge into GlobalPropertyValues, non-global ones go to PropertyValues, and unary
		/// single-element ones also go to the pure-property lists with their default unit. The pure
		/// lists are published both on the cache and on ApedGlobal, so the latest call decides what
		/// ApedGlobal holds. bPropertyValues is cleared at the end.
		/// </summary>
		public static void GetAllPropertyValues(IDatabase database, IApedDatabase apedDatabase)
		{
			ICompoundManager compoundManager    = null;
			IPropertyManager propertyManager    = null;

			ISupportsCompounds  sCompounds      = database as ISupportsCompounds;
			if(sCompounds != null)
				compoundManager = sCompounds.CompoundManager;
			ISupportsProperties sProperties     = database as ISupportsProperties;
			if(sProperties != null)
				propertyManager = sProperties.PropertyManager;

			ICollection         allProperties   = null;

			//get property definitions
			IDatabank databank = null;
			bool bRetrieve = true;
			propertyManager.GetAllProperties(databank, bRetrieve, out allProperties);

			if(allProperties != null)
			{
				// PropertyValues and the pure lists start empty on each call, while global values
				// merge into the list the cache already holds.
				SortedList allReadProperties       = new SortedList();
				SortedList allPurePropertyValues   = new SortedList();
				SortedList allPurePropertyUnits    = new SortedList();

				SortedList allGlobalProps  = null;
				if(apedDatabase.GlobalPropertyValues != null)
					allGlobalProps  = (SortedList)apedDatabase.GlobalPropertyValues;
				else
					allGlobalProps  = new SortedList();

				foreach (IProperty property in allProperties)
				{
					ApedProperty apedProperty = new ApedProperty();
					apedProperty.Name        = property.Name;
					apedProperty.Property    = property;
					apedProperty.Status      = "System";

					if(property.IsGlobal == true)
					{
						apedProperty.bGlobal = true;
						if(!allGlobalProps.ContainsKey(apedProperty.Name))
						{
							allGlobalProps.Add(apedProperty.Name, apedProperty);
						}
						else
						{
							int index = allGlobalProps.IndexOfKey(apedProperty.Name);
							allGlobalProps.SetByIndex(index, apedProperty);
						}
					}
					else
					{
						// The first definition of a name wins here, whereas the global list keeps
						// the last one seen.
						if(!allReadProperties.ContainsKey(apedProperty.Name))
						{
							allReadProperties.Add(apedProperty.Name, apedProperty);
						}

						// Example: a unary property with ElementCount 1 whose first unit row has
						// DefaultUOM K records K as its unit, and with no unit rows the unit is
						// the empty string. A repeated name reaching these Adds throws
						// ArgumentException.
						if(property.InteractionType == InteractionType.Unary && property.ElementCount == 1)
						{
							string   propValueUnits = "";
							if(property.UnitsTypeList != null && property.UnitsTypeList.Length > 0)
							{
								IUnitRow[] unitsTypeList = property.UnitsTypeList;
								propValueUnits = unitsTypeList[0].DefaultUOM;
							}

							// The pure list holds the raw IProperty, not the ApedProperty built
							// above.
							allPurePropertyValues.Add(property.Name, property);
							allPurePropertyUnits.Add(property.Name, propValueUnits);
						}
					}
				}

				if(allGlobalProps.Count > 0)
				{
					apedDatabase.GlobalPropertyValues = allGlobalProps;
				}

				if(allReadProperties.Count > 0)
				{
					apedDatabase.PropertyValues = allReadProperties;
				}

				if(allPurePropertyValues.Count > 0)
				{
					apedDatabase.PurePropertyValues = allPurePropertyValues;
					apedDatabase.PurePropertyUnits  = allPurePropertyUnits;
					ApedGlobal.PureProperties       = allPurePropertyValues;
					ApedGlobal.PurePropertyUnits    = allPurePropertyUnits;
				}
			}

			apedDatabase.bPropertyValues = false;
		}

		/// <summary>
		/// Fills a databank cache using the managers of the databank's parent database, and does
		/// nothing unless both managers are available. Compounds load before property values, and
		/// each flag is cleared right after its step. bSetup is set on first use, and bChange is
		/// cleared on every run.
		/// </summary>
		public static void GetAllWithDatabank(IDatabank databank, IApedDatabank apedDatabank)
		{
			IDatabase database = databank.Database;
			ICompoundManager compoundManager    = null;
			IPropertyManager propertyManager    = null;

			ISupportsCompounds  sCompounds      = database as ISupportsCompounds;
			if(sCompounds != null)
				compoundManager = sCompounds.CompoundManager;
			ISupportsProperties sProperties     = database as ISupportsProperties;
			if(sProperties != null)
				propertyManager = sProperties.PropertyManager;

			if(compoundManager != null && propertyManager != null)
			{
				GetAllCompounds(databank, apedDatabank, compoundManager);
				apedDatabank.bCompounds = false;

				GetAllPropertyValues(databank, apedDatabank, propertyManager);
				apedDatabank.bPropertyValues = false;

				if(apedDatabank.bSetup == false)
				{
					apedDatabank.bSetup = true;
					apedDatabank.bChange = false;
				}
				else
				{
					apedDatabank.bChange = false;
				}
			}
		}        

		/// <summary>
		/// Counts the databank's compounds and converts them through the GetDbankCompounds overload
		/// that returns a SortedList. The result is cast to ArrayList, so a manager returning
		/// another collection type throws InvalidCastException. A null result leaves the earlier
		/// compound data in place.
		/// </summary>
		public static void GetAllCompounds(IDatabank databank, IApedDatabank apedDatabank, ICompoundManager compoundManager)
		{
			ICollection         allCompounds   = null;
			SortedList          compoundInfo   = null;

			compoundManager.GetAllCompounds(databank, ref allCompounds);
			if(allCompounds != null)
			{
				apedDatabank.CompoundIds = allCompounds.Count;
				ArrayList temp = (ArrayList)allCompounds;
				ApedSharedMethods.GetDbankCompounds(temp, out compoundInfo);
				apedDatabank.Compounds = compoundInfo;
			}
		}

		/// <summary>
		/// Reads the databank's definitions with bRetrieve false and makes two passes over the
		/// non-global ones: the first fills PropertyValues with bare entries, and the second builds
		/// full ApedProperty objects with data, interaction and compound types, units and labels.
		/// Only Constant and Vector entries go into the per-interaction lists, so Text properties
		/// appear only in AllProperties. bProperty is set whenever a collection comes back, even an
		/// empty one.
		/// </summary>
		public static void GetAllPropertyValues(IDatabank databank, IApedDatabank apedDatabank, IPropertyManager propertyManager)
		{
			ICollection   allProperties   = null;

			propertyManager.GetAllProperties(databank, false, out allProperties);
			if(allProperties != null)
			{
				apedDatabank.bProperty = true;
				SortedList    allReadProperties       = new SortedList();
				foreach (IProperty property in allProperties)
				{
					if(property.IsGlobal == false)
					{
						ApedProperty apedProperty = new ApedProperty();
						apedProperty.Name        = property.Name;
						apedProperty.Property    = property;
						apedProperty.Status = "System";

						if(!allReadProperties.ContainsKey(apedProperty.Name))
						{
							allReadProperties.Add(apedProperty.Name, apedProperty);
						}
					}
				}

				if(allReadProperties.Count > 0)
				{
					apedDatabank.PropertyValues = allReadProperties;
				}

				SortedList allProperty           = new SortedList();
				SortedList allUnaryParameters    = new SortedList();
				SortedList allBinaryParameters   = new SortedList();
				SortedList allTernaryParameters  = new SortedList();
				SortedList allPairParameters     = new SortedList();

				foreach (IProperty property in allProperties)
				{
					if(property.IsGlobal == false)
					{
						ApedProperty apedProperty = new ApedProperty();
						apedProperty.Name        = property.Name;
						apedProperty.Description = property.Description;
						apedProperty.Property    = property;
						apedProperty.Status = "System";

						if(property.DataType == PropertyDataType.Text)
						{
							apedProperty.DataType = ApedDataType.TextList;
						}
						else if(property.DataType == PropertyDataType.Float)
						{
							if(property.ElementCount == 1)
							{
								apedProperty.DataType = ApedDataType.Constant;
							}
							else if(property.ElementCount > 1)
							{
								apedProperty.DataType = ApedDataType.Vector;
								apedProperty.ElementCount = property.ElementCount;
							}
						}
						switch (property.InteractionType)
						{
							case InteractionType.Unary:
								apedProperty.InteractionType = ApedInteractionType.Unary;
								break;
							case InteractionType.Binary:
								apedProperty.InteractionType = ApedInteractionType.Binary;
								break;
							case InteractionType.Ternary:
								apedProperty.InteractionType = ApedInteractionType.Ternary;
								break;
							case InteractionType.Pair:
								apedProperty.InteractionType = ApedInteractionType.Pair;
								break;
							default:
								break;
						}
						// Compound types outside the three listed leave the ApedProperty default.
						switch (property.CompoundType)
						{
							case CompoundType.Standard:
								apedProperty.CompoundType = ApedCompoundType.Compound;
								break;
							case CompoundType.Unifac:
								apedProperty.CompoundType = ApedCompoundType.UnifacGroup;
								break;
							case CompoundType.Electrolyte:
								apedProperty.CompoundType = ApedCompoundType.ElectrolytePair;
								break;
							default:
								break;
						}
						if(property.UnitsTypeList != null && property.UnitsTypeList.Length > 0)
						{
							apedProperty.UnitsTypeList = property.UnitsTypeList;
						}
						if(property.LabelList != null && property.LabelList.Length > 0)
						{
							apedProperty.LabelList = property.LabelList;
						}

						// Plain Add, so a repeated non-global name within one databank throws
						// ArgumentException here, while the first pass simply ignored repeats.
						allProperty.Add(apedProperty.Name, apedProperty);

						// Example: a binary Float with ElementCount 2 becomes Vector and goes to
						// allBinaryParameters; a Text property becomes TextList and matches no
						// case here.
						switch (apedProperty.DataType)
						{
							case ApedDataType.Constant:
							case ApedDataType.Vector:
								switch (apedProperty.InteractionType)
								{
									case ApedInteractionType.Unary:
										allUnaryParameters.Add(apedProperty.Name, apedProperty);
										break;												
									case ApedInteractionType.Binary:
										allBinaryParameters.Add(apedProperty.Name, apedProperty);													
										break;												
									case ApedInteractionType.Ternary:
										allTernaryParameters.Add(apedProperty.Name, apedProperty);													
										break;												
									case ApedInteractionType.Pair:
										allPairParameters.Add(apedProperty.Name, apedProperty);													
										break;
									default:
											break;
								}
								break;
							default:
								break;
						}
					}
				}

				if(allProperty.Count > 0)
				{
					apedDatabank.AllProperties = allProperty;
				}

				// Each non-empty list is stored with its flag set, and an empty category leaves
				// the earlier list and flag untouched.
				if(allUnaryParameters.Count > 0)
				{
					apedDatabank.UnaryProperties = allUnaryParameters;
					apedDatabank.bUnary = true;
				}
				if(allBinaryParameters.Count > 0)
				{
					apedDatabank.BinaryParameters = allBinaryParameters;
					apedDatabank.bBinary = true;
				}
				if(allTernaryParameters.Count > 0)
				{
					apedDatabank.TernaryParameters = allTernaryParameters;
					apedDatabank.bTernary = true;
				}
				if(allPairParameters.Count > 0)
				{
					apedDatabank.PairParameters = allPairParameters;
					apedDatabank.bPair = true;
				}
			}
		}

		/// <summary>
		/// Imports rcunitsFile and then pplcdefsFile from GlobalControl into the database through a
		/// Processor that writes its errors to logFileName. bProperty is set at the start, so the
		/// next GetAllProperties call refetches the definitions.
		/// </summary>
		public static void CreatePropertiesAndUnits(IApedDatabase apedDatabase, string logFileName)
		{
			apedDatabase.bProperty = true;

			IDatabase    database   = apedDatabase.Database;
			string password = apedDatabase.Password;

			ArrayList filesToImport = new ArrayList();
			filesToImport.Add(GlobalControl.rcunitsFile);
			filesToImport.Add(GlobalControl.pplcdefsFile);

			string error = null;
			//get a reference to the ASCII import processor (specify the error log file)
            BelneLia.APED.APropDataConvertor.Processor processor = new BelneLia.APED.APropDataConvertor.Processor(logFileName);

			//set how the processor handles errors
			//(make sure to do this prior to opening a writer/reader),
			//specify also the type of error log (Simple or Indented)
            processor.SetErrorLog(BelneLia.APED.APropDataConvertor.ReaderLog.LogType.Simple, false, "");
            // If the writer cannot be created, the log is closed and no file is imported.
            if(!processor.CreateDBwriter(database, false))
            {
                processor.CloseErrorLog();
                return;
            }

			// Copies the file list into a string array typed as object[], which array covariance
			// allows; each element is cast back to string when passed to ProcessFile.
			object[] arrayToCopyTo = Array.CreateInstance(typeof(string), filesToImport.Count) as object[];
			filesToImport.CopyTo(arrayToCopyTo);
			for(int i = 0; i < arrayToCopyTo.Length; i ++)
			{
				// A failure in one file is reported and does not end the loop, which moves on to
				// the next file.
				try
				{
					processor.ProcessFile((string)arrayToCopyTo[i], ref error);
				}
				catch (GatewayException ex)
				{
					processor.CloseErrorLog();
					// An empty gateway message falls back to ApedGlobal.GatewayError, and nothing
					// is shown when that text is empty too.
					if(ex.Message == "")
					{
						string message = ApedGlobal.GatewayError();
						if(message != "")
						{
							MessageBox.Show(message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						}
					}
					else
					{
						MessageBox.Show(ex.Message, "APED", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
				catch(System.Exception ex)
				{
					processor.CloseErrorLog();
					// Exceptions whose message contains the disposed-object text are passed over
					// without a message box; all others are shown.
					if(!ex.Message.Contains("Cannot access a disposed object"))
					{
						MessageBox.Show(ex.Message, "Aped" ,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
				finally
				{
					processor.CloseErrorLog();
				}
			}
		}

		/// <summary>
		/// Maps internal versions 20 to 23 to a version prefix and a build number. The build number
		/// depends on whether databaseName is in GlobalControl.APNames and is 1 otherwise; any
		/// other version leaves both outputs empty. The prefix ends with a dot, so 21 with a listed
		/// name gives 21.0.5. and 36, which join to 21.0.5.36.
		/// </summary>
		public static void GetVersionAndBuildNumber(int internalVersion, string databaseName, out string dllVersion, out string buildNumber)
		{
			dllVersion = "";
			buildNumber = "";
			switch (internalVersion)
			{
				case 20:
					dllVersion = "20.0.4.";
					if (GlobalControl.APNames.Contains(databaseName))
						buildNumber = "10";
					else
						buildNumber = "1";
					break;
				case 21:
					dllVersion = "21.0.5.";
					if (GlobalControl.APNames.Contains(databaseName))
						buildNumber = "36";
					else
						buildNumber = "1";
					break;
				case 22:
					dllVersion = "22.0.0.";
					if(GlobalControl.APNames.Contains(databaseName))
						buildNumber = "22";
					else
						buildNumber = "1";
					break;
				case 23:
					dllVersion = "23.0.2.";
					if(GlobalControl.APNames.Contains(databaseName))
						buildNumber = "17";
					else
						buildNumber = "1";
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Maps a database name to a four-part version string. The match is exact and
		/// case-sensitive, and an unknown name leaves versionNumber empty. Names in one group share
		/// a version, so APV80 and FACTV80 both give 27.0.0.36.
		/// </summary>
		public static void GetVersionNumber(string databaseName, out string versionNumber)
		{
			versionNumber = "";
			switch (databaseName)
			{
				// The first four groups give the same strings that GetVersionAndBuildNumber builds
				// for versions 20 to 23 when the name is in APNames.
				case "AP06":
				case "NIST06":
					versionNumber = "20.0.4.10";
					break;
				case "AP065":
				case "NIST065":
				case "FACT065":
					versionNumber = "21.0.5.36";
					break;
				case "APV70":
				case "NISTV70":
				case "FACTV70":
					versionNumber = "22.0.0.22";
					break;
				case "APV71":
				case "NISTV71":
				case "FACTV71":
					versionNumber = "23.0.2.17";
					break;
				case "APV72":
				case "NISTV72":
				case "FACTV72":
					versionNumber = "24.0.0.63";
					break;
				case "APV73":
				case "NISTV73":
				case "FACTV73":
					versionNumber = "25.0.0.36";
					break;
				case "APV732":
				case "NISTV732":
				case "FACTV732":
					versionNumber = "26.0.0.48";
					break;
				case "APV80":
				case "NISTV80":
				case "FACTV80":
					versionNumber = "27.0.0.36";
					break;
				case "APV82":
				case "NISTV82":
				case "FACTV82":
					versionNumber = "28.0.0.1";
					break;
				case "APV84":
				case "NISTV84":
				case "FACTV84":
					versionNumber = "30.0.0.1";
					break;
				case "APV86":
				case "NISTV86":
				case "FACTV86":
					versionNumber = "32.0.0.1";
					break;
				case "APV88":
				case "NISTV88":
				case "FACTV88":
				case "APEOSV88":
					versionNumber = "34.0.0.1";
					break;
				case "APV90":
				case "NISTV90":
				case "FACTV90":
				case "APEOSV90":
					versionNumber = "35.0.0.1";
					break;
				case "APV100":
				case "NISTV100":
				case "FACTV100":
				case "APESV100":
					versionNumber = "36.0.0.1";
					break;
				case "APV110":
				case "NISTV110":
				case "FACTV110":
				case "APESV110":
					versionNumber = "37.0.0.1";
					break;
				case "APV120":
				case "NISTV120":
				case "FACTV120":
				case "APESV120":
					versionNumber = "38.0.0.20";
					break;
				default:
					break;
			}
		}
	}
}

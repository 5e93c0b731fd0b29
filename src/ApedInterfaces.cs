/*
 * Declares the contracts the APED controls program against. These cover data holders for
 * databases, databanks, compounds, identifiers and citations, and services that create, clone,
 * convert, validate and back up databases. They also cover edit, wizard and NIST data controls.
 * Many properties are typed object, so callers cast to the concrete type they expect, and a
 * mismatch surfaces only at run time. Several service methods return created items through out
 * parameters and take the target database by ref, so an implementation may replace the caller's
 * reference. Change notification runs through the DatabaseUpdate and DataManagerUpdate events.
 */
using System;
using System.Collections;

namespace BelneLia.APED.Controls 
{
	/// <summary>
	/// Callers load the control through SetAPEDData with the parameter name, compound list, id type
	/// string, database and databank. HasPendingChanges is get-only, so the implementer alone
	/// reports outstanding edits, while IsReadOnly can be toggled from outside.
	/// </summary>
	public interface IAPEDGUIBinaryInteractionParametersControl
	{
		void SetAPEDData(string strParaName, ICollection colCompoundList, string strIdType, IDatabase iDB, IDatabank iDatabank);
		bool IsReadOnly { get; set; }
		bool HasPendingChanges { get; }
	}

	/// <summary>
	/// Every member is read-write, so a login dialog and its caller can exchange server, role,
	/// current and previous password, and the Change flag in either direction. DBNames is an
	/// untyped ArrayList.
	/// </summary>
	public interface IAPEDLogin
	{
		string LoginName { get; set; }
		string ServerName { get; set; }
		int ServerRole { get; set; }
		string Password { get; set; }
		string OldPassword { get; set; }
		bool Change { get; set; }
		ArrayList DBNames { get; set; }
	}

	/// <summary>
	/// Reports success as a bool and hands back the new compound through out. C# requires compound
	/// to be assigned on every normal return, even a failed one, so check the bool before using it.
	/// database is passed by ref, so the caller's reference may be replaced.
	/// </summary>
	public interface IApedAddCompound
	{
		bool AddCompound(string name, double MW, string alias, string CASNumber, ICollection databankNames, ref IDatabase database, out ICompound compound);
	}

	/// <summary>
	/// Follows the same bool-plus-out pattern as AddCompound; dataTypes is an untyped ICollection.
	/// </summary>
	public interface IApedAddDatabank
	{
		bool AddDatabank(string name, string description, ICollection dataTypes, ref IDatabase database, out IDatabank databank);
	}

	/// <summary>
	/// Records one edit to a compound identifier: a key, the identifier, its old and new values as
	/// strings, and the owning database's name.
	/// </summary>
	public interface IApedChangedCompound
	{
		string Key { get; set; }
		IIdentifier Identifier { get; set; }
		string OldValue { get; set; }
		string NewValue { get; set; }
		string DatabaseName { get; set; }
	}

	/// <summary>
	/// bCitation is typed ApedChangeType rather than bool, so it holds NoChange, Add, Change,
	/// Remove or Delete and defaults to NoChange (0); bDatabase, by contrast, is a plain bool.
	/// Every bibliographic field, Date included, is a string.
	/// </summary>
	public interface IApedCitation
	{
		string Key { get; set; }
		ICitation Citation { get; set; }
		string PropertyName { get; set; }
		IDatabank Databank { get; set; }
		ICompound Compound { get; set; }
		IApedCompound ApedCompound { get; set; }
		ApedChangeType bCitation { get; set; }
		string Title { get; set; }
		string Authors { get; set; }
		string Journal { get; set; }
		string Volume { get; set; }
		string Book { get; set; }
		string Publisher { get; set; }
		string Pages { get; set; }
		string Date { get; set; }
		string Notes { get; set; }
		bool bDatabase { get; set; }
	}

	/// <summary>
	/// Most operations come in two shapes. The unsuffixed form takes target names and returns the
	/// created objects through out. The suffixed form takes an existing target by ref and, except
	/// CloneCompounds3, reports success as bool. Compound cloning exists at database level and, in
	/// the 2 and 3 variants, at databank level.
	/// </summary>
	public interface IApedCloneDatabases
	{
		bool CloneDatabase(IDatabase sourceDatabase, ref IDatabase targetDatabase);
		void CloneDatabank(IDatabank sourceDatabank, IDatabase targetDatabase, string targetDatabankName, out IDatabank targetDatabank);
		bool CloneDatabank1(IDatabank sourceDatabank, ref IDatabank targetDatabank);
		void CloneDatabanks(ICollection sourceDatabanks, ICollection targetDatabankNames, IDatabase targetDatabase, out ICollection targetDatabanks);
		bool CloneDatabanks1(ICollection sourceDatabanks, ref ICollection targetDatabanks);
		void CloneCompound(IDatabase sourceDatabase, ICompound sourceCompound, IDatabase targetDatabase, string targetCompoundName, out ICompound targetCompound);
		bool CloneCompound1(IDatabase sourceDatabase, ICompound sourceCompound, IDatabase targetDatabase, ref ICompound targetCompound);
		void CloneCompounds(IDatabase sourceDatabase, ICollection sourceCompounds, IDatabase targetDatabase, ICollection targetCompoundNames, out ICollection targetCompounds);
		bool CloneCompounds1(IDatabase sourceDatabase, ICollection sourceCompounds, IDatabase targetDatabase, ref ICollection targetCompounds);
		void CloneCompound2(IDatabank sourceDatabank, ICompound sourceCompound, IDatabank targetDatabank, string targetCompoundName, out ICompound targetCompound);
		bool CloneCompound3(IDatabank sourceDatabank, ICompound sourceCompound, IDatabank targetDatabank, ref ICompound targetCompound);
		void CloneCompounds2(IDatabank sourceDatabank, ICollection sourceCompounds, IDatabank targetDatabank, ICollection targetCompoundNames, out ICollection targetCompounds);
		/// <summary>
		/// Unlike the other ref variants, this returns void, so there is no success flag to check.
		/// </summary>
		void CloneCompounds3(IDatabank sourceDatabank, ICollection sourceCompounds, IDatabank targetDatabank, ref ICollection targetCompounds);
	}

	/// <summary>
	/// Compound1 and Compound2 hold compound objects, while four string slots, Compound1Name to
	/// Compound4Name, hold names. CompoundType and InteractionType default to Compound (0) and
	/// Unary (0), not Unknown, unless they are set.
	/// </summary>
	public interface IApedCompound
	{
		string Name { get; set; }
		ICompound Compounds { get; set; }
		ICompound Compound1 { get; set; }
		ICompound Compound2 { get; set; }
		string Compound1Name { get; set; }
		string Compound2Name { get; set; }
		string Compound3Name { get; set; }
		string Compound4Name { get; set; }
		IIdentifier Identifier { get; set; }
		ApedCompoundType CompoundType { get; set; }
		ApedInteractionType InteractionType { get; set; }
		int Charge { get; set; }
	}

	/// <summary>
	/// AddCompound yields an IFoundCompounds through out with no success flag, unlike
	/// IApedAddCompound, which returns bool and an ICompound.
	/// </summary>
	public interface IApedCompounds
	{
		void AddCompound(ref IDatabase database, string name, string alias, string CASNumber, ICollection databanks, out IFoundCompounds compound);
		void CloneCompound(ICompound sourceCompound, IDatabank sourceDatabank, ICollection sourceProperties, IDatabank targetDatabank, ref IDatabase targetDatabase, string targetCompoundName, string targetCompoundAlias, out IFoundCompounds targetCompound);
	}

	/// <summary>
	/// The wizard type is get-only and fixed by the implementer, while the Compounds collection can
	/// be replaced by callers.
	/// </summary>
	public interface IApedCompoundsWizard
	{
		ApedNewCompoundsWizardType NewCompoundsWizardType { get; }
		ICollection Compounds { get; set; }
	}

	/// <summary>
	/// Compound, Databank and Database are object, so whatever was created is stored untyped. Type
	/// records which ApedCreationType it is, and Status is a bool.
	/// </summary>
	public interface IApedCreation
	{
		string Name { get; set; }
		ApedCreationType Type { get; set; }
		bool Status { get; set; }
		object Compound { get; set; }
		object Databank { get; set; }
		object Database { get; set; }
	}

	/// <summary>
	/// Each conversion takes the user password. ConvertDIPPRData works on an ArrayList of databanks
	/// instead of a ref database. The plural DFMS and LST methods return the produced databanks as
	/// a collection through out.
	/// </summary>
	public interface IApedDataConversion
	{
		bool ConvertDFMSAndMMTBSFile(ref IDatabase database, string userPassword, string dataFile, out IDatabank databank);
		bool ConvertDFMSAndMMTBSFiles(ref IDatabase database, string userPassword, ICollection dataFiles, out ICollection databanks);
		bool ConvertLSTFiles(ref IDatabase database, string userPassword, ICollection dataFiles, out ICollection databanks);
		bool ConvertMoleStructData(ref IDatabase database, string userPassword, ICollection moleStructData);
		bool ConvertDIPPRData(ArrayList databankLst, string userPassword, ICollection DIPPRData);
	}

	/// <summary>
	/// Caches compounds, names, aliases, property lists and property values as object, which
	/// callers cast; CompoundIds is an int, not a collection. The b-prefixed bools are independent
	/// flags; the interface ties none of them to the data properties.
	/// </summary>
	public interface IApedDatabank
	{
		string Name { get; set; }
		IDatabase Database { get; set; }
		IDatabank Databank { get; set; }
		int CompoundIds { get; set; }
		object Compounds { get; set; }
		object CompoundNames { get; set; }
		object CompoundAlias { get; set; }
		object AllProperties { get; set; }
		object UnaryProperties { get; set; }
		object BinaryParameters { get; set; }
		object TernaryParameters { get; set; }
		object PairParameters { get; set; }
		bool bUnary { get; set; }
		bool bBinary { get; set; }
		bool bTernary { get; set; }
		bool bPair { get; set; }
		bool bReaction { get; set; }
		bool bPureDatabank { get; set; }
		bool bBinaryDatabank { get; set; }
		bool bShow { get; set; }
		bool bProperty { get; set; }
		bool bSetup { get; set; }
		bool bCompounds { get; set; }
		bool bPropertyValues { get; set; }
		bool bChange { get; set; }
		object PropertyValues { get; set; }
	}

	public interface IApedDatabanks
	{
		void AddDatabank(ref IDatabase database, string name, string description, ICollection dataTypes, out IDatabank databank);
		void CloneDatabase(IDatabase sourceDatabase, ref IDatabase targetDatabase);
		void CloneDatabank(IDatabank sourceDatabank, ref IDatabase targetDatabase, string targetDatabankName, string targetDatabankDescription, out IDatabank targetDatabank);
	}

	public interface IApedDatabanksWizard
	{
		ApedNewDatabanksWizardType NewDatabanksWizardType { get; }
		ICollection Databanks { get; set; }
	}

	/// <summary>
	/// Acts as the shared state for one database. It holds connection details, the live IDatabase
	/// and current databank, and cached databank, compound, property and parameter lists. It also
	/// holds pending edits, wizard selections and many bool flags. Most data properties are object,
	/// so each consumer must know the concrete type another stored. DatabaseUpdate passes an
	/// ApedUpdateType to subscribers, and Update takes the same type.
	/// </summary>
	public interface IApedDatabase
	{
		event ApedDatabaseEventHandler DatabaseUpdate;
		void Update(ApedUpdateType updateType);
		string Name { get; set; }
		string UserName { get; set; }
		string Password { get; set; }
		bool bLocalDBSQL { get; set; }
		int ServerRole { get; set; }
		int DatabaseRole { get; set; }
		string CreatorPwd { get; set; }
		string ServerName { get; set; }
		string SourceServerName { get; set; }
		string ServerType { get; set; }
		IDatabase Database { get; set; }
		object ApedSourceDatabase { get; set; }
		IDatabank Databank { get; set; }
		object Databanks { get; set; }
		object PureDatabanks { get; set; }
		object BinaryDatabanks { get; set; }
		object PairDatabanks { get; set; }
		object TernaryDatabanks { get; set; }
		object ReactionDatabanks { get; set; }
		object FoundCompounds { get; set; }
		int CompoundIds { get; set; }
		object Compounds { get; set; }
		object CompoundNames { get; set; }
		object CompoundAlias { get; set; }
		object Identifiers { get; set; }
		object PropertiesAndParameters { get; set; }
		object UnaryPropertyNameList { get; set; }
		object BinaryParameterNameList { get; set; }
		object TernaryParameterNameList { get; set; }
		object PairParameterNameList { get; set; }
		object PropertyUnitsList { get; set; }
		object PropertyUnitRows { get; set; }
		object ApedDatabanks { get; set; }
		object ApedNodes { get; set; }
		object AllProperties { get; set; }
		object TextProperties { get; set; }
		object TextListProperties { get; set; }
		object GlobalProperties { get; set; }
		object UnaryProperties { get; set; }
		object BinaryParameters { get; set; }
		object TernaryParameters { get; set; }
		object PairParameters { get; set; }
		/// <summary>
		/// AllChangedProperties and bAllChangedProperties are separate members, so setting one does
		/// not update the other through this contract.
		/// </summary>
		object AllChangedProperties { get; set; }
		object AllChangedReactions { get; set; }
		bool bAllChangedProperties { get; set; }
		object EditedPureProperties { get; set; }
		object EditedBinaryParameters { get; set; }
		object EditedPairParameters { get; set; }
		object EditedTernaryParameters { get; set; }
		bool bTextProperties { get; set; }
		bool bTextListProperties { get; set; }
		bool bUnaryProperties { get; set; }
		bool bBinaryParameters { get; set; }
		bool bTernaryParameters { get; set; }
		bool bPairParameters { get; set; }
		bool bReactionsParameters { get; set; }
		object NewDatabanks { get; set; }
		object NewCompounds { get; set; }
		object AllDatabankNames { get; set; }
		IDatabase SourceDatabase { get; set; }
		IDatabank SourceDatabank { get; set; }
		object SelectedDatabanks { get; set; }
		object SelectedCompounds { get; set; }
		bool bIdentifier { get; set; }
		bool bProperty { get; set; }
		object Creations { get; set; }
		bool bNewCompounds { get; set; }
		object SelectedProperties { get; set; }
		string TargetDatabankName { get; set; }
		IDatabank TargetDatabank { get; set; }
		bool bIdentifiers { get; set; }
		bool bSetup { get; set; }
		bool bGlobals { get; set; }
		bool bProperties { get; set; }
		bool bCompounds { get; set; }
		bool bDatabanks { get; set; }
		bool bGlobalValues { get; set; }
		bool bPropertyValues { get; set; }
		bool bChange { get; set; }
		object GlobalPropertyValues { get; set; }
		object PropertyValues { get; set; }
		object PurePropertyValues { get; set; }
		object PurePropertyUnits { get; set; }
		object AllCitations { get; set; }
		bool bAbort { get; set; }
		bool bView { get; set; }
		object AllCompounds { get; set; }
		bool bMW { get; set; }
		bool bTB { get; set; }
		bool bMWTB { get; set; }
		string DataVersion { get; set; }
	}

	/// <summary>
	/// The identity fields are get-only and fixed by the implementer; UserPassword, both database
	/// references and the three changed flags are writable.
	/// </summary>
	public interface IApedDatabaseObject
	{
		string DatabaseName { get; }
		string DatabaseAlias { get; }
		string DatabaseType { get; }
		string UserName { get; }
		string UserPassword { get; set; }
		string ServerName { get; }
		IDatabase Database { get; set; }
		IApedDatabase ApedDatabase { get; set; }
		bool bDatabanksChanged { get; set; }
		bool bCompoundsChanged { get; set; }
		bool bDatabaseChanged { get; set; }
	}

	/// <summary>
	/// Validation methods answer with bool, while creation and registration return nothing and hand
	/// back the IDatabase through out. Backup, restore and full copy take the provider as
	/// DatabaseProviderType, whereas the rest take databaseType as a string, so callers need both
	/// forms.
	/// </summary>
	public interface IApedDatabases
	{
		void GetLocalServerNames(string databaseType, out ICollection localServerNames);
		void GetUserPassword(IDatabase database, out string userPassword);
		bool ValidateDatabaseName(string databaseType, string serverName, string userName, string userPassword, string databaseName);
		bool ValidateUserName(string databaseType, string serverName, string userName);
		bool ValidateServerName(string databaseType, string serverName);
		bool ValidateUser(string databaseType, string serverName, string userName, string userPassword);
		bool SetDatabaseSecurityOptions(IDatabase database, object afwSecurityOptions);
		void CreateNewDatabase(string databaseType, string serverName, string databaseName, string userName, string userPassword, string creatorPwd, out IDatabase database);
		void RegisterDatabase(string databaseType, string databaseAlias, string serverName, string databaseName, string userName, string userPassword, out IDatabase database);
		void DeleteDatabase(IDatabase database);
		bool BackupDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, string userName, string userPassword, string backupToFileName);
		bool RestoreDatabase(DatabaseProviderType databaseType, string serverName, string databaseName, string userName, string userPassword, string restoreFromFileName);
		/// <summary>
		/// Takes separate server, database and credentials for source and destination, so the copy
		/// may cross servers.
		/// </summary>
		bool CopyCompleteDatabase(DatabaseProviderType databaseType, string sourceServerName, string sourceDatabaseName, string sourceUserName, string sourceUserPassword, string destServerName, string destDatabaseName, string destUserName, string destUserPassword);
	}

	/// <summary>
	/// The connection strings are all get-only, while DatabaseWizardCase and Database can be set by
	/// the caller.
	/// </summary>
	public interface IApedDatabasesWizard
	{
		ApedNewDatabaseWizardType NewDatabaseWizardType { get; }
		ApedDatabaseWizardCase DatabaseWizardCase { get; set; }
		string DatabaseName { get; }
		string DatabaseAlias { get; }
		string DatabaseType { get; }
		string UserName { get; }
		string UserPassword { get; }
		string ServerName { get; }
		IDatabase Database { get; set; }
	}

	/// <summary>
	/// IsNameAlreadyExisted returns a bool and, through out, a string naming the kind of item;
	/// being out, it is assigned on every normal return. OnUndoSelectedChangedApedProperties takes
	/// its list as object, the same payload type as ApedClickEventHandler.
	/// </summary>
	public interface IApedEdit
	{
		bool IsAnyPendingChanges();
		void CreateAndSaveApedPropertyChange();
		void RemoveChangedProperties();
		void OnCreateAndSaveApedPropertyChange();
		void OnSaveChangedPropertiesToApedDatabase();
		void OnCancelChangedApedProperties();
		void OnUndoSelectedChangedApedProperties(object changedPropertyList);
		bool IsAnyValueWithName(string name);
		void RemoveAnyValueWithName(string name);
		bool IsNameAlreadyExisted(string name, out string nameType);
		void OnCleanChangedProperties();
	}

	/// <summary>
	/// Identifier and Value are object, while ElementCount is an int held separately from Value.
	/// </summary>
	public interface IApedIdentifier
	{
		string Name { get; set; }
		object Identifier { get; set; }
		string Description { get; set; }
		int ElementCount { get; set; }
		object Value { get; set; }
	}

	/// <summary>
	/// DataManagerUpdate passes the database name alongside the update type, so one handler can
	/// serve several databases. ChangedCompounds is object.
	/// </summary>
	public interface IApedMMC
	{
		event ApedMMCEventHandler DataManagerUpdate;
		void Update(ApedUpdateType updateType, string database);
		object ChangedCompounds { get; set; }
	}

	/// <summary>
	/// Data goes in through the Set and Push methods, and the control reports back only via
	/// ButtonClicked. PushParaReeval takes an int and two ArrayLists.
	/// </summary>
	public interface IApedNISTDataCtl
	{
		event NISTDataButtonClickedEventHandler ButtonClicked;
		void SetCompoundName(string compName);
		void SetNISTPropList(ArrayList NISTPorpList);
		void PushParaCitation(string desPara, string citationIndex, string citation);
		void PushParaReeval(int TDERevalTpoint, ArrayList reevalx, ArrayList reevaly);
	}

	/// <summary>
	/// SetTabPages takes two bools for the property and parameter pages. The fitting and
	/// consistency results arrive as untyped ArrayLists, with t0VLEQuality as a single double.
	/// </summary>
	public interface IApedNISTMixDataCtl
	{
		event NISTDataButtonClickedEventHandler ButtonClicked;
		void SetMixCompoundName(string compName, string compName2);
		void SetNISTMixPropList(ArrayList NISTMixPorpList);
		void SetTabPages(bool bProperty, bool bParameter);
		void PushParaFitting(int Fitting, string desProp, int numExpMix, ArrayList CalValue, ArrayList CalX1, ArrayList CalTemp, ArrayList CalPres);
		void PushPropConsistencyTestBack(string desProp, double t0VLEQuality, ArrayList t1Herington, ArrayList t2VanNess, ArrayList t3Point, ArrayList t4Infinite);
		void PushPropDRSDefaultPropertyBack(string DRSDefaultProperty);
	}
}

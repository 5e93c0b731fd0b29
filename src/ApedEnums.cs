/*
 * Defines the shared vocabulary of the APED controls: wizard step sequences, node, view and update
 * kinds, data and change classifications, grid menu commands, and the delegate signatures for
 * their events. Most enums reserve Unknown = -1 as a value below their real range, and many number
 * their real members from 1. In those, a field left at its default of 0 holds none of the named
 * members, neither Unknown nor a real step. The enums carry no behaviour; their meaning comes from
 * the code that switches on them.
 */
using System;
using System.Collections;

namespace BelneLia.APED.Controls 
{
	/// <summary>
	/// Members run from 0 to 11 with no gaps, so default(ApedAttributeType) is Name, not Unknown;
	/// code that needs an "unset" value has to assign Unknown explicitly.
	/// </summary>
	public enum ApedAttributeType
	{
		Unknown = -1,
		Name = 0,
		Description = 1,
		Label = 2,
		Units = 3,
		Value = 4,
		Uncertainty = 5,
		UncertaintySource = 6,
		DataSourceType = 7,
		Citation = 8,
		Note = 9,
		History = 10,
		Regression = 11
	}

	/// <summary>
	/// Starts at 1, so an unassigned field reads 0, which is neither Unknown nor either option.
	/// </summary>
	public enum ApedBuildNewDatabanksOption
	{
		Unknown = -1,
		NewCompounds = 1,
		CloneCompounds = 2
	}

	/// <summary>
	/// Step numbers ascend in list order, so Synchronization (1) precedes Full (2), Finish (3) and
	/// Progress (4); a zero-initialised field matches no step.
	/// </summary>
	public enum ApedCaseEight
	{
		Unknown = -1,
		Synchronization = 1,
		Full = 2,
		Finish = 3,
		Progress = 4
	}

	/// <summary>
	/// Ends at Finish with no Progress member, unlike most of the CaseN step enums.
	/// </summary>
	public enum ApedCaseFive
	{
		Unknown = -1,
		Modification = 1,
		Add = 2,
		NewDatabanks = 3,
		Finish = 4
	}

	public enum ApedCaseFour
	{
		Unknown = -1,
		New = 1,
		Security = 2,
		Clone = 3,
		Selection = 4,
		Databanks = 5,
		Finish = 6,
		Progress = 7
	}

	public enum ApedCaseNine
	{
		Unknown = -1,
		Synchronization = 1,
		Selection = 2,
		Databanks = 3,
		Finish = 4,
		Progress = 5
	}

	/// <summary>
	/// Like ApedCaseFive, stops at Finish (5) with no Progress step.
	/// </summary>
	public enum ApedCaseOne
	{
		Unknown = -1,
		New = 1,
		Security = 2,
		Scratch = 3,
		NewDatabanks = 4,
		Finish = 5
	}

	public enum ApedCaseSeven
	{
		Unknown = -1,
		Modification = 1,
		Import = 2,
		Data = 3,
		DFMSFiles = 4,
		MoleStruct = 5,
		DIPPRData = 6,
		Finish = 7,
		Progress = 8
	}

	public enum ApedCaseSix
	{
		Unknown = -1,
		Modification = 1,
		Clone = 2,
		Databanks = 3,
		Finish = 4,
		Progress = 5
	}

	public enum ApedCaseThree
	{
		Unknown = -1,
		New = 1,
		Security = 2,
		Clone = 3,
		Full = 4,
		Finish = 5,
		Progress = 6
	}

	public enum ApedCaseTwo
	{
		Unknown = -1,
		New = 1,
		Security = 2,
		Import = 3,
		Data = 4,
		DFMSFiles = 5,
		MoleStruct = 6,
		DIPPRData = 7,
		Finish = 8,
		Progress = 9
	}

	/// <summary>
	/// Has no Unknown member and NoChange is 0, so default(ApedChangeType) is NoChange.
	/// </summary>
	public enum ApedChangeType
	{
		NoChange = 0,
		Add = 1,
		Change = 2,
		Remove = 3,
		Delete = 4
	}

	/// <summary>
	/// ApedCheckEventHandler passes its payload as ICollection, while ApedClickEventHandler passes
	/// object, so its receivers must cast to the list type they expect.
	/// </summary>
	public delegate void ApedCheckEventHandler(object sender, ICollection checkedList);
	public delegate void ApedClickEventHandler(object sender, object changedPropertyList);

	/// <summary>
	/// Shares Full (1) and Databanks (2) with ApedCloneOption at the same numbers, so an integer
	/// cast between the two keeps those names; Compounds (3) has no counterpart there.
	/// </summary>
	public enum ApedCloneDatabaseOption
	{
		Unknown = -1,
		Full = 1,
		Databanks = 2,
		Compounds = 3
	}

	public enum ApedCloneOption
	{
		Unknown = -1,
		Full = 1,
		Databanks = 2
	}

	public enum ApedCompoundType
	{
		Unknown = -1,
		Compound = 0,
		UnifacGroup = 1,
		ElectrolytePair = 2
	}

	public enum ApedCompoundsCaseOne
	{
		Unknown = -1,
		NewCompounds = 1,
		Finish = 2
	}

	public enum ApedCompoundsCaseTwo
	{
		Unknown = -1,
		CloneCompounds = 1,
		Finish = 2,
		Progress = 3
	}

	public enum ApedCompoundsOption
	{
		Unknown = -1,
		New = 1,
		Clone = 2,
		Delete = 3
	}

	public enum ApedCreationType
	{
		Unknown = -1,
		File = 1,
		MoleStruct = 2,
		DIPPR = 3,
		Compound = 4,
		Databank = 5,
		Database = 6,
		APRDTS = 7,
		Citation = 8
	}

	public enum ApedDataType
	{
		Unknown = -1,
		Text = 0,
		Constant = 1,
		Vector = 2,
		TextList = 3
	}

	/// <summary>
	/// The four ApedDatabanksCase enums end with Finish, Progress and Results, except CaseTwo,
	/// which stops at Progress and has no Results.
	/// </summary>
	public enum ApedDatabanksCaseFour
	{
		Unknown = -1,
		CloneCompounds = 1,
		Finish = 2,
		Progress = 3,
		Results = 4
	}

	public enum ApedDatabanksCaseOne
	{
		Unknown = -1,
		ImportData = 1,
		Finish = 2,
		Progress = 3,
		Results = 4
	}

	public enum ApedDatabanksCaseThree
	{
		Unknown = -1,
		CloneDatabanks = 1,
		Finish = 2,
		Progress = 3,
		Results = 4
	}

	public enum ApedDatabanksCaseTwo
	{
		Unknown = -1,
		NewDatabanks = 1,
		NewCompounds = 2,
		Finish = 3,
		Progress = 4
	}

	public enum ApedDatabanksOption
	{
		Unknown = -1,
		New = 1,
		Data = 2,
		Clone = 3,
		Delete = 4
	}

	/// <summary>
	/// Every ApedDatabaseCase enum begins with New (1) and Security (2) and ends with Finish,
	/// Progress and Results; only the middle steps differ.
	/// </summary>
	public enum ApedDatabaseCaseFive
	{
		Unknown = -1,
		New = 1,
		Security = 2,
		CloneOption = 3,
		Compounds = 4,
		Finish = 5,
		Progress = 6,
		Results = 7
	}

	public enum ApedDatabaseCaseFour
	{
		Unknown = -1,
		New = 1,
		Security = 2,
		CloneOption = 3,
		Databanks = 4,
		Finish = 5,
		Progress = 6,
		Results = 7
	}

	public enum ApedDatabaseCaseOne
	{
		Unknown = -1,
		New = 1,
		Security = 2,
		ImportData = 3,
		Finish = 4,
		Progress = 5,
		Results = 6
	}

	public enum ApedDatabaseCaseThree
	{
		Unknown = -1,
		New = 1,
		Security = 2,
		CloneOption = 3,
		Full = 4,
		Finish = 5,
		Progress = 6,
		Results = 7
	}

	public enum ApedDatabaseCaseTwo
	{
		Unknown = -1,
		New = 1,
		Security = 2,
		NewDatabanks = 3,
		NewCompounds = 4,
		Finish = 5,
		Progress = 6,
		Results = 7
	}

	/// <summary>
	/// Subscribers receive an ApedUpdateType, so one event carries every kind of refresh.
	/// </summary>
	public delegate void ApedDatabaseEventHandler(object sender, ApedUpdateType updateType);

	public enum ApedDatabaseOption
	{
		Unknown = -1,
		Scratch = 1,
		Clone = 2
	}

	public enum ApedDatabaseWizardCase
	{
		Unknown = -1,
		CaseOne = 1,
		CaseTwo = 2,
		CaseThree = 3,
		CaseFour = 4,
		CaseFive = 5
	}

	public enum ApedInteractionType
	{
		Unknown = -1,
		Unary = 0,
		Binary = 1,
		Ternary = 2,
		Pair = 3
	}

	public delegate void ApedMMCEventHandler(object sender, ApedUpdateType updateType, string database);

	public enum ApedNewCompoundsWizardCase
	{
		Unknown = -1,
		CaseOne = 1,
		CaseTwo = 2
	}

	public enum ApedNewCompoundsWizardType
	{
		Unknown = -1,
		New = 1,
		Clone = 2
	}

	public enum ApedNewDatabanksWizardCase
	{
		Unknown = -1,
		CaseOne = 1,
		CaseTwo = 2,
		CaseThree = 3,
		CaseFour = 4
	}

	public enum ApedNewDatabanksWizardType
	{
		Unknown = -1,
		ImportData = 1,
		NewDatabanks = 2,
		CloneDatabanks = 3,
		CloneCompounds = 4
	}

	public enum ApedNewDatabaseWizardType
	{
		Unknown = -1,
		ImportData = 1,
		NewDatabanks = 2,
		Clone = 3
	}

	/// <summary>
	/// Numbered 0 to 17 with no gaps; the default is DatabasesNode, not Unknown.
	/// </summary>
	public enum ApedNodeType
	{
		Unknown = -1,
		DatabasesNode = 0,
		DatabaseNode = 1,
		CompoundsNode = 2,
		PropertiesAndParametersNode = 3,
		DatabanksNode = 4,
		AuditLogNode = 5,
		ChangeControlNode = 6,
		CompoundNode = 7,
		PureNode = 8,
		BinaryNode = 9,
		TernaryNode = 10,
		PairNode = 11,
		DatabankNode = 12,
		PureDataNode = 13,
		BinaryDataNode = 14,
		PairDataNode = 15,
		ReactionsNode = 16,
		ReactionsDataNode = 17
	}

	public enum ApedPropertyChangeType
	{
		Unknown = -1,
		Property = 0,
		Value = 1
	}

	public delegate void ApedSelectEventHandler(object sender, object selectType);
	public delegate void ApedSelectedCompoundsCtlEventHandler(object sender, object compounds);

	/// <summary>
	/// The first five members share numbers with ApedNodeType (Databases 0 through Databanks 4),
	/// but from Pure (5) on the numbers diverge, and TernaryData has no node counterpart.
	/// </summary>
	public enum ApedShow
	{
		Unknown = -1,
		Databases = 0,
		Database = 1,
		Compounds = 2,
		Properties = 3,
		Databanks = 4,
		Pure = 5,
		Binary = 6,
		Ternary = 7,
		Pair = 8,
		Databank = 9,
		PureData = 10,
		BinaryData = 11,
		TernaryData = 12,
		PairData = 13
	}

	/// <summary>
	/// The node members reuse ApedNodeType's names but sit 8 higher (DatabasesNode 0 becomes 8,
	/// ReactionsDataNode 17 becomes 25). An integer cast does not keep names:
	/// (ApedUpdateType)ApedNodeType.CompoundNode (7) gives Databank. Converting by name keeps the
	/// pairing.
	/// </summary>
	public enum ApedUpdateType
	{
		Unknown = -1,
		Node = 1,
		View = 2,
		OK = 3,
		Database = 4,
		Databanks = 5,
		Compounds = 6,
		Databank = 7,
		DatabasesNode = 8,
		DatabaseNode = 9,
		CompoundsNode = 10,
		PropertiesAndParametersNode = 11,
		DatabanksNode = 12,
		AuditLogNode = 13,
		ChangeControlNode = 14,
		CompoundNode = 15,
		PureNode = 16,
		BinaryNode = 17,
		TernaryNode = 18,
		PairNode = 19,
		DatabankNode = 20,
		PureDataNode = 21,
		BinaryDataNode = 22,
		PairDataNode = 23,
		ReactionsNode = 24,
		ReactionsDataNode = 25
	}

	public enum ApedViewType
	{
		Unknown = -1,
		Attributes = 0,
		Compounds = 1,
		Databanks = 2,
		Regression = 3
	}

	/// <summary>
	/// Members 1 to 9 carry the same word as the step enums ApedCaseOne through ApedCaseNine.
	/// </summary>
	public enum ApedWizardCase
	{
		Unknown = -1,
		CaseOne = 1,
		CaseTwo = 2,
		CaseThree = 3,
		CaseFour = 4,
		CaseFive = 5,
		CaseSix = 6,
		CaseSeven = 7,
		CaseEight = 8,
		CaseNine = 9
	}

	public enum ApedWizardForm
	{
		Unknown = -1,
		Database = 1,
		Databanks = 2,
		Compounds = 3
	}

	public enum ApedWizardType
	{
		Unknown = -1,
		New = 1,
		Modification = 2,
		Synchronization = 3
	}

	/// <summary>
	/// Has neither Unknown nor a zero member, so default(BinIpPendingChangesDlgType) is 0 and
	/// matches no member.
	/// </summary>
	public enum BinIpPendingChangesDlgType
	{
		ReviewChanges = 1,
		SubmitChanges = 2,
		ClearChanges = 3
	}

	/// <summary>
	/// Zero-based with no Unknown, so the default is Control_Type_Databanks.
	/// </summary>
	public enum Control_Type
	{
		Control_Type_Databanks = 0,
		Control_Type_Compounds = 1,
		Control_Type_TabDialog = 2,
		Control_Type_TabDialog_DatabankActive = 3,
		Control_Type_TabDialog_CompoundActive = 4,
		Control_Type_NISTData = 5,
		Control_Type_NISTMixData = 6
	}

	public delegate void DatabankSpecChangeEventHandler(object sender, DatabankSpecChangeEventArgs e);
	public delegate void DbankFindTabDialogCloseEventHandler(object sender, DbankFindTabDialogCloseEventArgs e);
	public delegate void DelegateAddString(string s);
	public delegate void DelegateThreadFinished();
	public delegate void FindCompoundChangeEventHandler(object sender, FindCompoundChangeEventArgs e);

	/// <summary>
	/// Replace (10) is listed last, after Preview (9), so the numbers still ascend in list order.
	/// </summary>
	public enum GridContextMenu
	{
		Unknown = -1,
		Undo = 0,
		Redo = 1,
		Cut = 2,
		Copy = 3,
		Paste = 4,
		Delete = 5,
		Find = 6,
		GetStyle = 7,
		Print = 8,
		Preview = 9,
		Replace = 10
	}
}

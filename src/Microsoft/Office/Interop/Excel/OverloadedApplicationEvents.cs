/*
 * Declares two workbook event delegates, before-save and before-close, made type-equivalent to the
 * interop types by TypeIdentifier.
 */
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// Cancel is ref and marked In and Out, so a value the handler writes is marshaled back to the
	/// event source.
	/// </summary>
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_WorkbookBeforeSaveEventHandler")]
	public delegate void AppEvents_WorkbookBeforeSaveEventHandler
(
	[In, MarshalAs(UnmanagedType.Interface)]
	Workbook Wb,
	[In]
	bool SaveAsUI,
	[In, Out]
	ref bool Cancel
);
	
	/// <summary>
	/// Uses the same Cancel contract as the save handler, without the SaveAsUI flag.
	/// </summary>
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.AppEvents_WorkbookBeforeCloseEventHandler")]
	public delegate void AppEvents_WorkbookBeforeCloseEventHandler
(
	[In, MarshalAs(UnmanagedType.Interface)]
	Workbook Wb,
	[In, Out]
	ref bool Cancel
);

}

/*
 * Declares the worksheet change-event delegate. TypeIdentifier makes it type-equivalent to the
 * interop type of that name, and the changed cells arrive as a Range interface pointer.
 */
using System;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.Excel
{
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.DocEvents_ChangeEventHandler")]
	public delegate void DocEvents_ChangeEventHandler
(
	[In, MarshalAs(UnmanagedType.Interface)]
	Range Target
);
}

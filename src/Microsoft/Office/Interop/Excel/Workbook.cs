using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// Dispatch-only stub of the Excel Workbook interface. The workbook events only pass it on, so
	/// no member is exposed.
	/// </summary>
	[ComImport,
		Guid("000208DA-0000-0000-C000-000000000046"),
		InterfaceType((short)2)]
	[TypeIdentifier()]

	public interface Workbook
	{
	}
}

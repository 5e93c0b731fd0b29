/*
 * Gives a local, type-equivalent subset of the Excel Range interface for column access,
 * formatting, auto-fit and cell indexing. The runtime supplies every member body through COM, and
 * calls are matched by DispId, so those numbers must agree with the COM type. Deriving from
 * IEnumerable lets callers use foreach on a Range.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// ComImport with Guid binds the interface to the COM type, and TypeIdentifier with no
	/// arguments takes its identity from that Guid.
	/// </summary>
	[ComImport,
	 Guid("00020846-0000-0000-C000-000000000046"),
	 InterfaceType((short)2)]
	[TypeIdentifier()]

	public interface Range : System.Collections.IEnumerable
	{
		/// <summary>
		/// Columns returns another Range, marshaled as an interface pointer.
		/// </summary>
		[DispId(241)]
		Microsoft.Office.Interop.Excel.Range Columns
		{
			// InternalCall with MethodCodeType.Runtime leaves the body to the runtime, and
			// PreserveSig keeps the signature as declared.
			[DispId(241),
			MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		
		/// <summary>
		/// ColumnWidth is object because it is marshaled as a VARIANT in both directions, so reads
		/// need a cast or conversion.
		/// </summary>
		[DispId(242)]
		object ColumnWidth
		{
			[DispId(242),
			MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			// The setter repeats the DispId so that get and set reach the same COM property.
			[DispId(242),
			MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[param: In, MarshalAs(UnmanagedType.Struct)]
			set;
		}
		
		/// <summary>
		/// WrapText is also passed as a VARIANT, so callers get and give it as object.
		/// </summary>
		[DispId(276)]
		object WrapText 
		{
			[DispId(276),
			MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(276),
			MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[param: In, MarshalAs(UnmanagedType.Struct)]
			set;
		}
			
		/// <summary>
		/// VerticalAlignment is a VARIANT-typed object as well.
		/// </summary>
		[DispId(137)]
		object VerticalAlignment 
		{
			[DispId(137),
			MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			// The attribute order differs from the other setters, but the effect is the same.
			[DispId(137),
			MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[param: MarshalAs(UnmanagedType.Struct),
		System.Runtime.InteropServices.In]
			set;
		}
		
		/// <summary>
		/// AutoFit returns its result as a VARIANT object.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(237)][return: MarshalAs(UnmanagedType.Struct)]
		object AutoFit();

		/// <summary>
		/// DispId 0 is the COM default member, and IndexerName gives the indexer the member name
		/// _Default, so range[row, col] reaches the default property.
		/// </summary>
		[IndexerName("_Default"), DispId(0)]
		object this[[In, MarshalAs(UnmanagedType.Struct), Optional] object RowIndex, [In, MarshalAs(UnmanagedType.Struct), Optional] object ColumnIndex]
		{
			// Both index arguments are Optional VARIANTs; passing Type.Missing leaves one out.
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)][return: MarshalAs(UnmanagedType.Struct)]
			get;
			// The setter also receives its value as a VARIANT.
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), DispId(0)][param: In, Optional, MarshalAs(UnmanagedType.Struct)]
			set;
		}
	}

}

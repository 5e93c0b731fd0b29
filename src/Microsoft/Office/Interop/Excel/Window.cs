/*
 * Gives a local, type-equivalent subset of the Excel Window interface for freeze panes and split
 * position, bound by DispId in the same way as Range.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace Microsoft.Office.Interop.Excel
{
	[ComImport,
		Guid("00020893-0000-0000-C000-000000000046"),
		InterfaceType((short)2)]
	[TypeIdentifier()]

	public interface Window
    {
		/// <summary>
		/// FreezePanes has no MarshalAs, so it uses the default COM bool marshaling, VARIANT_BOOL.
		/// </summary>
		[DispId(650)]
		bool FreezePanes 
		{ 
			[DispId(650),
			MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
			[DispId(650),
			MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			set;
		}
		
		/// <summary>
		/// SplitColumn and SplitRow are plain ints, and their getters and setters repeat the
		/// property's DispId.
		/// </summary>
		[DispId(658)]
		int SplitColumn 
		{ 
			[DispId(658),
			MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
			[DispId(658),
			MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			set;
		}
		
		[DispId(660)]
		int SplitRow 
		{
			[DispId(660),
			MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			get;
			[DispId(660),
			MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			set;
		}
	}
}

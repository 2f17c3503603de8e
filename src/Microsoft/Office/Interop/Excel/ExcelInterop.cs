/*
 * Declares a minimal subset of Excel's COM interfaces, each tied by GUID to its Excel type. Only
 * the members declared here can be called. A caller can go from Application through Workbooks.Add
 * and Workbook.ActiveSheet, which must be cast to _Worksheet, to Range for cell writes and column
 * AutoFit. DispId values name each member's Excel dispatch ID.
 */
namespace Microsoft.Office.Interop.Excel
{
    using System.Collections;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// As an IDispatch interface, its calls go through Invoke using the DispIds rather than vtable
    /// slots.
    /// </summary>
    [ComImport, Guid("00020846-0000-0000-C000-000000000046"), TypeIdentifier, InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range
    {
        [DispId(237), MethodImpl(MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object AutoFit();
        /// <summary>
        /// The default member (DispId 0); both indices are optional, so Cells[row, column] reads or
        /// writes one cell.
        /// </summary>
        [IndexerName("_Default")]
        object this[[In, Optional, MarshalAs(UnmanagedType.Struct)] object RowIndex, [In, Optional, MarshalAs(UnmanagedType.Struct)] object ColumnIndex]
        {
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Struct)]
            get;
            [DispId(0), MethodImpl(MethodImplOptions.PreserveSig)]
            set;
        }
        /// <summary>
        /// Returns the columns as a Range, on which AutoFit resizes their widths.
        /// </summary>
        Range Columns
        {
            [DispId(241), MethodImpl(MethodImplOptions.PreserveSig)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// Derives from IEnumerable, so the open workbooks can be walked with foreach.
    /// </summary>
    [ComImport, Guid("000208DB-0000-0000-C000-000000000046"), TypeIdentifier, DefaultMember("_Default")]
    public interface Workbooks : IEnumerable
    {
        /// <summary>
        /// LCIDConversion(1) passes the locale ID as the second unmanaged argument; Template may be
        /// omitted.
        /// </summary>
        [DispId(181), LCIDConversion(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Workbook Add([In, Optional, MarshalAs(UnmanagedType.Struct)] object Template);
    }

    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface Workbook
    {
        /// <summary>
        /// Returned untyped as IDispatch; casting it to _Worksheet gives access to cells and name.
        /// </summary>
        object ActiveSheet { [DispId(307)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }

    [ComImport, DefaultMember("_Default"), Guid("000208D5-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface _Application
    {
        /// <summary>
        /// LCIDConversion(0) passes the locale ID as the first argument of these accessors.
        /// </summary>
        bool ScreenUpdating { [DispId(382), LCIDConversion(0)] get; [DispId(382), LCIDConversion(0)] [param: In] set; }
        bool Visible { [DispId(558), LCIDConversion(0)] get; [DispId(558), LCIDConversion(0)] [param: In] set; }
        Workbooks Workbooks { [DispId(572)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// Shares _Application's GUID and names a CoClass, so C# allows new Application() and creates
    /// that class.
    /// </summary>
    [ComImport, Guid("000208D5-0000-0000-C000-000000000046"), CoClass(typeof(ExcelStandIn))]
    public interface Application : _Application
    {
    }

    [ComImport, Guid("000208D8-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface _Worksheet
    {
        /// <summary>
        /// Covers every cell of the sheet.
        /// </summary>
        Range Cells { [DispId(238)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        string Name { [DispId(110)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(110)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Exposed as "Range" (DispId 197): takes one cell reference or two corners.
        /// </summary>
        [IndexerName("Range")]
        Range this[[In, MarshalAs(UnmanagedType.Struct)] object Cell1, [In, Optional, MarshalAs(UnmanagedType.Struct)] object Cell2] { [DispId(197)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}

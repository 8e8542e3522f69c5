/*
 * Declares the title property of the COM IHTMLDocument2 interface; the Guid lets a cast query a
 * COM document object for it.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace mshtml
{
    #region Interfaces
    [Guid("332C4425-26CB-11D0-B483-00C04FD90119"), CompilerGenerated, TypeIdentifier]
    [ComImport]
    public interface IHTMLDocument2 : IHTMLDocument
    {
        /// <summary>
        /// Passed as a BSTR in both directions, under dispatch id 1012.
        /// </summary>
        [DispId(1012)]
        string title { [MethodImpl(MethodImplOptions.InternalCall), DispId(1012)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.InternalCall), DispId(1012)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
    }
    #endregion
}

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace mshtml
{
    /// <summary>
    /// COM interop type: the base of IHTMLDocument2 (the document's script object). The Guid and
    /// DispId have to match the native interface.
    /// </summary>
    [Guid("626FC520-A41E-11CF-A731-00A0C9082637"), CompilerGenerated, TypeIdentifier]
    [ComImport]
    public interface IHTMLDocument
    {
        [DispId(1001)]
        object Script { [MethodImpl(MethodImplOptions.InternalCall), DispId(1001)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}

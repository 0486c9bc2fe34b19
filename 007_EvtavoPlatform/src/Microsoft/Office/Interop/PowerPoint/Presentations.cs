/*
 * Declares the PowerPoint Presentations COM interface with only Open; ComImport, Guid and
 * TypeIdentifier let it stand in for the interop assembly's type through type equivalence.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using Office = Microsoft.Office.Core;

    [TypeIdentifier]
    [Guid("91493462-5A91-11CF-8700-00AA0060263B")]
    [ComImport]
    [DefaultMember("Item")]
    public interface Presentations : Collection
    {

        /// <summary>
        /// With the defaults, the file opens editable, keeps its own title, and appears in a
        /// visible window.
        /// </summary>
        [DispId(2005)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Presentation Open([In, MarshalAs(UnmanagedType.BStr)] string FileName, [In] Office.MsoTriState ReadOnly = Office.MsoTriState.msoFalse, [In] Office.MsoTriState Untitled = Office.MsoTriState.msoFalse, [In] Office.MsoTriState WithWindow = Office.MsoTriState.msoTrue);
    }
}

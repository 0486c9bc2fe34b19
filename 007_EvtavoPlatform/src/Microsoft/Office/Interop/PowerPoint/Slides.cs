/*
 * Declares the PowerPoint Slides COM interface with only Count and an indexer, each dispatched to
 * PowerPoint by its DispId.
 */
namespace Microsoft.Office.Interop.PowerPoint
{
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System;

    [Guid("91493469-5A91-11CF-8700-00AA0060263B")]
    [ComImport]
    [TypeIdentifier]
    public interface Slides : Collection
    {
        [DispId(11)]
        int Count
        {
            [DispId(11)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            get;
        }

        /// <summary>
        /// Index is marshalled as a VARIANT, so callers can pass a 1-based slide number or a slide
        /// name.
        /// </summary>
        [DispId(0)]
        Slide this[[In, MarshalAs(UnmanagedType.Struct)] object Index]
        {
            [DispId(0)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

    }
}

using System;

namespace Evtavo.Platform
{
    /// <summary>
    /// The ThumbnailOptions enumeration specifies options that are
    /// involved with retrieving a thumbnail image. You specify these Flags
    /// when calling the IShellItemImageFactory::GetImage method.
    /// To use multiple flag values in the same set, you should
    /// use the bitwise OR (|) operator to combine them.
    /// </summary>
    [Flags]
    public enum ThumbnailOptions
    {
        /// <summary>
        /// With None, GetImage may go to disk and extract a thumbnail, falling back to the icon.
        /// </summary>
        None = 0x00000000,

        /// <summary>
        /// Return the item only if it is already in memory. Do not
        /// access the disk to satisfy this request.If this flag is
        /// not supplied, GetImage will go to disk if necessary. An
        /// async/background extraction might be put in motion.If a
        /// request can't be fulfilled from memory, GetImage will
        /// return E_PENDING.
        /// </summary>
        InMemoryOnly = 0x00000002,

        /// <summary>
        /// Allow return of a smaller or larger image rather than 
        /// straight scaling.
        /// </summary>
        BiggerSizeOk = 0x00000001,

        /// <summary>
        /// Allow return of the Shell's icon for the file (as opposed 
        /// to a thumbnail preview of the file).
        /// Shell will return a per instance icon if one is supplied.
        /// The shell may temporarily display the Shell icon available through 
        /// an item's AssociationArray; after the thumbnail has been extracted 
        /// or retrieved from cache, it replaces the Shell icon.
        /// </summary>
        IconOnly = 0x00000004,

        /// <summary>
        /// Allow return of a thumbnail preview of the file
        /// (as opposed to the Shell's icon for the file).
        /// If an image cannot be extracted and either this flag is set or IconOnly
        /// is not set, an exception will be thrown.
        /// </summary>
        ThumbnailOnly = 0x00000008,

        /// <summary>
        /// Extract only if a thumbnail is already cached for this
        /// item.Do not attempt to create one if this flag is not
        /// supplied.When this flag is not supplied, GetImage will
        /// extract a thumbnail if none exists.If a cached resource
        /// is not available, GetImage will return WINCODEC_ERR_COMPONENTNOTFOUND
        /// </summary>
        InCacheOnly = 0x00000010,
    }
}

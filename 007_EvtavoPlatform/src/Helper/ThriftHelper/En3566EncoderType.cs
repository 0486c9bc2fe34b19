namespace Evtavo.Platform.Helper.ThriftHelper
{
    /// <summary>
    /// Explicit values 0 to 13; Other is 0 and the default. MPEG1 and MPEG2 name the two parts of
    /// MPEG1_2 where their limits differ.
    /// </summary>
    public enum En3566EncoderType
    {
        Other = 0,
        MPEG1_2 = 1,
        MPEG_4 = 2,
        H264_AVC = 3,
        MVC = 4,
        H265_HEVC = 5,
        GOOGLEVP8 = 6,
        GOOGLEVP9 = 7,
        H263 = 8,
        VC1 = 9,
        MJPEG = 10,
        AVS = 11, 
        MPEG1 = 12,
        MPEG2 = 13,
    }
}

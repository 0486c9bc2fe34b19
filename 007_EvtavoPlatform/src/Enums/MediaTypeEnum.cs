namespace Evtavo.Platform.Enums
{
    #region 媒体类型
    /// <summary>
    /// 媒体类型
    /// </summary>
    public enum MediaTypeEnum : byte
    {
        /// <summary>
        /// The byte range tops out at 255: Page is 254 and None is 255, so new members must stay
        /// below 254.
        /// </summary>
        Page = 0xFE,
        None = 255,
        /// <summary>
        /// 图片
        /// </summary>
        PICTURE = 0,
        /// <summary>
        /// 视频
        /// </summary>
        VIDEO = 1,
        /// <summary>
        /// GIF图
        /// </summary>
        GIF = 2,
        /// <summary>
        /// HTML
        /// </summary>
        HTML = 3,
        /// <summary>
        /// 富文本
        /// </summary>
        RICH_TEXT = 4,
        /// <summary>
        /// 文本
        /// </summary>
        ARCH_TEXT = 5,
        /// <summary>
        /// 模拟时钟
        /// </summary>
        ANALOG_CLOCK = 6,
        /// <summary>
        /// 倒计时
        /// </summary>
        DIGITAL_CLOCK = 7,
        /// <summary>
        /// 简单Rss
        /// </summary>
        SIMPLE_RSS = 8,
        /// <summary>
        /// 天气
        /// </summary>
        SIMPLE_WEATHER = 9,
        /// <summary>
        /// 车载边框
        /// </summary>
        BORDER = 10,
        /// <summary>
        /// 视频流（车载）
        /// </summary>
        STREAM_VIDEO = 11,

        //图片组
        PICTURE_GROUP = 12,

        //音视频窗口容器
        RT_MEDIA=20,

        //彩色文字
        COLORFUL_TEXT=21,

        //计时器
        COUNT_TIMER=25,

        //音频
        AUDIO=26,

        //流媒体视频
        STREAM_MEDIA=27,

        //HDMI
        HDMI=28,

        /// <summary>
        /// CrossLineWidgetContainer takes 103 implicitly from WidgetContainerFold = 102.
        /// </summary>
        WidgetContainer=101,
        WidgetContainerFold = 102,
        CrossLineWidgetContainer,
        
        /// <summary>
        /// Members are not declared in numeric order; PICTURE, not the first member, is the byte
        /// default 0.
        /// </summary>
        OfficeControl = 201,

        //表格
        TABLE = 202,

        /// <summary>
        /// All is 100, between the container values, so it cannot be told apart by range checks
        /// like value &gt; 28.
        /// </summary>
        All = 100,

        //所属 003 调用者的类型名（无对应成员者；值接在 28 之后）
        Text = 29,
        TEXT = 30,
        IMAGETEXT = 31,
        COLORCHINESETEXT = 32,
        LOCAL_CLOCKHOUR = 33,
        PLAYLIST_REFERENCE = 34,
        PUSH_LIVE_VEDIO = 35,
        YingSi = 36,
        DaHua = 37,
        Unknown = 38,
        Unknown1 = 39,
        Unknown2 = 40,
        Overall = 41,
        ACTIVE = 42,
        EXTERNALAPP = 43,
        UNDEFINED = 44,
        ADA_AUDIO_CFG = 45,
        // Kinds that 002's editor switches name and no member above stands for: the video and document windows
        // and the cases the editor leaves empty (46 to 77).
        VideoGroup = 46,
        DocumentGroup = 47,
        VideoDvb = 48,
        Chart = 49,
        Newsflash = 50,
        VDVideo = 51,
        Notice = 52,
        EWS = 53,
        NormalView = 54,
        SingleLineTxt = 55,
        MultiLineTxt = 56,
        SingleLineElectronicText = 57,
        MultiLineElectronicText = 58,
        TVDD = 59,
        Shipping = 60,
        other = 61,
        Count_up_to_date = 62,
        webcast = 63,
        WorldEdgeClock = 64,
        movie = 65,
        Multiples = 66,
        Impact_Multiples = 67,
        period = 68,
        media_import = 69,
        media_export = 70,
        media_remapping = 71,
        service_item = 72,
        scrollText = 73,
        BarrageMedia = 74,
        InteractionGameMedia = 75,
        Voting = 76,
        reversalText = 77,
    }
    #endregion
}

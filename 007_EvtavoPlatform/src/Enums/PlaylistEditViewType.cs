namespace Evtavo.Platform.Enums
{
    /// <summary>
    /// Values 0 to 6 are explicit, so members can be reordered without changing them.
    /// </summary>
    public enum PlaylistEditViewType : byte
    {
        /// <summary>
        /// 播放单编辑
        /// </summary>
        Normal = 0,
        /// <summary>
        /// 插入播放
        /// </summary>
        InsertPlay = 1,
        /// <summary>
        /// 走马灯
        /// </summary>
        StandAlone = 2,

        /// <summary>
        /// 断墙式，长屏
        /// </summary>
        LongScreen = 3,
        /// <summary>
        /// 断墙式，长屏
        /// </summary>
        EditLongScreen = 4,

        /// <summary>
        /// Explicit values keep SALongScreen at 5 and EditLongScreenForT at 6 regardless of
        /// position.
        /// </summary>
        SALongScreen = 5,

        EditLongScreenForT = 6,

        // The views 003's PublishBLL and PlaylistExportBLL name: the publish wizard's steps, the
        // schedule editor, the program list and a play list exported as it is.
        Step1 = 7,
        Step4 = 8,
        Step5 = 9,
        ScheduleEdit = 10,
        PlayListManager = 11,
        Playlist = 12,
        // The editor's own views (002): a program opened new, opened from a template, the views that
        // show its size, and a fold screen.
        NewOpen = 13,
        OpenTemplate = 14,
        ContentList = 15,
        PageMain = 16,
        MainSound = 17,
        ImageTextList = 18,
        FoldScreen = 19,

        // The views 020 and 021 name: a play list edited alone (combined programs) and V mode's play window
        // kinds.
        OnlyPlaylist = 20,
        TempPlaylist = 21,
        DynamicPlay = 22,
        StaticPlay = 23,
        SecondPlaylist = 24
    }
}

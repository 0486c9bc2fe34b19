namespace Evtavo.Public.Net.WebSock.Entity.Proto
{
    /// <summary>
    /// The what codes as constants of the header's short field (switch labels), from WHAT.
    /// WHAT_CONTROL is the player-control channel, WHAT_PLAY_CTRL_BACKEND.
    /// </summary>
    public static class What
    {
        public const short WHAT_SYS_ADVANCED = (short)WHAT.WHAT_SYS_ADVANCED;
        public const short WHAT_MONITOR = (short)WHAT.WHAT_MONITOR;
        public const short WHAT_CONTROL = (short)WHAT.WHAT_PLAY_CTRL_BACKEND;
    }

    /// <summary>
    /// The action codes as constants of Arg.action, from ACTION.
    /// </summary>
    public static class Action
    {
        public const byte ACTION_MODIFY = (byte)ACTION.ACTION_MODIFY;
        public const byte ACTION_ADD = (byte)ACTION.ACTION_ADD;
        public const byte ACTION_DELETE = (byte)ACTION.ACTION_DELETE;
        public const byte ACTION_SET = (byte)ACTION.ACTION_SET;
        public const byte ACTION_GET = (byte)ACTION.ACTION_GET;
        public const byte ACTION_START = (byte)ACTION.ACTION_START;
        public const byte ACTION_RESUME = (byte)ACTION.ACTION_RESUME;
        public const byte ACTION_STOP = (byte)ACTION.ACTION_STOP;
        public const byte ACTION_PAUSE = (byte)ACTION.ACTION_PAUSE;
        public const byte ACTION_NOTIFY = (byte)ACTION.ACTION_NOTIFY;
        public const byte ACTION_CREATE = (byte)ACTION.ACTION_CREATE;
        public const byte ACTION_DESTROY = (byte)ACTION.ACTION_DESTROY;
        public const byte ACTION_CLEAR = (byte)ACTION.ACTION_CLEAR;
    }

    /// <summary>
    /// The type codes as constants of Arg.type: system types from TYPE, object kinds from FTYPE;
    /// FILE_INFO and CONFIG (asked with ACTION_GET of WHAT_CONTROL) follow the FTYPE kinds as 6 and 7.
    /// </summary>
    public static class Type
    {
        public const byte REBOOT = (byte)TYPE.TYPE_REBOOT;
        public const byte SYNC_PLAY = (byte)TYPE.TYPE_SYNC_PLAY;
        public const byte TRAFFICS = (byte)TYPE.TYPE_TRAFFICS;
        public const byte PLAYER = (byte)FTYPE.FTYPE_PLAYER;
        public const byte TASK = (byte)FTYPE.FTYPE_PLAYTASK;
        public const byte PAGE = (byte)FTYPE.FTYPE_PAGE;
        public const byte FTYPE_CONTAINER = (byte)FTYPE.FTYPE_WCONTAINER;
        public const byte FTYPE_MEDIA = (byte)FTYPE.FTYPE_MEDIA;
        public const byte FILE_INFO = 6;
        public const byte CONFIG = 7;
    }
}

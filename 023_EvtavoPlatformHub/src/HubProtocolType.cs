namespace Evtavo.Platform.Hub
{
    /// <summary>
    /// What codes of TProtocol. The hub answers the first three itself; every other code is the
    /// terminal's own what and is relayed to it (for example 153, the task array).
    /// </summary>
    public static class WhatType
    {
        public const byte WHAT_SCREEN = 0xF1;
        public const byte WHAT_CURRENT_LANGUAGE = 0xF2;
        public const byte WHAT_TIME_NOW = 0xF3;
        /// <summary>
        /// A terminal function reached through the gateway's relay path when the terminal is on 16674.
        /// </summary>
        public const byte HTTP_EXTEND = 0xF4;
    }

    /// <summary>
    /// Action codes of TProtocol: the terminal's action codes (query 5, rename 18).
    /// </summary>
    public static class ActionType
    {
        public const byte GET_INFO = 5;
        public const byte SYSSET_FILE_RENAME = 18;
    }

    /// <summary>
    /// Type codes of TProtocol: a request's JsonData is a JSON string.
    /// </summary>
    public static class TaskDataType
    {
        public const byte TASK_DATA_TYPE_STRING = 0;
    }
}

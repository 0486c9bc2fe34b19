/*
 * Data shapes for JSON payloads: ScreenData carries the ip, port and token that CommonAccess
 * parses from its model string, and the other types model transaction data and relay power
 * conditions and states.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Evtavo.Platform.DAL.Player.Access.TaskArray;

namespace Evtavo.Platform.DAL.Player.Access
{
    public class JsonData
    {
        public Source source { get; set; }
        public List<TaskArrays> taskArray { get; set; }
    }

    public class TaskArrays
    {
        public string type { get; set; }
        public int action { get; set; }
    }

    public class ManualRelayPower
    {
        public string action { get; set; }
        public string powerIndex { get; set; }
        public int state { get; set; }
        public int status { get; set; }
        public string type { get; set; }
        public string src { get; set; }
        public int ind { get; set; }
    }

    public class ManualRelayState
    {
        public string type { get; set; }
        public int status { get; set; }
    }

    public class ManualFunctionPower
    {
        /// <summary>
        /// Public fields rather than properties; Json.NET serializes public fields by default, so
        /// they still round-trip.
        /// </summary>
        public List<ManualRelayPower> conditions;
        public string portIndex;
        public string connectIndex;
    }

    public class ScreenData
    {
        public string ip { get; set; }
        /// <summary>
        /// An absent port deserializes to 0, which CommonAccess treats as the session-queue route.
        /// </summary>
        public int port { get; set; }
        public string token { get; set; }
    }
}

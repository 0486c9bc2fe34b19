/*
 * Carries sensor data as JSON, with Newtonsoft.Json attributes mapping each property to a
 * camelCase key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Evtavo.Platform.Model.Data.ScreenContrl
{
    /// <summary>
    /// 传感器数据封装
    /// </summary>
    public class SensorData
    {
        /// <summary>
        /// Keeps the bool default of false when the JSON has no isUpgradeSensorProgram key.
        /// </summary>
        [JsonProperty(PropertyName = "isUpgradeSensorProgram")]
        public bool IsUpgradeSensorProgram { get; set; }

        /// <summary>
        /// Stays null when the JSON has no sensorInfos key, because no list is created here.
        /// </summary>
        [JsonProperty(PropertyName = "sensorInfos")]
        public List<SensorItem> SensorInfos { get; set; }
    }
}

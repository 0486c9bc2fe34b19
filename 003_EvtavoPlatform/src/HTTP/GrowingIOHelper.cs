using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Evtavo.Platform.Global;
using Newtonsoft.Json;

namespace Evtavo.Platform.HTTP
{
    /// <summary>
    /// Sends usage events to the analytics collector named by the setting "GrowingIOURL" (user
    /// config); without it nothing is sent. Each event is POSTed as JSON {event, distinct_id, time,
    /// isBatch, properties} in the background; an event that cannot be delivered is kept in
    /// ConfigPath\GrowingIO.json and sent again by SendSyncMessage at the next start.
    /// </summary>
    public static class GrowingIOHelper
    {
        private static readonly object _lock = new object();

        private static string CachePath => Path.Combine(ConfigFileManager.ConfigPath, "GrowingIO.json");

        public static void SendMessageBySC(string eventName, List<dynamic> data)
        {
            Send(eventName, data, false, 0);
        }

        public static void SendMessageBySCNew(string eventName, object data, bool isBatch = false, long timestamp = 0)
        {
            Send(eventName, data, isBatch, timestamp);
        }

        /// <summary>
        /// Sends the events kept from earlier runs, waiting for each; those that fail again stay kept.
        /// </summary>
        public static void SendSyncMessage()
        {
            string url = ConfigFileManager.GetValueByKey("GrowingIOURL");
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            List<string> kept;
            lock (_lock)
            {
                if (!File.Exists(CachePath))
                {
                    return;
                }
                kept = Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(CachePath)) ?? new List<string>();
                File.Delete(CachePath);
            }
            foreach (string message in kept)
            {
                Post(url, message);
            }
        }

        private static void Send(string eventName, object data, bool isBatch, long timestamp)
        {
            string url = ConfigFileManager.GetValueByKey("GrowingIOURL");
            if (string.IsNullOrEmpty(url))
            {
                return;
            }
            string message = Newtonsoft.Json.JsonConvert.SerializeObject(new
            {
                @event = eventName,
                distinct_id = GlobalVariable.DistinctID,
                time = timestamp != 0 ? timestamp : GlobalVariable.TimeStamp,
                isBatch = isBatch,
                properties = data
            });
            Task.Run(() => Post(url, message));
        }

        private static void Post(string url, string message)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/json";
                request.Timeout = 10000;
                var body = Encoding.UTF8.GetBytes(message);
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
                request.GetResponse().Close();
            }
            catch (Exception)
            {
                lock (_lock)
                {
                    var kept = File.Exists(CachePath) ? Newtonsoft.Json.JsonConvert.DeserializeObject<List<string>>(File.ReadAllText(CachePath)) : null;
                    kept = kept ?? new List<string>();
                    kept.Add(message);
                    File.WriteAllText(CachePath, Newtonsoft.Json.JsonConvert.SerializeObject(kept));
                }
            }
        }
    }
}

/*
 * Plain record for one listed item: identifiers, name, type, md5 hash, url and an optional size
 * that may be null.
 */
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Evtavo.Platform.Source.JsonModel
{
    public class DesUnit
    {
        public string fileName { get; set; }
        public string md5 { get; set; }
        public string url { get; set; }
        public string id { get; set; }
        public string type { get; set; }
        public Int64? size { get; set; }
        public string name { get; set; }
    }
}

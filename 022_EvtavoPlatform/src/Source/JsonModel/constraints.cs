using Newtonsoft.Json;
using Evtavo.Platform.ViewModel;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Evtavo.Platform.Source.JsonModel
{
    /// <summary>
    /// Schedule constraint as exported, with nullable id and priority so missing values stay null.
    /// </summary>
    [Serializable]
    public class constraints
    {
        private int? _id;

        public int? id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int? _priority;

        public int? priority
        {
            get { return _priority; }
            set { _priority = value; }
        }
        private string _name;

        public String name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _startTime;

        public string startTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }
        private string _endTime;

        public string endTime
        {
            get { return _endTime; }
            set {
                // A null value is stored as is. With two or more '+',
                // only the first and third parts are kept, with "Z" inserted: "A+B+C" becomes
                // "AZ+C". Any parts after the third are dropped.
                if (value != null && value.Split('+').Length > 2)
                {
                    _endTime = value.Split('+')[0] + "Z+" + value.Split('+')[2];
                }
                else
                {
                    _endTime = value;
                }
            }
        }

        private List<string> _cron;

        public List<string> cron
        {
            get { return _cron; }
            set { _cron = value; }
        }
        /// <summary>
        /// Defaults to false rather than null.
        /// </summary>
        public bool? isNotForever { get; set; } = false;
    }
}

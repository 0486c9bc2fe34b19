/*
 * Holds eight boolean switches, each mapped to the JSON key of the same name and backed by a
 * private field declared at the top of the class. All start false, and the accessors only read and
 * write their own field, with no validation or change notification.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace Evtavo.Platform.Configs
{
    /// <summary>
    /// Under Json.NET, DataContract makes serialization opt-in, so a property without JsonProperty
    /// would be skipped.
    /// </summary>
    [DataContract]
    public class PlayManager
    {
        /// <summary>
        /// The fields are grouped here rather than beside their properties, so adding a switch
        /// means adding a field here and a JsonProperty-tagged property below.
        /// </summary>
        private bool _mediaHdmi;
        private bool _isSupport;
        private bool _programListManager;
        private bool _checkPlayer;
        private bool _paragrapSetting;
        private bool _superWideScreen;
        private bool _backupsAndPresetProgram;
        private bool _simpleUDiskProgram;
        [JsonProperty("MediaHdmi")]
        public bool MediaHdmi
        {
            get { return _mediaHdmi; }
            set { _mediaHdmi = value; }
        }

        [JsonProperty("IsSupport")]
        public bool IsSupport
        {
            get { return _isSupport; }
            set { _isSupport = value; }
        }


        [JsonProperty("ProgramListManager")]
        public bool ProgramListManager
        {
            get { return _programListManager; }
            set { _programListManager = value; }
        }

        [JsonProperty("CheckPlayer")]
        public bool CheckPlayer
        {
            get { return _checkPlayer; }
            set { _checkPlayer = value; }
        }

        /// <summary>
        /// The JSON key ParagrapSetting is matched exactly as spelled, so renaming the key would
        /// stop it from reading existing JSON that uses this spelling.
        /// </summary>
        [JsonProperty("ParagrapSetting")]
        public bool ParagrapSetting
        {
            get { return _paragrapSetting; }
            set { _paragrapSetting = value; }
        }

        [JsonProperty("SuperWideScreen")]
        public bool SuperWideScreen
        {
            get { return _superWideScreen; }
            set { _superWideScreen = value; }
        }


        [JsonProperty("BackupsAndPresetProgram")]
        public bool BackupsAndPresetProgram
        {
            get { return _backupsAndPresetProgram; }
            set { _backupsAndPresetProgram = value; }
        }



        /// <summary>
        /// 简易U盘修改节目列表使用
        /// </summary>
        [JsonProperty("SimpleUDiskProgram")]
        public bool SimpleUDiskProgram
        {
            get { return _simpleUDiskProgram; }
            set { _simpleUDiskProgram = value; }
        }

    }
}

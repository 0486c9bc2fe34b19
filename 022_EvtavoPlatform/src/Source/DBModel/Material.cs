/*
 * Holds one material record as a plain data object that derives from DBBaseModel and is moved to
 * and from JSON by Newtonsoft.Json. Each public property reads and writes its own private field
 * with no checks, so any value, including null, is stored exactly as given. The JsonProperty
 * attributes fix the JSON key for each property, so renaming a C# property leaves the wire format
 * unchanged, but changing an attribute string breaks any JSON already written with the old key.
 */
using System;
using Evtavo.Platform.Source.DBModel;
using Newtonsoft.Json;

namespace Evtavo.Platform.Source.DBModel
{
    /// <summary>
    /// The Serializable attribute marks instances for .NET binary and runtime serialization,
    /// separately from the JSON mapping set by the attributes below.
    /// </summary>
    [Serializable]
    public class Material : DBBaseModel
    {
        ///<summary>
        ///素材md5编码
        ///</summary>
        private string _md5code;
        ///<summary>
        ///素材文件名称
        ///</summary>
        private string _filename;
        ///<summary>
        ///素材文件类型
        ///</summary>
        private int? _type;
        ///<summary>
        ///素材文件大小
        ///</summary>
        private string _filesize;
        ///<summary>
        ///素材文件相对路径
        ///</summary>
        private string _filepath;
        ///<summary>
        ///分组标识
        ///</summary>
        private int _customgroup;
        ///<summary>
        ///替换次数
        ///</summary>
        private int? _updatecount;
        ///<summary>
        ///使用次数
        ///</summary>
        private int? _usedcount;
        ///<summary>
        ///视频播放时间
        ///</summary>
        private string _duration;
        ///<summary>
        ///素材doi数据
        ///</summary>
        private string _materialjson;
        ///<summary>
        ///视频缩略图数
        ///</summary>
        private int? _framenumber;
        ///<summary>
        ///图片分辨率
        ///</summary>
        private string _resolution;
        ///<summary>
        ///动态图片帧数
        ///</summary>
        private int? _gif_frames;
        ///<summary>
        ///动态图片循环次数
        ///</summary>
        private int? _repeatcount;
        ///<summary>
        ///用户标签
        ///</summary>
        private string _usertag;
        ///<summary>
        ///素材依赖文件名称
        ///</summary>
        private string _extendfilename;
        ///<summary>
        ///动态素材解压路径
        ///</summary>
        private string _thumbpath;

        /// <summary>
        /// An empty public parameterless constructor lets Newtonsoft.Json create an instance and
        /// then fill it through the property setters.
        /// </summary>
        public Material()
        {

        }

        ///<summary>
        ///动态素材解压路径
        ///</summary>
        [JsonProperty("thumbpath")]
        public string Thumbpath
        {
            // Read and written under the lowercase key "thumbpath", unlike the camel-case keys
            // that most of the other properties use.
            set { this._thumbpath = value; }
           get { return this._thumbpath; }
        }
        ///<summary>
        ///素材依赖文件名称
        ///</summary>
        [JsonProperty("extendfilename")]
        public string Extendfilename
        {
            // The JSON key "extendfilename" is all lowercase, so incoming JSON must use this exact
            // spelling to match the attribute.
            set { this._extendfilename = value; }
            get { return this._extendfilename; }
        }
        ///<summary>
        ///素材md5编码
        ///</summary>
        [JsonProperty("MD5Code")]
        public string MD5Code
        {
            // The key "MD5Code" keeps the property's own casing, and the value is stored as a
            // string with no check of its length or format.
            set { this._md5code = value; }
            get { return this._md5code; }
        }
        ///<summary>
        ///素材文件名称
        ///</summary>
        [JsonProperty("fileName")]
        public string FileName
        {
            set { this._filename = value; }
            get { return this._filename; }
        }
        ///<summary>
        ///素材文件类型
        ///</summary>
        [JsonProperty("type")]
        public int? Type
        {
            // This is nullable, so a JSON null or a missing key leaves it null rather than 0.
            set { this._type = value; }
            get { return this._type; }
        }
        ///<summary>
        ///素材文件大小
        ///</summary>
        [JsonProperty("fileSize")]
        public string FileSize
        {
            // Size, duration and resolution are kept as strings, so any numeric meaning must be
            // parsed by the code that reads them.
            set { this._filesize = value; }
            get { return this._filesize; }
        }
        ///<summary>
        ///素材文件相对路径
        ///</summary>
        [JsonProperty("filePath")]
        public string FilePath
        {
            set { this._filepath = value; }
            get { return this._filepath; }
        }
        ///<summary>
        ///分组标识
        ///</summary>
        [JsonProperty("customGroup")]
        public int CustomGroup
        {
            // This is a non-nullable int, so a missing "customGroup" key leaves it at 0, and 0
            // cannot be told apart from an explicit zero.
            set { this._customgroup = value; }
            get { return this._customgroup; }
        }
        ///<summary>
        ///替换次数
        ///</summary>
        [JsonProperty("updateCount")]
        public int? UpdateCount
        {
            // The update and used counts are nullable, so null marks an unknown count as distinct
            // from 0.
            set { this._updatecount = value; }
            get { return this._updatecount; }
        }
        ///<summary>
        ///使用次数
        ///</summary>
        [JsonProperty("usedCount")]
        public int? UsedCount
        {
            set { this._usedcount = value; }
            get { return this._usedcount; }
        }
        ///<summary>
        ///视频播放时间
        ///</summary>
        [JsonProperty("duration")]
        public string Duration
        {
            set { this._duration = value; }
            get { return this._duration; }
        }
        ///<summary>
        ///素材doi数据
        ///</summary>
        [JsonProperty("materialJSON")]
        public string MaterialJSON
        {
            // Held as a string, so when serialized any JSON text inside it is written as an
            // escaped string value rather than as a nested object.
            set { this._materialjson = value; }
            get { return this._materialjson; }
        }
        ///<summary>
        ///视频缩略图数
        ///</summary>
        [JsonProperty("frameNumber")]
        public int? FrameNumber
        {
            set { this._framenumber = value; }
            get { return this._framenumber; }
        }
        ///<summary>
        ///图片分辨率
        ///</summary>
        [JsonProperty("resolution")]
        public string Resolution
        {
            // A free-form string with no format enforced here.
            set { this._resolution = value; }
            get { return this._resolution; }
        }
        ///<summary>
        ///动态图片帧数
        ///</summary>
        [JsonProperty("gif_frames")]
        public int? Gif_frames
        {
            // The JSON key "gif_frames" keeps the underscore and matches the property name
            // exactly.
            set { this._gif_frames = value; }
            get { return this._gif_frames; }
        }
        ///<summary>
        ///动态图片循环次数
        ///</summary>
        [JsonProperty("repeatCount")]
        public int? RepeatCount
        {
            set { this._repeatcount = value; }
            get { return this._repeatcount; }
        }

        ///<summary>
        ///用户标签
        ///</summary>
        [JsonProperty("userTag")]
        public string UserTag
        {
            // The user tag is stored as a single string, and any splitting into several tags is
            // left to callers.
            set { this._usertag = value; }
            get { return this._usertag; }
        }

    }
}

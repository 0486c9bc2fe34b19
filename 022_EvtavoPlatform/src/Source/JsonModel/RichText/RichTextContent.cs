/*
 * The serialized body of a rich text: display style, the table of text attributes, an auto-paging
 * flag, paragraphs and background music. The constructor fills every member with an empty or
 * default object, and the default DisplayStyle is SCROLL. backgroundMusic is a plain class, and
 * its setter here assigns the field directly instead of calling SetProperty like the other
 * properties.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using Evtavo.Platform.ViewModel;

namespace Evtavo.Platform.Source.JsonModel.RichText
{
    [Serializable]
    public class RichTextContent : ViewModelBase
    {
        private DisplayStyle _displayStyle;
        [JsonProperty(PropertyName = "displayStyle")]
        public DisplayStyle DisplayStyle
        {
            get { return _displayStyle; }
            set { SetProperty(ref _displayStyle, value); }
        }

        private ObservableCollection<TextAttribute> _textAttributes;

        /// <summary>
        /// 文字属性集合
        /// </summary>
        [JsonProperty(PropertyName = "textAttributes")]
        public ObservableCollection<TextAttribute> TextAttributes
        {
            get { return _textAttributes; }
            set { SetProperty(ref _textAttributes, value); }
        }

        private bool _autoPaging;
        [JsonProperty(PropertyName = "autoPaging")]
        public bool AutoPaging
        {
            get { return _autoPaging; }
            set { SetProperty(ref _autoPaging, value); }
        }

        private ObservableCollection<Paragraph> _paragraphs;
        [JsonProperty(PropertyName = "paragraphs")]
        public ObservableCollection<Paragraph> Paragraphs
        {
            get { return _paragraphs; }
            set { SetProperty(ref _paragraphs, value); }
        }
        /// <summary>
        /// 背景音乐
        /// </summary>
        private backgroundMusic _backgroundMusic;
        [JsonProperty(PropertyName = "backgroundMusic")]
        public backgroundMusic backgroundMusic
        {
            get { return _backgroundMusic; }
            set { _backgroundMusic = value; }
        }

        public RichTextContent()
        {
            _displayStyle = new DisplayStyle();
            _textAttributes = new ObservableCollection<TextAttribute>();
            _paragraphs = new ObservableCollection<Paragraph>();
            _backgroundMusic = new backgroundMusic();
        }
    }
    /// <summary>
    /// Its members have no JsonProperty, so they are serialized under their declared names,
    /// isTextSync and duration. isTextSync is a bool, so JSON holds true or false rather than 0 or
    /// 1.
    /// </summary>
    [Serializable]
    public class backgroundMusic
    {
        /// <summary>
        /// 背景音乐是否匹配视频，0：不匹配，1：匹配
        /// </summary>
        private bool _isTextSync;
        public bool isTextSync
        {
            get { return _isTextSync; }
            set { _isTextSync = value; }
        }
        /// <summary>
        /// 文件时长
        /// </summary>
        private long _duration;
        public long duration
        {
            get { return _duration; }
            set { _duration = value; }
        }
    }
}

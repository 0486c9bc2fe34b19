/*
 * A paragraph of rich text: alignment strings, background colour, line and letter spacing, and its
 * lines. For JSON every property is written under a camel-case name. XmlSerializer ignores all of
 * them except HorizontalAlignment, which it writes as a TextAlignment element. The constructor
 * starts with an empty Lines collection.
 */
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace Evtavo.Platform.Source.JsonModel.RichText
{
    [Serializable]
    public class Paragraph : Evtavo.Platform.ViewModel.ViewModelBase
    {
        /// <summary>
        /// Stored as free text; nothing here checks that the value is one of the listed options.
        /// </summary>
        private String _verticalAlignment;
        /// <summary>
        /// 垂直对齐方式。top（上对齐）、center（垂直居中）、bottom（底端对齐）、distributed（分散对齐）
        /// </summary>
        [JsonProperty(PropertyName = "verticalAlignment")]
        [XmlIgnore]
        public String VerticalAlignment
        {
            get { return _verticalAlignment; }
            set { SetProperty(ref _verticalAlignment, value); }
        }

        private String _horizontalAlignment;
        /// <summary>
        /// 水平对齐方式。Left（左对齐）、Center（水平居中）、Right（右对齐）、Justify（均衡分布）、Distributed（分散对齐）
        /// </summary>
        [JsonProperty(PropertyName = "horizontalAlignment")]
        [XmlElement(ElementName = "TextAlignment")]
        public String HorizontalAlignment
        {
            get { return _horizontalAlignment; }
            set { SetProperty(ref _horizontalAlignment, value); }
        }

        private String _backgroundColor;
        /// <summary>
        /// 段落的背景色
        /// </summary>
        [JsonProperty(PropertyName = "backgroundColor")]
        [XmlIgnore]
        public String BackgroundColor
        {
            get { return _backgroundColor; }
            set { SetProperty(ref _backgroundColor, value); }
        }

        /// <summary>
        /// A float that starts at 0. RichTextInfo's own LineSpacing is a separate "px" string and
        /// does not read this value.
        /// </summary>
        private float _lineSpacing;
        /// <summary>
        /// 段落的行间距
        /// </summary>
        [JsonProperty(PropertyName = "lineSpacing")]
        [XmlIgnore]
        public float LineSpacing
        {
            get { return _lineSpacing; }
            set { SetProperty(ref _lineSpacing, value); }
        }

        private int _letterSpacing;
        /// <summary>
        /// 段落的字符间距
        /// </summary>
        [JsonProperty(PropertyName = "letterSpacing")]
        [XmlIgnore]
        public int LetterSpacing
        {
            get { return _letterSpacing; }
            set { SetProperty(ref _letterSpacing, value); }
        }

        /// <summary>
        /// Because of XmlIgnore, a Paragraph passed through XmlSerializer loses its lines;
        /// horizontal alignment is the only content that survives.
        /// </summary>
        private ObservableCollection<Line> _lines;
        [JsonProperty(PropertyName = "lines")]
        [XmlIgnore]
        public ObservableCollection<Line> Lines
        {
            get { return _lines; }
            set { SetProperty(ref _lines, value); }
        }

        public Paragraph()
        {
            _lines = new ObservableCollection<Line>();
        }
    }
}

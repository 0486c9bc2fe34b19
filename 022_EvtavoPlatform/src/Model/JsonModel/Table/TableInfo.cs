/*
 * Describes the table widget's saved settings: a TableInfo holds one TableContent under "content",
 * and that TableContent holds the display style under "displayStyle".
 */
using Evtavo.Platform.Source.JsonModel.RichText;
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;

namespace Evtavo.Platform.Model.JsonModel.Table
{
    /// <summary>
    /// 表格组件的属性（widget metadata）
    /// </summary>
    public class TableInfo : ViewModelBase
    {
        private TableContent _content = new TableContent();
        [JsonProperty("content")]
        public TableContent Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value); }
        }
    }

    /// <summary>
    /// 表格内容的显示方式（静态、滚动或翻页）
    /// </summary>
    public class TableContent : ViewModelBase
    {
        /// <summary>
        /// Every new table gets a DisplayStyle built with DisplayStyle(true). The lowercase
        /// property name has no bearing on the JSON key, which the attribute fixes.
        /// </summary>
        private DisplayStyle _displayStyle = new DisplayStyle(true);
        [JsonProperty("displayStyle")]
        public DisplayStyle displayStyle
        {
            get { return _displayStyle; }
            set { SetProperty(ref _displayStyle, value); }
        }
    }
}

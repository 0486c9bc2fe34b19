/*
 * Describes one sort setting as three enum values: which item is sorted, which column it is sorted
 * by, and the sort way. None of them carries a JsonProperty attribute, so Json.NET uses the
 * property names as keys.
 */
using Evtavo.Platform.Enums;
using Evtavo.Platform.Enums.ConfigEnums;

namespace Evtavo.Platform.Configs
{
    /// <summary>
    /// 排序显示配置项
    /// </summary>
    public class SortConfigItem
    {
        /// <summary>
        /// Each field holds its enum's default value of zero until it is assigned.
        /// </summary>
        private SortConfigItemNameEnum _itemName;
        private SortColumnTypeEnum _columnName;
        private SortEnum _sortWay;
        /// <summary>
        /// 项目名称
        /// </summary>
        public SortConfigItemNameEnum ItemName
        {
            get { return _itemName; }
            set { _itemName = value; }
        }
        /// <summary>
        /// 项目属性值
        /// </summary>
        public SortColumnTypeEnum ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
        /// <summary>
        /// 排序方式
        /// </summary>
        public SortEnum SortWay
        {
            get { return _sortWay; }
            set { _sortWay = value; }
        }
    }
}

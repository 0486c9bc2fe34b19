/*
 * Data contract for a location test pattern that draws module and scanner-board outlines with
 * numbering over a background. It holds the background type, image URL and color, and the module
 * size in pixels. It also holds how many modules one scanner board spans by column and by row, and
 * line widths and colors for modules and boards. Font color and size, the starting data-source row
 * and column, and the numbering direction complete it. Every value is a plain int or string with
 * no validation here.
 */
using System.Runtime.Serialization;

namespace Evtavo.Platform.DAL.Player.Access.SyveTra.TestScreen
{
    [DataContract]
    public class LocationInfo
    {
        /// <summary>
        /// 背景类型。0表示背景图片
        /// </summary>
        [DataMember(Name = "bgType")]
        public int BgType
        {
            get;
            set;
        }

        /// <summary>
        /// 背景图片url。
        /// </summary>
        [DataMember(Name = "bgImageUrl")]
        public string BgImageUrl
        {
            get;
            set;
        }

        /// <summary>
        /// 背景色
        /// </summary>
        [DataMember(Name = "bgColor")]
        public int BgColor
        {
            get;
            set;
        }

        /// <summary>
        /// 模组宽度，单位为像素 
        /// </summary>
        [DataMember(Name = "modWidth")]
        public int ModWidth
        {
            get;
            set;
        }

        /// <summary>
        /// 模组高度
        /// </summary>
        [DataMember(Name = "modHeight")]
        public int ModHeight
        {
            get;
            set;
        }

        /// <summary>
        /// 单个扫描板上的模组个数（一般为列），和物理屏上显示一致
        /// </summary>
        [DataMember(Name = "modColInScanner")]
        public int ModColInScanner
        {
            get;
            set;
        }

        /// <summary>
        /// 单个扫描板上的模组个数（一般为行），和物理屏上显示一致
        /// </summary>
        [DataMember(Name = "modRowInScanner")]
        public int ModRowInScanner
        {
            get;
            set;
        }

        /// <summary>
        /// 模组线宽
        /// </summary>
        [DataMember(Name = "modLineWidth")]
        public int ModLineWidth
        {
            get;
            set;
        }

        /// <summary>
        /// 扫描板线宽
        /// </summary>
        [DataMember(Name = "scannerLineWidth")]
        public int ScannerLineWidth
        {
            get;
            set;
        }

        /// <summary>
        /// 模组线颜色
        /// </summary>
        [DataMember(Name = "modLineColor")]
        public int ModLineColor
        {
            get;
            set;
        }

        /// <summary>
        /// 扫描板线颜色
        /// </summary>
        [DataMember(Name = "scannerLineColor")]
        public int ScannerLineColor
        {
            get;
            set;
        }

        /// <summary>
        /// 字体颜色
        /// </summary>
        [DataMember(Name = "fontColor")]
        public int FontColor
        {
            get;
            set;
        }

        /// <summary>
        /// 字体大小
        /// </summary>
        [DataMember(Name = "fontSize")]
        public int FontSize
        {
            get;
            set;
        }

        /// <summary>
        /// 起始数据源行
        /// </summary>
        [DataMember(Name = "startRowNo")]
        public int StartRowNo
        {
            get;
            set;
        }

        /// <summary>
        /// 起始数据源列
        /// </summary>
        [DataMember(Name = "startColNo")]
        public int StartColNo
        {
            get;
            set;
        }

        /// <summary>
        /// 序号排列方向 
        /// </summary>
        [DataMember(Name = "direction")]
        public int Direction
        {
            get;
            set;
        }
    }
}

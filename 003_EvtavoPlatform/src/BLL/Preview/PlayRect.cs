using Evtavo.Platform.BLL.RelationBLL;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Public.Net.Tcp;
using System.Net.Sockets;
using System.Windows;

namespace Evtavo.Platform.BLL.Preview
{
    /// <summary>
    /// 播放矩形
    /// </summary>
    public class PlayRect
    {
        /// <summary>
        /// 横坐标
        /// </summary>
        public int x;
        /// <summary>
        /// 纵坐标
        /// </summary>
        public int y;
        /// <summary>
        /// 高
        /// </summary>
        public int height;
        /// <summary>
        /// 宽
        /// </summary>
        public int width;
        /// <summary>
        /// These are public fields, not properties, so WPF bindings cannot target them. All four
        /// stay 0 until they are assigned.
        /// </summary>
        public PlayRect()
        { }


    }
}

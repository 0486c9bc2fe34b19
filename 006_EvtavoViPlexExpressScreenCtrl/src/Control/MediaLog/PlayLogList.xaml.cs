/*
 * Code-behind for one page and two user controls. Each constructor does nothing but load its
 * element's markup through InitializeComponent, so no logic of their own lives here.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.MediaLog
{
    /// <summary>
    /// PlayLogList.xaml 的交互逻辑
    /// </summary>
    public partial class PlayLogList : Page
    {
        public PlayLogList()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// 媒体播放日志详情页
    /// </summary>
    public partial class UC_MediaLogDetails : UserControl
    {
        public UC_MediaLogDetails()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// 播放日志列表页面
    /// </summary>
    public partial class UC_PlayLogList : UserControl
    {
        public UC_PlayLogList()
        {
            InitializeComponent();
        }
    }
}

/*
 * Defines a WPF window whose constructor only loads its XAML layout and adds no behaviour of its
 * own.
 */
using Newtonsoft.Json;
using Evtavo.Platform.Log;
using Evtavo.ViPlex.Express.ScreenCtrl;
using System.Collections.Concurrent;
using System.Drawing.Imaging;
using System.Windows;

namespace Evtavo.ViPlex.Express.PlayList.View.CustomTmp
{
    /// <summary>
    /// TmpMainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class TmpMainWindow : Window
    {
        public TmpMainWindow()
        {
            InitializeComponent();

           

        }
    }
}

/*
 * Defines a USB-disk playback window that loads its XAML and takes the application's current main
 * window as its owner.
 */
using Evtavo.Platform.BLL;
using Evtavo.Platform.Global;
using Evtavo.Platform.Log;
using Evtavo.ViPlex.Express.Views;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.PlayList.View.Interaction
{
    /// <summary>
    /// UDiskPlay.xaml 的交互逻辑
    /// </summary>
    public partial class UDiskPlay : Window
    {
        public UDiskPlay()
        {
            InitializeComponent();
            this.Owner = Application.Current.MainWindow;
        }
    }
}

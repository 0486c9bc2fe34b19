/*
 * Declares the WPF application class and a small wrapper that exposes a raw window handle through
 * the WinForms IWin32Window interface, so the handle can be passed where WinForms expects an owner
 * window.
 */
using System;
using System.Windows;
using System.Windows.Forms;

namespace Evtavo.ViPlex.Express.Views
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : System.Windows.Application
    {
    }

    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;

        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle => _hwnd;
    }
}

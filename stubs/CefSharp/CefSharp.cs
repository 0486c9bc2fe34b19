// Plain stand-in for the CefSharp browser (not served): the context-menu types 016's CefWebBrowser and CefMenuHandler use, and an empty WPF ChromiumWebBrowser that shows no page.
using System.Windows.Controls;

namespace CefSharp
{
    public interface IWebBrowser { }

    public interface IBrowser { }

    public interface IFrame { }

    public interface IContextMenuParams { }

    public interface IRunContextMenuCallback { }

    /// <summary>The items of a page's right-click menu.</summary>
    public interface IMenuModel
    {
        void Clear();
    }

    public enum CefMenuCommand { }

    public enum CefEventFlags { }

    /// <summary>Called by the browser around a page's right-click menu.</summary>
    public interface IContextMenuHandler
    {
        void OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model);
        bool OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags);
        void OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame);
        bool RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback);
    }
}

namespace CefSharp.Wpf
{
    /// <summary>The browser control; this stand-in keeps its menu handler and the address it is given, and renders nothing.</summary>
    public class ChromiumWebBrowser : Control
    {
        public static readonly System.Windows.DependencyProperty AddressProperty =
            System.Windows.DependencyProperty.Register("Address", typeof(string), typeof(ChromiumWebBrowser));

        public string Address
        {
            get { return (string)GetValue(AddressProperty); }
            set { SetValue(AddressProperty, value); }
        }

        public IContextMenuHandler MenuHandler { get; set; }
    }
}

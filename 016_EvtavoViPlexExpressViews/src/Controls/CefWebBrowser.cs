/*
 * Hosts a CefSharp ChromiumWebBrowser taken from the control's template and removes the browser's
 * right-click menu. The Url dependency property is stored here and reaches the browser only
 * through the template. Once Loaded fires, the template child named mychrome gets a MenuHandler.
 * That handler empties the menu model before it is shown and otherwise returns false, so
 * CefSharp's default handling stays in place.
 */
using System.Windows;
using System.Windows.Controls;
using CefSharp;
using CefSharp.Wpf;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class CefWebBrowser : Control
    {
        /// <summary>
        /// The default is the empty string; the template (Themes/Styles.xaml) hands it to the browser's
        /// Address, so the browser loads it.
        /// </summary>
        public static readonly DependencyProperty UrlProperty =
            DependencyProperty.Register(
              "Url", typeof(string), typeof(CefWebBrowser), new PropertyMetadata("",
                delegate (DependencyObject d, DependencyPropertyChangedEventArgs e) 
                {
                }
              ));

        public string Url
        {
            get { return (string)GetValue(UrlProperty); }
            set { SetValue(UrlProperty, value); }
        }

        public CefWebBrowser()
        {
            // The handler is attached on Loaded rather than in the constructor because
            // GetTemplateChild only finds parts after the template has been applied.
            Loaded += CefWebBrowser_Loaded;
        }

        private void CefWebBrowser_Loaded(object sender, RoutedEventArgs e)
        {
            // If the template has no child named mychrome, or that child is not a
            // ChromiumWebBrowser, the as-cast yields null and the default menu stays. Loaded can
            // fire again when the control re-enters the tree, and each time a fresh handler is
            // assigned.
            ChromiumWebBrowser m_ChromeBrowser = this.GetTemplateChild("mychrome") as ChromiumWebBrowser;
            if (m_ChromeBrowser != null)
            {
                ((ChromiumWebBrowser)m_ChromeBrowser).MenuHandler = new MenuHandler();
            }
        }
    }

    #region 禁用CefSharp默认的右键菜单
    class MenuHandler : IContextMenuHandler
    {
        void IContextMenuHandler.OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
        {
            // Emptying the model leaves the context menu with no items, and CEF shows no menu for
            // an empty model.
            model.Clear();
        }

        public void OnBeforeContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
        {

        }

        public bool OnContextMenuCommand(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            return false;
        }

        public void OnContextMenuDismissed(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame)
        {

        }       
        
        /// <summary>
        /// Returning false lets CEF run the menu itself, and by then the menu has already been
        /// emptied.
        /// </summary>
        public bool RunContextMenu(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
        {
            return false;
        }
    }
    #endregion

}

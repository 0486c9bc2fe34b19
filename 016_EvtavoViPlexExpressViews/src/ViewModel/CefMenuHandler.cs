/*
 * Context-menu handler for CefSharp browsers that suppresses the right-click menu. It empties the
 * menu model before display and returns false from the other callbacks, leaving them to CefSharp's
 * default handling of what is now an empty menu.
 */
using CefSharp;

namespace Evtavo.ViPlex.Express.Views.ViewModel
{
    public class CefMenuHandler : IContextMenuHandler
    {
        /// <summary>
        /// Clearing the model leaves no items, so no menu appears.
        /// </summary>
        void IContextMenuHandler.OnBeforeContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model)
        {
            //禁止右键菜单
            model.Clear();
        }

        bool IContextMenuHandler.OnContextMenuCommand(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, CefMenuCommand commandId, CefEventFlags eventFlags)
        {
            return false;
        }

        void IContextMenuHandler.OnContextMenuDismissed(IWebBrowser browserControl, IBrowser browser, IFrame frame)
        {
        }

        /// <summary>
        /// Returning false lets CefSharp run its default display, which finds the menu empty.
        /// </summary>
        bool IContextMenuHandler.RunContextMenu(IWebBrowser browserControl, IBrowser browser, IFrame frame, IContextMenuParams parameters, IMenuModel model, IRunContextMenuCallback callback)
        {
            return false;
        }
    }
}

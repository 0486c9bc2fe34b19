/*
 * Keeps at most one download window open through a lazily created singleton. Start either creates
 * a DownloadView, gives it the ProductInfo and shows it, or brings the existing one to the front
 * and restores it from minimized. End only forgets the window; DownloadView calls it before
 * closing itself, so the next Start builds a fresh one.
 */
using Evtavo.Platform.BLL.OnlineUG;
using Evtavo.Platform.DHCPServerControl;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.JsonModel.OnlineUG;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System.Windows;
using static System.Net.WebRequestMethods;
using Forms = System.Windows.Forms;

namespace Evtavo.ViPlex.Express.ViewModel
{
    public class DownloadViewManager
    {
        private static DownloadViewManager _manager;
        private View.DownloadView _view;
        private DownloadViewManager()
        {

        }

        public static DownloadViewManager GetInstance()
        {
            if (_manager == null)
            {
                _manager = new DownloadViewManager();
            }
            return _manager;
        }



        /// <summary>
        /// 开始下载固件
        /// </summary>
        /// <param name="info"></param>
        public void Start(ProductInfo info)
        {
            // When a window is already open, the new info is ignored and the open download keeps
            // its original package.
            if (this._view == null)
            {
                var view = new View.DownloadView();
                this._view = view;
                view.OnlineInfo = info;
                view.Show();
            }
            else
            {
                this._view.Activate();
                this._view.WindowState=WindowState.Normal;
            }
        }

        /// <summary>
        /// 下载结束
        /// </summary>
        public void End()
        {
            // End does not close the window; callers close it themselves.
            if (this._view != null)
            {
                this._view = null;
            }
        }
    }
}

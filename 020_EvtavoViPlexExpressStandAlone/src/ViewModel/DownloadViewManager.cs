/*
 * Reuses one DownloadView across Start calls through a lazily created singleton.
 */
using Evtavo.Platform.Model.JsonModel.OnlineUG;
using Evtavo.ViPlex.Express.StandAlone.View;
using System.Windows;

namespace Evtavo.ViPlex.Express.StandAlone.ViewModel
{
    public class DownloadViewManager
    {
        DownloadView _view;
        private static DownloadViewManager _manager;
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
        /// The first Start creates the view with the given product info and shows it.
        /// </summary>
        public void Start(ProductInfo info)
        {
            if (_view == null)
            {
                _view = new DownloadView()
                {
                    OnlineInfo = info
                };
                _view.Show();
            }
            else
            {
                // A later Start ignores its info argument: it brings the existing window forward
                // and restores it from minimized.
                _view.Activate();
                _view.WindowState = WindowState.Normal;
            }
        }
        /// <summary>
        /// Only forgets the view; it does not close it. The next Start then creates and shows a new
        /// view.
        /// </summary>
        public void End()
        {
            if (_view != null)
                _view = null;
        }
    }
}

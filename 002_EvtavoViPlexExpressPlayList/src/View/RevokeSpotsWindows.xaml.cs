/*
 * Window for revoking spots whose close is guarded while a publish is running: closing asks the
 * user through a DialogWindow and then either cancels the close or stops publishing. If the close
 * goes ahead, the RevokeSpotsViewModel callback gets -1 unless the view model reports that it
 * already has a close action. Separately, the owner window is activated when a close begins.
 */
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.PlayList.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System.ComponentModel;

namespace Evtavo.ViPlex.Express.PlayList.View
{
    /// <summary>
    /// RevokeSpotsWindows.xaml 的交互逻辑
    /// </summary>
    public partial class RevokeSpotsWindows
    {
        public RevokeSpotsWindows()
        {
            this.InitializeComponent();
            // Brings the owner window back to the foreground when a close begins.
            this.Closing += (sender, e) =>
                {
                    Owner?.Activate();
                };
        }

        /// <summary>
        /// 窗口关闭前
        /// </summary>
        /// <param name="sender">事件触发者</param>
        /// <param name="e">关闭事件</param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            var viewmodel = (RevokeSpotsViewModel)this.DataContext;
            //发布的情况下
            if (viewmodel.IsPublishing)
            {
                var msg = new DialogWindow { Owner = this };
                var msgVM = (DialogBoxViewModel)msg.DataContext;
                msgVM.Content = ResourceDictionaryManager.GetResource("CancelPublishTip").ToString();
                // Codes "-1" and "0" keep the window open; "1" stops publishing and lets the close
                // continue.
                msgVM.Callback = res =>
                {
                    switch (res)
                    {
                        case "-1":
                            //点击取消或×
                            e.Cancel = true;
                            break;
                        case "0":
                            //取消发布
                            e.Cancel = true;
                            break;
                        case "1":
                            //停止发布
                            viewmodel.StopPublishFunc(null);
                            break;
                    }
                };
                msg.ShowDialog();
            }
            // Skipped when the dialog's answer cancelled the close.
            if (!e.Cancel && viewmodel != null && viewmodel.Callback != null)
            {
                if (!viewmodel.HasCloseAction)
                {
                    viewmodel.Callback.Invoke(-1);//强制关闭窗口
                }
            }
        }
    }
}

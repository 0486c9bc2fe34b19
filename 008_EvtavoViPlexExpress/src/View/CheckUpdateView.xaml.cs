/*
 * Checks for an application update when the window loads and leads to one of three outcomes. If
 * the caller left UGInfo null, the update info is fetched inside a waiting box. If no info
 * arrives, this window closes and NetworkExceptionView opens modally. If the version needs no
 * upgrade, it closes and NoUGView opens showing the user config Version. Otherwise the upgrade
 * description is shown as Markdown. The download button closes the window and hands the same
 * UGInfo to the download manager singleton.
 */
using Evtavo.Platform.BLL.OnlineUG;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Model.JsonModel.OnlineUG;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.ViewModel;
using System.Net.NetworkInformation;
using System.Windows;

namespace Evtavo.ViPlex.Express.View
{
    /// <summary>
    /// CheckUpdateView.xaml 的交互逻辑
    /// </summary>
    public partial class CheckUpdateView : Window
    {
        /// <summary>
        /// A caller that sets this skips the online fetch; left null, Window_Loaded fills it.
        /// </summary>
        public ProductInfo UGInfo { get; set; }

        public CheckUpdateView()
        {
            InitializeComponent();
            this.Owner = Platform.Global.GlobalVariable.MainWindow;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            if (UGInfo == null)
            {
                WaitingBox.Show(() => {
                    var info = SelfUpgradeBLL.GetOnlineUGInfoSync();
                    //用户手动检测时必定会返回
                    UGInfo = info;
                }, timeOut: 10000, canAbsoluteExit: true);
            }

            //检查有误 返回null
            if (UGInfo == null)
            {
                this.Close();
                NetworkExceptionView exView = new NetworkExceptionView();
                exView.ShowDialog();
                return;
            }

            //版本检查逻辑在此
            var infoDetail = iJsonConvert.DeserializeObject<ExpressUGInfo>(UGInfo.annexesDescription.ToString());
            // The version code is read from JSON held in annexesDescription. If that deserializes
            // to null, neither branch runs and the window stays open with no notes shown.
            if (infoDetail != null)
            {
                if (!SelfUpgradeBLL.CheckIsNeedUG(infoDetail.versionCode))
                {
                    //版本不需要更新直接关闭窗口
                    this.Close();
                    var model = new NoUGView();
                    model.Version = ConfigFileManager.GetValueByKey("Version", ConfigFileType.UserConfig);
                    model.ShowDialog();
                }
                else
                {
                    mdView.Markdown = UGInfo.upgradeDescription.ToString();
                }
            }
          
           
           
        }

        private void btn_download_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
           DownloadViewManager.GetInstance().Start(this.UGInfo);
        }
    }
}

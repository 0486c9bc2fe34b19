/*
 * View model for the dialog that adds a user-defined server from a name and a URL. ConfirmCmd
 * checks that both values are non-empty and that the name is not already stored through the DAL.
 * It then calls ServerConfigBLL.AddServer inside a WaitingBox. Results go to the owner through
 * ResultInfo: "1" for added, "0" for failed and "-1" for cancelled. The window passed as the
 * command parameter closes on success or cancel. Both commands invoke ResultInfo directly, so it
 * needs to be set before either runs.
 */
using Microsoft.Practices.Composite.Presentation.Commands;

using Evtavo.Platform.BLL.Screen.ScreenCtrl.ServerConfig;
using Evtavo.Platform.DAL;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.DBModel;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.ServerConfig
{
    /// <summary>
    /// 添加自定义服务器
    /// </summary>
    public class AddUserDefinedServerViewModel : ViewModelBase
    {
        #region Field

        /// <summary>
        /// 名称文本框
        /// </summary>
        private string _name;

        /// <summary>
        /// 服务器地址文本框
        /// </summary>
        private string _url;

        #endregion

        #region Method

        /// <summary>
        /// 构造函数
        /// </summary>
        public AddUserDefinedServerViewModel()
        {
            //确认响应
            ConfirmCmd = new DelegateCommand<object>(OnConfirmCmd, (arg) =>
            {
                // Always executable, so the confirm button is never disabled; all checks happen
                // inside OnConfirmCmd.
                return true;
            });

            //取消响应
            CancelCmd = new DelegateCommand<object>(OnCancelCmd, (arg) =>
            {
                // Cancel is likewise always executable.
                return true;
            });
        }

        #endregion

        #region Attribute

        /// <summary>
        /// 名字
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Bound to the name text box; OnConfirmCmd reads it for the empty check and the
                // duplicate-name check.
                SetProperty(ref _name, value);
            }
        }

        /// <summary>
        /// 服务器地址
        /// </summary>
        public string Url
        {
            get
            {
                return _url;
            }
            set
            {
                // Only emptiness is checked before this value is passed unchanged to AddServer.
                SetProperty(ref _url, value);
            }
        }

        #endregion

        #region Command

        /// <summary>
        /// 确认按钮响应
        /// </summary>
        public ICommand ConfirmCmd
        {
            get;
            set;
        }

        /// <summary>
        /// 确认按钮响应
        /// </summary>
        /// <param name="obj">本身窗体控件</param>
        public void OnConfirmCmd(object obj)
        {
            // IsNullOrEmpty accepts whitespace, so a name of "  " passes this check.
            if (string.IsNullOrEmpty(Name))
            {
                WaitingBox.ShowResource("SC_ServerNameNullTips", 5, 5);
                return;
            }
            if (string.IsNullOrEmpty(Url))
            {
                WaitingBox.ShowResource("SC_UrlNullTips", 5, 5);
                return;
            }
            // The stored server list is loaded on each confirm, so the duplicate check sees
            // entries added earlier in the session.
            var vnnoxServerUserDefinedServerDal = DALGeneral<VnnoxServer_UserDefinedServer>.GetInstance();
            var list = vnnoxServerUserDefinedServerDal.GetModelList(null);
            // Exact, case-sensitive comparison: "Lab" and "lab" count as different names.
            if (list.Where(x => x.name == Name).Count() > 0)
            {
                // On a duplicate no result is reported and the dialog stays open so the name can
                // be edited.
                WaitingBox.ShowResource("SC_Info_ServerNameExisted", 5, 5);
            }
            else
            {
                ServerConfigBLL serverConfigBLL = new ServerConfigBLL();

                // The add runs inside WaitingBox.Show with the "mes" resource text as its message;
                // the result callback and the window close both happen inside this delegate.
                WaitingBox.Show(() =>
                {
                    if (serverConfigBLL.AddServer(Name, Url))
                    {
                        // ResultInfo fires before Close, so the owner receives "1" while the
                        // dialog still exists.
                        ResultInfo("1");
                        if (obj != null)
                        {
                            Window win = obj as Window;
                            win.Close();
                        }
                    }
                    else
                    {
                        // On failure "0" is reported and the window stays open for another try.
                        ResultInfo("0");
                    }
                }, ResourceDictionaryManager.GetResource("mes"));
            }
        }

        /// <summary>
        /// 取消按钮响应
        /// </summary>
        public ICommand CancelCmd
        {
            get;
            set;
        }

        /// <summary>
        /// 取消按钮响应
        /// </summary>
        /// <param name="obj">本身窗体控件</param>
        public void OnCancelCmd(object obj)
        {
            // Cancel reports "-1" first. DialogResult = false then makes a ShowDialog call return
            // false.
            ResultInfo("-1");
            if (obj != null)
            {
                Window win = obj as Window;
                win.DialogResult = false;
                win.Close();
            }
        }

        /// <summary>
        /// 通知父类返回结果
        /// </summary>
        public Action<string> ResultInfo
        {
            // Set by the opening view; receives "1", "0" or "-1".
            get;
            set;
        }

        #endregion
    }
}

/*
 * Backs the "media covered" warning dialog, which has a "don't warn again" checkbox. Each of its
 * two commands reports the user's choice together with ProgramName. Each command then closes the
 * window that is passed in as the command parameter. Only the confirm command, and only when
 * IsNoWarning is checked, writes the config flag that suppresses later warnings.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.ReportData;
using Evtavo.Platform.Global;
using Evtavo.Platform.Log;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.PlayList.View;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// media covered attention
    /// </summary>
    public class MediaCoveredAttentionViewModel : ViewModelBase
    {
        #region 字段

        /// <summary>
        /// This field is set by OnLoaded, and only when the load parameter is a
        /// MediaCoveredAttentionWindows. The `as` cast leaves it null for any other type.
        /// </summary>
        private MediaCoveredAttentionWindows _viewWin;
        private bool _isNoWarning;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public MediaCoveredAttentionViewModel()
        {
            // Every command can always execute. The view must pass the window itself as the
            // parameter, because both handlers cast that parameter to Window in order to close it.
            SaveCommand = new DelegateCommand<object>(OnSaveCommand, arg => true);
            CloseCommand = new DelegateCommand<object>(OnCloseCommand, arg => true);
            Loaded = new DelegateCommand<object>(OnLoaded, arg => true);

            IsNoWarning = false;
        }
        #endregion

        #region 属性

        public ICommand Loaded { get; set; }
        /// <summary>
        /// 窗口加载触发
        /// </summary>
        /// <param name="obj"></param>
        public void OnLoaded(object obj)
        {
            if (null != obj)
            {
                _viewWin = obj as MediaCoveredAttentionWindows;
            }
        }
        /// <summary>
        /// 确定
        /// </summary>
        public ICommand SaveCommand { get; set; }
        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="obj"></param>
        public void OnSaveCommand(object obj)
        {
            // With a null parameter, nothing is reported and the window stays open.
            if (null == obj)
            {
                return;
            }
            //false --- 默认提示
            //true --- 不再提示
            if (IsNoWarning)
            {
                // Only "true" is ever written here. Leaving the box unchecked does not reset a
                // previously stored "true" back to false.
                ConfigFileManager.SetKeyAndValue("MediaCoveredNowarning", "true");

                // The report uses "关闭" (warning turned off) when suppression is chosen and "开启"
                // (warning kept on) otherwise. ProgramName is sent as is, even if the caller never
                // set it.
                ReportUserData.MediaCoveredReport(ProgramName, "媒体重合", "关闭");
            }
            else
                ReportUserData.MediaCoveredReport(ProgramName, "媒体重合", "开启");

            #region Close Window
            // A non-Window parameter throws an InvalidCastException here, after the report has
            // already been sent.
            Window win = (Window)obj;
            win.Close();
            #endregion

        }

        /// <summary>
        /// 不
        /// </summary>
        public ICommand CloseCommand { get; set; }
        /// <summary>
        /// 不
        /// </summary>
        public void OnCloseCommand(object obj)
        {
            if (null == obj)
            {
                return;
            }
            // Declining always reports the warning as still on and writes nothing to the config.
            ReportUserData.MediaCoveredReport(ProgramName, "媒体重合", "开启");

            #region Close Window
            Window win = (Window)obj;
            win.Close();
            #endregion
        }

        /// <summary>
        /// 不再提示
        /// </summary>
        public bool IsNoWarning
        {
            get { return _isNoWarning; }
            set { SetProperty(ref _isNoWarning, value); }
        }

        /// <summary>
        /// open program name
        /// </summary>
        public String ProgramName { get; set; }

        #endregion
    }
}

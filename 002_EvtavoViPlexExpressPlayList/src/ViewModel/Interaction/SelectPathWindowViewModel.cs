/*
 * Backs a folder-picker window for the export path. Path starts at the user's desktop folder and
 * can be replaced with a folder chosen in a FolderBrowserDialog. Saving hands the path to the
 * owner through InfoChanged; closing, or saving while the path is null, sends "0" instead.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.ViewModel;
using System;
using System.Windows.Forms;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel.Interaction
{
    /// <summary>
    /// 选择导出节目路径窗口
    /// </summary>
    public class SelectPathWindowViewModel : ViewModelBase
    {
        #region 构造函数
        public SelectPathWindowViewModel()
        {
            // Setting the property rather than the field raises PropertyChanged, so the initial
            // folder shows in bound controls.
            Path = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
        }
        #endregion

        #region 相关属性
        private string _path;
        /// <summary>
        /// 导出节目的路径
        /// </summary>
        public string Path
        {
            get { return _path; }
            set { SetProperty(ref _path, value); }
        }

        /// <summary>
        /// 路径改变事件
        /// </summary>
        public  Action<string> InfoChanged { get; set; }
        #endregion

        #region 按钮操作

        public ICommand OpenFile
        {
            get { return new DelegateCommand<object>(OnOpenFile, arg => true); }
        }

        public void OnOpenFile(object obj)
        {
            FolderBrowserDialog dialog=new FolderBrowserDialog();
            if(dialog.ShowDialog()== DialogResult.OK)
            {
                // Path changes only when the dialog returns OK; cancelling keeps the previous
                // folder.
                Path = dialog.SelectedPath;
            }
        }

        public ICommand SaveCommand
        {
            get { return new DelegateCommand<object>(OnSaveCommand, arg => true); }
        }

        public void OnSaveCommand(object obj)
        {
            if (_path == null)
            {
                // A null path sends the same "0" that closing sends.
                InfoChanged.Invoke("0");
            }
            else
                InfoChanged?.Invoke(_path);
        }
        public ICommand CloseCommand
        {
            get { return new DelegateCommand<object>(OnCloseCommand, arg => true); }
        }

        public void OnCloseCommand(object obj)
        {
            InfoChanged.Invoke("0");
        }
        #endregion
    }
}

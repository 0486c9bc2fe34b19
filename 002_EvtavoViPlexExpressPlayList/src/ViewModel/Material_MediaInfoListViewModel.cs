/*
 * Collects media files for a material group. The file command lets the user pick files and appends
 * a Material for each one to MediaList. Confirm tells the caller through groupInfoChanged when at
 * least one file was collected and then closes the window; Close only closes it. SelectGroup must
 * be set before files are picked, because each new Material takes its group Id from it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Evtavo.Platform.Global;
using Evtavo.Platform.Model;
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.DAL;
using Evtavo.Platform.BLL;
using Evtavo.Platform.Source.DBModel;
using System.Collections.ObjectModel;
using System.Linq;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class Material_MediaInfoListViewModel : ViewModelBase
    {
        private Material_customgroup selectGroup;
        public Material_MediaInfoListViewModel()
        {
            ConfirmCommand = new DelegateCommand<object>(OnConfirmCommand, arg => true);
            CloseCommand =new DelegateCommand<object>(OnCloseCommand, arg => true);
            FileFilter = new DelegateCommand<object>(OnFileFilter, arg => true);
            MediaList =new ObservableCollection<Material>();
        }

        public Action<string> groupInfoChanged { get; set; }
        public Material_customgroup SelectGroup
        {
            get => selectGroup;
            set
            {
                SetProperty(ref selectGroup, value);
            }
        }
        private ObservableCollection<Material> mediaList;
        public ObservableCollection<Material> MediaList
        {
            get { return mediaList; }
            set { SetProperty(ref mediaList, value); }
        }
        public ICommand ConfirmCommand { get; set; }

        public void OnConfirmCommand(object obj)
        {
            if (obj != null)
            {
                // The command parameter must be the dialog's Window; any other type makes the cast
                // throw.
                Window window = (Window)obj;
                // A null or empty list closes the window without calling the callback, so the
                // caller hears nothing in that case.
                if (mediaList != null)
                {
                    if (mediaList.Count > 0)
                    {
                        // The callback runs before window.Close(), so it sees MediaList while the
                        // dialog is still open.
                        groupInfoChanged("1");
                    }
                }
                window.Close();

            }
        }
        public ICommand CloseCommand { get; set; }
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="obj"></param>
        public void OnCloseCommand(object obj)
        {
            if (obj != null)
            {
                Window window = (Window)obj;
                window.Close();
            }
        }
        public ICommand FileFilter { get; set; }
        /// <summary>
        /// 选择文件
        /// </summary>
        /// <param name="obj"></param>
        public void OnFileFilter(object obj)
        {
            //加载文件
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.InitialDirectory = System.Windows.Forms.Application.StartupPath;
            //只显示以下格式的文件
            fileDialog.Filter = "所有文件|*.*|C#文件|*.cs|图片|*.jpg|视频|*.avi";
            // RestoreDirectory puts the process's current directory back after the dialog closes.
            // FilterIndex is 1-based, so the first filter entry, which matches every file, is
            // preselected.
            fileDialog.RestoreDirectory = true;
            fileDialog.FilterIndex = 1;
            fileDialog.Multiselect = true;
            //打开文件      
            if (fileDialog.ShowDialog() == DialogResult.OK)
            {
                string[] arr;
                string customName;
                Material material;
                foreach (string localFilePath in fileDialog.FileNames)
                {
                    //获取文件扩展名
                    arr = localFilePath.Split('.');
                    string fileExpand = arr[arr.Count() - 1];
                    //根据 \ 截取文件的名称 
                    arr = localFilePath.Split('\\');
                    // The name is the last segment after a backslash; for example,
                    // C:\media\clip.avi gives clip.avi.
                    customName = arr[arr.Count() - 1];
                    material = new Material();
                    material.FileName = customName;
                    material.FilePath = localFilePath;
                    material.desktop_createdTime = DateTime.Now;
                    // This throws a NullReferenceException if SelectGroup was never set.
                    material.CustomGroup = SelectGroup.Id;
                    
                    // The text " kb" is appended to whatever the FileManager call returns.
                    material.FileSize = FileManager.GetFileSizeByFilePath(localFilePath) + " kb";
                    // Picked files are appended without replacing earlier picks, so the same path
                    // picked twice yields two entries.
                    MediaList.Add( material);
                }
            }
        }
    }
}

using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Evtavo.Public.Net.Ftp;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenManage.ViewModel.UC
{
    /// <summary>
    /// Browses a terminal's files over FTP as user admin (the password is built from its SN and
    /// key): open enters the selected folder, back goes up one level, save downloads the selected
    /// file to a local folder.
    /// </summary>
    public class UC_FTPViewModel : ViewModelBase
    {
        private readonly FtpClientHelper _ftpHelper;

        public UC_FTPViewModel(ScreenProtoModel model)
        {
            _ftpHelper = new FtpClientHelper(model.Ip, model.FtpPort.ToString(), "admin",
                DataUtil.GetFTPPassword(model.Sn, model.Key), model.IsPrivacy);
            OpenCommand = new DelegateCommand<object>(arg => Open(SelectedItem?.Name), arg => true);
            BackCommand = new DelegateCommand<object>(arg => Open(".."), arg => true);
            SaveCommand = new DelegateCommand<object>(OnSave, arg => true);
        }

        private ObservableCollection<FtpFile> _fileList = new ObservableCollection<FtpFile>();
        public ObservableCollection<FtpFile> FileList
        {
            get { return _fileList; }
            set { SetProperty(ref _fileList, value); }
        }

        private FtpFile _selectedItem;
        public FtpFile SelectedItem
        {
            get { return _selectedItem; }
            set { SetProperty(ref _selectedItem, value); }
        }

        private string _currentPath = "/";
        public string CurrentPath
        {
            get { return _currentPath; }
            set { SetProperty(ref _currentPath, value); }
        }

        public ICommand OpenCommand { get; set; }
        public ICommand BackCommand { get; set; }
        public ICommand SaveCommand { get; set; }

        /// <summary>
        /// Enters a folder (relative to the current one, ".." goes up) and lists it; with no name
        /// it lists the current folder again.
        /// </summary>
        public void Open(string name)
        {
            if (!string.IsNullOrEmpty(name))
            {
                CurrentPath = name == ".." ? ParentOf(CurrentPath) : CurrentPath.TrimEnd('/') + "/" + name;
            }
            _ftpHelper.ChangeDirectory(CurrentPath);
            FileList = new ObservableCollection<FtpFile>(_ftpHelper.ListDetailInfos());
        }

        private static string ParentOf(string path)
        {
            int i = path.TrimEnd('/').LastIndexOf('/');
            return i <= 0 ? "/" : path.Substring(0, i);
        }

        /// <summary>
        /// Downloads the selected file into the chosen folder; returns the bytes written, -1 on failure.
        /// </summary>
        public long Save(string localFolder)
        {
            if (SelectedItem == null || SelectedItem.IsDirectory || string.IsNullOrEmpty(localFolder))
            {
                return -1;
            }
            return _ftpHelper.DownloadFile(CurrentPath.TrimEnd('/') + "/" + SelectedItem.Name, localFolder);
        }

        private void OnSave(object obj)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Save(dialog.SelectedPath);
                }
            }
        }
    }
}

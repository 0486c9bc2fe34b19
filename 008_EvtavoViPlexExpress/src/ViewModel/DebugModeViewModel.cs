using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using System;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ViewModel
{
    /// <summary>
    /// The debug mode dialog: whether the debug log is written (DebugModeEnable) and its folder
    /// (DebugModeFilePath), as 007's Log reads them. InfoChanged gets "1" when saved, "0" when cancelled.
    /// </summary>
    public class DebugModeViewModel : ViewModelBase
    {
        public DebugModeViewModel()
        {
            _isDebugModeEnable = ConfigFileManager.GetValueByKey("DebugModeEnable") == "True";
            _filePath = ConfigFileManager.GetValueByKey("DebugModeFilePath");
            ConfirmCommand = new DelegateCommand<object>(OnConfirm);
            CancelCommand = new DelegateCommand<object>(obj => InfoChanged?.Invoke("0"));
        }

        public Action<string> InfoChanged { get; set; }

        private bool _isDebugModeEnable;
        public bool IsDebugModeEnable
        {
            get { return _isDebugModeEnable; }
            set { SetProperty(ref _isDebugModeEnable, value); }
        }

        private string _filePath;
        public string FilePath
        {
            get { return _filePath; }
            set { SetProperty(ref _filePath, value); }
        }

        public ICommand ConfirmCommand { get; set; }
        public ICommand CancelCommand { get; set; }

        private void OnConfirm(object obj)
        {
            ConfigFileManager.SetKeyAndValue("DebugModeEnable", IsDebugModeEnable ? "True" : "False");
            ConfigFileManager.SetKeyAndValue("DebugModeFilePath", FilePath);
            InfoChanged?.Invoke("1");
        }
    }
}

using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.Preview;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.StandAlone.ViewModel
{
    /// <summary>
    /// 播放窗口设置: the play window's place and size (or the whole screen), its top mode and the hotkey that
    /// shows or hides it, kept in the stand-alone player's config, where PreviewBLL.StartPlayDark reads them.
    /// </summary>
    public class PlaySettingViewModel : ViewModelBase
    {
        public PlaySettingViewModel()
        {
            int.TryParse(ConfigFileManager.GetValueByKey("x", ConfigFileType.Local), out _x);
            int.TryParse(ConfigFileManager.GetValueByKey("y", ConfigFileType.Local), out _y);
            int.TryParse(ConfigFileManager.GetValueByKey("w", ConfigFileType.Local), out _w);
            int.TryParse(ConfigFileManager.GetValueByKey("h", ConfigFileType.Local), out _h);
            bool.TryParse(ConfigFileManager.GetValueByKey("SameAsWindow", ConfigFileType.Local), out _sameAsWindow);
            _topMode = int.TryParse(ConfigFileManager.GetValueByKey("TopMode", ConfigFileType.Local), out int topMode) ? topMode : 2;
            _hotKey = ConfigFileManager.GetValueByKey("DefaultHotKey", ConfigFileType.Local);
        }

        public PlaylistEditViewType ViewType { get; set; }

        /// <summary>
        /// The program's editor (inside the program window, which owns the hotkey).
        /// </summary>
        public object Content { get; set; }

        public PlayListData PlayListModel { get; set; }

        int _x, _y, _w, _h, _topMode;
        bool _sameAsWindow;
        string _hotKey;

        public int X { get => _x; set => SetProperty(ref _x, value); }
        public int Y { get => _y; set => SetProperty(ref _y, value); }
        public int W { get => _w; set => SetProperty(ref _w, value); }
        public int H { get => _h; set => SetProperty(ref _h, value); }
        public bool SameAsWindow { get => _sameAsWindow; set => SetProperty(ref _sameAsWindow, value); }
        public int TopMode { get => _topMode; set => SetProperty(ref _topMode, value); }

        /// <summary>
        /// "Ctrl+<letter>", as PreviewBLL.SetHotkey reads it.
        /// </summary>
        public string HotKey { get => _hotKey; set => SetProperty(ref _hotKey, value); }

        public ICommand ConfirmCommand => new DelegateCommand<object>(OnConfirmCommand);

        private void OnConfirmCommand(object obj)
        {
            ConfigFileManager.SetKeyAndValue("x", X.ToString(), ConfigFileType.Local);
            ConfigFileManager.SetKeyAndValue("y", Y.ToString(), ConfigFileType.Local);
            ConfigFileManager.SetKeyAndValue("w", W.ToString(), ConfigFileType.Local);
            ConfigFileManager.SetKeyAndValue("h", H.ToString(), ConfigFileType.Local);
            ConfigFileManager.SetKeyAndValue("SameAsWindow", SameAsWindow.ToString(), ConfigFileType.Local);
            ConfigFileManager.SetKeyAndValue("TopMode", TopMode.ToString(), ConfigFileType.Local);
            ConfigFileManager.SetKeyAndValue("DefaultHotKey", HotKey, ConfigFileType.Local);
            // Shows the play window again with the new place, top mode and hotkey.
            PreviewBLL.GetInstance().StartPlayDark(Window.GetWindow(Content as DependencyObject) ?? (Window)obj);
            ((Window)obj).Close();
        }

        public ICommand CancelCommand => new DelegateCommand<object>(obj => ((Window)obj).Close());
    }
}

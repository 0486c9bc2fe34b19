using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.Themes;
using Microsoft.Practices.Composite.Presentation.Commands;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ViewModel
{
    /// <summary>
    /// The T-mode main window: the theme switch, the OEM and diagnose flags, and the menu windows.
    /// </summary>
    public class MainWindowViewModel : ViewModelBase
    {
        public MainWindowViewModel()
        {
            ChangeToSkinColor = new DelegateCommand<RadioButton>(OnChangeToSkinColor);
            ShowWindowCommand = new DelegateCommand<Type>(OnShowWindow);
        }

        /// <summary>The theme radio button last chosen (LightColor or DarkColor).</summary>
        public RadioButton lastSkinItem { get; set; }

        private bool _isNotOEM;
        public bool IsNotOEM
        {
            get { return _isNotOEM; }
            set { SetProperty(ref _isNotOEM, value); }
        }

        private bool _isDiagnoseMode;
        public bool IsDiagnoseMode
        {
            get { return _isDiagnoseMode; }
            set { SetProperty(ref _isDiagnoseMode, value); }
        }

        public ICommand ChangeToSkinColor { get; set; }
        public ICommand ShowWindowCommand { get; set; }

        /// <summary>
        /// LightColor is the Default theme, DarkColor the dark one; the button's name is kept in the
        /// themes file, which MainWindow reads at the next start.
        /// </summary>
        private void OnChangeToSkinColor(RadioButton item)
        {
            lastSkinItem = item;
            ThemeManager.SwitchTheme(item.Name == "LightColor" ? "Default" : "DarkTheme");
            FileManager.WriteToFile(ConfigFileManager.ThemesPath, item.Name);
        }

        /// <summary>Opens a menu window (About, Settings, RF, DHCP, ...) as a dialog.</summary>
        private void OnShowWindow(Type windowType)
        {
            ((Window)Activator.CreateInstance(windowType)).ShowDialog();
        }
    }
}

/*
 * Backs the start-mode selection window and the startup language choice. The Loaded command stores
 * the window and clears WorkMode. The selection command sets VMode for "1" or TMode for "2".
 * Confirm records the mode as "V" or "T" under SoftwareMode in the config, shows the matching main
 * window and closes the selector, so Loaded must run before Confirm or Close. LoadLanguageSwitch
 * takes the installer's registry value first, then the CurrentLanguage config entry, then ZH, and
 * installs the chosen dictionary at index 2 of the application's merged dictionaries.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.Log;
using Evtavo.Platform.Model.Data.SoftWareMode;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.StandAlone.View;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using Microsoft.Practices.Composite.Presentation.Commands;
using Forms = System.Windows.Forms;

namespace Evtavo.ViPlex.Express.ViewModel
{
    public class StartModeSelctWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Static, so it is shared by all instances; it is set only when the "2" option is chosen,
        /// and nothing here clears it.
        /// </summary>
        private static bool _isFirstStartUp;
        public static bool IsFirststartup => _isFirstStartUp;

        public StartModeSelctWindowViewModel()
        {
            this.Loaded = new DelegateCommand<Window>(OnLoaded);
            this.SelectBtnClick = new DelegateCommand<string>(OnSelectBtnClick);
            this.ConfirmCommand = new DelegateCommand<object>(OnConfirm);
            this.CloseCommand = new DelegateCommand<object>(OnClose);
            this.PropertyChanged += OnPropertyChanged;
        }

        void OnLoaded(Window obj)
        {
            _window = obj;
            WorkMode = null;
        }

        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(WorkMode):

                    break;
            }
        }

        #region properties
        private Window _window;
        private WorkModeEnum? _workMode;
        public WorkModeEnum? WorkMode
        {
            get { return _workMode; }
            set { SetProperty(ref _workMode, value); }
        }

        #endregion

        #region commands
        public ICommand Loaded { get; set; }
        public ICommand SelectBtnClick { get; set; }
        public ICommand ConfirmCommand { get; set; }
        public ICommand CloseCommand { get; set; }
        private void OnSelectBtnClick(string para)
        {
            // Any other parameter leaves WorkMode unchanged, so Confirm does nothing until a mode
            // is picked.
            if (para == "1")
            {
                
                if (WorkMode == null || WorkMode != WorkModeEnum.VMode)
                {
                    WorkMode = WorkModeEnum.VMode;
                }
            }
            if (para == "2")
            {
                _isFirstStartUp = true;
                if (WorkMode == null || WorkMode != WorkModeEnum.TMode)
                {
                    WorkMode = WorkModeEnum.TMode;
                }
            }
        }
        /// <summary>
        /// 关闭窗口
        /// </summary>
        /// <param name="obj"></param>
        private void OnClose(object obj)
        {
            this._window.Close();
            
  
        }
        /// <summary>
        /// 确定按钮方法，根据当前工作模式打开对应窗口
        /// </summary>
        /// <param name="obj"></param>
        private void OnConfirm(object obj)
        {
            //加一层拦截，如果没有工作模式则无法点击，保证点击按钮时工作模式不是空值

            if (WorkMode == null)
            {
                return;
            }


            switch (WorkMode)
            {
                // The config entry is written first, so "T" is recorded even if creating
                // MainWindow throws.
                case WorkModeEnum.TMode:
                        //写入入口标志
                        ConfigFileManager.SetKeyAndValue("SoftwareMode", "T");
                        var mainwin = new MainWindow();
                        mainwin.Show();
                        //关闭相应窗体
                        _window.Close();
                    break;
                case WorkModeEnum.VMode:
                        //写入入口标志
                        ConfigFileManager.SetKeyAndValue("SoftwareMode", "V");
                        var win = new VModeMainWindow();
                        win.Show();
                        //关闭相应窗体
                        _window.Close();
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// 加载指定语言
        /// </summary>
        /// <param name="language"></param>
        private void LoadNewLanguage(string language)
        {
            // Upper-casing maps "en" to EN.xaml. A missing file falls back to ZH.xaml and records
            // ZH; if that is missing too, languagefolder becomes null and the current dictionary
            // stays in place.
            language = language.ToUpper();
            ResourceDictionary resourceDictionary = new ResourceDictionary();
            string languagefolder = Forms.Application.StartupPath + "/Language/" + language + ".xaml";
            if (File.Exists(languagefolder))
            {
                resourceDictionary.Source = new Uri(languagefolder, UriKind.RelativeOrAbsolute);
            }
            else
            {
                string defalutPath = Forms.Application.StartupPath + "/Language/ZH.xaml";
                if (File.Exists(defalutPath))
                {
                    resourceDictionary.Source = new Uri(defalutPath, UriKind.RelativeOrAbsolute);
                    ConfigFileManager.SetKeyAndValue("CurrentLanguage", "ZH");
                }
                else
                {
                    languagefolder = null;
                }
            }
            if (String.IsNullOrWhiteSpace(languagefolder) == false)
            {
                // Index 2 is treated as the language slot, so the application's merged
                // dictionaries must already hold at least three entries or this assignment throws.
                Application.Current.Resources.MergedDictionaries[2] = resourceDictionary;
                // The language is recorded only when no CurrentLanguage is set yet; for example,
                // an empty entry with "fr" and FR.xaml present stores "FR".
                if (String.IsNullOrWhiteSpace(ConfigFileManager.GetValueByKey("CurrentLanguage")))
                {
                    ConfigFileManager.SetKeyAndValue("CurrentLanguage", language);
                }
              
            }
        }

        #region 更换语言
        public void LoadLanguageSwitch()
        {

            //读取Setup下载的语言的配置
            string installLangStr = null;
                string winStr = null;
            string currentLangStr = null;

            // The installer's value is used once: it is cleared by writing an empty string, so
            // later launches fall through to the config entry.
            ReadInstallLangFromReg(ref installLangStr);
            if (!string.IsNullOrWhiteSpace(installLangStr))
            {
                WriteInstallLangFromReg("");
                // WriteLanguageToConfig stores and applies the language only if its file exists;
                // LoadNewLanguage then loads it again or falls back to ZH.
                WriteLanguageToConfig(installLangStr);
                LoadNewLanguage(installLangStr);
            }
            else
            {
                if (winStr == null)
                {
                    // A missing entry (null) defaults to ZH without a file check. An empty entry
                    // goes to LoadNewLanguage, which finds no file named ".xaml" and falls back to
                    // ZH there.
                    currentLangStr = ConfigFileManager.GetValueByKey("CurrentLanguage");
                    if (currentLangStr != null)
                    {
                        LoadNewLanguage(currentLangStr);
                    }
                    else
                    {
                        ResourceDictionary resourceDictionary = new ResourceDictionary();

                        resourceDictionary.Source = new Uri(Forms.Application.StartupPath + "/Language/ZH.xaml", UriKind.RelativeOrAbsolute);
                        Application.Current.Resources.MergedDictionaries[2] = resourceDictionary;
                        ConfigFileManager.SetKeyAndValue("CurrentLanguage", "ZH");
                    }
                }
                else
                {
                    LoadNewLanguage(winStr);
                }
            }



        }

        private void ReadInstallLangFromReg(ref string lang)
        {
            try
            {
                RegistryKey delKey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\TalreRex\ViPlexExpress\Lang", false);
                if (delKey != null)
                {
                    // A missing Lang value makes GetValue return null, so ToString throws and the
                    // catch leaves lang null.
                    string langCode = delKey.GetValue("Lang").ToString();
                    // Installer culture codes map to language file names, e.g. "ja" to JP and "kr"
                    // to KR; any other code is upper-cased, so "de" becomes DE.
                    switch (langCode)
                    {
                        case "zh-CN":
                            lang = "ZH";
                            break;
                        case "es-es":
                            lang = "ES";
                            break;
                        case "fr":
                            lang = "FR";
                            break;
                        case "ja":
                            lang = "JP";
                            break;
                        case "en":
                            lang = "EN";
                            break;
                        case "kr":
                            lang = "KR";
                            break;
                        default:
                            lang = langCode.ToUpper();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                lang = null;
            }
        }

        private void WriteInstallLangFromReg(object lang)
        {
            try
            {
                // This needs write access to the HKLM key. Denied access is swallowed and the
                // value stays set, so it is applied again on the next launch.
                RegistryKey hklmml3264 = Registry.LocalMachine.OpenSubKey(@"SYSTEM\TalreRex\ViPlexExpress\Lang", true);
                if (hklmml3264 != null)
                    hklmml3264.SetValue("Lang", lang);
                hklmml3264.Close();
            }
            catch (System.Security.SecurityException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }

        private void WriteLanguageToConfig(string language)
        {
            // Returns without touching the config or resources when the language file is missing.
            language = language.ToUpper();
            string languagefolder = Forms.Application.StartupPath + "/Language/" + language + ".xaml";
            ResourceDictionary resourceDictionary = new ResourceDictionary();
            if (!File.Exists(languagefolder))
            {
                return;
            }
            resourceDictionary.Source = new Uri(languagefolder, UriKind.RelativeOrAbsolute);
            ConfigFileManager.SetKeyAndValue("CurrentLanguage", language);
            Application.Current.Resources.MergedDictionaries[2] = resourceDictionary;
        }
        #endregion
        #endregion
    }
}

using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Microsoft.Win32;
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.Platform.Language
{
    /// <summary>
    /// One entry of the language menu: a language file's code (as "EN" for Language\EN.xaml).
    /// </summary>
    public class LanguageItem : ViewModelBase
    {
        public string Header { get; set; }

        public ICommand Command { get; set; }

        bool _isChecked;
        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }
    }

    /// <summary>
    /// The UI languages: the dictionaries in the program's Language folder, the current one in CurrentLanguage.
    /// </summary>
    public class Language
    {
        private static string LanguageFolder => System.Windows.Forms.Application.StartupPath + "/Language/";

        private ObservableCollection<LanguageItem> _items = new ObservableCollection<LanguageItem>();

        /// <summary>
        /// One menu entry per language file, the current language checked; each runs the command with its code.
        /// </summary>
        public ObservableCollection<LanguageItem> LoadLangMenu(ICommand command)
        {
            string current = ConfigFileManager.GetValueByKey("CurrentLanguage");
            string[] files = Directory.Exists(LanguageFolder) ? Directory.GetFiles(LanguageFolder, "*.xaml") : new string[0];
            _items = new ObservableCollection<LanguageItem>(files.Select(x => Path.GetFileNameWithoutExtension(x).ToUpper()).OrderBy(x => x)
                .Select(x => new LanguageItem { Header = x, Command = command, IsChecked = x == current }));
            return _items;
        }

        /// <summary>
        /// Loads the UI language at start (StartModeSelectWindow; StartModeSelctWindowViewModel holds a copy).
        /// </summary>
        public void LoadLanguageSwitch()
        {
            SwitchLanguageCheck(ChooseStartLanguage());
        }

        /// <summary>
        /// The start language: the installer's choice (read once, then cleared), else CurrentLanguage, else ZH;
        /// a code without its file in the Language folder falls back to ZH.
        /// </summary>
        public string ChooseStartLanguage()
        {
            string code = (ReadInstallLang() ?? ConfigFileManager.GetValueByKey("CurrentLanguage") ?? "ZH").ToUpper();
            return File.Exists(LanguageFolder + code + ".xaml") ? code : "ZH";
        }

        /// <summary>The language the installer left in the registry (zh-CN, es-es, fr, ja, en, kr; others upper-cased).</summary>
        private static string ReadInstallLang()
        {
            string lang = null;
            try
            {
                string langCode = Registry.LocalMachine.OpenSubKey(@"SYSTEM\TalreRex\ViPlexExpress\Lang", false)?.GetValue("Lang")?.ToString();
                if (string.IsNullOrWhiteSpace(langCode))
                {
                    return null;
                }
                switch (langCode)
                {
                    case "zh-CN": lang = "ZH"; break;
                    case "es-es": lang = "ES"; break;
                    case "fr": lang = "FR"; break;
                    case "ja": lang = "JP"; break;
                    case "en": lang = "EN"; break;
                    case "kr": lang = "KR"; break;
                    default: lang = langCode.ToUpper(); break;
                }
                // Read once: cleared, so that later starts use CurrentLanguage (kept by SwitchLanguageCheck).
                Registry.LocalMachine.OpenSubKey(@"SYSTEM\TalreRex\ViPlexExpress\Lang", true).SetValue("Lang", "");
            }
            catch (Exception)
            {
            }
            return lang;
        }

        /// <summary>
        /// Loads the language's dictionary in the application's language slot (merged dictionary 2, as the
        /// program's start does), keeps it as CurrentLanguage and checks its menu entry.
        /// </summary>
        public void SwitchLanguageCheck(string code)
        {
            ResourceDictionary resourceDictionary = new ResourceDictionary();
            resourceDictionary.Source = new Uri(LanguageFolder + code + ".xaml", UriKind.RelativeOrAbsolute);
            Application.Current.Resources.MergedDictionaries[2] = resourceDictionary;
            ConfigFileManager.SetKeyAndValue("CurrentLanguage", code);
            foreach (LanguageItem item in _items)
            {
                item.IsChecked = item.Header == code;
            }
        }
    }
}

using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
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

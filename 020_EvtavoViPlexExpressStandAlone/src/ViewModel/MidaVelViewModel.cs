/*
 * Supplies a localized link text and a command that opens the cloud portal page in the browser.
 * The command picks the Chinese or the English page from the CurrentLanguage setting.
 */
using Microsoft.Win32;
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.StandAlone.Class;
using System.Windows.Input;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace Evtavo.ViPlex.Express.StandAlone.ViewModel
{
    public class MidaVelViewModel : ViewModelBase
    {
        string _webText;
        string _webSite;
        public MidaVelViewModel()
        {
            PropertyChanged += ModelPropertyChanged;
            // WebText is filled once from the resource dictionary when the view model is created;
            // WebSite is not set here.
            WebText = ResourceDictionaryManager.GetResource("VnnoxMore", null);
        }


        private void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                default:
                    break;
            }
        }

        public string WebText
        {
            get => _webText;
            set
            {
                SetProperty(ref _webText, value);
            }
        }

        public string WebSite
        {
            get => _webSite;
            set
            {
                SetProperty(ref _webSite, value);
            }
        }

        public ICommand VnnoxConnectionJump
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnVnnoxConnectionJump);
            }
        }
        private void OnVnnoxConnectionJump(object obj)
        {
            try
            {
              
                string str = "https://www.cloud-portal.example/?ref=express";
                // Only the exact value "ZH" keeps the first address. Any other value, including
                // null or a lowercase "zh", selects the English one.
                string curLanguage = Evtavo.Platform.Global.ConfigFileManager.GetValueByKey("CurrentLanguage", 0);
                if (curLanguage != "ZH")
                {
                    str = "https://en.cloud-portal.example/?ref=express";
                }

                // The URL is handed to Process.Start as a shell target. Any exception from the
                // launch is swallowed below, so a failed launch shows nothing.
                System.Diagnostics.Process.Start(str);
            }
            catch (System.Exception)
            { }
        }
    }
}

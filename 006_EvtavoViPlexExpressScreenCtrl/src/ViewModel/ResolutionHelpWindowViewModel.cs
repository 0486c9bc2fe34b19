using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel
{
    /// <summary>
    /// The video source page's resolution help: its text, from the language resources.
    /// </summary>
    public class ResolutionHelpWindowViewModel : ViewModelBase
    {
        public string HelpText
        {
            get { return ResourceDictionaryManager.GetResource("VideoSource_ResolutionHelp"); }
        }
    }
}

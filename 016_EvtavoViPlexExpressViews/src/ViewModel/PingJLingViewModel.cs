/*
 * Chooses the banner image path from the CurrentLanguage configuration value.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;

namespace Evtavo.ViPlex.Express.Views.ViewModel
{
    public class PingJLingViewModel : ViewModelBase
    {
        private string _bannerImag;

        public string BannerImag
        {
            get { return _bannerImag; }
            set
            {
                SetProperty(ref _bannerImag, value, () => BannerImag);
            }
        }
        public PingJLingViewModel()
        {
            var language = ConfigFileManager.GetValueByKey("CurrentLanguage", 0);
            // The comparisons are case-sensitive, so only exactly "ZH" or "JP" choose their own
            // banners. Any other value, including "zh" or null, gets the EN image.
            if (language == "ZH")
            {
                BannerImag = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/Renameshow/NewPlayShowbabber.png";
            }
            else if (language == "JP")
            {
                BannerImag = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/Renameshow/NewPlayShowbabberJP.png";
            }
            else
            {
                BannerImag = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/Renameshow/NewPlayShowbabberEN.png";
            }
        }
    }
}

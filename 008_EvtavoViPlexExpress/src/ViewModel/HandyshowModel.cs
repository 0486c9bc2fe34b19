/*
 * Supplies pack URIs for the QR code and banner images, picking OEM variants when the ExpressInfo
 * read at construction marks the build as OEM. The two Change methods switch the QR image between
 * the china and foreign versions and keep the OEM choice. Both properties raise change
 * notification through SetProperty so bound images update.
 */
using Evtavo.Platform.PCInfo;
using Evtavo.Platform.ViewModel;

namespace Evtavo.ViPlex.Express.ViewModel
{
    class HandyshowModel : ViewModelBase
    {
        /// <summary>
        /// Read once in the constructor; the Change methods reuse this copy and see no later
        /// changes.
        /// </summary>
        ExpressInfo expressInfo;
        
        public HandyshowModel()
        {
            expressInfo = ExpressInfoHelper.GetExpressInfo();
            QrImg = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/Handyshow/handy_qrchina.png";
            BannerImag = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/Handyshow/handy_banner.png";
            // Only the exact text "False" selects the standard images; "false", an empty string or
            // null all pick the OEM variants.
            if (expressInfo.IsOEM != "False")
            {
                QrImg = $"/Evtavo.ViPlex.Express.Views;component/Themes/Images/Handyshow/handy_qrchina_OEM.png";
                BannerImag = $"/Evtavo.ViPlex.Express.Views;component/Themes/Images/Handyshow/handy_banner_OEM.png";
            }
        }

        public void ChangeHandyqr_china()
        {
            QrImg = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/Handyshow/handy_qrchina.png";
            if (expressInfo.IsOEM != "False")
            {
                QrImg = $"/Evtavo.ViPlex.Express.Views;component/Themes/Images/Handyshow/handy_qrchina_OEM.png";
            }
        }

        public void ChangeHandyqr_foreign()
        {        
             QrImg = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/Handyshow/handy_qrforeign.png";
            if (expressInfo.IsOEM != "False")
            {
                QrImg = $"/Evtavo.ViPlex.Express.Views;component/Themes/Images/Handyshow/handy_qrforeign_OEM.png";
            }
        }

        private string _qrImg;
        public string QrImg
        {
            get
            {
                return _qrImg;
            }
            set
            {
                SetProperty(ref _qrImg, value);
            }
        }

        private string _bannerImag;
        public string BannerImag
        {
            get
            {
                return _bannerImag;
            }
            set
            {
                SetProperty(ref _bannerImag, value);
            }
        }

    }
}

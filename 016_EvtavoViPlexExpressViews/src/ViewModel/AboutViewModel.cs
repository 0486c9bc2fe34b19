/*
 * Supplies the values an About window binds to: a logo image, a title, a version, a description, a
 * displayed and a target web address, and a play-mode label. Each property raises change
 * notification through the base class's SetProperty, so the view updates whenever a constructor
 * assigns it. Two constructors fill these values from ConfigFileManager settings in different
 * ways. The parameterless one picks the web address by the current language and by whether
 * DataUtil.IsOem reports true. The window-taking one reads a single "Url" key and keeps the window
 * so Show can display it. Missing settings fall back to fixed defaults for title, version and
 * address.
 */
using Evtavo.Platform.Global;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.ViewModel;
using System;
using System.Windows;
using System.Windows.Forms;

namespace Evtavo.ViPlex.Express.Views.ViewModel
{

    /// <summary>
    /// 关于界面
    /// </summary>
    public class AboutViewModel : ViewModelBase
    {
        /// <summary>
        /// Assigned only by the Window-taking constructor; Show relies on it.
        /// </summary>
        private Window wnd;

        /// <summary>
        /// Built from the executable's startup folder, so the logo must sit in an Images folder
        /// beside the program. Being static, the path is computed once, when the class is first
        /// used.
        /// </summary>
        private static string IMAGESOURCE = System.Windows.Forms.Application.StartupPath + "\\Images\\AboutLogo.png";

        private System.Windows.Media.ImageSource _img;
        /// <summary>
        /// 图片路径
        /// </summary>
        public System.Windows.Media.ImageSource Img
        {
            get { return _img; }
            set { SetProperty(ref _img, value, "Img"); }
        }

        private string _title;
        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value, "Title"); }
        }

        private string _version;
        /// <summary>
        /// 版本
        /// </summary>
        public string Version
        {
            get { return _version; }
            set { SetProperty(ref _version, value, "Version"); }
        }

        private string _desc;
        /// <summary>
        /// 描述
        /// </summary>
        public string Desc
        {
            get { return _desc; }
            set { SetProperty(ref _desc, value, "Desc"); }
        }

        private string _webText;
        /// <summary>
        /// 显示url
        /// </summary>
        public string WebText
        {
            get { return _webText; }
            set { SetProperty(ref _webText, value, "WebText"); }
        }

        private string _webSite;
        /// <summary>
        /// 跳转url
        /// </summary>
        public string WebSite
        {
            get { return _webSite; }
            set { SetProperty(ref _webSite, value, "WebSite"); }
        }

        private string _playMode;
        /// <summary>
        /// 播放模式
        /// </summary>
        public string PlayMode
        {
            get { return _playMode; }
            set { SetProperty(ref _playMode, value, "PlayMode"); }
        }

        public AboutViewModel()
        {
            // StartupPath is an absolute folder, so the combined path resolves as a file URI.
            Img = new System.Windows.Media.Imaging.BitmapImage(new Uri(IMAGESOURCE, UriKind.RelativeOrAbsolute));
            // A null result means the key is absent, and the fixed default title is used instead.
            var title = ConfigFileManager.GetValueByKey("Title", (int)EncryptedTypeEnum.ODM);
            if (title == null)
            {
                Title = "ViPlex Express";
            }
            else
            {
                Title = title;
            }
            var version = ConfigFileManager.GetValueByKey("Version", (int)EncryptedTypeEnum.ODM);
            if (version == null)
            {
                Version = "V1.0.0";
            }
            else
            {
                Version = version;
            }
            // The language is read with the DEFAULT type, unlike the ODM-type keys around it. When
            // it is null, neither branch runs and WebSite and WebText stay null.
            var language = ConfigFileManager.GetValueByKey("CurrentLanguage", (int)EncryptedTypeEnum.DEFAULT);
            if (language != null)
            {
                if (DataUtil.IsOem())
                {
                    // The key is prefixed with the language, so "JP" reads "JPUrl". When that key
                    // is absent, "ENUrl" is used, and that value may itself be null.
                    var url = ConfigFileManager.GetValueByKey(language + "Url", (int)EncryptedTypeEnum.ODM);
                    if (url == null)
                    {
                        WebSite = WebText = ConfigFileManager.GetValueByKey("ENUrl", (int)EncryptedTypeEnum.ODM);
                    }
                    else
                    {
                        WebSite = WebText = url;
                    }
                    // For Chinese, the localized title from GetTitleZH replaces the configured or
                    // default title.
                    if (language == "ZH")
                    {
                        Title = ConfigFileManager.GetTitleZH();
                    }
                }
                else
                {
                    if (language == "ZH")
                    {
                        Title = ConfigFileManager.GetTitleZH();
                        WebSite = "https://www.product-home.example/?l=zh";
                        WebText = "https://www.product-home.example/?l=zh";
                    }
                    else if (language == "JP")
                    {
                        WebSite = "https://www.product-home.example/?l=ja";
                        WebText = "https://www.product-home.example/?l=ja";
                    }
                    else
                    {
                        // Any language other than ZH and JP, for example "DE", gets the English
                        // address.
                        WebSite = "https://www.product-home.example/?l=en";
                        WebText = "https://www.product-home.example/?l=en";
                    }
                }
            }
            // In this constructor the label comes from the resource dictionary rather than from
            // configuration.
            PlayMode = ResourceDictionaryManager.GetResource("PlayAsync", null);
        }

        /// <summary>
        /// Reads one "Url" key with no language prefix and keeps the window for Show.
        /// </summary>
        public AboutViewModel(Window wnd)
        {
            this.wnd = wnd;
            string title = ConfigFileManager.GetValueByKey("Title", (int)EncryptedTypeEnum.ODM);
            string url = ConfigFileManager.GetValueByKey("Url",(int)EncryptedTypeEnum.ODM);
            string version = ConfigFileManager.GetValueByKey("Version", (int)EncryptedTypeEnum.ODM);
            if (version == null)
            {
                Version = "V1.0.0";
            }
            else
            {
                Version = version;
            }
            string playMode = ConfigFileManager.GetValueByKey("SoftwareMode", (int)EncryptedTypeEnum.DEFAULT);
            if(playMode != null && playMode.ToLower()=="t")
            {
                PlayMode = "";
            }
            else
            {
                PlayMode = "";
            }
            if (title == null)
            {
                Title = "ViPlex Express";
            }
            else
            {
                Title = title;
            }
            string language = ConfigFileManager.GetValueByKey("CurrentLanguage", (int)EncryptedTypeEnum.DEFAULT);
            // This must come after the title fallback above, because for ZH the localized title
            // overrides whatever was set there.
            if (language != null && language == "ZH")
            {
                Title = ConfigFileManager.GetTitleZH();
            }
            // Without a configured Url, both the link target and its displayed text use the same
            // fixed address.
            if (url == null)
            {
                WebSite = "http://www.vendor-home.example";
                WebText = "http://www.vendor-home.example";
            }
            else
            {
                WebSite = url;
                WebText = url;
            }
        }

        /// <summary>
        /// Requires an instance built with the Window constructor, since that is the only place wnd
        /// is set.
        /// </summary>
        public void Show()
        {
            wnd.Show();
        }

    }
}

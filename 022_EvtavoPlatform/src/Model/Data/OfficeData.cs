/*
 * Holds the JSON settings of an Office document widget, plus preview state kept out of the JSON,
 * and turns the document into page images. OfficeCoverter converts presentations in one call and
 * other documents through three excelTools calls in a row (load, set size, get all images), each
 * waiting on a shared event for its callback. ConverToImage builds on it, and FlushData,
 * SetFontSize and GetImageByIndex on CallExcel, which waits for a single call. Page paths go
 * through ShowPages into ImagePaths, ImageIndex and CenterImageSource.
 */
using Evtavo.Platform.Enums;
using Evtavo.Platform.Model.JsonModel.RichText;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.Source.JsonModel.RichText;
using Evtavo.Platform.ViewModel;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Windows.Media;

namespace Evtavo.Platform.Model.Data
{
    /// <summary>
    /// Office 文档组件（Word、Excel、PowerPoint 转成的图片）的属性（widget metadata）。The paging state and the preview image stay out of the JSON.
    /// </summary>
    public class OfficeData : ViewModelBase
    {
        /// <summary>
        /// Each instance starts with a new Guid. The conversion passes it as the document's id to
        /// every excelTools call and as the folder name under TempFilePath.
        /// </summary>
        private string _guid = System.Guid.NewGuid().ToString();
        /// <summary>
        /// 转换图片所在文件夹名
        /// </summary>
        [JsonProperty("guid")]
        public string Guid
        {
            get { return _guid; }
            set { SetProperty(ref _guid, value); }
        }

        private OfficeDataType _officeType;
        [JsonProperty("officeType")]
        public OfficeDataType OfficeType
        {
            get { return _officeType; }
            set { SetProperty(ref _officeType, value); }
        }

        private string _officeOrgPath;
        /// <summary>
        /// 原文档路径
        /// </summary>
        [JsonProperty("officeOrgPath")]
        public string OfficeOrgPath
        {
            get { return _officeOrgPath; }
            set { SetProperty(ref _officeOrgPath, value); }
        }

        private List<string> _imagePaths = new List<string>();
        /// <summary>
        /// 文档转成的图片，每页一张
        /// </summary>
        [JsonProperty("imagePaths")]
        public List<string> ImagePaths
        {
            get { return _imagePaths; }
            set { SetProperty(ref _imagePaths, value); }
        }

        private string _headImagePath;
        /// <summary>
        /// 表头图片（FixedRows > 0 时）
        /// </summary>
        [JsonProperty("headImagePath")]
        public string HeadImagePath
        {
            get { return _headImagePath; }
            set { SetProperty(ref _headImagePath, value); }
        }

        private int _imageType;
        [JsonProperty("imageType")]
        public int ImageType
        {
            get { return _imageType; }
            set { SetProperty(ref _imageType, value); }
        }

        private int _fixedRows;
        /// <summary>
        /// 固定表头行数
        /// </summary>
        [JsonProperty("fixedRows")]
        public int FixedRows
        {
            get { return _fixedRows; }
            set { SetProperty(ref _fixedRows, value); }
        }

        private bool _hasMargin;
        [JsonProperty("hasMargin")]
        public bool HasMargin
        {
            get { return _hasMargin; }
            set { SetProperty(ref _hasMargin, value); }
        }

        private SwitchingType _type;
        [JsonProperty("type")]
        public SwitchingType Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }

        private ScrollAttributes _scrollAttributes = new ScrollAttributes();
        [JsonProperty("scrollAttributes")]
        public ScrollAttributes ScrollAttributes
        {
            get { return _scrollAttributes; }
            set { SetProperty(ref _scrollAttributes, value); }
        }

        private TwinkleAttributes _twinkleAttributes = new TwinkleAttributes();
        [JsonProperty("twinkleAttributes")]
        public TwinkleAttributes TwinkleAttributes
        {
            get { return _twinkleAttributes; }
            set { SetProperty(ref _twinkleAttributes, value); }
        }

        private int _inAnimationType;
        [JsonProperty("inAnimationType")]
        public int InAnimationType
        {
            get { return _inAnimationType; }
            set { SetProperty(ref _inAnimationType, value); }
        }

        private long _inAnimationDuration;
        [JsonProperty("inAnimationDuration")]
        public long InAnimationDuration
        {
            get { return _inAnimationDuration; }
            set { SetProperty(ref _inAnimationDuration, value); }
        }

        private long _onePageDuration;
        /// <summary>
        /// 每页时长（秒）
        /// </summary>
        [JsonProperty("onePageDuration")]
        public long OnePageDuration
        {
            get { return _onePageDuration; }
            set { SetProperty(ref _onePageDuration, value); }
        }

        private layout _widgetLayout;
        [JsonProperty("widgetLayout")]
        public layout WidgetLayout
        {
            get { return _widgetLayout; }
            set { SetProperty(ref _widgetLayout, value); }
        }

        private bool _isAuto;
        [JsonIgnore]
        public bool IsAuto
        {
            get { return _isAuto; }
            set { SetProperty(ref _isAuto, value); }
        }

        private int _imageIndex;
        /// <summary>
        /// 预览的当前页
        /// </summary>
        [JsonIgnore]
        public int ImageIndex
        {
            get { return _imageIndex; }
            set { SetProperty(ref _imageIndex, value); }
        }

        private ImageSource _centerImageSource;
        [JsonIgnore]
        public ImageSource CenterImageSource
        {
            get { return _centerImageSource; }
            set { SetProperty(ref _centerImageSource, value); }
        }

        private string _failMsg;
        [JsonIgnore]
        public string FailMsg
        {
            get { return _failMsg; }
            set { SetProperty(ref _failMsg, value); }
        }

        private bool _isFristLoad = true;
        [JsonIgnore]
        public bool IsFristLoad
        {
            get { return _isFristLoad; }
            set { SetProperty(ref _isFristLoad, value); }
        }

        private bool _isLoadingInfo;
        [JsonIgnore]
        public bool IsLoadingInfo
        {
            get { return _isLoadingInfo; }
            set { SetProperty(ref _isLoadingInfo, value); }
        }

        /// <summary>

        /// 图片页数

        /// </summary>

        [JsonIgnore]

        public int ImagesCount

        {

            // Null ImagePaths counts as zero pages.
            get { return ImagePaths == null ? 0 : ImagePaths.Count; }

        }

        /// <summary>
        /// 把办公文档转成页图（路径按页序）：PPT 走 PPTHelper，表格和文档走 excelTools（载入、按控件宽高排版、取全部页图）。
        /// errorCode 为转换给出的错误码（0 无错）。
        /// </summary>
        public List<string> OfficeCoverter(string path, string guid, ref int errorCode, int height, int width)
        {
            string imageDirectory = System.IO.Path.Combine(Evtavo.Platform.Global.ConfigFileManager.TempFilePath, guid);
            // Presentations are converted in one call; a null result becomes an empty list, and
            // errorCode is whatever that call leaves in it.
            if (OfficeType == OfficeDataType.Ppt)
            {
                return Evtavo.Platform.Helper.OfficeHelper.PPTHelper.ConvertPptToImages(path, ref errorCode, imageDirectory) ?? new List<string>();
            }
            var images = new List<string>();
            int code = 0;
            // One AutoResetEvent serves all three steps: each callback sets it, and a WaitOne lets
            // the waiting step through and resets it for the next. A step runs only when the one
            // before answered within 60 seconds with code 0. On a timeout the rest are skipped and
            // code keeps the last value a callback gave, which is 0 if none came.
            using (var done = new System.Threading.AutoResetEvent(false))
            {
                // The callback records every step's code. images is replaced only when a step
                // succeeds with non-empty JSON, so the list from the last such step is returned.
                Evtavo.Platform.Helper.OfficeBLL.OfficeByCPP.getImageCallback callback = (res, json) =>
                {
                    code = res;
                    if (res == 0 && !string.IsNullOrEmpty(json))
                        images = Newtonsoft.Json.JsonConvert.DeserializeObject<Evtavo.Platform.Helper.OfficeBLL.ImagePathLsit>(json)?.imageList ?? images;
                    done.Set();
                };
                Evtavo.Platform.Helper.OfficeBLL.OfficeByCPP._loadExcel(path, guid, imageDirectory, callback);
                if (done.WaitOne(60000) && code == 0)
                {
                    Evtavo.Platform.Helper.OfficeBLL.OfficeByCPP._setExcelSize(guid, width, height, callback);
                    if (done.WaitOne(60000) && code == 0)
                    {
                        Evtavo.Platform.Helper.OfficeBLL.OfficeByCPP._getAllImage(guid, callback);
                        done.WaitOne(60000);
                    }
                }
                // Keeps the callback delegate reachable until the waits are over, so it is not
                // collected while a call may still invoke it.
                System.GC.KeepAlive(callback);
            }
            // errorCode gets the last code; a load that answers 3, for example, returns 3 with an
            // empty list.
            errorCode = code;
            return images;
        }

        /// <summary>
        /// 按控件当前大小重新转换文档：1 when pages came out, -2 when none did, -1 when the conversion failed.
        /// </summary>
        public int ConverToImage()
        {
            // Height goes before width, matching OfficeCoverter's order. Both sizes come from the
            // widget layout's strings and are 0 when missing or not a number.
            int code = 0;
            List<string> pages = OfficeCoverter(OfficeOrgPath, Guid, ref code, LayoutSize(WidgetLayout?.height), LayoutSize(WidgetLayout?.width));
            // Any nonzero code gives -1 before pages are counted, and -2 means success with no
            // pages. ImagePaths is left unchanged in both cases.
            if (code != 0)
                return -1;
            if (pages.Count == 0)
                return -2;
            ShowPages(pages);
            return 1;
        }

        /// <summary>刷新页图：at the widget's own size</summary>
        public void FlushData()
        {
            // Uses the widget layout's width and height, each 0 when absent or not a number.
            FlushData(new System.Windows.Rect(0, 0, LayoutSize(WidgetLayout?.width), LayoutSize(WidgetLayout?.height)));
        }

        /// <summary>
        /// 刷新页图：a spreadsheet is laid out again at the rectangle's size with its fixed header rows; other
        /// documents are converted again.
        /// </summary>
        public void FlushData(System.Windows.Rect rect)
        {
            // Documents other than spreadsheets ignore the rectangle and are converted again at
            // the widget's own layout size.
            if (OfficeType != OfficeDataType.Excel)
            {
                ConverToImage();
                return;
            }
            string json;
            // The fixed rows are set only after the resize returns 0, and all pages are fetched
            // only when both calls return 0. Rectangle sizes are cut to whole pixels, so 799.7
            // becomes 799.
            if (CallExcel(cb => Evtavo.Platform.Helper.OfficeBLL.OfficeByCPP._setExcelSize(Guid, (int)rect.Width, (int)rect.Height, cb), out json) == 0
                && CallExcel(cb => Evtavo.Platform.Helper.OfficeBLL.OfficeByCPP._setFixedRows(Guid, FixedRows, cb), out json) == 0)
                ShowAllPages();
        }

        /// <summary>字号：a positive step enlarges the spreadsheet's text, any other makes it smaller</summary>
        public void SetFontSize(int step)
        {
            string json;
            int code = step > 0
                ? CallExcel(cb => Evtavo.Platform.Helper.OfficeBLL.OfficeByCPP._addFontSize(Guid, cb), out json)
                : CallExcel(cb => Evtavo.Platform.Helper.OfficeBLL.OfficeByCPP._reduceFontSize(Guid, cb), out json);
            if (code == 0)
                ShowAllPages();
        }

        /// <summary>渲染一页（-1 为当前页）并显示</summary>
        public void GetImageByIndex(int index)
        {
            string json;
            // A negative index renders the current page. The first path the call returns becomes
            // the preview; an empty or failed result leaves the preview as it was.
            if (CallExcel(cb => Evtavo.Platform.Helper.OfficeBLL.OfficeByCPP._getExcelImageWithIndex(Guid, index < 0 ? ImageIndex : index, cb), out json) == 0)
            {
                var page = Newtonsoft.Json.JsonConvert.DeserializeObject<Evtavo.Platform.Helper.OfficeBLL.ImagePathLsit>(json ?? "{}")?.imageList;
                if (page?.Count > 0)
                    CenterImageSource = Evtavo.Platform.Global.FileManager.GetImage(page[0]);
            }
        }

        private void ShowAllPages()
        {
            string json;
            // On code 0, null JSON or a missing list shows as zero pages; any other code leaves
            // everything as it was.
            if (CallExcel(cb => Evtavo.Platform.Helper.OfficeBLL.OfficeByCPP._getAllImage(Guid, cb), out json) == 0)
                ShowPages(Newtonsoft.Json.JsonConvert.DeserializeObject<Evtavo.Platform.Helper.OfficeBLL.ImagePathLsit>(json ?? "{}")?.imageList ?? new List<string>());
        }

        private void ShowPages(List<string> pages)
        {
            // A current page past the end falls back to the first: with ImageIndex 5 and 3 pages
            // it becomes 0. With no pages, ImagePaths is emptied and the old preview image stays.
            ImagePaths = pages;
            if (ImageIndex >= pages.Count)
                ImageIndex = 0;
            if (pages.Count > 0)
                CenterImageSource = Evtavo.Platform.Global.FileManager.GetImage(pages[ImageIndex]);
        }

        /// <summary>
        /// Parses a layout size string: "1920" gives 1920, while null or "abc" gives 0.
        /// </summary>
        private static int LayoutSize(string value)
        {
            int size;
            return int.TryParse(value, out size) ? size : 0;
        }

        /// <summary>
        /// One excelTools call, waited for (up to a minute): its result code (0 is success) and the JSON it gave back.
        /// </summary>
        private static int CallExcel(System.Action<Evtavo.Platform.Helper.OfficeBLL.OfficeByCPP.getImageCallback> call, out string json)
        {
            // code starts at -1, so a call whose callback does not come within 60 seconds reports
            // -1 and null JSON.
            int code = -1;
            string result = null;
            using (var done = new System.Threading.AutoResetEvent(false))
            {
                Evtavo.Platform.Helper.OfficeBLL.OfficeByCPP.getImageCallback callback = (res, text) =>
                {
                    code = res;
                    result = text;
                    done.Set();
                };
                call(callback);
                done.WaitOne(60000);
                // As in OfficeCoverter, keeps the callback reachable until the wait is over.
                System.GC.KeepAlive(callback);
            }
            json = result;
            return code;
        }
    }
}

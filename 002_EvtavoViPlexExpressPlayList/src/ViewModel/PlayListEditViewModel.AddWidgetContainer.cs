/*
 * Builds the on-canvas container control for one playlist window, along with the preview control
 * for that window's first widget. AddWidgetContainer first adjusts the window data to the playlist
 * size, the long-screen mode and whether the window has a fold layout, and it renames untyped
 * windows and settles the border. It then creates a WidgetContainerControl whose position and size
 * are bound to the data, so width and height changes drive the view model's refresh methods. The
 * first widget's media type picks the preview control stored in ShowUC. Missing files get
 * placeholders, video thumbnails are cached by file hash, and Office documents are converted
 * inside a waiting box. The container is added to ListImage and to the canvas and returned, except
 * when the GIF check fails, which returns null.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.Helper.ThriftHelper;
using Evtavo.Platform.Model.Bll.PlayListEditBLL;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Model.JsonModel;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.ViPlex.Express.Views.Controls.Fold;
using Evtavo.ViPlex.Express.Views.View;
using Border = Evtavo.Platform.Source.JsonModel.Border;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public partial class PlayListEditViewModel : ViewModelBase
    {
        public WidgetContainerControl AddWidgetContainer(WidgetContainerData wcData, Canvas iCanvas, bool isFirst = false)
        {
            // Records the playlist resolution on the layout and wires its callback to
            // RaiseDragHelperAndSelectImage, so layout-driven events come back to this view model.
            wcData.layout.screenHeight = playListModel.height;
            wcData.layout.CallBack = new Action<string, int>(RaiseDragHelperAndSelectImage);
            wcData.layout.screenWidth = playListModel.width;
            // A window with a fold layout is handled here. On a long screen the fold is discarded
            // and the window becomes an ordinary one. Otherwise it is pinned to cover the whole
            // playlist.
            if (wcData.Fold != null)
            {
                if (IsLongScreen)
                {
                    // Clearing Fold here also makes the later checks treat this window as
                    // non-fold: it becomes editable, and picture and rich text previews use the
                    // normal stretch path.
                    wcData.Fold = null;
                    wcData.border = null;
                    if (wcData.WCtype == null)
                    {
                        wcData.WCtype = "WidgetContainer";
                        // Only reached when the long-screen case has just dropped the fold. The
                        // window is renamed from its old "(n)" suffix. For example, a name ending
                        // in "(3)" becomes the GeneralWindow resource followed by 4. Text between
                        // the parentheses that is not an integer counts as 0.
                        if (wcData.name.Contains("(") && wcData.name.IndexOf(")") > wcData.name.IndexOf("("))
                        {
                            string name = wcData.name.Substring(0, wcData.name.IndexOf("("));
                            var n = wcData.name.IndexOf(")") - wcData.name.IndexOf("(") - 1;

                            int num;
                            int.TryParse(wcData.name.Substring(wcData.name.IndexOf("(") + 1, n), out num);

                            wcData.name = ResourceDictionaryManager.GetResource("GeneralWindow") + "" + (num + 1);
                        }
                        else
                        {
                            wcData.name = ResourceDictionaryManager.GetResource("GeneralWindow") + "" + (1);
                        }
                    }
                }
                else
                {
                    // A fold window always starts at the origin and spans the playlist. For
                    // example, a 1920.7 by 1080 playlist gives "1920" and "1080", because the cast
                    // truncates.
                    wcData.layout.x = "0";
                    wcData.layout.y = "0";
                    wcData.layout.width = ((int) playListModel.width).ToString();
                    wcData.layout.height = ((int) playListModel.height).ToString();
                    // Hooks each fold layout item back to the fold's own change callback so item
                    // edits reach the fold. A null or empty list is skipped by the
                    // null-conditional count.
                    if (wcData.Fold.LayoutItems?.Count > 0)
                    {
                        foreach (var item in wcData.Fold.LayoutItems)
                        {
                            item.PropertyChangedAction = wcData.Fold.PropertyChangedActionCallBack;
                        }
                    }
                    // Fold windows carry no border, so the border-width subtraction further down
                    // never applies to them.
                    wcData.Fold.IsNotInit = true;
                    wcData.border = null;
                }
            }
            else
            {
                // A non-fold window always ends up with a Border object, which lets the later
                // border?.Width checks and the size subtraction rely on it.
                if (wcData.border == null)
                {
                    wcData.border = new Border();
                }

                // A border with style 0 is given zero width, so it takes nothing off the widget
                // size computed below. For example, width 8 with style 0 becomes 0, and "400"
                // stays "400".
                if (wcData.border.Style == 0)
                    wcData.border.Width = 0;

                // Same renaming rule as the long-screen branch above: the suffix number in
                // parentheses is incremented, and names without such a suffix get 1.
                if (wcData.WCtype == null)
                {
                    wcData.WCtype = "WidgetContainer";

                    if (wcData.name.Contains("(") && wcData.name.IndexOf(")") > wcData.name.IndexOf("("))
                    {
                        string name = wcData.name.Substring(0, wcData.name.IndexOf("("));
                        var n = wcData.name.IndexOf(")") - wcData.name.IndexOf("(") - 1;

                        int num;
                        int.TryParse(wcData.name.Substring(wcData.name.IndexOf("(") + 1, n), out num);

                        wcData.name = ResourceDictionaryManager.GetResource("GeneralWindow") + "" + (num + 1);
                    }
                    else
                    {
                        wcData.name = ResourceDictionaryManager.GetResource("GeneralWindow") + "" + (1);
                    }
                }

                // On a long screen the border set above is always replaced by a fresh zero-width
                // border, so long-screen windows never lose widget size to a border.
                if (IsLongScreen)
                {
                    wcData.border = new Border();
                    wcData.border.Width = 0;
                }
            }
            var wcc = new WidgetContainerControl();
            // Every container is selectable through the drag helper, but fold containers are not
            // editable, since their position and size are fixed to the full playlist.
            wcc.SetValue(UICommon.Controls.DragControlHelper.IsSelectableProperty, true);
            if (wcData.Fold != null)
            {
                wcc.SetValue(UICommon.Controls.DragControlHelper.IsEditableProperty, false);
            }
            else
            {
                wcc.SetValue(UICommon.Controls.DragControlHelper.IsEditableProperty, true);
            }
            wcc.IsEnabled = true;
            // Double clicks are routed to Wcc_MouseDoubleClick. The four border lists start empty
            // for each new control.
            wcc.MouseDoubleClick += Wcc_MouseDoubleClick;

            wcc.BorderTopList = new ObservableCollection<StackPanel>();
            wcc.BorderBottomList = new ObservableCollection<StackPanel>();
            wcc.BorderList = new ObservableCollection<StackPanel>();
            wcc.BorderRightList = new ObservableCollection<StackPanel>();
            // Binds the control's x, y, width and height to wcData. The lambda receives the
            // changed dimension's letter and new value. X and Y changes are ignored. A width
            // change stores newWidth and recounts the border timing before refreshing widgets. A
            // height change also updates the real-time height and reruns both time counts.
            WidgetDataOperationBLL.GetInstance().SetBindingToxywh(wcc, wcData, (r, v) =>
            {
                switch (r.ToUpper())
                {
                    case "X":
                        break;
                    case "Y":
                        break;
                    case "W":
                        newWidth = v;
                        TimeCountBorder();
                        FlushWidgetByWH();
                        // When the border has width, the selected analog clock is narrowed by it
                        // on each change. For example, a 200-wide clock with a 4-wide border
                        // becomes 196 after one change and 192 after the next.
                        if (wcData.border?.Width > 0)
                        {
                            if (wcData.SelectWidget is WidgetAnalogClock)
                            {
                                WidgetAnalogClock uc2 = (WidgetAnalogClock) wcData.SelectWidget;
                                uc2.Width = uc2.Width - wcData.border.Width;
                            }
                        }

                        break;
                    case "H":
                        newHeight = v;
                        FlushWidgetByWH();
                        ChangeRealTimeHeight(v);
                        TimeCount();
                        TimeCountBorder();
                        if (wcData.border?.Width > 0)
                        {
                            if (wcData.SelectWidget is WidgetAnalogClock)
                            {
                                WidgetAnalogClock uc2 = (WidgetAnalogClock) wcData.SelectWidget;
                                uc2.Width = uc2.Width - wcData.border.Width;
                            }
                        }

                        break;
                }
            });
            // The Tag links the control back to its data, so handlers that get only the control
            // can reach wcData.
            wcc.Tag = wcData;
            // When a widget is already selected, no preview is built here and the control is added
            // as it is. Otherwise a preview is built only when the container has widgets.
            if (wcData.SelectWidget != null)
            {
            }
            else if (wcData.contents.Widgets.Count > 0)
            {
                // Widgets get a 1-based play order that matches their list position: three widgets
                // get 1, 2 and 3. Each one also shares the container's fold, which may be null.
                for (int i = 0; i < wcData.contents.Widgets.Count; i++)
                {
                    wcData.contents.Widgets[i].viewOrder = i + 1;
                    wcData.contents.Widgets[i].Fold = wcData.Fold;
                }
                // Only the first widget gets a preview control. Count is checked above, so
                // FirstOrDefault is not null here.
                WidgetData widget = wcData.contents.Widgets.FirstOrDefault();
                // The first widget gets a new layout copied from the container, so the border
                // adjustment below does not change the container's own layout.
                widget.layout = new Platform.Source.JsonModel.layout()
                {
                    x = wcData.layout.x,
                    y = wcData.layout.y,
                    width = wcData.layout.width,
                    height = wcData.layout.height
                };
                widget.layout.screenHeight = playListModel.height;
                widget.layout.screenWidth = playListModel.width;
                if (wcData.border != null)
                {
                    // The border width is subtracted once from each dimension. For example, a 400
                    // by 300 container with border width 6 gives "394" and "294". Long-screen
                    // windows get a zero-width border, so their sizes are unchanged.
                    widget.layout.width = (Convert.ToInt32(wcData.layout.width) - wcData.border.Width).ToString();
                    widget.layout.height = (Convert.ToInt32(wcData.layout.height) - wcData.border.Width).ToString();
                }
                else
                {
                    widget.layout.width = Convert.ToInt32(wcData.layout.width).ToString();
                    widget.layout.height = Convert.ToInt32(wcData.layout.height).ToString();
                }

                // The widget type string must exactly match a MediaTypeEnum member name, or
                // Enum.Parse throws ArgumentException before any preview is built.
                var mediaEnum = (MediaTypeEnum) Enum.Parse(typeof (MediaTypeEnum), widget.type);
                switch (mediaEnum)
                {
                    case MediaTypeEnum.PICTURE:
                    {
                        Image img = new Image();
                        // A fold picture is cut from the original file by FoldHelper at offset 0,0
                        // and shown unstretched from the top left. The two-way binding to
                        // ShowPicSource lets a later replacement of the fold image update this
                        // Image.
                        if (wcData.Fold != null)
                        {
                            img.Stretch = Stretch.None;
                            img.HorizontalAlignment = HorizontalAlignment.Left;
                            img.VerticalAlignment = VerticalAlignment.Top;
                            var imageSource=FoldHelper.GetFoldImage(widget.originalDataSource, wcData.Fold, 0, 0);
                            widget.ShowPicSource = imageSource;
                            Binding bingd1 = new Binding()
                            {
                                Source = widget,
                                Path = new PropertyPath("ShowPicSource"),
                                Mode = BindingMode.TwoWay,
                                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                            };
                            img.SetBinding(Image.SourceProperty, bingd1);
                        }
                        else
                        {
                            img.Stretch = Stretch.Fill;
                            // A missing picture file clears the source path and shows the
                            // placeholder picture instead. The Image's Source is then left to the
                            // SetBindingToOwn binding.
                            if (!File.Exists(widget.originalDataSource))
                            {
                                widget.originalDataSource = null;
                                widget.ShowPic = ConfigFileManager.PlaceholderPicturePath;
                            }
                            else
                            {
                                widget.originalDataSource = widget.originalDataSource ?? ConfigFileManager.PlaceholderPicturePath;
                                widget.ShowPic = WidgetDataOperationBLL.GetInstance().GetShowPic(widget);
                                img.Source = FileManager.GetImage(widget.originalDataSource);
                            }
                            WidgetDataOperationBLL.GetInstance().SetBindingToOwn(img, widget);
                        }
                        img.Tag = widget;
                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, img);
                        // The picture is sized to the full container layout, not to the
                        // border-reduced widget layout.
                        img.Width = Convert.ToDouble(wcData.layout.width);
                        img.Height = Convert.ToDouble(wcData.layout.height);

                        break;
                    }
                    case MediaTypeEnum.VIDEO:
                    {
                        string md5 = null;
                        string path1 = null;
                        // When the video file is missing, md5 and path1 stay null. The
                        // File.Exists(path1) check below is then false, and the thumbnail stays
                        // the empty-video placeholder.
                        if (!File.Exists(widget.originalDataSource))
                        {
                            widget.originalDataSource = null;
                            widget.ShowPic = ConfigFileManager.VideoEmptyPath;
                        }
                        else
                        {
                            md5 = FileManager.GetMD5WithString(widget.originalDataSource);
                            // The cached thumbnail name comes from the file's hash. For example,
                            // hash abc gives ConfigPath\abc.jpg, so the same file reuses its
                            // thumbnail on later loads.
                            path1 = ConfigFileManager.ConfigPath + "\\" + md5 + ".jpg";
                        }
                        Image uc1 = new Image();
                        uc1.Stretch = Stretch.Fill;
                        uc1.Tag = widget;
                        var suffix = widget.dataSource.Split('.');
                        if (suffix != null && suffix.Count() > 0)
                        {
                            // An existing ShowPic file is kept as it is. Next comes the cached
                            // hash thumbnail, and only then is a new frame extracted.
                            if (widget.ShowPic != null && File.Exists(widget.ShowPic))
                            {
                            }
                            else if (File.Exists(path1))
                            {
                                //已有缓存图片
                                widget.ShowPic = ConfigFileManager.ConfigPath + "\\" + md5 + ".jpg";
                            }
                            else
                            {
                                var FilePath = widget.originalDataSource;
                                if (!File.Exists(FilePath))
                                {

                                }
                                else
                                {
                                    TimeSpan ts;
                                    var fc = new FormatConverter();
                                    ts = new TimeSpan();
                                    var imagePath = ConfigFileManager.ConfigPath + "\\" + md5 + ".jpg";
                                    string TempPath = GetVideoEmptyImage();
                                    WaitingBox.Show(() =>
                                    {
                                        string bitRate;
                                        string resolution;
                                        string audioFormat;
                                        string encodeFormat;
                                        bool hasAudio;
                                        // The value returned through encodeFormat is parsed as the
                                        // video duration. When parsing fails the task reports -1
                                        // and no frame is extracted.
                                        FFmpegHelper.TrpGetVideoInfo(FilePath, out encodeFormat, out resolution,
                                           out audioFormat, out bitRate, out hasAudio, 0);
                                        if (!TimeSpan.TryParse(encodeFormat, out ts))
                                            return -1;
                                        if (!string.IsNullOrWhiteSpace(resolution))
                                        {
                                            // The resolution text is passed with x replaced by *,
                                            // so "1920x1080" becomes "1920*1080". A non-empty
                                            // result from ConvertImage counts as success and
                                            // points TempPath at the new thumbnail.
                                            string flag = fc.ConvertImage(FilePath, imagePath,
                                                ts.ToString(), resolution.Replace("x", "*"));
                                            if (!string.IsNullOrWhiteSpace(flag))
                                            {
                                                TempPath = imagePath;
                                                return 1;
                                            }
                                        }
                                        return -1;
                                    }, ResourceDictionaryManager.GetResource("UC_PlaylistEdit_MakeVideo").ToString(), ResourceDictionaryManager.GetResource("UC_PlaylistEdit_MakeVideoSuccess").ToString(), ResourceDictionaryManager.GetResource("UC_PlaylistEdit_MakeVideoError").ToString());
                                    // The duration is stored in whole seconds, truncated:
                                    // 00:01:30.5 gives 90.
                                    widget.duration = (long)ts.TotalSeconds;
                                    // If extraction produced no file, ShowPic falls back to a
                                    // fresh empty-video image.
                                    if (File.Exists(TempPath))
                                    {
                                        widget.ShowPic = TempPath;
                                    }
                                    else
                                    {
                                        widget.ShowPic = GetVideoEmptyImage();
                                    }
                                }

                            }
                        }
                        // This check reads the widget's own Fold, which was copied from the
                        // container above, so fold videos show an unstretched fold cut of the
                        // thumbnail.
                        if (widget.Fold != null)
                        {
                            uc1.Stretch = Stretch.None;
                            uc1.HorizontalAlignment = HorizontalAlignment.Left;
                            uc1.VerticalAlignment = VerticalAlignment.Top;
                            var imageSource =  FoldHelper.GetFoldImage(widget.ShowPic, wcData.Fold, 0, 0);
                            widget.ShowPicSource = imageSource;
                            Binding bingd1 = new Binding()
                            {
                                Source = widget,
                                Path = new PropertyPath("ShowPicSource"),
                                Mode = BindingMode.TwoWay,
                                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                            };
                            uc1.SetBinding(Image.SourceProperty, bingd1);
                        }
                        else
                        {
                            WidgetDataOperationBLL.GetInstance().SetBindingToOwn(uc1, widget);
                        }
                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, uc1);
                        break;
                    }
                    case MediaTypeEnum.GIF:
                    {
                        int hRes = 0, vRes = 0;
                        // A missing GIF file falls back to the GIF placeholder, and the format
                        // check is skipped.
                        if (!File.Exists(widget.originalDataSource))
                        {
                            widget.originalDataSource = null;
                            widget.ShowPic = ConfigFileManager.PlaceholderGIFPath;
                        }
                        else
                        {
                            widget.ShowPic = widget.originalDataSource;
                            // GetGif reports through the ref arguments and its result. When it
                            // rejects the file, a tip is shown and null is returned before the
                            // control is added to ListImage or the canvas. The changes already
                            // made to wcData remain.
                            if (!WidgetDataOperationBLL.GetInstance().GetGif(widget.originalDataSource, ref hRes, ref vRes))
                            {
                                WaitingBox.ShowResource("NotGifTip", 5, 5);
                                return null;
                            }
                        }
                        GifImage uc3 = new GifImage();
                        uc3.Tag = widget;
                        WidgetDataOperationBLL.GetInstance().SetBindingToOwn(uc3, widget);
                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, uc3);

                        break;
                    }
                    // HTML content is never rendered in the editor. The preview is always the
                    // fixed HTML placeholder image, sized to the container.
                    case MediaTypeEnum.HTML:
                    {
                        Image img = new Image();
                        img.Stretch = Stretch.Fill;
                        widget.ShowPic = ConfigFileManager.PlaceholderHtml;
                        img.Source = new BitmapImage(new Uri(ConfigFileManager.PlaceholderHtml, UriKind.RelativeOrAbsolute));
                        img.Tag = widget;
                        WidgetDataOperationBLL.GetInstance().SetBindingToOwn(img, widget);
                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, img);
                        img.Width = Convert.ToDouble(wcData.layout.width);
                        img.Height = Convert.ToDouble(wcData.layout.height);

                        break;
                    }
                    // HDMI input is shown the same way, as a fixed placeholder image sized to the
                    // container.
                    case MediaTypeEnum.HDMI:
                    {
                        Image img = new Image();
                        img.Stretch = Stretch.Fill;
                        widget.ShowPic = ConfigFileManager.PlaceholderHDMI;
                        img.Source = new BitmapImage(new Uri(ConfigFileManager.PlaceholderHDMI,
                            UriKind.RelativeOrAbsolute));
                        img.Tag = widget;
                        WidgetDataOperationBLL.GetInstance().SetBindingToOwn(img, widget);
                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, img);
                        img.Width = Convert.ToDouble(wcData.layout.width);
                        img.Height = Convert.ToDouble(wcData.layout.height);
                        break;
                    }
                    // Digital clocks and date count-ups get no preview control here, so ShowUC is
                    // left as this method found it.
                    case MediaTypeEnum.DIGITAL_CLOCK:
                    case MediaTypeEnum.Count_up_to_date:
                    {
                        break;
                    }
                    case MediaTypeEnum.RICH_TEXT:
                    {
                        var border = new System.Windows.Controls.Border();
                        FormatedText formatedText = new FormatedText();
                        formatedText.Tag = widget;
                        border.Child = formatedText;
                        border.Tag = widget;
                        // Fold rich text is anchored to the top left. Otherwise it stretches
                        // horizontally across the container.
                        if (wcData.Fold != null)
                        {
                            border.HorizontalAlignment = HorizontalAlignment.Left;
                            border.VerticalAlignment = VerticalAlignment.Top;
                        }
                        else
                        {
                            border.HorizontalAlignment = HorizontalAlignment.Stretch;
                        }
                        // Rich text shares the container's layout object instead of the
                        // border-reduced copy, so later size edits on the container apply to the
                        // text directly.
                        widget.layout = wcData.layout;
                        WidgetDataOperationBLL.GetInstance().BindingTextProperty(widget, formatedText);
                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, border);

                        CheckRichTextInputStatus(formatedText);
                        break;
                    }
                    case MediaTypeEnum.ANALOG_CLOCK:
                    {
                        WidgetAnalogClock uc3 = new WidgetAnalogClock();
                        // The analog clock also shares the container layout. Its width is later
                        // reduced by the border in the size-change callback above.
                        widget.layout = wcData.layout;
                        uc3.DataContext = widget;
                        uc3.Tag = widget;
                        WidgetDataOperationBLL.GetInstance().SetBindingToOwn(uc3, widget);

                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, uc3);
                        break;
                    }
                    case MediaTypeEnum.webcast:
                    {
                        break;
                    }
                    // World clock, RSS, weather, real-time media and countdown widgets each get
                    // their own control, bound to the widget data through SetBindingToOwn.
                    case MediaTypeEnum.WorldEdgeClock:
                    {
                        ClockWidgetControl uc4 = new ClockWidgetControl();
                        uc4.Tag = widget;
                        WidgetDataOperationBLL.GetInstance().SetBindingToOwn(uc4, widget);

                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, uc4);
                        break;
                    }
                    case MediaTypeEnum.SIMPLE_RSS:
                    {
                        RSSWidgetControl uc4 = new RSSWidgetControl();
                        uc4.Tag = widget;
                        WidgetDataOperationBLL.GetInstance().SetBindingToOwn(uc4, widget);

                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, uc4);
                        break;
                    }
                    case MediaTypeEnum.SIMPLE_WEATHER:
                    {
                        WeatherWidgetControl uc4 = new WeatherWidgetControl();
                        uc4.Tag = widget;
                        WidgetDataOperationBLL.GetInstance().SetBindingToOwn(uc4, widget);

                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, uc4);
                        break;
                    }
                    case MediaTypeEnum.RT_MEDIA:
                    {
                        RealTimeMediaControl uc4 = new RealTimeMediaControl();
                        uc4.Tag = widget;
                        WidgetDataOperationBLL.GetInstance().SetBindingToOwn(uc4, widget);

                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, uc4);
                        break;
                    }
                    case MediaTypeEnum.COUNT_TIMER:
                    {
                        CountdownMediaControl uc4 = new CountdownMediaControl();
                        uc4.Tag = widget;
                        WidgetDataOperationBLL.GetInstance().SetBindingToOwn(uc4, widget);

                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, uc4);
                        break;
                    }
                    case MediaTypeEnum.COLORFUL_TEXT:
                    {
                        ColorfulTextMediaControl uc5 = new ColorfulTextMediaControl();
                        uc5.Tag = widget;
                        WidgetDataOperationBLL.GetInstance().SetBindingToOwn(uc5, widget);
                        var border = new System.Windows.Controls.Border();
                        border.Child = uc5;
                        border.Tag = widget;
                        // Colorful text is wrapped in a Border whose position and size are bound
                        // to the widget, unlike the other controls, which fill the container.
                        WidgetDataOperationBLL.GetInstance().SetBindingToxywh(border, widget);
                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, border);
                        break;
                    }
                    case MediaTypeEnum.movie:
                    case MediaTypeEnum.Multiples:
                    case MediaTypeEnum.Impact_Multiples:
                    case MediaTypeEnum.period:
                    {
                        break;
                    }
                    case MediaTypeEnum.OfficeControl:
                    {
                        WidgetPictrueGroup widgetPictrueGroup = new WidgetPictrueGroup();
                        // Metadata loaded as raw JSON is converted to OfficeData once. The object
                        // replaces the JSON, so later loads skip this step.
                        if (widget.metadata is Newtonsoft.Json.Linq.JObject)
                        {
                            widget.metadata =
                                Platform.JsonConvert.iJsonConvert.DeserializeObject<OfficeData>(widget.metadata.ToString());
                        }
                        if (widget.metadata is OfficeData)
                        {
                            OfficeData OfficeModel = (OfficeData)widget.metadata;
                            // The center image defaults to the empty-Office picture and switches
                            // to the first page image when any exist.
                            OfficeModel.CenterImageSource= FileManager.GetImage(ConfigFileManager.OfficeEmptyPath);
                            if (OfficeModel.ImagePaths?.Count > 0)
                            {
                                OfficeModel.CenterImageSource = FileManager.GetImage(
                                    OfficeModel.ImagePaths[0]);
                            }
                           
                            // The flush rectangle uses the first widget's layout. That is the
                            // border-reduced copy made above, because this case does not replace
                            // widget.layout.
                            Rect r = new Rect
                            {
                                X = Convert.ToInt32(widget.layout.x),
                                Y = Convert.ToInt32(widget.layout.y),
                                Width = Convert.ToInt32(widget.layout.width),
                                Height = Convert.ToInt32(widget.layout.height)
                            };
                            OfficeModel.WidgetLayout = (layout)widget.layout;
                            if (OfficeModel.OfficeType == OfficeDataType.Excel)
                            {
                                // IsFristLoad limits the conversion to the first load. It is
                                // cleared inside the task after conversion.
                                if (OfficeModel.IsFristLoad)
                                {
                                    WaitingBox.ShowCallBackResultNoFlag(() =>
                                    {
                                        bool isNoEmpty = false;
                                        // isNoEmpty is true only when ImagePaths exists but is
                                        // empty. In that case the playlist is saved once the first
                                        // conversion has produced images.
                                        if (OfficeModel.ImagePaths != null)
                                        {
                                            if (OfficeModel.ImagePaths.Count==0)
                                            {
                                                isNoEmpty = true;
                                            }
                                        }
                                      var res=  OfficeModel.ConverToImage();
                                        OfficeModel.IsFristLoad = false;
                                        if (isNoEmpty)
                                        {
                                            savePlaylistData();
                                        }
                                        return res;
                                    }, callBack: (res) =>
                                    {
                                        // A result of "-2" shows the A4 tip. The call is
                                        // marshalled through the application dispatcher because it
                                        // shows UI.
                                        if (res == "-2")
                                        {
                                            Application.Current.Dispatcher.Invoke(new Action(() =>
                                            {
                                                WaitingBox.ShowResult(ResourceDictionaryManager.GetResource("ExcelTipA4").ToString(),5,5);
                                            }));
                                        }
                                    });
                                }

                            }
                            else
                            {
                                if (OfficeModel.IsFristLoad)
                                {
                                    WaitingBox.ShowCallBackResult(() =>
                                    {
                                        // Non-Excel documents reset their fixed rows to 0 and then
                                        // flush their content into the widget rectangle on first
                                        // load.
                                        OfficeModel.FixedRows = 0;
                                        OfficeModel.FlushData(r);
                                        OfficeModel.IsFristLoad = false;
                                    });
                                }
                            }

                        }
                        widgetPictrueGroup.Tag = widget;
                        widgetPictrueGroup.DataContext = widget;
                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, widgetPictrueGroup);
                        break;
                    }
                    case MediaTypeEnum.PICTURE_GROUP:
                        // Picture groups preview their first source file like a single picture,
                        // but they load it through a BitmapImage URI and always stretch, with no
                        // fold handling.
                        Image imgtp = new Image();
                        imgtp.Stretch = Stretch.Fill;
                        if (!File.Exists(widget.originalDataSource))
                        {
                            widget.originalDataSource = null;
                            widget.ShowPic = ConfigFileManager.PlaceholderPicturePath;
                        }
                        else
                        {
                            widget.originalDataSource = widget.originalDataSource ?? ConfigFileManager.PlaceholderPicturePath;
                            widget.ShowPic = WidgetDataOperationBLL.GetInstance().GetShowPic(widget);
                            imgtp.Source = new BitmapImage(new Uri(widget.originalDataSource, UriKind.RelativeOrAbsolute));
                        }
                        imgtp.Tag = widget;
                        WidgetDataOperationBLL.GetInstance().SetBindingToOwn(imgtp, widget);
                        wcc.SetValue(WidgetContainerControl.ShowUCProperty, imgtp);
                        imgtp.Width = Convert.ToDouble(wcData.layout.width);
                        imgtp.Height = Convert.ToDouble(wcData.layout.height);
                        break;
                    // These types get no preview control in this method, and the container is
                    // added without ShowUC content.
                    case MediaTypeEnum.media_import:
                    case MediaTypeEnum.media_export:
                    case MediaTypeEnum.media_remapping:
                    case MediaTypeEnum.service_item:
                    case MediaTypeEnum.scrollText:
                    case MediaTypeEnum.BarrageMedia:
                    case MediaTypeEnum.InteractionGameMedia:
                    case MediaTypeEnum.Voting:
                    case MediaTypeEnum.reversalText:
                        break;
                }
            }
            // The control is registered in ListImage before it is placed on the canvas. Both steps
            // are skipped only by the GIF rejection above.
            ListImage.Add(wcc);
            iCanvas.Children.Add(wcc);
            return wcc;
      }
    }
}

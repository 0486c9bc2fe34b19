/*
 * Connects the playlist editor's widget data to its WPF controls. It creates WidgetData records
 * from a media file or a media type, places picture controls on a Canvas, and binds each control's
 * size, position, z-order and content to the widget's layout and metadata objects. The dispatch
 * methods branch on the control's short type name. For each known control they first call a
 * Set…Value method, which turns JSON metadata into a typed info object and fills its derived
 * display fields, and then a Binding…Property method, which binds the control to that object.
 * Metadata that arrives as a Newtonsoft JObject is deserialized once and written back into
 * WidgetData.metadata, so later calls and all bindings share one typed instance. Weather handling
 * keeps its current model in an instance field that GetWeatherValue and SetOldProtocolInfo read,
 * so SetWeatherBingingValue has to assign it before they run. The class also sums media sizes,
 * reads GIF dimensions and stops a running video conversion.
 */
using Evtavo.Platform.BLL.MediaDataBLL.WeatherMedia;
using Evtavo.Platform.BLL.ModelBLL;
using Evtavo.Platform.Converters;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.JsonConvert;
using Evtavo.Platform.Helper.ThriftHelper;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Model.JsonModel.Clock;
using Evtavo.Platform.Model.JsonModel.ColorfulText;
using Evtavo.Platform.Model.JsonModel.CountDown;
using Evtavo.Platform.Model.JsonModel.RealTimeMedia;
using Evtavo.Platform.Model.JsonModel.Rss;
using Evtavo.Platform.Model.JsonModel.WeatherMedia;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.DBModel;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.Source.JsonModel.RichText;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.ViPlex.Express.Views.Controls.StrokeableText;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using UICommon.Controls;
using Evtavo.Platform.BLL.MediaDataBLL.RSS;
using Border = System.Windows.Controls.Border;

namespace Evtavo.Platform.Model.Bll.PlayListEditBLL
{
    /// <summary>
    /// Callers normally reach one shared instance through GetInstance. The two private fields are
    /// the only state that lasts between calls, and each instance has its own copies.
    /// </summary>
    public class WidgetDataOperationBLL
    {
        /// <summary>
        /// The field is public and static, so any code can read it or replace the shared instance.
        /// GetInstance creates a new one only while this is null.
        /// </summary>
        public static WidgetDataOperationBLL _instance;
        /// <summary>
        /// Weather metadata currently being worked on. SetWeatherBingingValue assigns it, and
        /// GetWeatherValue and both SetOldProtocolInfo overloads use whatever it holds when they
        /// are called. Metadata of another type leaves the value from an earlier call in place.
        /// </summary>
        WeatherMediaInfo weatherMediaInfo = null;
        /// <summary>
        /// Converter created by the most recent VIDEO import in InitWidgetDataByFilePath. It stays
        /// null until a video is imported on this instance, and StopVideoWork only acts once it is
        /// set.
        /// </summary>
        FormatConverter fc = null;

        /// <summary>
        /// The constructor is public, so separate instances can be built. Each one has its own
        /// weather and converter fields, independent of the instance that GetInstance returns.
        /// </summary>
        public WidgetDataOperationBLL ()
        {
        }
        public static WidgetDataOperationBLL GetInstance ()
        {
            // Lazy creation: the first call builds the instance and later calls return the same
            // object, unless something reassigns _instance in between.
            if (_instance == null) {
                _instance = new WidgetDataOperationBLL ();
            }
            return _instance;
        }

        #region 获取组件缩略图
        /// <summary>
        /// 获取组件缩略图数据源
        /// </summary>
        public string GetShowPic (WidgetData wd)
        {
            // Looks first for a cached thumbnail in the thumbnail folder, named after dataSource.
            // When dataSource is null the path ends in a separator, File.Exists returns false, and
            // the fallback below runs.
            string path = ConfigFileManager.ThumbPath + "\\" + wd.dataSource;
            if (System.IO.File.Exists (path)) {
                return path;
            } else {
                // Fallback thumbnail from FileManager.GetThumbImage, given the original file path
                // and the stored name. A null dataSource is passed as an empty string.
                return Global.FileManager.GetThumbImage (wd.originalDataSource, wd.dataSource ?? "");
            }
        }
        #endregion
        #region 调整图片尺寸
        /// <summary>
        /// 调整图片尺寸 偏移
        /// </summary>
        public void DeviationXY (int index, PlayListData playListData, ref WidgetData widgetData)
        {
            // The layout is left untouched on playlists narrower or shorter than 32. Otherwise the
            // widget is moved by 10 units per index and its size is reduced by the same offset, so
            // later widgets start further in.
            if (playListData.width < 32 || playListData.height < 32) {
            } else {
                // Index 0 keeps its position and size.
                if (index == 0) return;
                // If either width or height is missing, nothing is changed.
                if (widgetData.layout.width == null || widgetData.layout.height == null) return;
                // Layout sizes are strings. Convert.ToInt32 throws FormatException on text that is
                // not a whole number, such as "12.5".
                int layWidth = Convert.ToInt32 (widgetData.layout.width);
                int layHeight = Convert.ToInt32 (widgetData.layout.height);
                // Step applied per index.
                int defa = 10;
                // Example: index 3 gives ownstartX 30.
                int ownstartX = index * defa;
                // When the x offset passes half the playlist width, the offset wraps. dex counts
                // how many half-widths fit into it, and the widget moves down by dex*10. Example:
                // playlist width 100 and index 7 give ownstartX 70 > 50, so dex = 70/50 = 1 and
                // dly = 10.
                if (playListData.width / 2 < ownstartX) {
                    int dex = ownstartX / (int)(playListData.width / 2);
                    int dly = dex * defa;
                    // The downward shift is capped at half the playlist width. Both branches then
                    // set y to dly and reduce height by dly.
                    if (playListData.width / 2 < dly) {
                        dly = (int)(playListData.width / 2);
                        widgetData.layout.y = dly.ToString ();
                        widgetData.layout.height = (layHeight - dly).ToString ();
                        // This is integer division, so dly / layHeight is 0 whenever dly is
                        // smaller than layHeight and width keeps layWidth. The width assignment
                        // after this if/else replaces it in any case.
                        widgetData.layout.width = (layWidth - dly / layHeight * layWidth).ToString ();
                    } else {
                        widgetData.layout.y = dly.ToString ();
                        widgetData.layout.height = (layHeight - dly).ToString ();
                        widgetData.layout.width = (layWidth - dly / layHeight * layWidth).ToString ();
                    }
                    // Remaining x offset after the whole half-widths are removed. Continuing the
                    // example: 70 - 50*1 = 20, so x becomes 20 and width becomes the original
                    // layWidth minus 20.
                    int dlx = ownstartX - (int)(playListData.width / 2) * dex;
                    widgetData.layout.x = dlx.ToString ();
                    widgetData.layout.width = (layWidth - dlx).ToString ();
                } else {
                    // The offset stays within the first half-width. x = index*10 and width shrinks
                    // by the same amount. Example: index 3, layWidth 200 and layHeight 100 give x
                    // 30 and width 170. Height stays 100 because 30 / 200 is 0 in integer
                    // division.
                    widgetData.layout.x = ownstartX.ToString ();
                    widgetData.layout.width = (layWidth - ownstartX).ToString ();
                    widgetData.layout.height = (layHeight - ownstartX / layWidth * layHeight).ToString ();
                }
            }
        }
        #endregion
        #region 拖动组件到Canvas中  更新绑定该canvas的Media

        /// <summary>
        /// Makes sure the scene has a transparent, focusable Canvas. It then binds the canvas Width
        /// and Height two-way to the playlist's width and height, so a change on either side
        /// updates the other at once.
        /// </summary>
        public void SetBindingToCanvas (SceneData scitem, PlayListData playListModel)
        {
            // A new Canvas is created only when the scene has none. An existing canvas keeps its
            // children and just has the same three properties set again.
            if (scitem.OwnCanvas == null) {
                Canvas ownerCanvas = new Canvas ();
                ownerCanvas.Background = new SolidColorBrush (Colors.Transparent);
                ownerCanvas.Focusable = true;
                ownerCanvas.SnapsToDevicePixels = false;
                scitem.OwnCanvas = ownerCanvas;
            } else {
                scitem.OwnCanvas.Background = new SolidColorBrush (Colors.Transparent);
                scitem.OwnCanvas.Focusable = true;
                scitem.OwnCanvas.SnapsToDevicePixels = false;
            }
            Binding binding_Width = new Binding () {
                Source = playListModel,
                Path = new PropertyPath ("width"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_Height = new Binding () {
                Source = playListModel,
                Path = new PropertyPath ("height"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            // SetBinding replaces any earlier Width or Height binding on the canvas, so calling
            // this again is harmless.
            scitem.OwnCanvas.SetBinding (FrameworkElement.WidthProperty, binding_Width);
            scitem.OwnCanvas.SetBinding (FrameworkElement.HeightProperty, binding_Height);
        }
        #endregion
        #region 拖动Media控件的时候 更新该控件的Binding属性
        /// <summary>
        /// 拖动Image控件的时候 更新该控件的Binding属性
        /// </summary>
        public void SetBindingToOwn (object obj, WidgetContainerData wm)
        {
            // Dispatch uses the class's short name, not its type. A subclass with a different name
            // matches no case, and two classes with the same short name in different namespaces
            // take the same branch.
            string type = obj.GetType ().Name;
            switch (type) {
            case "Image":
                break;
            case "AnimatedGIF":
                break;
            case "ScrollingTextControl":
                break;
            case "ClockWidgetControl":
                break;
            case "Border":
                break;
            case "GifImage":
                break;
            case "WeatherWidgetControl":
                break;
            case "RSSWidgetControl":
                break;
            case "RealTimeMediaControl":
                break;
            case "ColorfulTextMediaControl":
                break;
            // Only the analog clock is bound here: its Width and Height follow the container
            // layout two-way. All other listed names, and any unknown name, leave the control
            // unchanged.
            case "WidgetAnalogClock":
                var wac = (WidgetAnalogClock)obj;
                Binding binding_width = new Binding () {
                    Source = wm.layout,
                    Path = new PropertyPath ("width"),
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                wac.SetBinding (FrameworkElement.WidthProperty, binding_width);
                Binding binding_height = new Binding () {
                    Source = wm.layout,
                    Path = new PropertyPath ("height"),
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                wac.SetBinding (FrameworkElement.HeightProperty, binding_height);
                break;
            case "WidgetPictrueGroup":
                break;
            case "CountdownMediaControl":
                break;
            default:
                break;
            }
        }
        #endregion
        #region 保存Media控件的时候 最后一次更新控件的Binding属性
        /// <summary>
        /// 保存Image控件的时候 最后一次更新控件的Binding属性
        /// </summary>
        public void SetBindingToOwn (object obj, WidgetData wm)
        {
		// Name-based dispatch used when a widget is saved. It attaches content bindings (image
		// source, text, metadata-driven properties, background) and sets DataContext to the
		// widget. Position is not bound here, and size is bound only for the colorful text and
		// countdown controls.
		string type = obj.GetType ().Name;
		Image image;
		AnimatedGIF aniGIF;
		Binding binding_AniSource;
		ScrollingTextControl stc;
		ClockWidgetControl clockWC;
		Border border;
		Binding binding_background;
		GifImage gifImage;
		Binding binding_GifSource;
		WeatherWidgetControl weatherWC;
		RSSWidgetControl rssWC;
		RealTimeMediaControl rtmControl;
		ColorfulTextMediaControl ctmControl;
		Binding binding_widths;
		Binding binding_heights;
		WidgetAnalogClock wac;
		WidgetPictrueGroup wpg;
		Binding binding_width;
		Binding binding_height;

		switch (type) {
		case "Image":
			image = (Image)obj;
			// Both branches bind Image.Source to ShowPic without a converter. SetBindingToxywh, by
			// contrast, adds StringToImageSourceConverter to the same binding.
			if (wm.type != "VIDEO") {
				Binding binding_Source = new Binding () {
					Source = wm,
					Path = new PropertyPath ("ShowPic"),
					Mode = BindingMode.TwoWay,
					UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
				};
				image.SetBinding (Image.SourceProperty, binding_Source);
			} else {
				Binding binding_Source = new Binding () {
					Source = wm,
					Path = new PropertyPath ("ShowPic"),
					Mode = BindingMode.TwoWay,
					UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
				};
				image.SetBinding (Image.SourceProperty, binding_Source);
			}
			// DataContext is set after the explicit binding; the binding has its own Source, so it
			// does not depend on DataContext.
			image.DataContext = wm;
			break;
		case "AnimatedGIF":
			aniGIF = (AnimatedGIF)obj;
			// Animated GIFs take their source from the original file path, not from the thumbnail
			// in ShowPic.
			binding_AniSource = new Binding () {
				Source = wm,
				Path = new PropertyPath ("originalDataSource"),
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
			};
			aniGIF.SetBinding (AnimatedGIF.GIFSourceProperty, binding_AniSource);
			aniGIF.DataContext = wm;
			break;
		case "ScrollingTextControl":
			stc = (ScrollingTextControl)obj;
			BindingTextProperty (wm, stc);
			stc.DataContext = wm;
			break;
		case "ClockWidgetControl":
			// SetClockBingValue runs first. It turns JObject metadata into DigitalClockContent and
			// fills FontStyle, FontWeight and the other derived fields that BindingClockProperty
			// then binds to.
			SetClockBingValue (wm);
			clockWC = (ClockWidgetControl)obj;
			BindingClockProperty (wm, clockWC);
			clockWC.DataContext = wm;
			break;
		case "Border":
			border = (Border)obj;
			// A plain Border only shows the widget's background colour.
			binding_background = new Binding () {
				Source = wm,
				Path = new PropertyPath ("backgroundColor"),
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
			};
			border.SetBinding (Border.BackgroundProperty, binding_background);
			border.DataContext = wm;
			break;
		case "GifImage":
			gifImage = (GifImage)obj;
			binding_GifSource = new Binding () {
				Source = wm,
				Path = new PropertyPath ("originalDataSource"),
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
			};
			gifImage.SetBinding (GifImage.SourceProperty, binding_GifSource);
			// Tag keeps a second reference to the widget next to DataContext.
			gifImage.Tag = wm;
			gifImage.DataContext = wm;
			break;
		case "WeatherWidgetControl":
			// Weather, RSS and real-time media follow the same order: prepare the metadata, then
			// bind the control to it.
			SetWeatherBingingValue (wm);
			weatherWC = (WeatherWidgetControl)obj;
			BindingWeatherProperty (wm, weatherWC);
			weatherWC.DataContext = wm;
			break;
		case "RSSWidgetControl":
			SetRSSBindingValue (wm);
			rssWC = (RSSWidgetControl)obj;
			BindingRSSProperty (wm, rssWC);
			rssWC.DataContext = wm;
			break;
		case "RealTimeMediaControl":
			SetRTMediaBindingValue (wm);
			rtmControl = (RealTimeMediaControl)obj;
			BindingRTMediaProperty (wm, rtmControl);
			rtmControl.DataContext = wm;
			break;
		case "ColorfulTextMediaControl":
			ctmControl = (ColorfulTextMediaControl)obj;
			// For colorful text, Width and Height are bound to the layout before
			// BindingCTextMediaProperty copies the layout size into the metadata model.
			binding_widths = new Binding () {
				Source = wm.layout,
				Path = new PropertyPath ("width"),
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
			};
			ctmControl.SetBinding (Control.WidthProperty, binding_widths);
			binding_heights = new Binding () {
				Source = wm.layout,
				Path = new PropertyPath ("height"),
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
			};
			ctmControl.SetBinding (Control.HeightProperty, binding_heights);
			BindingCTextMediaProperty (wm, ctmControl);
			ctmControl.DataContext = wm;
			break;
		case "WidgetAnalogClock":
			wac = (WidgetAnalogClock)obj;
			// For the analog clock, DataContext is assigned before the metadata is prepared and
			// its Width and Height are bound.
			wac.DataContext = wm;
			SetAnalogClockBingValue (wm);
			BindingAnalogClockProperty (wm, wac);
			break;
		case "WidgetPictrueGroup":
			wpg = (WidgetPictrueGroup)obj;
			// Picture groups get only a DataContext here; no binding is created.
			wpg.DataContext = wm;
			break;
		case "CountdownMediaControl":
			// For the countdown, metadata is prepared, then only Width, Height and DataContext are
			// set; no content binding is created in this method.
			SetCountdownPropertyValue (wm);
			CountdownMediaControl cmControl = (CountdownMediaControl)obj;
			binding_width = new Binding () {
				Source = wm.layout,
				Path = new PropertyPath ("width"),
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
			};
			cmControl.SetBinding (Control.WidthProperty, binding_width);
			binding_height = new Binding () {
				Source = wm.layout,
				Path = new PropertyPath ("height"),
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
			};
			cmControl.SetBinding (Control.HeightProperty, binding_height);
			cmControl.DataContext = wm;
			break;
		}
	}
        #endregion
        #region 拖动Media控件的时候 更新该控件的Binding xywh属性
        /// <summary>
        /// 拖动Image控件的时候 更新该控件的Binding xywh属性
        /// </summary>
        public void SetBindingToxywh (object obj, WidgetData wm)
        {
            // Five bindings shared by every case. Width, height, x and y come from the widget
            // layout, and z-order comes from the widget itself. All are two-way with
            // PropertyChanged, so dragging or resizing a control writes back into the layout
            // immediately.
            Binding binding_width = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("width"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_height = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("height"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_x = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("x"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_y = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("y"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_z = new Binding () {
                Source = wm,
                Path = new PropertyPath ("zOrder"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
		// A type name that matches no case gets no binding at all, and the five bindings built
		// above are discarded.
		string type = obj.GetType ().Name;
		Image imgContain;
		Binding binding_Source;
		AnimatedGIF animatedGIF;
		Binding binding_AnimSource;
		ScrollingTextControl stc;
		ClockWidgetControl clockWC;
		Border borderControl;
		Binding binding_Background;
		GifImage gifImage;
		Binding binding_GifSource;
		WeatherWidgetControl weatherWC;
		RSSWidgetControl rssWC;
		WidgetAnalogClock wac;
		RealTimeMediaControl rtmControl;
		ColorfulTextMediaControl ctmControl;
		WidgetPictrueGroup wpg;
		CountdownMediaControl cmControl;
		FormatedText formatText;

		switch (type) {
		case "Image":
			imgContain = (Image)obj;
			// Both branches add StringToImageSourceConverter, which turns the ShowPic string into
			// the ImageSource that Image.Source expects.
			if (wm.type != "VIDEO") {
				binding_Source = new Binding () {
					Source = wm,
					Path = new PropertyPath ("ShowPic"),
					Mode = BindingMode.TwoWay,
					UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
					Converter = new StringToImageSourceConverter ()
				};
				imgContain.SetBinding (Image.SourceProperty, binding_Source);
			} else {
				binding_Source = new Binding () {
					Source = wm,
					Path = new PropertyPath ("ShowPic"),
					Mode = BindingMode.TwoWay,
					UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
					Converter = new StringToImageSourceConverter ()
				};
				imgContain.SetBinding (Image.SourceProperty, binding_Source);
			}

			imgContain.SetBinding (FrameworkElement.WidthProperty, binding_width);
			imgContain.SetBinding (FrameworkElement.HeightProperty, binding_height);
			imgContain.SetBinding (Panel.ZIndexProperty, binding_z);
			// Canvas.Left and Canvas.Top are attached properties, so these bindings position the
			// control only when its parent is a Canvas.
			imgContain.SetBinding (Canvas.LeftProperty, binding_x);
			imgContain.SetBinding (Canvas.TopProperty, binding_y);
			imgContain.DataContext = wm;
			break;
		case "AnimatedGIF":
			animatedGIF = (AnimatedGIF)obj;
			binding_AnimSource = new Binding () {
				Source = wm,
				Path = new PropertyPath ("originalDataSource"),
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
			};
			animatedGIF.SetBinding (AnimatedGIF.GIFSourceProperty, binding_AnimSource);
			animatedGIF.SetBinding (FrameworkElement.WidthProperty, binding_width);
			animatedGIF.SetBinding (FrameworkElement.HeightProperty, binding_height);
			animatedGIF.SetBinding (Panel.ZIndexProperty, binding_z);
			animatedGIF.SetBinding (Canvas.LeftProperty, binding_x);
			animatedGIF.SetBinding (Canvas.TopProperty, binding_y);
			animatedGIF.DataContext = wm;
			break;
		case "ScrollingTextControl":
			stc = (ScrollingTextControl)obj;
			// Text content is bound through BindingTextProperty first, then the five position
			// bindings are added.
			BindingTextProperty (wm, stc);
			stc.SetBinding (FrameworkElement.WidthProperty, binding_width);
			stc.SetBinding (FrameworkElement.HeightProperty, binding_height);
			stc.SetBinding (Panel.ZIndexProperty, binding_z);
			stc.SetBinding (Canvas.LeftProperty, binding_x);
			stc.SetBinding (Canvas.TopProperty, binding_y);
			stc.DataContext = wm;
			break;
		case "ClockWidgetControl":
			// The clock metadata is prepared and bound before position, the same order as in the
			// save-time overload.
			SetClockBingValue (wm);
			clockWC = (ClockWidgetControl)obj;
			BindingClockProperty (wm, clockWC);
			clockWC.SetBinding (FrameworkElement.WidthProperty, binding_width);
			clockWC.SetBinding (FrameworkElement.HeightProperty, binding_height);
			clockWC.SetBinding (Panel.ZIndexProperty, binding_z);
			clockWC.SetBinding (Canvas.LeftProperty, binding_x);
			clockWC.SetBinding (Canvas.TopProperty, binding_y);
			clockWC.DataContext = wm;
			break;
		case "Border":
			borderControl = (Border)obj;
			binding_Background = new Binding () {
				Source = wm,
				Path = new PropertyPath ("backgroundColor"),
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
			};
			borderControl.SetBinding (Border.BackgroundProperty, binding_Background);
			borderControl.SetBinding (FrameworkElement.WidthProperty, binding_width);
			borderControl.SetBinding (FrameworkElement.HeightProperty, binding_height);
			borderControl.SetBinding (Panel.ZIndexProperty, binding_z);
			borderControl.SetBinding (Canvas.LeftProperty, binding_x);
			borderControl.SetBinding (Canvas.TopProperty, binding_y);
			borderControl.DataContext = wm;
			break;
		case "GifImage":
			gifImage = (GifImage)obj;
			// Here GifImage follows ShowPic, while the save-time overload binds it to
			// originalDataSource.
			binding_GifSource = new Binding () {
				Source = wm,
				Path = new PropertyPath ("ShowPic"),
				Mode = BindingMode.TwoWay,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
			};
			gifImage.SetBinding (FrameworkElement.WidthProperty, binding_width);
			gifImage.SetBinding (FrameworkElement.HeightProperty, binding_height);
			gifImage.SetBinding (Panel.ZIndexProperty, binding_z);
			gifImage.SetBinding (Canvas.LeftProperty, binding_x);
			gifImage.SetBinding (Canvas.TopProperty, binding_y);
			gifImage.SetBinding (GifImage.SourceProperty, binding_GifSource);
			gifImage.Tag = wm;
			gifImage.DataContext = wm;
			break;
		case "WeatherWidgetControl":
			SetWeatherBingingValue (wm);
			weatherWC = (WeatherWidgetControl)obj;
			BindingWeatherProperty (wm, weatherWC);
			weatherWC.SetBinding (FrameworkElement.WidthProperty, binding_width);
			weatherWC.SetBinding (FrameworkElement.HeightProperty, binding_height);
			weatherWC.SetBinding (Panel.ZIndexProperty, binding_z);
			weatherWC.SetBinding (Canvas.LeftProperty, binding_x);
			weatherWC.SetBinding (Canvas.TopProperty, binding_y);
			weatherWC.DataContext = wm;
			break;
		case "RSSWidgetControl":
			SetRSSBindingValue (wm);
			rssWC = (RSSWidgetControl)obj;
			BindingRSSProperty (wm, rssWC);
			rssWC.SetBinding (FrameworkElement.WidthProperty, binding_width);
			rssWC.SetBinding (FrameworkElement.HeightProperty, binding_height);
			rssWC.SetBinding (Panel.ZIndexProperty, binding_z);
			rssWC.SetBinding (Canvas.LeftProperty, binding_x);
			rssWC.SetBinding (Canvas.TopProperty, binding_y);
			rssWC.DataContext = wm;
			break;
		case "WidgetAnalogClock":
			// The analog clock gets only position, size and z-order in this overload;
			// BindingAnalogClockProperty is not called.
			SetAnalogClockBingValue (wm);
			wac = (WidgetAnalogClock)obj;
			wac.SetBinding (FrameworkElement.WidthProperty, binding_width);
			wac.SetBinding (FrameworkElement.HeightProperty, binding_height);
			wac.SetBinding (Panel.ZIndexProperty, binding_z);
			wac.SetBinding (Canvas.LeftProperty, binding_x);
			wac.SetBinding (Canvas.TopProperty, binding_y);
			wac.DataContext = wm;
			break;
		case "RealTimeMediaControl":
			SetRTMediaBindingValue (wm);
			rtmControl = (RealTimeMediaControl)obj;
			BindingRTMediaProperty (wm, rtmControl);
			rtmControl.SetBinding (FrameworkElement.WidthProperty, binding_width);
			rtmControl.SetBinding (FrameworkElement.HeightProperty, binding_height);
			rtmControl.SetBinding (Panel.ZIndexProperty, binding_z);
			rtmControl.SetBinding (Canvas.LeftProperty, binding_x);
			rtmControl.SetBinding (Canvas.TopProperty, binding_y);
			rtmControl.DataContext = wm;
			break;
		case "ColorfulTextMediaControl":
			ctmControl = (ColorfulTextMediaControl)obj;
			BindingCTextMediaProperty (wm, ctmControl);
			ctmControl.SetBinding (FrameworkElement.WidthProperty, binding_width);
			ctmControl.SetBinding (FrameworkElement.HeightProperty, binding_height);
			ctmControl.SetBinding (Panel.ZIndexProperty, binding_z);
			ctmControl.SetBinding (Canvas.LeftProperty, binding_x);
			ctmControl.SetBinding (Canvas.TopProperty, binding_y);
			ctmControl.DataContext = wm;
			break;
		case "WidgetPictrueGroup":
			wpg = (WidgetPictrueGroup)obj;
			wpg.SetBinding (FrameworkElement.WidthProperty, binding_width);
			wpg.SetBinding (FrameworkElement.HeightProperty, binding_height);
			wpg.SetBinding (Panel.ZIndexProperty, binding_z);
			wpg.SetBinding (Canvas.LeftProperty, binding_x);
			wpg.SetBinding (Canvas.TopProperty, binding_y);
			wpg.DataContext = wm;
			break;
		case "CountdownMediaControl":
			// Countdown metadata is prepared and then only the position bindings and DataContext
			// are applied.
			SetCountdownPropertyValue (wm);
			cmControl = (CountdownMediaControl)obj;
			cmControl.SetBinding (FrameworkElement.WidthProperty, binding_width);
			cmControl.SetBinding (FrameworkElement.HeightProperty, binding_height);
			cmControl.SetBinding (Panel.ZIndexProperty, binding_z);
			cmControl.SetBinding (Canvas.LeftProperty, binding_x);
			cmControl.SetBinding (Canvas.TopProperty, binding_y);
			cmControl.DataContext = wm;
			break;
		case "FormatedText":
			formatText = (FormatedText)obj;
			// FormatedText is handled here, but not in the save-time overload, which has no case
			// for it.
			BindingTextProperty (wm, formatText);
			formatText.SetBinding (FrameworkElement.WidthProperty, binding_width);
			formatText.SetBinding (FrameworkElement.HeightProperty, binding_height);
			formatText.SetBinding (Panel.ZIndexProperty, binding_z);
			formatText.SetBinding (Canvas.LeftProperty, binding_x);
			formatText.SetBinding (Canvas.TopProperty, binding_y);
			formatText.DataContext = wm;

			break;

		}
	  }

        /// <summary>
        /// 拖动Image控件的时候 更新该控件的Binding xywh属性
        /// </summary>
        public void SetBindingToxywh (object obj, WidgetContainerData wm, Action<string, int> cb = null)
        {
            // The callback is stored on the layout before any binding exists. Passing null clears
            // a callback left by an earlier call.
            wm.layout.CallBack = cb;
            // Same five two-way position bindings as the WidgetData overload, taken from the
            // container's layout and zOrder.
            Binding binding_width = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("width"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_height = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("height"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_x = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("x"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_y = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("y"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_z = new Binding () {
                Source = wm,
                Path = new PropertyPath ("zOrder"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            string type = obj.GetType ().Name;
            switch (type) {
            case "WidgetContainerControl":
                var wcc = (WidgetContainerControl)obj;
                // A container control also gets SelectWidget from the container and five border
                // properties from the container's border object, all two-way.
                var binding_des = new Binding () {
                    Source = wm,
                    Path = new PropertyPath ("SelectWidget"),
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                var binding_borderWidth = new Binding () {
                    Source = wm.border,
                    Path = new PropertyPath ("Width"),
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                var binding_Style = new Binding () {
                    Source = wm.border,
                    Path = new PropertyPath ("Style"),
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                var binding_ForegroundColor = new Binding () {
                    Source = wm.border,
                    Path = new PropertyPath ("ForegroundColor"),
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                var binding_BackColor = new Binding () {
                    Source = wm.border,
                    Path = new PropertyPath ("BackgroundColor"),
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                var binding_BorderSource = new Binding () {
                    Source = wm.border,
                    Path = new PropertyPath ("BorderSource"),
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                // The border bindings are applied before the position bindings. Each targets a
                // different property, so the order does not change the result.
                wcc.SetBinding (WidgetContainerControl.BorderSourceProperty, binding_BorderSource);
                wcc.SetBinding (WidgetContainerControl.BorderBackColorProperty, binding_BackColor);
                wcc.SetBinding (WidgetContainerControl.BorderForColorProperty, binding_ForegroundColor);
                wcc.SetBinding (WidgetContainerControl.BorderTypeProperty, binding_Style);
                wcc.SetBinding (WidgetContainerControl.BorderWidthProperty, binding_borderWidth);
                wcc.SetBinding (WidgetContainerControl.ShowUCProperty, binding_des);

                wcc.SetBinding (FrameworkElement.WidthProperty, binding_width);
                wcc.SetBinding (FrameworkElement.HeightProperty, binding_height);
                wcc.SetBinding (Panel.ZIndexProperty, binding_z);
                wcc.SetBinding (Canvas.LeftProperty, binding_x);
                wcc.SetBinding (Canvas.TopProperty, binding_y);
                wcc.DataContext = wm;
                break;
            case "FormatedText":
                // A FormatedText inside a container gets only the position bindings; its text is
                // not bound here.
                FormatedText ft = (FormatedText)obj;
                ft.SetBinding (FrameworkElement.WidthProperty, binding_width);
                ft.SetBinding (FrameworkElement.HeightProperty, binding_height);
                ft.SetBinding (Panel.ZIndexProperty, binding_z);
                ft.SetBinding (Canvas.LeftProperty, binding_x);
                ft.SetBinding (Canvas.TopProperty, binding_y);
                ft.DataContext = wm;
                break;
            case "Border":
                var border = (Border)obj;

                border.SetBinding (FrameworkElement.WidthProperty, binding_width);
                border.SetBinding (FrameworkElement.HeightProperty, binding_height);
                border.SetBinding (Panel.ZIndexProperty, binding_z);
                border.SetBinding (Canvas.LeftProperty, binding_x);
                border.SetBinding (Canvas.TopProperty, binding_y);
                border.DataContext = wm;
                break;
            case "DragControlHelper":
                // A drag helper gets the same position bindings as the container, so it moves and
                // resizes with the container layout.
                var dch = (DragControlHelper)obj;
                dch.SetBinding (FrameworkElement.WidthProperty, binding_width);
                dch.SetBinding (FrameworkElement.HeightProperty, binding_height);
                dch.SetBinding (Panel.ZIndexProperty, binding_z);
                dch.SetBinding (Canvas.LeftProperty, binding_x);
                dch.SetBinding (Canvas.TopProperty, binding_y);
                dch.DataContext = wm;
                break;


            // Unknown type names receive no binding.
            default:
                break;
            }
        }
        /// <summary>
        /// 拖动Image控件的时候 更新该控件的Binding xywh属性
        /// </summary>
        /// <param name="cc">组件一</param>
        /// <param name="wm">组件二</param>
        public void SetBindingToxywh (DragControlHelper cc, WidgetData wm)
        {
            // These bindings are OneWay: the helper follows layout changes, but changes to its
            // Width, Height, Left or Top are not written back through them. zOrder is not bound.
            Binding binding_width = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("width"),
                Mode = BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_height = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("height"),
                Mode = BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_x = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("x"),
                Mode = BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_y = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("y"),
                Mode = BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            cc.SetBinding (FrameworkElement.WidthProperty, binding_width);
            cc.SetBinding (FrameworkElement.HeightProperty, binding_height);
            cc.SetBinding (Canvas.LeftProperty, binding_x);
            cc.SetBinding (Canvas.TopProperty, binding_y);
        }
        /// <summary>
        /// 拖动Image控件的时候 更新该控件的Binding xywh属性
        /// </summary>
        /// <param name="cc">组件一</param>
        /// <param name="layout">组件二</param>
        public void SetBindingToxywh (DragControlHelper cc, Evtavo.Platform.Source.JsonModel.layout layout, Action<string, int> cb = null)
        {
            // Works like the WidgetData overload but takes a bare layout and stores the callback
            // on it first. Passing null clears an earlier callback.
            layout.CallBack = cb;
            Binding binding_width = new Binding () {
                Source = layout,
                Path = new PropertyPath ("width"),
                Mode = BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_height = new Binding () {
                Source = layout,
                Path = new PropertyPath ("height"),
                Mode = BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_x = new Binding () {
                Source = layout,
                Path = new PropertyPath ("x"),
                Mode = BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_y = new Binding () {
                Source = layout,
                Path = new PropertyPath ("y"),
                Mode = BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            cc.SetBinding (FrameworkElement.WidthProperty, binding_width);
            cc.SetBinding (FrameworkElement.HeightProperty, binding_height);
            cc.SetBinding (Canvas.LeftProperty, binding_x);
            cc.SetBinding (Canvas.TopProperty, binding_y);
        }
        /// <summary>
        /// Binds a drag helper to a layout with BindingMode.Default, so each binding runs in
        /// whatever direction the target property's metadata declares. Unlike SetBindingToxywh, it
        /// sets no callback.
        /// </summary>
        public void SetBindingToxywh1 (DragControlHelper cc, Evtavo.Platform.Source.JsonModel.layout layout)
        {
            Binding binding_width = new Binding () {
                Source = layout,
                Path = new PropertyPath ("width"),
                Mode = BindingMode.Default,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_height = new Binding () {
                Source = layout,
                Path = new PropertyPath ("height"),
                Mode = BindingMode.Default,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_x = new Binding () {
                Source = layout,
                Path = new PropertyPath ("x"),
                Mode = BindingMode.Default,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            Binding binding_y = new Binding () {
                Source = layout,
                Path = new PropertyPath ("y"),
                Mode = BindingMode.Default,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            cc.SetBinding (FrameworkElement.WidthProperty, binding_width);
            cc.SetBinding (FrameworkElement.HeightProperty, binding_height);
            cc.SetBinding (Canvas.LeftProperty, binding_x);
            cc.SetBinding (Canvas.TopProperty, binding_y);
        }

        #endregion
        #region 添加ModelClock值
        /// <summary>
        /// Prepares AnalogClock metadata for display. It converts JObject metadata once, then
        /// derives the date text, weekday text, font families, and the font weight and style
        /// strings for the date part and the text part.
        /// </summary>
        public void SetAnalogClockBingValue (WidgetData tagmodel)
        {
            // Metadata of any other type leaves clockInfo null, and the first member access below
            // throws NullReferenceException.
            AnalogClock clockInfo = null;
            if (tagmodel.metadata is AnalogClock) {
                clockInfo = (AnalogClock)tagmodel.metadata;
            } else if (tagmodel.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)tagmodel.metadata;
                string jsonStr = json.ToString ();
                clockInfo = iJsonConvert.DeserializeObject<AnalogClock> (jsonStr);
                // Writing the typed object back means later calls skip deserialization and every
                // binding shares this one instance.
                tagmodel.metadata = clockInfo;
            }
            // The derived values are assigned between IsLoadingInfo true and false. The date
            // pattern is Date.Regular with every "$" and every "\nE" removed, so
            // "$yyyy-$MM-$dd\nE" becomes "yyyy-MM-dd" for DateTime.ToString. Without a pattern,
            // "yyyy-MM-dd" is used.
            clockInfo.IsLoadingInfo = true;
            //初始化日期时间
            if (clockInfo.Date?.Regular != null)
                clockInfo.DateText = DateTime.Now.ToString (clockInfo.Date.Regular.Replace ("$", "").Replace ("\nE", ""));
            else
                clockInfo.DateText = DateTime.Now.ToString ("yyyy-MM-dd");
            // The weekday text is looked up in the resource dictionary by the English DayOfWeek
            // name, such as "Monday".
            clockInfo.WeekText = ResourceDictionaryManager.GetResource (DateTime.Now.DayOfWeek.ToString ());
            // Only the first family in each font list is used. A null or empty list leaves the
            // existing family unchanged.
            if (clockInfo.Date.TextAttributes.Font.Family != null && clockInfo.Date.TextAttributes.Font.Family.Count > 0)
                clockInfo.DateTextFontFamily = clockInfo.Date.TextAttributes.Font.Family[0];
            if (clockInfo.Text.TextAttributes.Font.Family != null && clockInfo.Text.TextAttributes.Font.Family.Count > 0)
                clockInfo.TextInfoFontFamily = clockInfo.Text.TextAttributes.Font.Family[0];
            // CustomFontStyle values combine as flags: BOLD|ITALIC maps to "Bold" plus "Oblique",
            // BOLD alone to "Bold" plus "Normal", and ITALIC alone to "Normal" plus "Oblique". Any
            // other value leaves both strings unchanged.
            switch (clockInfo.Date.TextAttributes.Font.Style) {
            case CustomFontStyle.NORMAL:
                clockInfo.DateTextFontWeight = "Normal";
                clockInfo.DateTextFontStyle = "Normal";
                break;
            case CustomFontStyle.BOLD:
                clockInfo.DateTextFontWeight = "Bold";
                clockInfo.DateTextFontStyle = "Normal";
                break;
            case CustomFontStyle.ITALIC:
                clockInfo.DateTextFontWeight = "Normal";
                clockInfo.DateTextFontStyle = "Oblique";
                break;
            case CustomFontStyle.BOLD | CustomFontStyle.ITALIC:
                clockInfo.DateTextFontWeight = "Bold";
                clockInfo.DateTextFontStyle = "Oblique";
                break;
            default:
                break;
            }
            // Same mapping for the text part, written into TextFontWeight and TextInfoFontStyle.
            switch (clockInfo.Text.TextAttributes.Font.Style) {
            case CustomFontStyle.NORMAL:
                clockInfo.TextFontWeight = "Normal";
                clockInfo.TextInfoFontStyle = "Normal";
                break;
            case CustomFontStyle.BOLD:
                clockInfo.TextFontWeight = "Bold";
                clockInfo.TextInfoFontStyle = "Normal";
                break;
            case CustomFontStyle.ITALIC:
                clockInfo.TextFontWeight = "Normal";
                clockInfo.TextInfoFontStyle = "Oblique";
                break;
            case CustomFontStyle.BOLD | CustomFontStyle.ITALIC:
                clockInfo.TextFontWeight = "Bold";
                clockInfo.TextInfoFontStyle = "Oblique";
                break;
            default:
                break;
            }
            clockInfo.IsLoadingInfo = false;
        }

        /// <summary>
        /// Converts JObject metadata into AnalogClock and stores it back on the widget. It then
        /// binds only the clock's Width and Height, two-way, to the widget layout.
        /// </summary>
        public void BindingAnalogClockProperty (WidgetData wm, WidgetAnalogClock wac)
        {

            AnalogClock clockInfo = null;
            if (wm.metadata is AnalogClock) {
                clockInfo = (AnalogClock)wm.metadata;
            } else if (wm.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)wm.metadata;
                string jsonStr = json.ToString ();
                clockInfo = iJsonConvert.DeserializeObject<AnalogClock> (jsonStr);
                wm.metadata = clockInfo;
            }
            Binding binding_width = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("width"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            wac.SetBinding (FrameworkElement.WidthProperty, binding_width);
            Binding binding_height = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("height"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            wac.SetBinding (FrameworkElement.HeightProperty, binding_height);
        }
        #endregion
        #region 添加ModelClock值
        /// <summary>
        /// Derives DigitalClockContent's checkbox states and font settings from its Regular
        /// pattern, in which each field token starts with "$" and lines are separated by "\n".
        /// </summary>
        public void SetClockBingValue (WidgetData tagmodel)
        {
            DigitalClockContent clockInfo = null;
            if (tagmodel.metadata is DigitalClockContent) {
                clockInfo = (DigitalClockContent)tagmodel.metadata;
            } else if (tagmodel.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)tagmodel.metadata;
                string jsonStr = json.ToString ();
                clockInfo = iJsonConvert.DeserializeObject<DigitalClockContent> (jsonStr);
                tagmodel.metadata = clockInfo;
            }
            // Metadata of another type leaves clockInfo null, so the next line throws.
            clockInfo.IsLoadingInfo = true;
            // The clock counts as multi-line whenever the pattern contains a newline.
            clockInfo.IsMultiLine = clockInfo.Regular.Contains ("\n");
            //日期样式
            clockInfo.DateStyleIndex = clockInfo.dateStyleIndex;
            //时间样式
            clockInfo.TimeStyleIndex = clockInfo.timeStyleIndex;
            // Year: "$yyyy" sets both IsCheckedY and IsCheckedFY, "$yy" alone sets only
            // IsCheckedY, and without either both are cleared. The "$yyyy" test comes first
            // because "$yy" is also a substring of "$yyyy".
            if (clockInfo.Regular.Contains ("$yyyy"))
                clockInfo.IsCheckedY = clockInfo.IsCheckedFY = true;
            else if (clockInfo.Regular.Contains ("$yy")) {
                clockInfo.IsCheckedY = true;
                clockInfo.IsCheckedFY = false;
            } else
                clockInfo.IsCheckedY = clockInfo.IsCheckedFY = false;
            // Contains is a case-sensitive substring test, so "$M" already matches "$MM", and "$d"
            // matches "$dd". Uppercase "$M" sets the month flag, while lowercase "$mm" below sets
            // IsCheckedm.
            clockInfo.IsCheckedM = clockInfo.Regular.Contains ("$MM") || clockInfo.Regular.Contains ("$M");
            clockInfo.IsCheckedD = clockInfo.Regular.Contains ("$dd") || clockInfo.Regular.Contains ("$d");
            // A lowercase hour token ("$h" or "$hh") sets both IsCheckedh and IsCheckedH. An
            // uppercase one sets only IsCheckedH. Example: "$HH:$mm" gives IsCheckedH true,
            // IsCheckedh false, IsCheckedm true and IsCheckedS false.
            if (clockInfo.Regular.Contains ("$hh") || clockInfo.Regular.Contains ("$h")) {
                clockInfo.IsCheckedh = true;
                clockInfo.IsCheckedH = true;
            } else if (clockInfo.Regular.Contains ("$HH") || clockInfo.Regular.Contains ("$H")) {
                clockInfo.IsCheckedH = true;
                clockInfo.IsCheckedh = false;
            } else
                clockInfo.IsCheckedh = clockInfo.IsCheckedH = false;
            clockInfo.IsCheckedm = clockInfo.Regular.Contains ("$mm");
            clockInfo.IsCheckedS = clockInfo.Regular.Contains ("$ss");
            // IsCheckedAMPM follows "$N" and IsCheckedWk follows "$E", both matched anywhere in
            // the pattern.
            clockInfo.IsCheckedAMPM = clockInfo.Regular.Contains ("$N");
            clockInfo.IsCheckedWk = clockInfo.Regular.Contains ("$E");

            // All three IsLoadingInfo flags are cleared before GetRegular runs, so GetRegular runs
            // with the model out of its loading state.
            clockInfo.IsLoadingInfo = false;
            clockInfo.TextAttributes.IsLoadingInfo = false;
            clockInfo.TextAttributes.Font.IsLoadingInfo = false;
            clockInfo.GetRegular ();
            // Maps the font flags to WPF FontWeights and FontStyles. A value outside the four
            // listed cases keeps the current weight and style.
            switch (clockInfo.TextAttributes.Font.Style) {
            case CustomFontStyle.BOLD:
                clockInfo.FontWeight = FontWeights.Bold;
                clockInfo.FontStyle = FontStyles.Normal;
                break;
            case CustomFontStyle.ITALIC:
                clockInfo.FontWeight = FontWeights.Normal;
                clockInfo.FontStyle = FontStyles.Oblique;
                break;
            case CustomFontStyle.BOLD | CustomFontStyle.ITALIC:
                clockInfo.FontWeight = FontWeights.Bold;
                clockInfo.FontStyle = FontStyles.Oblique;
                break;
            case CustomFontStyle.NORMAL:
                clockInfo.FontWeight = FontWeights.Normal;
                clockInfo.FontStyle = FontStyles.Normal;
                break;
            }
            clockInfo.IsTextUnderLine = clockInfo.TextAttributes.Font.IsUnderline;
        }

        /// <summary>
        /// Binds the digital clock's three line texts, its multi-line switch, font family and size,
        /// text colour, background, style, weight and underline. Sources are the clock metadata,
        /// its TextAttributes, its Font and the widget, all two-way.
        /// </summary>
        public void BindingClockProperty (WidgetData wm, ClockWidgetControl stc)
        {
            // If the metadata is neither DigitalClockContent nor JObject, clockInfo stays null and
            // reading clockInfo.TextAttributes below throws.
            DigitalClockContent clockInfo = null;
            if (wm.metadata is DigitalClockContent) {
                clockInfo = (DigitalClockContent)wm.metadata;
            } else if (wm.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)wm.metadata;
                string jsonStr = json.ToString ();
                clockInfo = iJsonConvert.DeserializeObject<DigitalClockContent> (jsonStr);
                wm.metadata = clockInfo;
            }
            // FLineText, SLineText and TLineText feed the first, second and third display lines.
            Binding binding_FirstLivel = new Binding () {
                Source = clockInfo,
                Path = new PropertyPath ("FLineText"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (ClockWidgetControl.FirstLineTextProperty, binding_FirstLivel);
            Binding binding_SecondLivel = new Binding () {
                Source = clockInfo,
                Path = new PropertyPath ("SLineText"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (ClockWidgetControl.SecondLineTextProperty, binding_SecondLivel);
            Binding binding_ThreeLivel = new Binding () {
                Source = clockInfo,
                Path = new PropertyPath ("TLineText"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (ClockWidgetControl.ThreeLineTextProperty, binding_ThreeLivel);
            Binding binding_IsMultiline = new Binding () {
                Source = clockInfo,
                Path = new PropertyPath ("IsMultiLine"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (ClockWidgetControl.IsMultiLineProperty, binding_IsMultiline);

            // The font family is bound from FontText on the font object.
            Binding binding_Fontfamily = new Binding () {
                Source = clockInfo.TextAttributes.Font,
                Path = new PropertyPath ("FontText"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (ClockWidgetControl.FontFamilyProperty, binding_Fontfamily);

            Binding binding_FontSize = new Binding () {
                Source = clockInfo.TextAttributes.Font,
                Path = new PropertyPath ("Size"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (ClockWidgetControl.FontSizeProperty, binding_FontSize);

            Binding binding_foregroundColor = new Binding () {
                Source = clockInfo.TextAttributes,
                Path = new PropertyPath ("TextColor"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (ClockWidgetControl.TextColorProperty, binding_foregroundColor);
            // The background follows the widget's own backgroundColor, not the clock metadata.
            Binding binding_backgroundColor = new Binding () {
                Source = wm,
                Path = new PropertyPath ("backgroundColor"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (Border.BackgroundProperty, binding_backgroundColor);

            // FontStyle and FontWeight are the values SetClockBingValue derives from the font
            // flags; both dispatchers call it before this method.
            Binding binding_fontStyle = new Binding () {
                Source = clockInfo,
                Path = new PropertyPath ("FontStyle"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (ClockWidgetControl.FontStyleProperty, binding_fontStyle);
            Binding binding_fontweight = new Binding () {
                Source = clockInfo,
                Path = new PropertyPath ("FontWeight"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (ClockWidgetControl.FontWeightProperty, binding_fontweight);
            Binding binding_underLine = new Binding () {
                Source = clockInfo,
                Path = new PropertyPath ("IsTextUnderLine"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (ClockWidgetControl.IsTextUnderLineProperty, binding_underLine);
        }
        #endregion
        #region 添加ModelRtf值
        /// <summary>
        /// Binds a text input window to RichTextInfo two-way: text, vertical and horizontal
        /// alignment, letter spacing and line spacing. Its rich-text box width follows the widget
        /// layout width one-way, so the editor tracks the widget without writing a width back.
        /// </summary>
        public void BindingTextProperty (WidgetData wm, TextInputWindows stc)
        {
            RichTextInfo rtfInfo = null;
            if (wm.metadata is RichTextInfo) {
                rtfInfo = (RichTextInfo)wm.metadata;
            } else if (wm.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)wm.metadata;
                string jsonStr = json.ToString ();
                rtfInfo = iJsonConvert.DeserializeObject<RichTextInfo> (jsonStr);
                wm.metadata = rtfInfo;
            }
            // RichText is the text payload shared by all three BindingTextProperty overloads, so
            // an edit in any bound control updates the same metadata object.
            Binding binding_RtfText = new Binding () {
                Source = rtfInfo,
                Path = new PropertyPath ("RichText"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (TextInputWindows.TextProperty, binding_RtfText);
            Binding binding_verAlign = new Binding () {
                Source = rtfInfo,
                Path = new PropertyPath ("VerTextAlignment"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (TextInputWindows.VerTextAlignmentProperty, binding_verAlign);
            Binding binding_horAlign = new Binding () {
                Source = rtfInfo,
                Path = new PropertyPath ("HorTextAlignment"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (TextInputWindows.HorTextAlignmentProperty, binding_horAlign);
            // OneWay: a width change inside the control never changes the layout width.
            Binding binding_RtfBoxWid = new Binding () {
                Source = wm.layout,
                Path = new PropertyPath ("width"),
                Mode = BindingMode.OneWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (TextInputWindows.RichTextBoxWidthProperty, binding_RtfBoxWid);
            Binding binding_LetterSpacing = new Binding () {
                Source = rtfInfo,
                Path = new PropertyPath ("LetterSpacing"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (TextInputWindows.LetterSpacingProperty, binding_LetterSpacing);
            Binding binding_LineSpacing = new Binding () {
                Source = rtfInfo,
                Path = new PropertyPath ("LineSpacing"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (TextInputWindows.LineSpacingProperty, binding_LineSpacing);
        }
        /// <summary>
        /// 添加RTF
        /// </summary>
        public void BindingTextProperty (WidgetData wm, ScrollingTextControl stc)
        {
            // Scrolling text binds RichText through the attached
            // RichTextBoxHelper.DocumentXamlProperty, plus vertical alignment and background.
            // Horizontal alignment and spacing are not bound for this control.
            RichTextInfo rtfInfo = null;
            if (wm.metadata is RichTextInfo) {
                rtfInfo = (RichTextInfo)wm.metadata;
            } else if (wm.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)wm.metadata;
                string jsonStr = json.ToString ();
                rtfInfo = iJsonConvert.DeserializeObject<RichTextInfo> (jsonStr);
                wm.metadata = rtfInfo;
            }
            Binding binding_RtfText = new Binding () {
                Source = rtfInfo,
                Path = new PropertyPath ("RichText"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (RichTextBoxHelper.DocumentXamlProperty, binding_RtfText);
            Binding binding_verAlign = new Binding () {
                Source = rtfInfo,
                Path = new PropertyPath ("VerTextAlignment"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (ScrollingTextControl.VerTextAlignProperty, binding_verAlign);
            Binding binding_backgroundColor = new Binding () {
                Source = wm,
                Path = new PropertyPath ("backgroundColor"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (Border.BackgroundProperty, binding_backgroundColor);
        }
        #endregion
        #region 添加Text的属性值
        /// <summary>
        /// Binds a FormatedText control to RichTextInfo. LineSpacing drives VerStretchSize,
        /// LetterSpacing drives StretchSize, and text, both alignments, vertical offset, background
        /// and stroke are bound as well.
        /// </summary>
        public void BindingTextProperty (WidgetData wm, FormatedText stc)
        {
            RichTextInfo rtfInfo = null;
            // Fill is assigned directly and has no binding, so it stays this colour unless other
            // code changes it.
            stc.Fill = new SolidColorBrush (Colors.Red);
            if (wm.metadata is RichTextInfo) {
                rtfInfo = (RichTextInfo)wm.metadata;
            } else if (wm.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)wm.metadata;
                string jsonStr = json.ToString ();
                rtfInfo = iJsonConvert.DeserializeObject<RichTextInfo> (jsonStr);
                wm.metadata = rtfInfo;
            }

            Binding binding_LineSpacing = new Binding () {
                Source = rtfInfo,
                Path = new PropertyPath ("LineSpacing"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (FormatedText.VerStretchSizeProperty, binding_LineSpacing);
            
            Binding binding_LetterSpacing = new Binding () {
                Source = rtfInfo,
                Path = new PropertyPath ("LetterSpacing"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (FormatedText.StretchSizeProperty, binding_LetterSpacing);
            
            Binding binding_RtfText = new Binding () {
                Source = rtfInfo,
                Path = new PropertyPath ("RichText"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (FormatedText.TextProperty, binding_RtfText);
            Binding binding_verAlign = new Binding () {
                Source = rtfInfo,
                Path = new PropertyPath ("VerTextAlignment"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (FormatedText.TextVerAlignmentProperty, binding_verAlign);
            Binding binding_horAlign = new Binding () {
                Source = rtfInfo,
                Path = new PropertyPath ("HorTextAlignment"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (FormatedText.TextHorAlignmentProperty, binding_horAlign);
            
            // YOffset is read from rtfInfo.Content.DisplayStyle.TextOffset, so rtfInfo, Content
            // and DisplayStyle all have to be non-null when this binding is built.
            Binding binding_YOffset = new Binding()
            {
                Source = rtfInfo.Content.DisplayStyle.TextOffset,
                Path = new PropertyPath("YOffset"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding(FormatedText.YOffsetProperty, binding_YOffset);
            
            // Background and Stroke both follow the widget's backgroundColor.
            Binding binding_backgroundColor = new Binding () {
                Source = wm,
                Path = new PropertyPath ("backgroundColor"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (Panel.BackgroundProperty, binding_backgroundColor);
            Binding binding_foregroundColor = new Binding () {
                Source = wm,
                Path = new PropertyPath ("backgroundColor"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            stc.SetBinding (FormatedText.StrokeProperty, binding_foregroundColor);
        }
        #endregion
        #region 添加WeatherValue值

        /// <summary>
        /// Refreshes WeatherMediaInfo for display. It stores the model in the shared field,
        /// resolves a city code when one is missing, starts a weather request, turns the Regular
        /// pattern into labels and visibilities, and maps the font style.
        /// </summary>
        public void SetWeatherBingingValue (WidgetData tagmodel)
        {
            //传进来的metaData可能有旧的数据值，这里都需要重新赋值
            if (tagmodel.metadata is WeatherMediaInfo) {
                // Assigns the shared field. Metadata of any other type leaves the field holding
                // the model from an earlier call, and the rest of the method works on that model.
                weatherMediaInfo = (WeatherMediaInfo)tagmodel.metadata;
            } else if (tagmodel.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)tagmodel.metadata;
                string jsonStr = json.ToString ();
                weatherMediaInfo = iJsonConvert.DeserializeObject<WeatherMediaInfo> (jsonStr);
                tagmodel.metadata = weatherMediaInfo;
            }
            weatherMediaInfo.IsLoadingInfo = true;

            // A null or empty CityNewCode starts a lookup: by name in
            // CityInfoManager.CityInfo.CityListInfo when City is set, otherwise through the older
            // area data.
            if (weatherMediaInfo.CityNewCode == "" || weatherMediaInfo.CityNewCode == null) {
                // A null City also enters the name search, because only the empty string is
                // excluded here.
                if (weatherMediaInfo.AreaAttribute.City != "") {
                    foreach (var item in CityInfoManager.CityInfo.CityListInfo) {
                        // The first exact name match wins. With no match, no code is set and no
                        // weather request is made on this path.
                        if (item.City == weatherMediaInfo.AreaAttribute.City) {
                            // IsLoadingInfo is cleared while CityNewCode, WeatherSource and
                            // Language are assigned, and set again afterwards, so those three
                            // assignments happen outside the loading state.
                            weatherMediaInfo.IsLoadingInfo = false;
                            weatherMediaInfo.CityNewCode = item.CityCode;
                            weatherMediaInfo.WeatherSource = 1;
                            // An empty or null language defaults to "zh_cn".
                            if (weatherMediaInfo.Language == null || weatherMediaInfo.Language == "")
                                weatherMediaInfo.Language = "zh_cn";
                            weatherMediaInfo.IsLoadingInfo = true;
                            // GetWeatherValue reads the shared field, which now holds the resolved
                            // code.
                            GetWeatherValue ();
                            break;
                        }
                    }
                } else {
                    //旧有协议的处理
                    weatherMediaInfo.SetCodeValue ();
                    // SetCodeValue runs before SetOldProtocolInfo, which then fills Country,
                    // Province and CityCode from the city name before the request is made.
                    SetOldProtocolInfo ();
                    GetWeatherValue ();

                }
            } else {
                // A code is already present, so the request goes out without a lookup.
                GetWeatherValue ();

            }
            
            // Each line of Regular is one display line. The first line counts as fixed text only
            // when it contains no "$" token.
            string[] regulars = weatherMediaInfo.Regular.Split ('\n');
            if (regulars.Count () > 0) {
                // Example: Regular "Today\nWeather:$w\nTemp:$t" gives FixedText "Today".
                weatherMediaInfo.FixedText = regulars[0].Contains ("$") ? "" : regulars[0];
                int index;
                weatherMediaInfo.WeatherVisibility = IsStrInList ("$w", regulars, out index) ? Visibility.Visible : Visibility.Collapsed;
				// When the token is missing, index is -1 and the label keeps its previous value.
				if (index >= 0)
					weatherMediaInfo.WeatherLable = regulars[index].Split ('$').Count () > 0 ? regulars[index].Split ('$')[0] : "";
                // Temperature, wind power, humidity and current temperature follow the same rule.
                // A line that contains the token always splits on "$" into at least two parts, so
                // the label is the text before its first "$". In the example, "Temp:$t" gives
                // TemperatureLable "Temp:".
                weatherMediaInfo.TempVisibility = IsStrInList ("$t", regulars, out index) ? Visibility.Visible : Visibility.Collapsed;
				if (index >= 0)
					weatherMediaInfo.TemperatureLable = regulars[index].Split ('$').Count () > 1 ? regulars[index].Split ('$')[0] : "";
                weatherMediaInfo.WindPowerVisibility = IsStrInList ("$b", regulars, out index) ? Visibility.Visible : Visibility.Collapsed;
				if (index >= 0)
					weatherMediaInfo.WindPowerLable = regulars[index].Split ('$').Count () > 1 ? regulars[index].Split ('$')[0] : "";
                weatherMediaInfo.HumidityVisibility = IsStrInList ("$h", regulars, out index) ? Visibility.Visible : Visibility.Collapsed;
				if (index >= 0)
					weatherMediaInfo.HumidityLable = regulars[index].Split ('$').Count () > 1 ? regulars[index].Split ('$')[0] : "";
                weatherMediaInfo.CurTempVisibility = IsStrInList ("$c", regulars, out index) ? Visibility.Visible : Visibility.Collapsed;
				if (index >= 0)
					weatherMediaInfo.CurTempLable = regulars[index].Split ('$').Count () > 1 ? regulars[index].Split ('$')[0] : "";
            }
            
            // Maps the font flags to FontWeights and FontStyles. Values outside the four cases
            // keep the current weight and style.
            switch (weatherMediaInfo.TextInfo.Font.Style) {
            case CustomFontStyle.BOLD:
                weatherMediaInfo.FontWeight = FontWeights.Bold;
                weatherMediaInfo.FontStyle = FontStyles.Normal;
                break;
            case CustomFontStyle.ITALIC:
                weatherMediaInfo.FontWeight = FontWeights.Normal;
                weatherMediaInfo.FontStyle = FontStyles.Oblique;
                break;
            case CustomFontStyle.BOLD | CustomFontStyle.ITALIC:
                weatherMediaInfo.FontWeight = FontWeights.Bold;
                weatherMediaInfo.FontStyle = FontStyles.Oblique;
                break;
            case CustomFontStyle.NORMAL:
                weatherMediaInfo.FontWeight = FontWeights.Normal;
                weatherMediaInfo.FontStyle = FontStyles.Normal;
                break;
            }
            weatherMediaInfo.IsTextUnderLine = weatherMediaInfo.TextInfo.Font.IsUnderline;
            // Loading ends only after the code lookup, label parsing and font mapping are done.
            weatherMediaInfo.IsLoadingInfo = false;
        }

        /// <summary>
        /// Binds every value, label and section visibility of the weather control, plus text
        /// colour, size, font style, weight, underline, family and background. Sources are the
        /// weather model, its TextInfo, its Font and the widget.
        /// </summary>
        public void BindingWeatherProperty (WidgetData wm, WeatherWidgetControl weatherWC)
        {
            WeatherMediaInfo model = null;
            // textStyle and customFont are taken from the model when the bindings are built. If
            // TextInfo or Font is later replaced by another object, these bindings stay on the old
            // ones.
            TextAttributesContent textStyle = null;
            FontContent customFont = null;
            if (wm.metadata is WeatherMediaInfo) {
                model = (WeatherMediaInfo)wm.metadata;
                textStyle = model.TextInfo;
                customFont = model.TextInfo.Font;
            } else if (wm.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)wm.metadata;
                string jsonStr = json.ToString ();
                model = iJsonConvert.DeserializeObject<WeatherMediaInfo> (jsonStr);
                wm.metadata = model;
                textStyle = model.TextInfo;
                customFont = model.TextInfo.Font;
            }
            // Fixed text, values and labels are all filled by SetWeatherBingingValue and by the
            // weather request it starts.
            Binding binding_fixedText = new Binding () {
                Source = model,
                Path = new PropertyPath ("FixedText"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.FixedTextProperty, binding_fixedText);
            Binding binding_weather = new Binding () {
                Source = model,
                Path = new PropertyPath ("Weather"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.WeatherProperty, binding_weather);
            Binding binding_temperature = new Binding () {
                Source = model,
                Path = new PropertyPath ("Temperature"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.TemperatureProperty, binding_temperature);
            Binding binding_curtemperature = new Binding () {
                Source = model,
                Path = new PropertyPath ("CurTemperature"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.CurTemperatureProperty, binding_curtemperature);
            Binding binding_humidity = new Binding () {
                Source = model,
                Path = new PropertyPath ("Humidity"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.HumidityProperty, binding_humidity);
            Binding binding_windpower = new Binding () {
                Source = model,
                Path = new PropertyPath ("WindPower"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.WindPowerProperty, binding_windpower);
            Binding binding_singleLineText = new Binding () {
                Source = model,
                Path = new PropertyPath ("SingleLineText"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.SingleLineTextProperty, binding_singleLineText);
            Binding binding_weatherLable = new Binding () {
                Source = model,
                Path = new PropertyPath ("WeatherLable"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.WeatherLableProperty, binding_weatherLable);
            Binding binding_tempLable = new Binding () {
                Source = model,
                Path = new PropertyPath ("TemperatureLable"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.TempLableProperty, binding_tempLable);
            Binding binding_curTempLable = new Binding () {
                Source = model,
                Path = new PropertyPath ("CurTempLable"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.CurTempLableProperty, binding_curTempLable);
            Binding binding_humidityLable = new Binding () {
                Source = model,
                Path = new PropertyPath ("HumidityLable"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.HumidityLableProperty, binding_humidityLable);
            Binding binding_windPowerLable = new Binding () {
                Source = model,
                Path = new PropertyPath ("WindPowerLable"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.WindPowerLableProperty, binding_windPowerLable);

            // The visibilities come from the token parsing in SetWeatherBingingValue, which both
            // dispatchers run before this method.
            Binding binding_fixedtextV = new Binding () {
                Source = model,
                Path = new PropertyPath ("FixedTextVisibility"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.FixedTextVisibilityProperty, binding_fixedtextV);
            Binding binding_weatherV = new Binding () {
                Source = model,
                Path = new PropertyPath ("WeatherVisibility"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.WeatherVisibilityProperty, binding_weatherV);
            Binding binding_tempV = new Binding () {
                Source = model,
                Path = new PropertyPath ("TempVisibility"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.TempVisibilityProperty, binding_tempV);
            Binding binding_curTempV = new Binding () {
                Source = model,
                Path = new PropertyPath ("CurTempVisibility"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.CurTempVisibilityProperty, binding_curTempV);
            Binding binding_humidityV = new Binding () {
                Source = model,
                Path = new PropertyPath ("HumidityVisibility"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.HumidityVisibilityProperty, binding_humidityV);
            Binding binding_windPowerV = new Binding () {
                Source = model,
                Path = new PropertyPath ("WindPowerVisibility"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.WindPowerVisibilityProperty, binding_windPowerV);
            Binding binding_signleLinev = new Binding () {
                Source = model,
                Path = new PropertyPath ("SingleLineVisibility"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.SingleLineVisibilityProperty, binding_signleLinev);

            Binding binding_textforColor = new Binding () {
                Source = textStyle,
                Path = new PropertyPath ("TextColor"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.TextColorProperty, binding_textforColor);
            // Font size comes from the font object, while style, weight, underline and family come
            // from the model's derived properties.
            Binding binding_textSize = new Binding () {
                Source = customFont,
                Path = new PropertyPath ("Size"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.FontSizeProperty, binding_textSize);
            Binding binding_fontstyle = new Binding () {
                Source = model,
                Path = new PropertyPath ("FontStyle"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.FontStyleProperty, binding_fontstyle);
            Binding binding_fontWeight = new Binding () {
                Source = model,
                Path = new PropertyPath ("FontWeight"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.FontWeightProperty, binding_fontWeight);
            Binding binding_textUnderLine = new Binding () {
                Source = model,
                Path = new PropertyPath ("IsTextUnderLine"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.IsTextUnderLineProperty, binding_textUnderLine);
            Binding binding_fontFamily = new Binding () {
                Source = model,
                Path = new PropertyPath ("FontFamily"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.FontFamilyProperty, binding_fontFamily);

            // Background follows the widget, not the weather metadata.
            Binding binding_weatherBackgroundColor = new Binding () {
                Source = wm,
                Path = new PropertyPath ("backgroundColor"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            weatherWC.SetBinding (WeatherWidgetControl.BackgroundColorProperty, binding_weatherBackgroundColor);
        }
        #endregion
        #region 添加RSSValue值
        /// <summary>
        /// Copies the title, publish-time and body text styles into flat model properties. It then
        /// fetches the feed in the background and rebuilds RSSBindingInfoList on the UI thread.
        /// </summary>
        public void SetRSSBindingValue (WidgetData tagmodel)
        {
            RssMediaInfo rssModel = null;
            // A new RSSManager is created on each call; only its GetRssXmlDoc is used, inside the
            // background task.
            var rtmanage = new RSSManager ();
            if (tagmodel.metadata is RssMediaInfo) {
                rssModel = (RssMediaInfo)tagmodel.metadata;
            } else if (tagmodel.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)tagmodel.metadata;
                string jsonStr = json.ToString ();
                rssModel = iJsonConvert.DeserializeObject<RssMediaInfo> (jsonStr);
                tagmodel.metadata = rssModel;
            }
            rssModel.IsLoadingInfo = true;
            // Local copies start at Normal and are captured by the background lambda, so every
            // feed item uses the styles as they stood when this method ran.
            FontWeight tempTitleFW = FontWeights.Normal;
            FontStyle tempTitleFS = FontStyles.Normal;
            switch (rssModel.TextAttributes.Title.Font.Style) {
            case CustomFontStyle.BOLD:
                tempTitleFW = rssModel.TitleFontWeight = FontWeights.Bold;
                tempTitleFS = rssModel.TitleFontStyle = FontStyles.Normal;
                break;
            case CustomFontStyle.ITALIC:
                tempTitleFW = rssModel.TitleFontWeight = FontWeights.Normal;
                tempTitleFS = rssModel.TitleFontStyle = FontStyles.Oblique;
                break;
            case CustomFontStyle.BOLD | CustomFontStyle.ITALIC:
                tempTitleFW = rssModel.TitleFontWeight = FontWeights.Bold;
                tempTitleFS = rssModel.TitleFontStyle = FontStyles.Oblique;
                break;
            case CustomFontStyle.NORMAL:
                tempTitleFW = rssModel.TitleFontWeight = FontWeights.Normal;
                tempTitleFS = rssModel.TitleFontStyle = FontStyles.Normal;
                break;
            }
            // Size and colour go to the model and to a local copy in one statement.
            int tempTitleSize = rssModel.TitleFontSize = rssModel.TextAttributes.Title.Font.Size;
            string tempTitleFC = rssModel.TitleForColor = rssModel.TextAttributes.Title.TextColor;
            rssModel.IsTitleUnderLine = rssModel.TextAttributes.Title.Font.IsUnderline;

            // Same steps for the publish-time part, kept in the tempPunTime locals.
            FontWeight tempPunTimeFW = FontWeights.Normal;
            FontStyle tempPunTimeFS = FontStyles.Normal;
            switch (rssModel.TextAttributes.PubTime.Font.Style) {
            case CustomFontStyle.BOLD:
                tempPunTimeFW = rssModel.PubTimeFontWeight = FontWeights.Bold;
                tempPunTimeFS = rssModel.PubTimeFontStyle = FontStyles.Normal;
                break;
            case CustomFontStyle.ITALIC:
                tempPunTimeFW = rssModel.PubTimeFontWeight = FontWeights.Normal;
                tempPunTimeFS = rssModel.PubTimeFontStyle = FontStyles.Oblique;
                break;
            case CustomFontStyle.BOLD | CustomFontStyle.ITALIC:
                tempPunTimeFW = rssModel.PubTimeFontWeight = FontWeights.Bold;
                tempPunTimeFS = rssModel.PubTimeFontStyle = FontStyles.Oblique;
                break;
            case CustomFontStyle.NORMAL:
                tempPunTimeFW = rssModel.PubTimeFontWeight = FontWeights.Normal;
                tempPunTimeFS = rssModel.PubTimeFontStyle = FontStyles.Normal;
                break;
            }
            int tempPunTimeSize = rssModel.PubTimeFontSize = rssModel.TextAttributes.PubTime.Font.Size;
            string tempPunTimeFC = rssModel.PubTimeForColor = rssModel.TextAttributes.PubTime.TextColor;
            rssModel.IsPubTimeUnderLine = rssModel.TextAttributes.PubTime.Font.IsUnderline;

            // Same steps for the body, stored as the Content properties on the model.
            FontWeight tempContentFW = FontWeights.Normal;
            FontStyle tempContentFS = FontStyles.Normal;
            switch (rssModel.TextAttributes.Body.Font.Style) {
            case CustomFontStyle.BOLD:
                tempContentFW = rssModel.ContentFontWeight = FontWeights.Bold;
                tempContentFS = rssModel.ContentFontStyle = FontStyles.Normal;
                break;
            case CustomFontStyle.ITALIC:
                tempContentFW = rssModel.ContentFontWeight = FontWeights.Normal;
                tempContentFS = rssModel.ContentFontStyle = FontStyles.Oblique;
                break;
            case CustomFontStyle.BOLD | CustomFontStyle.ITALIC:
                tempContentFW = rssModel.ContentFontWeight = FontWeights.Bold;
                tempContentFS = rssModel.ContentFontStyle = FontStyles.Oblique;
                break;
            case CustomFontStyle.NORMAL:
                tempContentFW = rssModel.ContentFontWeight = FontWeights.Normal;
                tempContentFS = rssModel.ContentFontStyle = FontStyles.Normal;
                break;
            }
            int tempContentSize = rssModel.ContentFontSize = rssModel.TextAttributes.Body.Font.Size;
            string tempContentFC = rssModel.ContentForColor = rssModel.TextAttributes.Body.TextColor;
            rssModel.IsContentUnderLine = rssModel.TextAttributes.Body.Font.IsUnderline;



            // rssXmls is filled by GetRssXmlDoc inside the task and is read only after that call
            // returns true.
            List<RssXml> rssXmls = new List<RssXml> ();
            // The fetch runs through TaskAsyncHelper.RunAsync. Success shows the info area and
            // hides the error tip; failure does the reverse.
            TaskAsyncHelper.RunAsync (() => {
                if (rtmanage.GetRssXmlDoc (tagmodel.dataSource, rssXmls)) {
                    rssModel.LoadingSV = Visibility.Visible;
                    rssModel.LoadingFV = Visibility.Collapsed;
                    // The list bound to the control is changed inside Dispatcher.Invoke, so the
                    // changes happen on the thread that owns the UI.
                    Application.Current.Dispatcher.Invoke (() => {
                        // Existing items are cleared first, so a refresh replaces the list instead
                        // of adding to it.
                        if (rssModel.RSSBindingInfoList.Count > 0) rssModel.RSSBindingInfoList.Clear ();
                        for (int i = 0; i < rssXmls.Count; i++) {
                            // Each feed item carries its own copy of every style. Font families
                            // are rebuilt from the model's family Source names, and underline maps
                            // to TextDecorations.Underline or null.
                            rssModel.RSSBindingInfoList.Add (new RSSBindingInfo () {
                                Title = rssXmls[i].Title,
                                    PubTime = rssXmls[i].PubDate,
                                    Content = rssXmls[i].Description,
                                    TitleVisible = rssModel.TitleEnable ? Visibility.Visible : Visibility.Collapsed,
                                    PubTimeVisible = rssModel.PubTimeEnable ? Visibility.Visible : Visibility.Collapsed,
                                    TitleFontFamily = new FontFamily (rssModel.TitleFontFamily.Source),
                                    PubTimeFontFamily = new FontFamily (rssModel.PubTimeFontFamily.Source),
                                    ContentFontFamily = new FontFamily (rssModel.ContentFontFamily.Source),
                                    TitleDC = rssModel.TextAttributes.Title.Font.IsUnderline ? TextDecorations.Underline : null,
                                    PubTimeDC = rssModel.TextAttributes.PubTime.Font.IsUnderline ? TextDecorations.Underline : null,
                                    ContentDC = rssModel.TextAttributes.Body.Font.IsUnderline ? TextDecorations.Underline : null,

                                    TitleFontSize = tempTitleSize,
                                    TitleFontWeight = tempTitleFW,
                                    TitleFontStyle = tempTitleFS,
                                    TitleForColor = tempTitleFC,
                                    PubTimeFontSize = tempPunTimeSize,
                                    PubTimeFontWeight = tempPunTimeFW,
                                    PubTimeFontStyle = tempPunTimeFS,
                                    PubTimeForColor = tempPunTimeFC,
                                    ContentFontSize = tempContentSize,
                                    ContentFontWeight = tempContentFW,
                                    ContentFontStyle = tempContentFS,
                                    ContentForColor = tempContentFC
                            });
                        }
                    });
                } else {
                    rssModel.LoadingSV = Visibility.Collapsed;
                    rssModel.LoadingFV = Visibility.Visible;
                }
            });

            // This runs once RunAsync has returned; the feed items are added only when the task's
            // Dispatcher.Invoke block runs.
            rssModel.IsLoadingInfo = false;
        }

        /// <summary>
        /// Binds the RSS control's item list, its info and error-tip visibilities, and its
        /// background to the RSS model and the widget, all two-way.
        /// </summary>
        public void BindingRSSProperty (WidgetData wm, RSSWidgetControl rssWC)
        {
            RssMediaInfo model = null;
            if (wm.metadata is RssMediaInfo) {
                model = (RssMediaInfo)wm.metadata;
            } else if (wm.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)wm.metadata;
                string jsonStr = json.ToString ();
                model = iJsonConvert.DeserializeObject<RssMediaInfo> (jsonStr);
                wm.metadata = model;
            }

            // Here the path is passed through the Binding constructor, which has the same effect
            // as setting Path.
            Binding binding_RSSBindingInfoList = new Binding ("RSSBindingInfoList") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rssWC.SetBinding (RSSWidgetControl.RSSBindingInfoListProperty, binding_RSSBindingInfoList);
            Binding binding_LoadingSV = new Binding ("LoadingSV") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            // LoadingSV and LoadingFV are set by the background fetch, so the control switches
            // between items and error tip when the fetch finishes.
            rssWC.SetBinding (RSSWidgetControl.InfoVisibilityProperty, binding_LoadingSV);
            Binding binding_LoadingFV = new Binding ("LoadingFV") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rssWC.SetBinding (RSSWidgetControl.ErrorTipVisibilityProperty, binding_LoadingFV);
                
            Binding binding_backgroundColor = new Binding ("backgroundColor") {
                Source = wm,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rssWC.SetBinding (RSSWidgetControl.BackgroundColorProperty, binding_backgroundColor);
        }
        #endregion
        #region 添加RealTimeMediaInfo值
        /// <summary>
        /// Decides which real-time readings are shown from the tokens in the Regular pattern. It
        /// then maps the font style, lets the model convert its style, and copies the fixed text.
        /// </summary>
        public void SetRTMediaBindingValue (WidgetData tagmodel)
        {
            RealTimeMediaInfo rtmInfo = null;
            if (tagmodel.metadata is RealTimeMediaInfo) {
                rtmInfo = (RealTimeMediaInfo)tagmodel.metadata;
            } else if (tagmodel.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)tagmodel.metadata;
                string jsonStr = json.ToString ();
                rtmInfo = iJsonConvert.DeserializeObject<RealTimeMediaInfo> (jsonStr);
                tagmodel.metadata = rtmInfo;
            }

            rtmInfo.IsLoadingInfo = true;
            // Each token is searched across all lines. Example: Regular "$t\n$AH" shows
            // temperature and humidity and collapses every other reading.
            string[] regulars = rtmInfo.Regular.Split ('\n');
            if (regulars.Count () > 0) {
                // Matching is a case-sensitive substring test, so "$AT" and "$t" do not match each
                // other, and "$WS" and "$WD" are separate tokens.
                rtmInfo.TempVisibility = IsStrInList ("$t", regulars) ? Visibility.Visible : Visibility.Collapsed;
                rtmInfo.NoiseVisibility = IsStrInList ("$n", regulars) ? Visibility.Visible : Visibility.Collapsed;
                rtmInfo.WSVisibility = IsStrInList ("$WS", regulars) ? Visibility.Visible : Visibility.Collapsed;
                rtmInfo.WDVisibility = IsStrInList ("$WD", regulars) ? Visibility.Visible : Visibility.Collapsed;
                rtmInfo.AirTempVisibility = IsStrInList ("$AT", regulars) ? Visibility.Visible : Visibility.Collapsed;
                rtmInfo.AirPressureVisibility = IsStrInList ("$AP", regulars) ? Visibility.Visible : Visibility.Collapsed;
                rtmInfo.HumidityVisibility = IsStrInList ("$AH", regulars) ? Visibility.Visible : Visibility.Collapsed;
                rtmInfo.PM25Visibility = IsStrInList ("$PM2.5", regulars) ? Visibility.Visible : Visibility.Collapsed;
                rtmInfo.PM10Visibility = IsStrInList ("$PM10", regulars) ? Visibility.Visible : Visibility.Collapsed;
                rtmInfo.CO2Visibility = IsStrInList ("$CO2", regulars) ? Visibility.Visible : Visibility.Collapsed;
            }
            switch (rtmInfo.TextInfo.Font.Style) {
            case CustomFontStyle.BOLD:
                rtmInfo.FontWeight = FontWeights.Bold;
                rtmInfo.FontStyle = FontStyles.Normal;
                break;
            case CustomFontStyle.ITALIC:
                rtmInfo.FontWeight = FontWeights.Normal;
                rtmInfo.FontStyle = FontStyles.Oblique;
                break;
            case CustomFontStyle.BOLD | CustomFontStyle.ITALIC:
                rtmInfo.FontWeight = FontWeights.Bold;
                rtmInfo.FontStyle = FontStyles.Oblique;
                break;
            case CustomFontStyle.NORMAL:
                rtmInfo.FontWeight = FontWeights.Normal;
                rtmInfo.FontStyle = FontStyles.Normal;
                break;
            }
            rtmInfo.IsTextUnderLine = rtmInfo.TextInfo.Font.IsUnderline;
            // StyleConvertBack runs after the font mapping and underline have been set on the
            // model.
            rtmInfo.StyleConvertBack ();
            rtmInfo.FixedText = rtmInfo.FixedTextInfo.FixedText;
            rtmInfo.IsLoadingInfo = false;
        }

        /// <summary>
        /// Binds the real-time control's section visibilities, style index, position and altitude
        /// visibility, fonts, underline, text colour and temperature label to the model and its
        /// TextInfo.
        /// </summary>
        public void BindingRTMediaProperty (WidgetData wm, RealTimeMediaControl rtmControl)
        {
            RealTimeMediaInfo model = null;
            TextAttributesContent textStyle = null;
            FontContent customFont = null;
            if (wm.metadata is RealTimeMediaInfo) {
                model = (RealTimeMediaInfo)wm.metadata;
                textStyle = model.TextInfo;
                customFont = model.TextInfo.Font;
            } else if (wm.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)wm.metadata;
                string jsonStr = json.ToString ();
                model = iJsonConvert.DeserializeObject<RealTimeMediaInfo> (jsonStr);
                wm.metadata = model;
                textStyle = model.TextInfo;
                customFont = model.TextInfo.Font;
            }
            // _height is taken from the layout height before CalcRTVisible runs, so visibility is
            // calculated for the current widget height. A height such as "12.5" makes
            // Convert.ToInt32 throw FormatException.
            model._height = Convert.ToInt32 (wm.layout.height);
            model.CalcRTVisible ();
            Binding binding_fixedTextV = new Binding ("FixedTextVisibility") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.FixedTextVisibilityProperty, binding_fixedTextV);
            Binding binding_noiseV = new Binding ("NoiseVisibility") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.NoiseVisibilityProperty, binding_noiseV);
            Binding binding_wSV = new Binding ("WSVisibility") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.WindSVisibilityProperty, binding_wSV);
            Binding binding_wDV = new Binding ("WDVisibility") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.WindDVisibilityProperty, binding_wDV);
            Binding binding_airTempV = new Binding ("AirTempVisibility") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.AirTempVisibilityProperty, binding_airTempV);
            Binding binding_airPressureV = new Binding ("AirPressureVisibility") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.AirPressureVisibilityProperty, binding_airPressureV);
            Binding binding_humidityV = new Binding ("HumidityVisibility") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.HumidityVisibilityProperty, binding_humidityV);
            Binding binding_PM25V = new Binding ("PM25Visibility") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.PM25VisibilityProperty, binding_PM25V);
            Binding binding_PM10V = new Binding ("PM10Visibility") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.PM10VisibilityProperty, binding_PM10V);
            Binding binding_CO2V = new Binding ("CO2Visibility") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.CO2VisibilityProperty, binding_CO2V);
            // StyleIndex, PositionVisibility and AltitudeVisibility are read from the model and
            // are not derived in SetRTMediaBindingValue.
            Binding binding_styleIndex = new Binding ("StyleIndex") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.StyleIndexProperty, binding_styleIndex);
            Binding binding_positionV = new Binding ("PositionVisibility") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.PositionVisibilityProperty, binding_positionV);
            Binding binding_altitudeV = new Binding ("AltitudeVisibility") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.AltitudeVisibilityProperty, binding_altitudeV);


            Binding binding_fontFamily = new Binding ("FontFamily") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.FontFamilyProperty, binding_fontFamily);



            Binding binding_fontStyle = new Binding ("FontStyle") {
                Source = model,
                    Mode = BindingMode.TwoWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.FontStyleProperty, binding_fontStyle);
            Binding binding_fontweight = new Binding ("FontWeight") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.FontWeightProperty, binding_fontweight);
            Binding binding_underLine = new Binding ("IsTextUnderLine") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.IsTextUnderLineProperty, binding_underLine);
            // Text colour comes from TextInfo as it was when this method ran.
            Binding binding_textColor = new Binding ("TextColor") {
                Source = textStyle,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.TextColorProperty, binding_textColor);


            Binding binding_temp = new Binding () {
                Source = model,
                Path = new PropertyPath ("TemperatureLable"),
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            rtmControl.SetBinding (RealTimeMediaControl.TempLableProperty, binding_temp);
        }
        #endregion

        #region AutoColor Text
        /// <summary>
        /// Copies the widget size into the colorful text model, then binds content, type, fill
        /// brush, font, colours, stroke, the colourful switch, alignment, offset and spacing to the
        /// model and its ContentInfo parts.
        /// </summary>
        public void BindingCTextMediaProperty (WidgetData wm, ColorfulTextMediaControl ctmControl)
        {
            ColorfulTextMediaInfo model = null;
            if (wm.metadata is ColorfulTextMediaInfo) {
                model = (ColorfulTextMediaInfo)wm.metadata;
            } else if (wm.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)wm.metadata;
                string jsonStr = json.ToString ();
                model = iJsonConvert.DeserializeObject<ColorfulTextMediaInfo> (jsonStr);
                wm.metadata = model;
            }
            // Width is assigned while IsLoadingInfo is true and Height after it is cleared, so
            // only the Height change happens outside the loading state. Both values come from the
            // layout strings through Convert.ToInt32.
            model.IsLoadingInfo = true;
            model.Width = Convert.ToInt32 (wm.layout.width);
            model.IsLoadingInfo = false;
            model.Height = Convert.ToInt32 (wm.layout.height);
            Binding binding_backColor = new Binding ("backgroundColor") {
                Source = wm,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.BackColorProperty, binding_backColor);
            Binding binding_text = new Binding ("Content") {
                Source = model.ContentInfo,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.TextProperty, binding_text);
            Binding binding_type = new Binding ("Type") {
                Source = model.ContentInfo,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.TypeProperty, binding_type);
            // Letter spacing, text colour and stroke settings come from ContentInfo.TextProperty,
            // size and underline from its Font, and alignment and line spacing from
            // ParagraphAttributes.
            Binding binding_wordSpace = new Binding ("LetterSpacing") {
                Source = model.ContentInfo.TextProperty,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.WordSpacingProperty, binding_wordSpace);
            // The fill brush is ImageBrush on the model itself.
            Binding binding_imageBrush = new Binding ("ImageBrush") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.FillProperty, binding_imageBrush);
            Binding binding_textSize = new Binding ("Size") {
                Source = model.ContentInfo.TextProperty.Font,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.FontSizeProperty, binding_textSize);
            Binding binding_textforColor = new Binding ("TextColor") {
                Source = model.ContentInfo.TextProperty,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.TextColorProperty, binding_textforColor);
            Binding binding_isUnderLine = new Binding ("IsUnderline") {
                Source = model.ContentInfo.TextProperty.Font,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.IsUnderlineProperty, binding_isUnderLine);
            Binding binding_fontFamily = new Binding ("FontFamily") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.FontFamilyProperty, binding_fontFamily);
            Binding binding_fontStyle = new Binding ("FontStyle") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.FontStyleProperty, binding_fontStyle);
            Binding binding_fontweight = new Binding ("FontWeight") {
                Source = model,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.FontWeightProperty, binding_fontweight);
            Binding binding_strokeColor = new Binding ("StrokeColor") {
                Source = model.ContentInfo.TextProperty,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.StrokeProperty, binding_strokeColor);
            Binding binding_strokeWidth = new Binding ("StrokeWidth") {
                Source = model.ContentInfo.TextProperty,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.StrokeThicknessProperty, binding_strokeWidth);
            Binding binding_strokeStatus = new Binding ("StrokeEnable") {
                Source = model.ContentInfo.TextProperty,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.StrokeEnableProperty, binding_strokeStatus);
            Binding binding_colorfulStatus = new Binding ("ColorfulEnable") {
                Source = model.ContentInfo.TextProperty,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.ColorfulEnableProperty, binding_colorfulStatus);
            Binding binding_hAlignment = new Binding ("HorizontalAlignment") {
                Source = model.ContentInfo.ParagraphAttributes,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.HAlignmentProperty, binding_hAlignment);
            // OffsetProperty is fed from the YOffset value of ContentInfo.Offset.
            Binding binding_xOffset = new Binding ("YOffset") {
                Source = model.ContentInfo.Offset,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.OffsetProperty, binding_xOffset);

            Binding binding_yAlignment = new Binding ("VerticalAlignment") {
                Source = model.ContentInfo.ParagraphAttributes,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.VAlignmentProperty, binding_yAlignment);

            Binding binding_lineSpace = new Binding ("LineSpacing") {
                Source = model.ContentInfo.ParagraphAttributes,
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            };
            ctmControl.SetBinding (ColorfulTextMediaControl.LineSpacingProperty, binding_lineSpace);
        }
        #endregion

        #region 添加倒计时值
        /// <summary>
        /// Derives the countdown flags from Regular: multi-line on "\n", and the day, hour, minute
        /// and second flags from "$d", "$H", "$m" and "$s". Example: "$d:$H:$m:$s" sets all four,
        /// and "$m:$s" sets only the last two.
        /// </summary>
        public void SetCountdownPropertyValue (WidgetData tagmodel)
        {
            CountdownMediaInfo cmInfo = null;
            if (tagmodel.metadata is CountdownMediaInfo) {
                cmInfo = (CountdownMediaInfo)tagmodel.metadata;
            } else if (tagmodel.metadata is Newtonsoft.Json.Linq.JObject) {
                var json = (Newtonsoft.Json.Linq.JObject)tagmodel.metadata;
                string jsonStr = json.ToString ();
                cmInfo = iJsonConvert.DeserializeObject<CountdownMediaInfo> (jsonStr);
                tagmodel.metadata = cmInfo;
            }

            // A metadata type other than CountdownMediaInfo or JObject leaves cmInfo null, and
            // this line throws.
            cmInfo.IsLoadingInfo = true;
            cmInfo.IsMultiLine = cmInfo.Regular.Contains ("\n");
            cmInfo.IsCheckedD = cmInfo.Regular.Contains ("$d");
            cmInfo.IsCheckedH = cmInfo.Regular.Contains ("$H");
            cmInfo.IsCheckedm = cmInfo.Regular.Contains ("$m");
            cmInfo.IsCheckeds = cmInfo.Regular.Contains ("$s");
            cmInfo.IsLoadingInfo = false;
            // ChangeCountdownDisplay runs after loading ends and after every flag has been set.
            cmInfo.ChangeCountdownDisplay ();
            cmInfo.FixedText = cmInfo.FixedTextInfo.FixedText;
            // Font flags are mapped after the display change, using the same table as the other
            // widgets.
            switch (cmInfo.TextInfo.Font.Style) {
            case CustomFontStyle.BOLD:
                cmInfo.FontWeight = FontWeights.Bold;
                cmInfo.FontStyle = FontStyles.Normal;
                break;
            case CustomFontStyle.ITALIC:
                cmInfo.FontWeight = FontWeights.Normal;
                cmInfo.FontStyle = FontStyles.Oblique;
                break;
            case CustomFontStyle.BOLD | CustomFontStyle.ITALIC:
                cmInfo.FontWeight = FontWeights.Bold;
                cmInfo.FontStyle = FontStyles.Oblique;
                break;
            case CustomFontStyle.NORMAL:
                cmInfo.FontWeight = FontWeights.Normal;
                cmInfo.FontStyle = FontStyles.Normal;
                break;
            }
        }
        #endregion
        #region 添加组件
        /// <summary>
        /// 添加组件
        /// </summary>
        /// <param name="img">组件对象</param>
        /// <param name="tagmodel">保存的数据源</param>
        /// <param name="iCanvas">展示的Canves</param>
        /// <param name="playListModel">播放列表对象</param>
        public void AddImage (Image img, WidgetData tagmodel, Canvas iCanvas, PlayListData playListModel)
        {

            // Nothing is added when the canvas or the image is missing.
            if (iCanvas == null || img == null)
                return;


            // Screen size and drag limits come from the playlist. Example: a 1920x1080 playlist
            // and a 400x300 widget give XMax 1520, YMax 780, WMax 1920 and HMax 1080.
            tagmodel.layout.screenHeight = playListModel.height;
            tagmodel.layout.screenWidth = playListModel.width;
            // Convert.ToInt32 on a double rounds halves to the even integer, so a width of 400.5
            // leaves 1519.5, and XMax becomes 1520.
            tagmodel.layout.XMax = Convert.ToInt32 (tagmodel.layout.screenWidth - CustomConvert.ToDouble (tagmodel.layout.width));
            tagmodel.layout.YMax = Convert.ToInt32 (tagmodel.layout.screenHeight - CustomConvert.ToDouble (tagmodel.layout.height));
            tagmodel.layout.WMax = Convert.ToInt32 (tagmodel.layout.screenWidth - 0);
            tagmodel.layout.HMax = Convert.ToInt32 (tagmodel.layout.screenHeight - 0);

            // Position and size are set directly first. SetBindingToxywh at the end replaces them
            // with two-way bindings to the layout.
            img.SetValue (Canvas.LeftProperty, CustomConvert.ToDouble (tagmodel.layout.x));
            img.SetValue (Canvas.TopProperty, CustomConvert.ToDouble (tagmodel.layout.y));

            img.Width = CustomConvert.ToDouble (tagmodel.layout.width);
            img.Height = CustomConvert.ToDouble (tagmodel.layout.height);
            img.Stretch = Stretch.Fill;
            // Marks the image as selectable and editable through DragControlHelper's attached
            // properties.
            img.SetValue (DragControlHelper.IsSelectableProperty, true);
            img.SetValue (DragControlHelper.IsEditableProperty, true);
            // The image is added to the canvas before its ZIndex is set, and the z-order binding
            // applied next then takes over ZIndex too.
            iCanvas.Children.Add (img);
            img.SetValue (Panel.ZIndexProperty, tagmodel.zOrder);
            SetBindingToxywh (img, tagmodel);
        }
        #endregion

        #region 获取gif宽高
        /// <summary>
        /// Reads a GIF header to get its logical screen size. It returns false, leaving width and
        /// height untouched, when the first three bytes are not "gif" in any letter case.
        /// </summary>
        public bool GetGif (string _imgPath, ref int width, ref int height)
        {
            // FileShare.ReadWrite lets the file be read while another process holds it open for
            // writing. The whole file is copied into memory, but only the first ten bytes are
            // examined.
            FileStream fsTemp = new FileStream (_imgPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            MemoryStream ms = new MemoryStream ();
            fsTemp.CopyTo (ms);
            fsTemp.Close ();

            byte[] bt = new byte[ms.Length];
            ms.Position = 0;
            ms.Read (bt, 0, Convert.ToInt32 (ms.Length));

            //检查图片是否损坏
            if (!Encoding.ASCII.GetString (bt, 0, 3).ToLower ().Equals ("gif")) {
                ms.Dispose ();
                ms.Close ();
                return false;
            }

            // GIF stores the logical screen width and height as 16-bit little-endian values at
            // offsets 6 and 8. A file shorter than ten bytes makes these reads, or the signature
            // check, throw instead of returning false.
            width = BitConverter.ToUInt16 (bt, 6);
            height = BitConverter.ToUInt16 (bt, 8);
            ms.Dispose ();
            ms.Close ();
            return true;
        }


        #endregion

        #region 自制播放列表：计算与获取资源大小
        /// <summary>
        /// 获取自制播放列表的大小
        /// </summary>
        public long GetOwnFileSize (PlayListData model)
        {
            // Sums file sizes, counting each distinct originalDataSource once across all scenes,
            // page widgets and container widgets. Example: two widgets sharing one source of size
            // 5000 plus another of 2000 give 7000.
            long kc = 0;
            // Sources already counted. The lookup is a linear scan, so the work grows with the
            // square of the number of widgets.
            List<string> ori = new List<string> ();
            if (model.sceneItems != null && model.sceneItems.Count > 0) {
                foreach (SceneData sItem in model.sceneItems) {
                    if (sItem.page != null) {
                        if (sItem.page.widgets != null && sItem.page.widgets.Count > 0) {
                            foreach (WidgetData wItem in sItem.page.widgets) {
                                // Widgets with a null, zero or negative filesize are skipped and
                                // do not mark their source as seen.
                                if (wItem.filesize != null && wItem.filesize > 0) {
                                    string mItem = ori.FirstOrDefault (x => x == wItem.originalDataSource);
                                    // A null originalDataSource is never recognised as seen,
                                    // because a match on null also returns null, so every such
                                    // widget is added.
                                    if (mItem == null) {
                                        kc = kc + (long)wItem.filesize;
                                        ori.Add (wItem.originalDataSource);
                                    }
                                }
                            }
                        }
                        if (sItem.page.widgetContainers != null && sItem.page.widgetContainers.Count > 0) {
                            foreach (WidgetContainerData wItem in sItem.page.widgetContainers) {
                                // Container widgets use the same filter and the same seen list, so
                                // a source shared by a page widget and a container widget counts
                                // once.
                                if (wItem.contents.Widgets.Count > 0) {
                                    foreach (WidgetData witem in wItem.contents.Widgets) {
                                        if (witem.filesize != null && witem.filesize > 0) {
                                            string mItem = ori.FirstOrDefault (x => x == witem.originalDataSource);
                                            if (mItem == null) {
                                                kc = kc + (long)witem.filesize;
                                                ori.Add (witem.originalDataSource);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return kc;
        }

		#endregion
		#region 视频转码
		/// <summary>
		/// Stops the conversion started by the most recent video import and FileManager's MD5 work.
		/// It does nothing until a video has been imported on this instance.
		/// </summary>
		public void StopVideoWork ()
		{
			if (fc != null) {
				fc.StopProcss ();
				FileManager.StopMD5 ();
			}
		}
		#endregion
		#region 根据路径初始化组件
		/// <summary>
		/// 根据路径初始化组件
		/// </summary>
		public WidgetData InitWidgetDataByFilePath (string filePath, MediaTypeEnum type)
        {
            // The extension is the text after the last '.', and the title is the text after the
            // last backslash. Example: "D:\media\clip.v2.mp4" gives "mp4" and "clip.v2.mp4". A
            // path with no '.' gives the whole path as its extension.
            var filename = filePath.Split(new char[] { '.' });
            var filesend = filename[filename.Count() - 1];
            var fileName = filePath.Split(new char[] { '\\' });
            var filetitle = fileName[fileName.Count() - 1];
            // The widget starts with name, original path, and the enum name as its type. Each case
            // below adds what that media kind needs, and kinds with empty cases return only these
            // fields.
            WidgetData widget = new WidgetData();
            widget.name = filetitle;
            widget.originalDataSource = filePath;
            widget.type = type.ToString();
            // The personal Media folder is created if it is missing, before any file is copied
            // into it.
            string ownfile = ConfigFileManager.GetValueByKey("PersonalFolder") + "\\" + "Media";
            if (!System.IO.Directory.Exists(ownfile))
            {
                System.IO.Directory.CreateDirectory(ownfile);
            }
            switch (type)
            {
                case MediaTypeEnum.RICH_TEXT://文本
					// The stored name is GetMD5WithFilePath's result plus the original extension,
					// and the file is copied into the Media folder under that name.
					widget.dataSource = FileManager.GetMD5WithFilePath(filePath)+"."+ filesend;
					// Convert.ToInt64 gives 0 for a null setting and throws FormatException for
					// text that is not a whole number.
					widget.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration"));
					widget.filesize = FileManager.GetFileSizeByFilePath(filePath);
					widget.repeatCount = 1;
					// ShowPic is first set to the placeholder and then replaced by GetShowPic,
					// which returns the cached thumbnail or FileManager.GetThumbImage's result.
					widget.ShowPic = ConfigFileManager.PlaceholderPicturePath;
					widget.ShowPic = GetShowPic(widget);
					FileManager.CopyFile(filePath, ownfile + "\\" + widget.dataSource);
					break;
                case MediaTypeEnum.VIDEO://视频
                    // A new converter replaces any earlier one, so StopVideoWork reaches only the
                    // most recent import.
                    fc = new FormatConverter();
					
					// GetMD5WithString of the path names the thumbnail file written into the
					// config folder.
					string name = FileManager.GetMD5WithString (filePath);
                   
                    widget.filesize = FileManager.GetFileSizeByFilePath(filePath);
					widget.dataSource = FileManager.GetMD5WithFilePath(filePath) + "." + filesend;
					widget.repeatCount = 1;
                    widget.ShowPic = ConfigFileManager.VideoEmptyPath;
                    TimeSpan tspan = new TimeSpan();
                    string videopic = ConfigFileManager.VideoEmptyPath;
                    string filepath = ConfigFileManager.ConfigPath + "\\" + name + ".jpg";
					string videoresolution;
					string audioresolution;
					string format;
					string dur;
					bool soundEnable;

					// FFmpegHelper fills in the duration, video and audio resolution, format and
					// sound flag for the file.
					FFmpegHelper.TrpGetVideoInfo (filePath,out dur, out videoresolution , out format , out audioresolution , out soundEnable, 0);
					// A duration that cannot be parsed ends the import: the method returns null,
					// and the video is not copied.
					if (!TimeSpan.TryParse (dur, out tspan)) {
						
						return null;
					}
					
					// A thumbnail is requested only when a video resolution is known. "x" is
					// replaced by "*", so "1920x1080" is passed as "1920*1080".
					if (!string.IsNullOrWhiteSpace (videoresolution)) {
						fc.ConvertImage (filePath, filepath, tspan.ToString (), videoresolution.Replace ("x", "*"));
					}
					videopic = filepath;
                    // Duration is stored in whole seconds, truncated: a parsed "00:01:30.5" gives
                    // 90.
                    widget.duration = (long)tspan.TotalSeconds;
                    // The thumbnail replaces the empty-video picture only if ConvertImage actually
                    // produced the file.
                    if (System.IO.File.Exists(videopic))
                    {
                        widget.ShowPic = videopic;
                    }
                    break;
                case MediaTypeEnum.PICTURE://图片
                    // Pictures get their stored name, size, default duration and repeat count, and
                    // are copied; ShowPic is not set here.
                    widget.dataSource = FileManager.GetMD5WithFilePath(filePath) + "." + filesend;
                    widget.filesize = FileManager.GetFileSizeByFilePath(filePath);
                    widget.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration"));
                    widget.repeatCount = 1;
                    FileManager.CopyFile(filePath, ownfile + "\\" + widget.dataSource);
                    break;
                // Office documents are not copied here; they get an empty OfficeData as metadata.
                case MediaTypeEnum.OfficeControl://office文档
					widget.dataSource = FileManager.GetMD5WithFilePath(filePath) + "." + filesend;
					widget.filesize = FileManager.GetFileSizeByFilePath(filePath);
					widget.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration"));
					widget.repeatCount = 1;
					widget.metadata = new OfficeData();
					break;
                case MediaTypeEnum.SIMPLE_RSS://RSS
					// RSS widgets get a transparent background and a fixed filesize of 1024.
					// dataSource stays null, so GetShowPic looks up a thumbnail with an empty
					// stored name.
					widget.backgroundColor = "#00000000";
					widget.repeatCount = 1;
					widget.filesize = 1 * 1024;
					widget.ShowPic = ConfigFileManager.PlaceholderHtml;
					widget.ShowPic = GetShowPic(widget);
					break;
                case MediaTypeEnum.RT_MEDIA://实时媒体
                    break;
                case MediaTypeEnum.COLORFUL_TEXT://自动变色文本
                    break;
                case MediaTypeEnum.COUNT_TIMER://倒计时
                    break;
                case MediaTypeEnum.SIMPLE_WEATHER://天气
                    break;
                case MediaTypeEnum.DIGITAL_CLOCK://时钟
                    break;
                case MediaTypeEnum.LOCAL_CLOCKHOUR://时分秒
                    break;
                case MediaTypeEnum.PLAYLIST_REFERENCE://播放列表引用
                    break;
                case MediaTypeEnum.PICTURE_GROUP://自制播放列表
                    break;
                case MediaTypeEnum.ANALOG_CLOCK:
                    break;
                case MediaTypeEnum.STREAM_MEDIA://流媒体视频
					// Streaming media is handled like text: copied into the Media folder, plus an
					// empty SteamMediaData as metadata.
					widget.dataSource = FileManager.GetMD5WithFilePath(filePath) + "." + filesend;
					widget.duration = Convert.ToInt64(ConfigFileManager.GetValueByKey("DefaultWidgetDuration"));
					widget.filesize = FileManager.GetFileSizeByFilePath(filePath);
					widget.repeatCount = 1;
					widget.ShowPic = ConfigFileManager.PlaceholderPicturePath;
					widget.ShowPic = GetShowPic(widget);
					Evtavo.Platform.Model.JsonModel.Clock.SteamMediaData steammodel = new Evtavo.Platform.Model.JsonModel.Clock.SteamMediaData();
					widget.metadata = steammodel;
					FileManager.CopyFile(filePath, ownfile + "\\" + widget.dataSource);
					break;
                case MediaTypeEnum.HDMI://采集卡
					// A capture input gets a stored name and a thumbnail lookup but is not copied,
					// with the same transparent background and 1024 size as RSS.
					widget.dataSource = FileManager.GetMD5WithFilePath(filePath) + "." + filesend;
					widget.backgroundColor = "#00000000";
					widget.repeatCount = 1;
					widget.filesize = 1 * 1024;
					widget.ShowPic = ConfigFileManager.PlaceholderHDMI;
					widget.ShowPic = GetShowPic(widget);
					break;
                case MediaTypeEnum.PUSH_LIVE_VEDIO://流媒体推送
                    break;
                case MediaTypeEnum.WidgetContainer://组件容器
                    break;
                case MediaTypeEnum.YingSi:
                    break;
                case MediaTypeEnum.DaHua:
                    break;
                case MediaTypeEnum.Unknown:
                    break;
                case MediaTypeEnum.Unknown1:
                    break;
                case MediaTypeEnum.Unknown2:
                    break;
                case MediaTypeEnum.Overall:
                    break;
                default:
                    break;
            }
            
            // Returns the widget even for kinds that added nothing; only the VIDEO path can return
            // null.
            return widget;
        }
        #endregion
        #region 根据条件初始化组件XYWH
        /// <summary>
        /// 初始化组件的XYWH
        /// </summary>
		public WidgetData InitWidgetData (MediaTypeEnum mediaType, int w, int h, Evtavo.Platform.Source.JsonModel.layout layout = null)
        {
            // Builds a widget for a media type that has no file. It gets default duration, repeat
            // count 1 and filesize 1024. Any exception, such as a non-numeric default duration,
            // makes the method return null.
            try {
                WidgetData widget = new WidgetData ();

                // Without a layout, one is made by PlaylistTmpBLL's TextLayout for the given width
                // and height. A supplied layout object is used as it is, not copied.
                if (layout == null) {
                    Evtavo.Platform.Source.JsonModel.layout lay = PlaylistTmpBLL.GetInstance (null).TextLayout (w, h);
                    widget.layout = lay;
                } else {
                    widget.layout = layout;
                }


                widget.type = mediaType.ToString ();
                widget.duration = Convert.ToInt64 (ConfigFileManager.GetValueByKey ("DefaultWidgetDuration"));
                widget.repeatCount = 1;
                widget.filesize = 1 * 1024;
                switch (mediaType) {
                case MediaTypeEnum.RICH_TEXT:
                    break;
                case MediaTypeEnum.VIDEO:
                    break;
                case MediaTypeEnum.PICTURE:
                    break;
                case MediaTypeEnum.OfficeControl:
                    break;
                case MediaTypeEnum.SIMPLE_RSS:
                    break;
                case MediaTypeEnum.RT_MEDIA:
                    break;
                case MediaTypeEnum.COLORFUL_TEXT:
                    break;
                case MediaTypeEnum.COUNT_TIMER:
                    break;
                case MediaTypeEnum.SIMPLE_WEATHER:
                    break;
                case MediaTypeEnum.DIGITAL_CLOCK:
                    break;
                case MediaTypeEnum.LOCAL_CLOCKHOUR:
                    break;
                case MediaTypeEnum.PLAYLIST_REFERENCE:
                    break;
                case MediaTypeEnum.PICTURE_GROUP:
                    break;
                case MediaTypeEnum.ANALOG_CLOCK:
                    break;
                case MediaTypeEnum.STREAM_MEDIA:
                    // Only streaming media gets more: a localized name from the resources and an
                    // empty SteamMediaData as metadata.
                    widget.name = ResourceDictionaryManager.GetResource ("Widget_Steaming").ToString ();
                    Evtavo.Platform.Model.JsonModel.Clock.SteamMediaData steammodel = new Evtavo.Platform.Model.JsonModel.Clock.SteamMediaData ();
                    widget.metadata = steammodel;
                    break;
                case MediaTypeEnum.HDMI:
                    break;
                case MediaTypeEnum.PUSH_LIVE_VEDIO:
                    break;
                case MediaTypeEnum.WidgetContainer:
                    break;
                case MediaTypeEnum.YingSi:
                    break;
                case MediaTypeEnum.DaHua:
                    break;
                default:
                    break;
                }
                return widget;
            } catch (Exception) {
                return null;
            }
        }

        #endregion

        #region 天气信息处理

        #region 获取气象API方式请求
        /// <summary>
        /// 获取气象API方式请求
        /// </summary>
        private void GetWeatherValue ()
        {
            // Wraps the shared weatherMediaInfo in GetWeatherInfoOnArea and asks it for the
            // weather. The field has to be set first, which SetWeatherBingingValue does before
            // every call here.
            MediaDataBLL.WeatherMedia.GetWeatherInfoOnArea gwiOnArea = new MediaDataBLL.WeatherMedia.GetWeatherInfoOnArea (weatherMediaInfo);
            gwiOnArea.GetWeatherValue ();
        }

        #endregion

        #region 处理只有城市名字时再作城市code转换
        /// <summary>
        /// 处理只有城市名字时再作城市code转换
        /// </summary>
        private void SetOldProtocolInfo (CityItemInfo item)
        {
            // Walks country, then province, then city, and stops at the first city whose name and
            // country both match the given item. The code is ChinaCode when the country name is
            // "中国" and WeatherCode otherwise.
            foreach (var countryItem in CityInfoManager.AreaFileInfo.CountryList) {
                foreach (var provinceItem in countryItem.ProvinceList) {
                    foreach (var cityItem in provinceItem.CityList) {
                        if (item.City == cityItem.Name && item.Country == countryItem.Name) {
                            weatherMediaInfo.AreaAttribute.Country = countryItem.Name;
                            weatherMediaInfo.AreaAttribute.Province = provinceItem.Name;
                            weatherMediaInfo.AreaAttribute.CityCode = countryItem.Name == "中国" ? (cityItem.ChinaCode) : cityItem.WeatherCode;
                            return;
                        }
                    }
                }
            }
            // With no match, the three area fields are cleared to empty strings instead of keeping
            // old values.
            weatherMediaInfo.AreaAttribute.Country = "";
            weatherMediaInfo.AreaAttribute.Province = "";
            weatherMediaInfo.AreaAttribute.CityCode = "";
        }
        /// <summary>
        /// 处理只有城市名字时再作城市code转换
        /// </summary>
        private void SetOldProtocolInfo ()
        {
            // Same walk, matched on the stored city name only, so a city name that appears in
            // several countries resolves to the first one in list order.
            foreach (var countryItem in CityInfoManager.AreaFileInfo.CountryList) {
                foreach (var provinceItem in countryItem.ProvinceList) {
                    foreach (var cityItem in provinceItem.CityList) {
                        if (weatherMediaInfo.AreaAttribute.City == cityItem.Name) {
                            weatherMediaInfo.AreaAttribute.Country = countryItem.Name;
                            weatherMediaInfo.AreaAttribute.Province = provinceItem.Name;
                            weatherMediaInfo.AreaAttribute.CityCode = countryItem.Name == "中国" ? (cityItem.ChinaCode) : cityItem.WeatherCode;
                            return;
                        }
                    }
                }
            }
            // With no match, Country, Province and CityCode are cleared, so the request that
            // follows runs without an area code.
            weatherMediaInfo.AreaAttribute.Country = "";
            weatherMediaInfo.AreaAttribute.Province = "";
            weatherMediaInfo.AreaAttribute.CityCode = "";
        }
        #endregion

        #endregion

        #region 文字格式展示那块天气字段对不上的处理
        /// <summary>
        /// True when any line contains str as a case-sensitive substring; an empty array gives
        /// false.
        /// </summary>
        private bool IsStrInList (string str, string[] strList)
        {
            for (int i = 0; i < strList.Count (); i++) {
                if (strList[i].Contains (str)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same search, also reporting the first matching line's index, or -1 when no line matches.
        /// index is always assigned, so callers can test it even when the result is false.
        /// </summary>
        private bool IsStrInList (string str, string[] strList, out int index)
        {
            index = -1;
            for (int i = 0; i < strList.Count (); i++) {
                if (strList[i].Contains (str)) {
                    index = i;
                    return true;
                }
            }
            return false;
        }

        #endregion
    }
}

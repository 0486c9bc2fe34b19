/*
 * Code-behind for the HDMI source settings panel, which keeps a custom width and height inside the
 * limits in the view model's HdmiInfo and trims the frame-rate list to what those limits allow.
 * When the width or height box loses focus, control passes to CalculateFrameRate. It clamps the
 * edited dimension to the minimum, the maximum and the bandwidth budget, and checks the pixel
 * clock from TimingCalculationsHelper. It then removes frame rates that are too high and writes
 * the dimension back, rounded down to an even number. Key-up handlers show a "min-max" hint while
 * a box is empty and set the Is*Tip flags that the focus handlers and CalculateFrameRate read.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Evtavo.Platform.DAL.Player.Access;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.Helper;
using Evtavo.ViPlex.Express.ScreenCtrl.View;
using Evtavo.ViPlex.Express.ScreenCtrl.View.VideoSource;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.VideoSource;
using Evtavo.ViPlex.Express.Views.Controls;
using Evtavo.ViPlex.Express.Views.Controls.Common;
using Evtavo.Platform.Global;

namespace Evtavo.ViPlex.Express.ScreenCtrl.Control.VideoSource {
    /// <summary>
    /// UC_HDMIConfig.xaml 的交互逻辑
    /// </summary>
    public partial class UC_HDMIConfig {
        /// <summary>
        /// Captured once from DataContext in the constructor. Only the auto and custom mode
        /// handlers use this cached reference; every other handler reads DataContext again on each
        /// call.
        /// </summary>
        private HDMIConfigViewModel _vm;

        public UC_HDMIConfig() {
            InitializeComponent();
            _vm = DataContext as HDMIConfigViewModel;
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e) {
        }

        /// <summary>
        /// ShowDialog blocks this handler until the help window closes.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e) {
            var helpWindow = new ResolutionHelpWindow();
            helpWindow.ShowDialog();
        }

        private void AutoButtonChecked(object sender, RoutedEventArgs e) {
            _vm?.SetVideoSouthMode(VideoSouthModes.AUTO);
        }

        private void CustomButtonChecked(object sender, RoutedEventArgs e) {
            _vm?.SetVideoSouthMode(VideoSouthModes.CUSTOM);
        }

        /// <summary>
        /// 跳转
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Hyperlink_Click(object sender, RoutedEventArgs e) {
            try {
                // Climbs the visual tree, starting from the parent of UC_HDMIConfigWindow.Parent,
                // until it reaches a Window or the root.
                var parent = VisualTreeHelper.GetParent(UC_HDMIConfigWindow.Parent);
                while (parent != null && parent as Window == null) {
                    parent = VisualTreeHelper.GetParent(parent);
                }

                // The window found is cast to CtrlMainBoard. A different window type throws, and
                // the empty catch then leaves the page unchanged.
                if (parent is Window) {
                    // 获取页面对象
                    var parentWindow = (CtrlMainBoard) parent;
                    // 获取页面的视图模型对象
                    var mainBoardVm = (CtrlMainBoardViewModel) parentWindow.DataContext;
                    // 切换页面到终端升级
                    mainBoardVm.SelectedViewIndex = Convert.ToInt32(NavigatorEnum.TerminalUpgrade);
                }
            } catch (Exception) {
            }
        }

        /// <summary>
        /// PART_TextBox is the inner text box of the NumericControl. If the box is empty, the tip
        /// flag is set and the width is parked below the minimum without any recalculation.
        /// Otherwise, or when no inner box is found, CalculateFrameRate runs with isWidth true.
        /// </summary>
        private void WidthV2_LostFocus(object sender, RoutedEventArgs e) {
            NumericControl numericControl = sender as NumericControl;
            NumbiricTextBox numbiricTextBox = numericControl.GetChild("PART_TextBox") as NumbiricTextBox;
            if (numbiricTextBox != null) {
                HDMIConfigViewModel hdmiConfigViewModel = DataContext as HDMIConfigViewModel;
                hdmiConfigViewModel.IsWidthV2Tip = string.IsNullOrEmpty(numbiricTextBox.Text);
                numericControl.IsCanNull = true;
                numbiricTextBox.IsCanNull = true;
                if (hdmiConfigViewModel.IsWidthV2Tip) {
                    hdmiConfigViewModel.WidthV2 = hdmiConfigViewModel.HdmiInfo.minWidth - 1; // 比最小宽度小即可
                    // Cleared after the assignment, so whatever the new WidthV2 value put into the
                    // box is wiped and the box stays empty.
                    numbiricTextBox.Text = "";
                } else {
                    CalculateFrameRate(true);
                }
                return;
            }

            CalculateFrameRate(true);
        }

        /// <summary>
        /// Mirror of WidthV2_LostFocus for height. It uses minHeight for the placeholder and calls
        /// CalculateFrameRate with isWidth false, so only the height is adjusted.
        /// </summary>
        private void HeightV2_LostFocus(object sender, RoutedEventArgs e) {
            NumericControl numericControl = sender as NumericControl;
            NumbiricTextBox numbiricTextBox = numericControl.GetChild("PART_TextBox") as NumbiricTextBox;
            if (numbiricTextBox != null) {
                HDMIConfigViewModel hdmiConfigViewModel = DataContext as HDMIConfigViewModel;
                hdmiConfigViewModel.IsHeightV2Tip = string.IsNullOrEmpty(numbiricTextBox.Text);
                numericControl.IsCanNull = true;
                numbiricTextBox.IsCanNull = true;
                if (hdmiConfigViewModel.IsHeightV2Tip) {
                    hdmiConfigViewModel.HeightV2 = hdmiConfigViewModel.HdmiInfo.minHeight - 1; // 比最小高度小即可
                    numbiricTextBox.Text = "";
                } else {
                    CalculateFrameRate(false);
                }
                return;
            }

            CalculateFrameRate(false);
        }

        /// <summary>
        /// 计算频率
        /// </summary>
        /// <param name="isWidth"></param>
        private void CalculateFrameRate(bool isWidth = false) {
            // Any exception, such as a Member string that does not parse or an empty SourceFPSList
            // in First(), is appended with its stack trace to the failure log and does not reach
            // the UI.
            try {
                HDMIConfigViewModel hdmiConfigViewModel = DataContext as HDMIConfigViewModel;
                if (hdmiConfigViewModel != null) {
                    // Local copies. Only the dimension being edited (chosen by isWidth) is written
                    // back at the end; the other one is used only for the calculations.
                    int tWidth = hdmiConfigViewModel.WidthV2;
                    int tHeight = hdmiConfigViewModel.HeightV2;
                    if (hdmiConfigViewModel.SelectedSourceFPS == null) {
                        hdmiConfigViewModel.SelectedSourceFPS = hdmiConfigViewModel.SourceFPSList.First();
                    }
                    var rateStr = hdmiConfigViewModel.SelectedSourceFPS.Member;
                    // The rate is truncated to an integer, so a Member of "59.94" gives 59.
                    int rate = (int)double.Parse(rateStr);

                    // 调用刷新列表
                    hdmiConfigViewModel.RefreshList(false, false, true, false);
                    // 重新设置选中的帧率
                    Application.Current.Dispatcher.Invoke(() => {
                        // rateStr was read before the refresh, and the match is by Member string.
                        // If that string is no longer in the list, the selection becomes null, and
                        // the next call falls back to the first entry.
                        hdmiConfigViewModel.SelectedSourceFPS =
                            hdmiConfigViewModel.SourceFPSList.FirstOrDefault(x => x.Member == rateStr);
                    });

                    // 1. 输入源最大带宽约束
                    AdvanceFeatureManager.HdmiInfo hdmiInfo = hdmiConfigViewModel.HdmiInfo;
                    // 值大于0时有效
                    int bandWith = hdmiInfo.load == 0 ? int.MaxValue : hdmiInfo.load;
                    // The bandWith value above caps width × height, not the clock. A load of 0
                    // means no cap, and a pixelUpperLimit of 0 likewise means no pixel clock cap.
                    int deepth = 0;
                    double formatType = 0;
                    string timeType = hdmiInfo.algorithmType;
                    // 值大于0时有效
                    int maxPixel = hdmiInfo.pixelUpperLimit == 0 ? int.MaxValue : hdmiInfo.pixelUpperLimit;

                    // sourceDepth codes 0 to 3 give 8, 10, 12 and 16 bits. Any other code leaves
                    // deepth at 0.
                    switch (hdmiInfo.sourceDepth) {
                        case 0:
                            deepth = 8;
                            break;
                        case 1:
                            deepth = 10;
                            break;
                        case 2:
                            deepth = 12;
                            break;
                        case 3:
                            deepth = 16;
                            break;
                    }

                    // colorSpace codes 0 and 2 give a factor of 3, code 1 gives 2, code 3 gives
                    // 1.5, and code 4 or an unknown code gives 0. The factor is passed to the
                    // timing helpers together with deepth.
                    switch (hdmiInfo.colorSpace) {
                        case 0:
                            formatType = 3;
                            break;
                        case 1:
                            formatType = 2;
                            break;
                        case 2:
                            formatType = 3;
                            break;
                        case 3:
                            formatType = 1.5d;
                            break;
                        case 4:
                            formatType = 0;
                            break;
                    }
                    // 判断最大宽度
                    int maxWidth = hdmiInfo.maxWidth == 0 ? 4096 : hdmiInfo.maxWidth;
                    // Zero limits fall back to a range of 16 to 4096. For example, 5000 becomes
                    // 4096 and 10 becomes 16.
                    tWidth = tWidth > maxWidth ? maxWidth : tWidth;

                    // 判断最小宽度
                    int minWidth = hdmiInfo.minWidth == 0 ? 16 : hdmiInfo.minWidth;
                    tWidth = tWidth < minWidth ? minWidth : tWidth;

                    // 判断最大高度
                    int maxHeight = hdmiInfo.maxHeight == 0 ? 4096 : hdmiInfo.maxHeight;
                    // Height is clamped the same way as width, with the same 16 to 4096 fallback.
                    tHeight = tHeight > maxHeight ? maxHeight : tHeight;

                    // 判断最小高度
                    int minHeight = hdmiInfo.minHeight == 0 ? 16 : hdmiInfo.minHeight;
                    tHeight = tHeight < minHeight ? minHeight : tHeight;

                    // Only the edited dimension shrinks to fit the budget. Example: with load
                    // 8294400, height 2160 and width 4096, the area 8847360 is over the budget, so
                    // width becomes 8294400 / 2160 = 3840.
                    if (isWidth) {
                        if (tWidth * tHeight > bandWith) {
                            tWidth = bandWith / tHeight;
                        }
                    } else {
                        if (tWidth * tHeight > bandWith) {
                            tHeight = bandWith / tWidth;
                        }
                    }

                    // 2. 维持组装宽高
                    // 根据当前宽高频率获取像素时钟
                    double pixClock = TimingCalculationsHelper.getPixClock(tWidth, tHeight, rate, deepth, formatType,
                        timeType, false, false, false);
                    // A non-positive pixel clock skips both the frame-rate trimming and the
                    // dimension correction.
                    if (pixClock > 0) {
                        // 判断是否超出了上限
                        if (pixClock <= maxPixel) {
                            // 获取最大帧率
                            int maxRate = TimingCalculationsHelper.getMaxVFreq(tWidth, tHeight, maxPixel, deepth,
                                formatType, timeType, false, false, false);
                            // The loop runs backwards so that removing an entry does not shift
                            // entries still to be visited. Example: with maxRate 60, entries such
                            // as "75" and "120" are dropped.
                            for (int i = hdmiConfigViewModel.SourceFPSList.Count - 1; i >= 0; i--) {
                                if ((int)double.Parse(hdmiConfigViewModel.SourceFPSList[i].Member) > maxRate) {
                                    hdmiConfigViewModel.SourceFPSList
                                        .Remove(hdmiConfigViewModel.SourceFPSList[i]);
                                }
                            }
                        } else {
                            // The clock is over the limit, so the current rate is kept and the
                            // edited dimension shrinks to the largest value the helper allows at
                            // that rate. A non-positive result leaves the dimension as it was.
                            if (isWidth) {
                                // 如果是宽度计算，固定频率与高度计算目标高度，计算最大宽度
                                int maxWidthByFrame = TimingCalculationsHelper.getMaxHPixs(tHeight, rate,
                                    maxPixel, deepth, formatType, timeType, false, false, false);
                                if (maxWidthByFrame > 0) {
                                    tWidth = maxWidthByFrame;
                                }
                            } else {
                                // 如果是高度计算，固定频率与宽度计算目标宽度，计算最大高度
                                int maxHeightByFrame = TimingCalculationsHelper.getMaxVPixs(tWidth, rate,
                                    maxPixel, deepth, formatType, timeType, false, false, false);
                                if (maxHeightByFrame > 0) {
                                    tHeight = maxHeightByFrame;
                                }
                            }

                            // 根据宽高重新设置刷新率的上限
                            for (int i = hdmiConfigViewModel.SourceFPSList.Count - 1; i >= 0; i--) {
                                // Rates above the current one are removed, so the current rate
                                // becomes the highest choice left.
                                if ((int)double.Parse(hdmiConfigViewModel.SourceFPSList[i].Member) > rate) {
                                    hdmiConfigViewModel.SourceFPSList
                                        .Remove(hdmiConfigViewModel.SourceFPSList[i]);
                                }
                            }
                        }
                    }

                    // 赋值，宽度
                    if (isWidth) {
                        // The value is rounded down to an even number, so 1921 is written as 1920.
                        // Nothing is written while the box is flagged empty.
                        if (!hdmiConfigViewModel.IsWidthV2Tip) {
                            if (tWidth % 2 != 0) {
                                // 显示根据约束处理后的宽度信息
                                hdmiConfigViewModel.WidthV2 = tWidth - 1;
                            } else {
                                // 显示根据约束处理后的宽度信息
                                hdmiConfigViewModel.WidthV2 = tWidth;
                            }
                        }
                    } else {
                        // 赋值，高度
                        if (!hdmiConfigViewModel.IsHeightV2Tip) {
                            // Height is made even the same way, so 1081 is written as 1080.
                            if (tHeight % 2 != 0) {
                                // 显示根据约束处理后的高度信息
                                hdmiConfigViewModel.HeightV2 = tHeight - 1;
                            } else {
                                // 显示根据约束处理后的高度信息
                                hdmiConfigViewModel.HeightV2 = tHeight;
                            }
                        }
                    }
                }
            } catch (Exception e) {
                // 记录高可用日志
                FileManager.WriteToFileAppend(Evtavo.Platform.Global.DataUtil.ExeFailLogPath,
                    $"CalculateFrameRate Exception {e.Message}\n{e.StackTrace}");
            }
        }

        /// <summary>
        /// Runs on every key release. An empty box with nonzero limits shows a hint such as
        /// "16-4096" and sets IsWidthV2Tip. Any text clears the flag. An empty box with a zero
        /// limit leaves the flag as it was.
        /// </summary>
        private void WidthV2_KeyUp(object sender, KeyEventArgs e) {
            NumericControl numericControl = sender as NumericControl;
            NumbiricTextBox numbiricTextBox = numericControl.GetChild("PART_TextBox") as NumbiricTextBox;
            HDMIConfigViewModel hdmiConfigViewModel_WidthV2 = DataContext as HDMIConfigViewModel;
            if (numbiricTextBox != null && string.IsNullOrEmpty(numbiricTextBox.Text)) {
                if (hdmiConfigViewModel_WidthV2.HdmiInfo != null && hdmiConfigViewModel_WidthV2.HdmiInfo.minWidth != 0 &&
                    hdmiConfigViewModel_WidthV2.HdmiInfo.maxWidth != 0) {
                    // 显示宽度提示
                    hdmiConfigViewModel_WidthV2.WidthV2Tip =
                        $"{hdmiConfigViewModel_WidthV2.HdmiInfo.minWidth}-{hdmiConfigViewModel_WidthV2.HdmiInfo.maxWidth}";
                    hdmiConfigViewModel_WidthV2.IsWidthV2Tip = true;
                }
            } else {
                hdmiConfigViewModel_WidthV2.IsWidthV2Tip = false;
            }
        }

        /// <summary>
        /// Height counterpart of WidthV2_KeyUp. It builds the hint from minHeight and maxHeight.
        /// </summary>
        private void HeightV2_KeyUp(object sender, KeyEventArgs e) {
            NumericControl numericControl = sender as NumericControl;
            NumbiricTextBox numbiricTextBox = numericControl.GetChild("PART_TextBox") as NumbiricTextBox;
            HDMIConfigViewModel hdmiConfigViewModel_HeightV2 = DataContext as HDMIConfigViewModel;
            if (numbiricTextBox != null && string.IsNullOrEmpty(numbiricTextBox.Text)) {
                if (hdmiConfigViewModel_HeightV2.HdmiInfo != null &&
                    hdmiConfigViewModel_HeightV2.HdmiInfo.minHeight != 0 &&
                    hdmiConfigViewModel_HeightV2.HdmiInfo.maxHeight != 0) {
                    // 显示高度提示
                    hdmiConfigViewModel_HeightV2.HeightV2Tip =
                        $"{hdmiConfigViewModel_HeightV2.HdmiInfo.minHeight}-{hdmiConfigViewModel_HeightV2.HdmiInfo.maxHeight}";
                    hdmiConfigViewModel_HeightV2.IsHeightV2Tip = true;
                }
            } else {
                hdmiConfigViewModel_HeightV2.IsHeightV2Tip = false;
            }
        }
    }
}

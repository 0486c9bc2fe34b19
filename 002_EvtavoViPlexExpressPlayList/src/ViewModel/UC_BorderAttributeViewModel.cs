/*
 * Edits a border's style, width, background color and effect speed through a bound Border object.
 * The constructor subscribes the model to its own PropertyChanged, fills the border-type list and
 * selects its first entry. LoadedData, run by the Loaded command, copies the saved BorderData back
 * into the selection and speed properties. Each of those assignments re-enters
 * ModelPropertyChanged, which writes width, background, image sources, style and speed back into
 * BorderData. BorderData must be assigned before Loaded runs, or only the selection-side
 * properties change.
 */
using Evtavo.Platform.Global;
using Microsoft.Practices.Composite.Presentation.Commands;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.Source.Data;
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class UC_BorderAttributeViewModel : ScrollBaseModel
    {
        private Border _borderData;
        public Border BorderData
        {
            get { return _borderData; }
            set { SetProperty(ref _borderData, value, nameof(BorderData)); }
        }

        /// <summary>
        /// Width kept while the "no border" style (Mvalue 0) is selected, so it can be put back
        /// when a real style is picked again; -1 means nothing is kept.
        /// </summary>
        private int TempBorderWidth { get; set; } = -1;

        /// <summary>
        /// Starts true, so the "has border" option reads as set until a view changes it.
        /// </summary>
        private bool _isChecked = true;

        public UC_BorderAttributeViewModel()
        {
            // Subscribed before SelectedBorderType is first set, so that first selection already
            // goes through the handler; BorderData is still null then, so only IsHasBorder and
            // SelectedImage change.
            this.PropertyChanged += ModelPropertyChanged;
            BorderTypeList = new ObservableCollection<MemberValue>(new MemberValue().GetBorderType());
            SelectedBorderType = BorderTypeList.FirstOrDefault();
            // Starts the move type at the value of the first ScrollType2 entry.
            SelectedMoveType = (ScrollType2.FirstOrDefault()?.Mvalue).Value;
        }
        public void LoadedData()
        {
            //回显边框类型
            if (BorderData != null)
            {
                // Matches the stored Style against the list; assigning it re-runs the border-type
                // handler, which can rewrite BorderData's width and background. If no entry
                // matches, the selection becomes null and the handler leaves BorderData alone.
                SelectedBorderType = BorderTypeList.FirstOrDefault(x => x.Mvalue == BorderData.Style);
                IsPxVisible = BorderData.Effects.SpeedByPixelEnable;
                // IsPxVisible picks which field receives the stored speed: SpeedPx in pixel mode,
                // SpeedLevel otherwise, with ScrollSpeedType1 set to 1 or 0 to match.
                if (IsPxVisible)
                {
                    ScrollSpeedType1 = 1;
                    SpeedPx = BorderData.Effects.Speed;
                }
                else
                {
                    ScrollSpeedType1 = 0;
                    SpeedLevel = BorderData.Effects.Speed;
                    // A stored speed above 5 is not a valid level here and is shown as level 2.
                    // Because the SpeedLevel handler copies the level into Effects.Speed, a loaded
                    // speed of 8 also becomes 2 in BorderData.
                    if (BorderData.Effects.Speed > 5)
                    {
                        SpeedLevel = 2;
                    }
                }
                // Style 0 means no border, so the width is forced to 0, as the handler does when
                // that style is picked.
                if(BorderData.Style == 0)
                {
                    BorderData.Width = 0;
                }
            }
        }


        private string TempBorderBackgroud { get; set; }

        private void ModelPropertyChanged(object sender, EventArgs e)
        {
            // The cast relies on the event always carrying PropertyChangedEventArgs, which holds
            // for PropertyChanged.
            var text = ((System.ComponentModel.PropertyChangedEventArgs)e).PropertyName;
            
                switch (text)
                {
                    case nameof(SelectedBorderType):
                        {
                            if (SelectedBorderType != null)
                            {
                                // Mvalue 0 is "no border": the current width is kept in
                                // TempBorderWidth and zeroed, and the background is made fully
                                // transparent.
                                if (SelectedBorderType.Mvalue == 0)
                                {
                                    if (BorderData != null)
                                    {
                                        TempBorderWidth = (int)BorderData.Width;
                                        BorderData.Width = 0;
                                        // The background is saved only when nothing is saved yet,
                                        // so switching to "no border" twice does not overwrite the
                                        // real color with the transparent one.
                                        if (string.IsNullOrWhiteSpace(BorderData.TempBorderBackgroud))
                                        {
                                            BorderData.TempBorderBackgroud = BorderData.BackgroundColor;
                                        }
                                        BorderData.BackgroundColor = "#00000000";
                                    }
                                    IsHasBorder = false;
                                }
                                else
                                {
                                    if (BorderData != null)
                                    {
                                        BorderData.OriginalBorderSource = SelectedBorderType.ImagePath;
                                        // Restores a kept width and clears the slot. Example:
                                        // width 3, pick style 0 (kept 3, width 0), then pick style
                                        // 2, and the width is 3 again.
                                        if (TempBorderWidth > 0)
                                        {
                                            BorderData.Width = TempBorderWidth;
                                            TempBorderWidth = -1;
                                        }
                                        else
                                        {
                                            // Reached only when TempBorderWidth is 0 or below, so
                                            // the slot becomes 1 and a width under 1 is raised to
                                            // 1; a border of width 0 left by LoadedData shows as
                                            // 1.
                                            if (TempBorderWidth < 1)
                                            {
                                                TempBorderWidth = 1;
                                                if (BorderData.Width < 1)
                                                {
                                                    BorderData.Width = TempBorderWidth;
                                                }
                                            }
                                            else
                                            {
                                                TempBorderWidth = (int)BorderData.Width;
                                            }
                                        }
                                        BorderData.BorderSource = SelectedBorderType.ImagePath;
                                        // An image-based style takes its width from the image's
                                        // pixel height, truncated to int (an image 12.0 pixels
                                        // high gives width 12). Width and color editing are turned
                                        // off, and the background is saved once and made
                                        // transparent.
                                        if (!string.IsNullOrWhiteSpace(SelectedBorderType.ImagePath))
                                        {
                                            BorderData.Width = (int)Evtavo.Platform.Global.FileManager.GetImage(SelectedBorderType.ImagePath).Height;
                                            IsBorderWidthEnabled = false;
                                            IsPreBorderColor = false;
                                            if (string.IsNullOrWhiteSpace(BorderData.TempBorderBackgroud))
                                            {
                                                BorderData.TempBorderBackgroud = BorderData.BackgroundColor;
                                            }
                                            BorderData.BackgroundColor = "#00000000";
                                        }
                                        else
                                        {
                                            // A plain style turns width and color editing back on
                                            // and restores a saved background. The saved value is
                                            // then cleared so the next switch saves the current
                                            // color.
                                            IsBorderWidthEnabled = true;
                                            IsPreBorderColor = true;
                                            if (!string.IsNullOrWhiteSpace(BorderData.TempBorderBackgroud))
                                            {
                                                BorderData.BackgroundColor = BorderData.TempBorderBackgroud;
                                                BorderData.TempBorderBackgroud = null;
                                            }
                                        }


                                    }
                                    IsHasBorder = true;
                                }


                                // SelectedImage follows the selection even when BorderData is
                                // null.
                                SelectedImage = SelectedBorderType.ImagePath;
                                if (BorderData != null)
                                {
                                    // Style is written last, so BorderData's Style matches the
                                    // entry that just drove the width and background changes.
                                    BorderData.Style = SelectedBorderType.Mvalue;
                                }

                            }
                        }
                        break;
                    case nameof(SelectedMoveType):
                        break;
                    // SpeedLevel and SpeedPx share the single Effects.Speed field, so each writes
                    // only when IsPxVisible selects its mode; the value in the other mode's field
                    // does not overwrite the stored speed.
                    case nameof(SpeedLevel):
                        if (!IsPxVisible)
                        {
                            BorderData.Effects.Speed = SpeedLevel;
                        }
                        break;
                    case nameof(SpeedPx):
                        if (IsPxVisible)
                        {
                            BorderData.Effects.Speed = SpeedPx;
                        }
                        break;
                    case nameof(ScrollSpeedType1):
                        break;
                }
            
        }
      
        /// <summary>
        /// 选择的图片文字
        /// </summary>
        private string _selectedImage;
        public string SelectedImage
        {
            get { return _selectedImage; }
            set { SetProperty(ref _selectedImage, value, nameof(SelectedImage)); }
        }

        

        private int _selectedMoveType;
        /// <summary>
        ///移动类型选择绑定值
        /// </summary>
        public int SelectedMoveType
        {
            get
            {
                return _selectedMoveType;
            }

            set
            {
                SetProperty(ref _selectedMoveType, value, nameof(SelectedMoveType));
            }
        }

        
        private Brush _borderBackgroundColor;
        /// <summary>
        /// 边框背景颜色
        /// </summary>
        public Brush BorderBackgroundColor
        {
            get { return _borderBackgroundColor; }
            set { SetProperty(ref _borderBackgroundColor, value, nameof(BorderBackgroundColor)); }
        }


        /// <summary>
        /// 滚动速度类型
        /// </summary>
        private MemberValue _scrollSpeedType;
       
        public MemberValue ScrollSpeedType
        {
            get
            {
                return _scrollSpeedType;
            }

            set
            {
                SetProperty(ref _scrollSpeedType, value, nameof(ScrollSpeedType));
            }
        }
        /// <summary>
        /// 边框类型
        /// </summary>
        private MemberValue _selectedBorderType;
       
        public MemberValue SelectedBorderType
        {
            get
            {
                return _selectedBorderType;
            }

            set
            {
                SetProperty(ref _selectedBorderType, value, nameof(SelectedBorderType));
            }
        }

        private bool _isBorderWidthEnabled;
        /// <summary>
        /// 边框宽度是否可用
        /// </summary>
        public bool IsBorderWidthEnabled
        {
            get
            {
                return _isBorderWidthEnabled;
            }

            set
            {
                SetProperty(ref _isBorderWidthEnabled, value, nameof(IsBorderWidthEnabled));
            }
        }

        private bool _isPreBorderColor;
        /// <summary>
        /// 是否可用背景颜色
        /// </summary>
        public bool IsPreBorderColor
        {
            get { return _isPreBorderColor; }
            set { SetProperty(ref _isPreBorderColor, value, nameof(IsPreBorderColor)); }
        }

        private bool _isHasBorder;
        /// <summary>
        /// 是否含有边框
        /// </summary>
        public bool IsHasBorder
        {
            get { return _isHasBorder; }
            set { SetProperty(ref _isHasBorder, value, nameof(IsHasBorder)); }
        }
        /// <summary>
        /// 解析模型时绑定是否含有边框
        /// </summary>
        public bool IsChecked
        {
            get { return _isChecked; }
            set { SetProperty(ref _isChecked, value, nameof(IsChecked)); }
        }

        private ObservableCollection<MemberValue> _borderTypeList;
        /// <summary>
        /// 边框集合
        /// </summary>
        public ObservableCollection<MemberValue> BorderTypeList
        {
            get { return _borderTypeList; }
            set { SetProperty(ref _borderTypeList, value, nameof(BorderTypeList)); }
        }


        #region 绑定命令
        /// <summary>
        /// Each read makes a new command that can always run; its handler does nothing.
        /// </summary>
        public ICommand ButtonClick
        {
            get
            {
                return new DelegateCommand<object>(OnButtonClick, (object arg) => {

                    return true;
                });
            }
        }

        public void OnButtonClick(object obj)
        {
        }

        /// <summary>
        /// Each read makes a new, always-enabled command whose handler runs LoadedData, so binding
        /// it to a view's load event re-reads BorderData every time that event fires.
        /// </summary>
        public ICommand Loaded
        {
            get
            {
                return new DelegateCommand<object>(OnLoaded, (object arg) => {

                    return true;
                });
            }
        }

        public void OnLoaded(object obj)
        {
            LoadedData();
        }
        #endregion
    }
}

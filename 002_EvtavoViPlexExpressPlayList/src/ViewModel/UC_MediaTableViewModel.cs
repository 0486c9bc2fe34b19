/*
 * Edits the display style of a table widget by writing view-model properties straight into the
 * TableInfo held in the widget's metadata. Setting WidgetModel captures that TableInfo. The Loaded
 * command then stores the UC_MediaTable control, and InitData copies the animation type, display
 * style and speed into the bound properties. Property changes raise PropertyChanged, which
 * ModelPropertyChanged routes back into the TableInfo, so loading can also write the values it
 * read, or the fallbacks it chose, back into the metadata. The radio-button command switches
 * between scroll, static and page-switch styles. WidgetModel must be set before Loaded runs, or
 * InitData does nothing.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Model.JsonModel.Table;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.Source.JsonModel;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.PlayList.Control;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class UC_MediaTableViewModel : FormViewModelBase
    {
        ObservableCollection<MemberValue> _scrollSpeedTypeList;
        MemberValue _scrollSpeedType;
        bool _isDisplayStyleStatic, _isDisplayStyleScroll, _isDisplayStylePageUp;
        WidgetData _widgetModel;
        MemberValue selectedAnimationType;
        MemberValue _selectedSpeed, _pageDuration, _effectDuration, _scrollSpeed;
        ObservableCollection<MemberValue> animationTypeList;

        public UC_MediaTableViewModel() : base("UC_MediaTextAttribute")
        {
            // Listens to its own PropertyChanged so the plain bound setters need no extra code to
            // update the table metadata.
            PropertyChanged += ModelPropertyChanged;
            ScrollSpeedList = new ObservableCollection<MemberValue>(new MemberValue().GetTableScrollSpeedList());
            AnimationTypeList = new ObservableCollection<MemberValue>(new MemberValue().GetAnimationTypeList());
        }

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedAnimationType":
                    // These cases dereference _tableInfo without a null check, so changing a
                    // handled property before WidgetModel is set throws here.
                    _tableInfo.Content.displayStyle.PageSwitchAttributes.InAnimation.type = SelectedAnimationType.Mvalue;
                    break;
                case "SpeedLevel":
                    // SpeedLevel and ScrollSpeed both write Effect.Speed, so whichever of them
                    // changed last decides the stored speed.
                    _tableInfo.Content.displayStyle.ScrollAttributes.Effect.Speed = SpeedLevel;
                    break;
                case "PageDuration":

                    break;
                case "EffectDuration":

                    break;
                case "ScrollSpeed":
                    try
                    {
                        // Any exception here, for example from a null ScrollSpeed, is caught and
                        // ignored, leaving the stored speed as it was.
                        _tableInfo.Content.displayStyle.ScrollAttributes.Effect.Speed = ScrollSpeed.Mvalue;
                    }
                    catch (Exception)
                    {
                    }
                    break;
                case "IsInverse":

                    break;
                default:
                    break;
            }
        }

        #region 页面滚动速度

        public ObservableCollection<MemberValue> ScrollSpeedList
        {
            get { return _scrollSpeedTypeList; }
            set { SetProperty(ref _scrollSpeedTypeList, value, "ScrollSpeedList"); }
        }
        /// <summary>
        /// The default of 3 holds until InitData reads the stored speed.
        /// </summary>
        int _speedLevel = 3;
        public int SpeedLevel
        {
            get { return _speedLevel; }
            set { SetProperty(ref _speedLevel, value, "SpeedLevel"); }
        }

        public MemberValue ScrollSpeedType
        {
            get { return _scrollSpeedType; }
            set { SetProperty(ref _scrollSpeedType, value, "ScrollSpeedType"); }
        }

        public bool IsDisplayStyleStatic
        {
            get { return _isDisplayStyleStatic; }
            set { SetProperty(ref _isDisplayStyleStatic, value, "IsDisplayStyleStatic"); }
        }

        public bool IsDisplayStyleScroll
        {
            get { return _isDisplayStyleScroll; }
            set
            {
                SetProperty(ref _isDisplayStyleScroll, value, "IsDisplayStyleScroll");
                // This setter can only show the recommendation content; hiding it is done in
                // OnSwichRadioButton.
                if (value && _MediaTable != null) _MediaTable.TableRecommendContent.Visibility = Visibility.Visible;
            }
        }

        public bool IsDisplayStylePageUp
        {
            get { return _isDisplayStylePageUp; }
            set { SetProperty(ref _isDisplayStylePageUp, value, "IsDisplayStylePageUp"); }
        }
        TableInfo _tableInfo { get; set; }

        public WidgetData WidgetModel
        {
            get { return _widgetModel; }
            set
            {
                // Casts the metadata to TableInfo before storing the widget; a null value throws
                // here, and metadata of another type throws InvalidCastException.
                _tableInfo = (TableInfo)value.metadata;
                SetProperty(ref _widgetModel, value, "WidgetModel");
            }
        }

        public MemberValue SelectedAnimationType
        {
            get { return selectedAnimationType; }
            set { SetProperty(ref selectedAnimationType, value, "SelectedAnimationType"); }
        }

        public MemberValue SelectedSpeed
        {
            get { return _selectedSpeed; }
            set { SetProperty(ref _selectedSpeed, value, "SelectedSpeed"); }
        }

        public MemberValue PageDuration
        {
            get { return _pageDuration; }
            set { SetProperty(ref _pageDuration, value, "PageDuration"); }
        }

        public MemberValue EffectDuration
        {
            get { return _effectDuration; }
            set { SetProperty(ref _effectDuration, value, "EffectDuration"); }
        }

        public MemberValue ScrollSpeed
        {
            get { return _scrollSpeed; }
            set { SetProperty(ref _scrollSpeed, value, "ScrollSpeed"); }
        }

        public ObservableCollection<MemberValue> AnimationTypeList
        {
            get { return animationTypeList; }
            set { SetProperty(ref animationTypeList, value, "AnimationTypeList"); }
        }
        #endregion
        #region Command
        public ICommand SwichRadioButton
        {
            // A new command is built on each read of this property, and it can always execute.
            get { return new DelegateCommand<object>(OnSwichRadioButton, (arg) => { return true; }); }
        }

        private void OnSwichRadioButton(object sValue)
        {
            if (_tableInfo == null) return;
            // Every choice except "4" hides the recommendation content here; for "4" the
            // IsDisplayStyleScroll setter shows it again.
            if (sValue.ToString() != "4" && _MediaTable != null)
            {
                _MediaTable.TableRecommendContent.Visibility = Visibility.Hidden;
            }
            // "3" sets IsDisplayStylePageUp with type STATIC, "4" sets IsDisplayStyleScroll with
            // type SCROLL and downward marquee movement, and "5" sets IsDisplayStyleStatic with
            // type PAGE_SWITCH. InitData uses the same pairing when it reads the type back, and a
            // parameter that is not a string matches no case.
            switch (sValue as string)
            {
                case "3":
                    IsDisplayStyleScroll = false;
                    IsDisplayStyleStatic = false;
                    IsDisplayStylePageUp = true;
                    _tableInfo.Content.displayStyle.Type = SwitchingType.STATIC;
                    break;
                case "4":
                    IsDisplayStyleScroll = true;
                    IsDisplayStyleStatic = false;
                    IsDisplayStylePageUp = false;
                    _tableInfo.Content.displayStyle.Type = SwitchingType.SCROLL;
                    _tableInfo.Content.displayStyle.ScrollAttributes.Effect.MoveType = MoveType.MARQUEE_DOWN;
                    break;
                case "5":
                    IsDisplayStyleScroll = false;
                    IsDisplayStyleStatic = true;
                    IsDisplayStylePageUp = false;
                    _tableInfo.Content.displayStyle.Type = SwitchingType.PAGE_SWITCH;
                    break;
                default:
                    break;
            }
        }

        public ICommand Loaded
        {
            get { return new DelegateCommand<object>(OnLoaded, (arg) => { return true; }); }
        }
        UC_MediaTable _MediaTable = null;
        public void OnLoaded(object obj)
        {
            // A null parameter keeps any control stored by an earlier load; an object that is not
            // a UC_MediaTable clears it, because the as cast gives null.
            if (obj != null)
                _MediaTable = obj as UC_MediaTable;
            // InitData runs on every load and reloads the bound values from the current TableInfo.
            InitData();
        }
        #endregion
        bool IsLoadeding { get; set; }
        /// <summary>
        /// 初始化控件数据
        /// </summary>
        private void InitData()
        {
            if (_tableInfo != null)
            {
                // The loop does not stop at a match, so if several entries share the stored value,
                // the last one is selected.
                foreach (MemberValue sa in AnimationTypeList)
                {
                    if (sa.Mvalue == Convert.ToInt32(_tableInfo.Content.displayStyle.PageSwitchAttributes.InAnimation.type))
                    {
                        SelectedAnimationType = sa;
                    }
                }
                // When nothing matched and no earlier selection exists, the entry with value 0 is
                // chosen, and through ModelPropertyChanged that value is also written into the
                // metadata.
                if (SelectedAnimationType == null)
                {
                    SelectedAnimationType = AnimationTypeList.FirstOrDefault(x => x.Mvalue == 0);
                }
                // Only SCROLL and STATIC are tested, so any other type, PAGE_SWITCH included,
                // falls to the last branch and sets IsDisplayStyleStatic.
                if (_tableInfo.Content.displayStyle.Type == SwitchingType.SCROLL)
                {
                    IsDisplayStyleScroll = true;
                    IsDisplayStylePageUp = false;
                    IsDisplayStyleStatic = false;
                }
                else if (_tableInfo.Content.displayStyle.Type == SwitchingType.STATIC)
                {
                    IsDisplayStyleScroll = false;
                    IsDisplayStylePageUp = true;
                    IsDisplayStyleStatic = false;
                }
                else
                {
                    IsDisplayStyleScroll = false;
                    IsDisplayStylePageUp = false;
                    IsDisplayStyleStatic = true;
                }
                // Copies the stored speed into the bound value; through ModelPropertyChanged the
                // same value is written back to Effect.Speed.
                SpeedLevel = _tableInfo.Content.displayStyle.ScrollAttributes.Effect.Speed;
            }
        }
    }
}

/*
 * Backs the attribute panel for an office-document media item (Word, Excel or PowerPoint). When
 * the view loads, InitData takes the widget's metadata as OfficeData, copies its fields into
 * bindable properties and fixes up its display type. The class listens to its own PropertyChanged,
 * so ModelPropertyChanged writes animation type, scroll speed and fixed rows back into that data,
 * and fixed-row edits re-render images. The other commands change display style, image type, font
 * size, margin, auto layout, source file and current page, and most of them re-render through
 * ConverToImage or FlushData inside WaitingBox. WidgetModel must be set and Loaded must run first,
 * because _officeData is only assigned in InitData.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Windows.Input;
using Evtavo.Platform;
using Evtavo.Platform.ViewModel;
using Evtavo.Platform.Source.Data;
using System.IO;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Source.JsonModel;
using System.Windows;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.Platform.Global;
using Newtonsoft.Json;
using Evtavo.Platform.Helper;
using Evtavo.Platform.Model;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class UC_MediaOfficeViewModel : FormViewModelBase
    {
        /// <summary>
        /// 固定行数操作实体
        /// </summary>
        OperationalIntegrationHelper FixedRowsOperIntegrHelper = null;
        /// <summary>
        /// Stays 0 unless InitData sees an Excel document, which sets it to 48.
        /// </summary>
        private int _flushHeight = 0;

        /// <summary>
        /// The setters called in the constructor also raise PropertyChanged into
        /// ModelPropertyChanged. None of those property names has a case there, so the still-null
        /// _officeData is not touched.
        /// </summary>
        public UC_MediaOfficeViewModel() : base("UC_MediaTextAttribute")
        {
            this.PropertyChanged += ModelPropertyChanged;
            this.AnimationTypeList = new ObservableCollection<MemberValue>(new MemberValue().GetAnimationTypeList());
            this.ScrollSpeedList = new ObservableCollection<MemberValue>(new MemberValue().GetScrollSpeedList());
            GridHeight = tempHeight = 750;
            TypeHeight = tempTypeHeight = 116;
        }

        /// <summary>
        /// Only four property names are handled, and any other change is ignored. The handler also
        /// fires when InitData assigns these properties.
        /// </summary>
        private void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedAnimationType":
                    // Throws if SelectedAnimationType is null, which happens when InitData finds
                    // no list entry whose Mvalue matches the stored InAnimationType.
                    _officeData.InAnimationType = this.SelectedAnimationType.Mvalue;
                    break;
                case "ScrollSpeed":
                    // Any exception from the speed write is caught and dropped, for example when
                    // ScrollSpeed is null because no list entry matched. In that case the stored
                    // speed stays as it was.
                    try
                    {
                        _officeData.ScrollAttributes.Effect.Speed = this.ScrollSpeed.Mvalue;
                    }
                    catch (Exception ex)
                    {

                    }
                    break;
                case "FixedRows":
                    // InitData assigns FixedRows from the data itself, so without this guard every
                    // load would push the same value back and start a needless image conversion.
                    if (IsLoadeding)
                        return;
                    try
                    {
                        
                        // The data update and conversion run through the application dispatcher.
                        // The second WaitingBox callback is empty.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            _officeData.FixedRows = FixedRows;
                            WaitingBox.ShowCallBackResult(() =>
                           {
                               this._officeData?.ConverToImage();
                           },
                   (WaitingBox res) =>
                   {
                   
                   });
                        });

                    }
                    catch (Exception ex)
                    {

                    }
                    break;
                // Has no effect here; image type reaches the data through SwitchRadioBtn.
                case "IsInverse":
                    break;
            }
        }

        public ObservableCollection<MemberValue> ScrollSpeedList
        {
            get { return _scrollSpeedTypeList; }
            set
            {
                SetProperty(ref _scrollSpeedTypeList, value);
            }
        }
        private ObservableCollection<MemberValue> _scrollSpeedTypeList;
        /// <summary>
        /// Setting this outside InitData writes the value into the data and re-renders it. Choosing
        /// static display resets it to 0.
        /// </summary>
        public int FixedRows
        {
            get { return _fixedRows; }
            set { SetProperty(ref _fixedRows, value); }
        }
        private int _fixedRows;
        public int FlushHeight
        {
            get { return _flushHeight; }
            set
            {
                SetProperty(ref _flushHeight, value);
            }
        }

        /// <summary>
        /// Holds the initial GridHeight of 750 set in the constructor.
        /// </summary>
        private int tempHeight;
        public bool IsInverse
        {
            get { return _isInverse; }
            set
            {
                SetProperty(ref _isInverse, value);
            }
        }
        private bool _isInverse;
        /// <summary>
        /// The Excel branch of InitData and OnSwichRadioButton keep this and IsDisplayStyleScroll
        /// opposite. The Word and Ppt branches clear only this flag.
        /// </summary>
        public bool IsDisplayStyleStatic
        {
            get { return _isDisplayStyleStatic; }
            set { SetProperty(ref _isDisplayStyleStatic, value); }
        }
        private bool _isDisplayStyleStatic;
        public bool IsDisplayStyleScroll
        {
            get { return _isDisplayStyleScroll; }
            set { SetProperty(ref _isDisplayStyleScroll, value); }
        }
        private bool _isDisplayStyleScroll;
        public bool IsDisplayStylePageUp
        {
            get { return _isDisplayStylePageUp; }
            set { SetProperty(ref _isDisplayStylePageUp, value); }
        }
        private bool _isDisplayStylePageUp;
        /// <summary>
        /// IsSelf, IsBackgroud and IsInverse form a trio that SwitchRadioBtn sets so exactly one is
        /// true, for ImageType 0, 1 and 2.
        /// </summary>
        public bool IsSelf
        {
            get { return _isSelf; }
            set
            {

                SetProperty(ref _isSelf, value);
            }
        }
        private bool _isSelf;
        public bool IsBackgroud
        {
            get { return _isBackgroud; }
            set
            {

                SetProperty(ref _isBackgroud, value);
            }
        }
        private bool _isBackgroud;
        /// <summary>
        /// Holds the initial TypeHeight of 116 set in the constructor.
        /// </summary>
        private int tempTypeHeight;
        public int TypeHeight
        {
            get { return _typeHeight; }
            set
            {
                SetProperty(ref _typeHeight, value);
            }
        }
        private int _typeHeight;
        public int GridHeight
        {
            get { return _gridHeight; }
            set
            {
                SetProperty(ref _gridHeight, value);
            }
        }
        private int _gridHeight;
        /// <summary>
        /// The WidgetModel metadata cast in InitData. It is null until then, and most handlers
        /// dereference it.
        /// </summary>
        private OfficeData _officeData
        {
            get;
            set;
        }
        /// <summary>
        /// 组件对象
        /// </summary>
        private WidgetData _widgetModel;
        /// <summary>
        /// InitData reads metadata from this without a null check, so it must be assigned before
        /// the Loaded command runs.
        /// </summary>
        public WidgetData WidgetModel
        {
            get { return _widgetModel; }
            set { SetProperty(ref _widgetModel, value); }
        }

        private MemberValue selectedAnimationType;
        public MemberValue SelectedAnimationType
        {
            get
            {

                return selectedAnimationType;
            }
            set { SetProperty(ref selectedAnimationType, value); }
        }

        private MemberValue _selectedSpeed;
        public MemberValue SelectedSpeed
        {
            get { return _selectedSpeed; }
            set { SetProperty(ref _selectedSpeed, value); }
        }

        public ObservableCollection<MemberValue> AnimationTypeList
        {
            get { return animationTypeList; }
            set { SetProperty(ref animationTypeList, value); }
        }
        private ObservableCollection<MemberValue> animationTypeList;

        public MemberValue ScrollSpeed
        {
            get { return _scrollSpeed; }
            set { SetProperty(ref _scrollSpeed, value); }
        }
        private MemberValue _scrollSpeed;
        /// <summary>
        /// Builds a new DelegateCommand on each get, which can always execute. The other command
        /// properties follow the same pattern.
        /// </summary>
        public ICommand IsCheckedChanged
        {
            get
            {
                return new DelegateCommand<object>(
                (obj) =>
                {
                    OnIsCheckedChanged(obj);
                },
                (arg) => true);
            }
        }
        /// <summary>
        /// Non-numeric parameters are ignored. For example, "2" makes IsInverse the only true flag
        /// and stores 2 as ImageType.
        /// </summary>
        public void OnIsCheckedChanged(object obj)
        {
            if (int.TryParse(obj.ToString(), out int objValue))
            {
                SwitchRadioBtn(objValue);
            }
        }

        public ICommand SwichRadioButton
        {
            get
            {
                return new DelegateCommand<object>(
                (obj) =>
                {
                    OnSwichRadioButton(obj);
                },
                (arg) => true);
            }
        }
        /// <summary>
        /// 切换显示模式
        /// </summary>
        /// <param name="sValue"></param>
        private void OnSwichRadioButton(object sValue)
        {
            // Does nothing before InitData has assigned the data.
            if (_officeData == null)
            {
                return;
            }
            // A parameter that is not a string becomes null and matches no case, but the index
            // reset and re-render below still run.
            switch (sValue as string)
            {
                // "4" selects Flat type with marquee-up movement and keeps the current fixed rows.
                case "4":
                    IsDisplayStyleScroll = true;
                    IsDisplayStyleStatic = false;
                    _officeData.Type = SwitchingType.Flat;
                    _officeData.ScrollAttributes.Effect.MoveType = MoveType.MARQUEE_UP;
                    break;
                // "5" selects static display with no movement, and clears the fixed rows and head
                // image. If FixedRows raises a change, it also passes through
                // ModelPropertyChanged's FixedRows case, which schedules a conversion of its own.
                case "5":
                    IsDisplayStyleScroll = false;
                    IsDisplayStyleStatic = true;
                    FixedRows = 0;
                    _officeData.Type = SwitchingType.STATIC;
                    _officeData.HeadImagePath = null;
                    _officeData.FixedRows = 0;
                    _officeData.ScrollAttributes.Effect.MoveType = MoveType.NONE;
                    break;
            }
            // Rendering in the new mode starts again from the first image.
            _officeData.ImageIndex = 0;
            WaitingBox.ShowCallBackResult(() =>
            {
                this._officeData.ConverToImage();
            });
        }
        public ICommand Loaded
        {
            get
            {
                return new DelegateCommand<object>(
                (obj) =>
                {
                    OnLoaded(obj);
                },
                (arg) => true);
            }
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="obj"></param>
        public void OnLoaded(object obj)
        {
            InitData();
        }
        /// <summary>
        /// True only while InitData runs; it keeps the FixedRows case of ModelPropertyChanged from
        /// re-rendering.
        /// </summary>
        bool IsLoadeding { get; set; }
        /// <summary>
        /// If the metadata is not OfficeData, nothing changes apart from the flag being set and
        /// cleared.
        /// </summary>
        private void InitData()
        {
            IsLoadeding = true;
            if (WidgetModel.metadata is OfficeData)
            {
                _officeData = WidgetModel.metadata as OfficeData;
                switch (_officeData.OfficeType)
                {
                    // Word uses view type 106 and is always forced to SCROLL.
                    case OfficeDataType.Word:
                        ViewType = 106;
                        IsDisplayStyleStatic = false;
                        _officeData.Type = SwitchingType.SCROLL;
                        break;
                    // Excel uses view type 0. A stored SCROLL type becomes STATIC, so Excel ends
                    // in Flat or STATIC, the two modes OnSwichRadioButton offers ("4" and "5").
                    case OfficeDataType.Excel:
                        FlushHeight = 48;
                        ViewType = 0;
                        switch (_officeData.Type)
                        {
                            case SwitchingType.SCROLL:
                                IsDisplayStyleScroll = false;
                                IsDisplayStyleStatic = true;
                                _officeData.Type = SwitchingType.STATIC;
                                break;
                            case SwitchingType.Flat:
                                IsDisplayStyleScroll = true;
                                IsDisplayStyleStatic = false;
                                break;
                            case SwitchingType.STATIC:
                                IsDisplayStyleScroll = false;
                                IsDisplayStyleStatic = true;
                                break;
                        }
                        break;
                    // PowerPoint is forced to SCROLL like Word but keeps view type 0.
                    case OfficeDataType.Ppt:
                        ViewType = 0;
                        IsDisplayStyleStatic = false;
                        _officeData.Type = SwitchingType.SCROLL;
                        break;
                }
                // Writes the same ImageType back and sets the matching radio trio.
                SwitchRadioBtn(_officeData.ImageType);
                SelectedAnimationType = AnimationTypeList.FirstOrDefault(x => x.Mvalue == _officeData.InAnimationType);
                // IsAuto and IsNotAuto mirror the stored flag, and YuanBanItem is visible only
                // when auto is off.
                if (!_officeData.IsAuto)
                {
                    IsAuto = false;
                    IsNotAuto = true;
                    YuanBanItem = Visibility.Visible;
                }
                else
                {
                    IsAuto = true;
                    IsNotAuto = false;
                    YuanBanItem = Visibility.Collapsed;
                }
                IsHasMargin = _officeData.HasMargin;
                // FirstOrDefault gives null when no speed matches, and the ScrollSpeed case of
                // ModelPropertyChanged then swallows the resulting exception.
                ScrollSpeed = ScrollSpeedList.FirstOrDefault(x => x.Mvalue == _officeData.ScrollAttributes.Effect.Speed);
                // Runs while IsLoadeding is still true, so the stored value is not re-rendered.
                FixedRows = _officeData.FixedRows;
            }
            IsLoadeding = false;
        }

        public bool IsHasMargin
        {
            get { return _isHasMargin; }
            set { SetProperty(ref _isHasMargin, value); }
        }
        private bool _isHasMargin;
        public bool IsNotAuto
        {
            get { return _isNotAuto; }
            set { SetProperty(ref _isNotAuto, value); }
        }
        private bool _isNotAuto = false;

        public bool IsAuto
        {
            get { return _isAuto; }
            set { SetProperty(ref _isAuto, value); }
        }
        private bool _isAuto = false;
        public int ViewType
        {
            get { return _viewType; }
            set { SetProperty(ref _viewType, value); }
        }
        private int _viewType;
        public Visibility YuanBanItem
        {
            get { return _yuanBanItem; }
            set { SetProperty(ref _yuanBanItem, value); }
        }
        private Visibility _yuanBanItem;
        public ICommand FontSizeOpr
        {
            get
            {
                return new DelegateCommand<object>(
                (obj) =>
                {
                    OnFontSizeOpr(obj);
                },
                (arg) => true);
            }
        }
        private OperationalIntegrationHelper FontSizeOprOperIntegrHelper = null;

        /// <summary>
        /// A non-numeric parameter is ignored. Otherwise the parsed step is passed to SetFontSize
        /// on the dispatcher, wrapped in WaitingBox.
        /// </summary>
        public void OnFontSizeOpr(object obj)
        {
            int Step = 0;
            if (int.TryParse(obj.ToString(), out Step))
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    WaitingBox.ShowCallBackResult(() =>
                    {
                        this._officeData.SetFontSize(Step);
                    });
                });
            }
        }
        /// <summary>
        /// Receives the updated WidgetModel after a new file is chosen. It is called without a null
        /// check, so it must be set before OpenFile is used.
        /// </summary>
        public Action<WidgetData> MediaPathChangeCallBack { get; set; }
        public ICommand OpenFile
        {
            get
            {
                return new DelegateCommand<object>(
                (obj) =>
                {
                    OnOpenFile(obj);
                },
                (arg) => true);
            }
        }
        public void OnOpenFile(object obj)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.RestoreDirectory = true;
            // Starts the dialog in the folder of the current source file when that path has a
            // directory part.
            if (!String.IsNullOrEmpty(Path.GetDirectoryName(WidgetModel.originalDataSource)))
            {
                dlg.InitialDirectory = System.IO.Path.GetDirectoryName(WidgetModel.originalDataSource);
            }
            dlg.FilterIndex = 1;
            dlg.Multiselect = false;
            // There is a single filter entry, so FilterIndex 1 selects it.
            dlg.Filter = "Office |*.doc;*.docx;*.xlsx;*.ppt;*.pptx";
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The new path goes into both the office data and the widget, and the widget name
                // becomes the bare file name.
                _officeData.OfficeOrgPath = dlg.FileName;
                WidgetModel.originalDataSource = dlg.FileName;
                WidgetModel.name = Path.GetFileName(dlg.FileName);
                _officeData.IsLoadingInfo = false;
                WaitingBox.ShowCallBackResult(() =>
                {
                    // Starts at index 1 when fixed rows are set and 0 otherwise. For example,
                    // FixedRows 2 gives ImageIndex 1.
                    this._officeData.ImageIndex = _officeData.FixedRows > 0 ? 1 : 0;
                    this._officeData?.FlushData();
                });
                // Copies the data back into the bindable properties before the parent is told
                // about the new source.
                InitData();
                this.MediaPathChangeCallBack(WidgetModel);
            }
        }

        public ICommand SetMarginCommand
        {
            get
            {
                return new DelegateCommand<object>(
                (obj) =>
                {
                    OnSetMarginCommand(obj);
                },
                (arg) => true);
            }
        }
        /// <summary>
        /// If the source file is in use, the checkbox is reset to the stored HasMargin and a
        /// message is shown. Otherwise the new value is stored and FlushData runs directly, without
        /// WaitingBox.
        /// </summary>
        public void OnSetMarginCommand(object obj)
        {
            if (_officeData != null)
            {
                if (FileHelper.IsFileInUse(_officeData.OfficeOrgPath))
                {
                    IsHasMargin = _officeData.HasMargin;
                    WaitingBox.ShowResource("FileIsOther", 5, 5);
                    return;
                }
                _officeData.HasMargin = IsHasMargin;
                _officeData.FlushData();
            }
        }

        public ICommand WordAutoPaiBan
        {
            get
            {
                return new DelegateCommand<object>(
                (obj) =>
                {
                    OnWordAutoPaiBan(obj);
                },
                (arg) => true);
            }
        }
        /// <summary>
        /// "1" asks for auto layout and "0" for no auto layout. A null parameter or missing data
        /// does nothing.
        /// </summary>
        public void OnWordAutoPaiBan(object obj)
        {
            if (_officeData != null && obj != null)
            {
                // The requested state already matches the stored one, so only the matching radio
                // flag is re-asserted.
                if (_officeData.IsAuto && obj.ToString() == "1")
                {
                    IsAuto = true;
                    return;
                }
                if (!_officeData.IsAuto && obj.ToString() == "0")
                {
                    IsNotAuto = true;
                    return;
                }
                // Reaching this point means the request differs from the stored state. Each case
                // therefore restores the stored state in the UI: "0" arrives only when IsAuto is
                // stored true, and it is set back to true.
                if (FileHelper.IsFileInUse(_officeData.OfficeOrgPath))
                {
                    switch (obj.ToString())
                    {
                        case "0":
                            this._officeData.IsAuto = true;
                            IsAuto = true;
                            IsNotAuto = false;
                            YuanBanItem = Visibility.Collapsed;
                            break;
                        case "1":
                            this._officeData.IsAuto = false;
                            IsAuto = false;
                            IsNotAuto = true;
                            YuanBanItem = Visibility.Visible;
                            break;
                    }
                    WaitingBox.ShowResource("FileIsOther", 5, 5);
                    return;
                }
                // Applies the requested state, then re-renders with FlushData inside
                // WaitingBox.Show using the MediaOffice_DoSomeFile message.
                switch (obj.ToString())
                {
                    case "0":
                        this._officeData.IsAuto = false;
                        IsAuto = false;
                        IsNotAuto = true;
                        YuanBanItem = Visibility.Visible;
                        break;
                    case "1":
                        this._officeData.IsAuto = true;
                        IsAuto = true;
                        IsNotAuto = false;
                        YuanBanItem = Visibility.Collapsed;
                        break;
                }
                WaitingBox.Show(() =>
                {
                    this._officeData.FlushData();
                }, ResourceDictionaryManager.GetResource("MediaOffice_DoSomeFile"), null, null, true, false, 10000, true, false);
            }
        }

        /// <summary>
        /// Newtonsoft skips this property when the view model is serialized.
        /// </summary>
        [JsonIgnore]
        public ICommand ImageClick
        {
            get
            {
                return new DelegateCommand<object>(
                (obj) =>
                {
                    OnImageClick(obj);
                },
                (arg) => true);
            }
        }
        /// <summary>
        /// 图片切换
        /// </summary>
        /// <param name="obj"></param>
        public void OnImageClick(object obj)
        {
            // Only steps of +1 and -1 are accepted, and nothing happens without image paths.
            if (int.TryParse(obj.ToString(), out int ValueOfType))
            {
                if (ValueOfType != 1 && ValueOfType != -1)
                    return;
                if (this._officeData.ImagePaths == null)
                    return;
                switch (_officeData.OfficeType)
                {
                    // Word and PowerPoint refuse a step that leaves the page range. For example,
                    // with 3 paths and index 2, +1 gives 3, which is greater than 2, so it
                    // returns. Otherwise the image at the new index is loaded into
                    // CenterImageSource.
                    default:
                        int PageSize = _officeData.ImagePaths.Count;
                        if ((_officeData.ImageIndex + ValueOfType) < 0 || (_officeData.ImageIndex + ValueOfType) > PageSize - 1)
                            return;
                        _officeData.ImageIndex += ValueOfType;
                        _officeData.CenterImageSource = FileManager.GetImage(_officeData.ImagePaths[_officeData.ImageIndex]);
                        break;
                    // Excel clamps rather than refuses, using ImagesCount, so with 5 images and
                    // index 4, +1 stays at 4. Both FixedRows branches clamp the same way, then
                    // GetImageByIndex(-1) renders inside WaitingBox.
                    case OfficeDataType.Excel:
                        _officeData.ImageIndex += ValueOfType;
                        if (_officeData.ImageIndex < 0)
                        {
                            _officeData.ImageIndex = 0;
                        }
                        else if (FixedRows > 0)
                        {
                            if (_officeData.ImageIndex > _officeData.ImagesCount - 1)
                            {
                                _officeData.ImageIndex = _officeData.ImagesCount - 1;
                            }
                        }
                        else if (_officeData.ImageIndex > _officeData.ImagesCount - 1)
                        {
                            _officeData.ImageIndex = _officeData.ImagesCount - 1;
                        }
                        WaitingBox.ShowCallBackResult(() =>
                        {
                            this._officeData.GetImageByIndex(-1);
                        });
                        break;
                }
            }
        }

        /// <summary>
        /// 切换RadioButton显示
        /// </summary>
        /// <param name="Key"></param>
        private void SwitchRadioBtn(int Key)
        {
            if (_officeData != null)
                _officeData.ImageType = Key;

            switch (Key)
            {
                case 0:
                    IsBackgroud = false;
                    IsInverse = false;
                    IsSelf = true;
                    break;
                case 1:
                    IsBackgroud = true;
                    IsInverse = false;
                    IsSelf = false;
                    break;
                case 2:
                    IsBackgroud = false;
                    IsInverse = true;
                    IsSelf = false;
                    break;
            }
        }
    }
}

/*
 * Drives a font-management screen. It lists bound screens, lets the user filter, sort and check
 * them, and pick installed Windows fonts in a selection dialog. It then pushes those fonts to
 * checked, logged-in screens, or reads back the fonts a screen already has. Installed fonts are
 * found under the machine and user Fonts registry keys, loaded with PrivateFontCollection, merged
 * by face name and sorted into the dialog's view model. Updates run through FontManagementBLL
 * callbacks with at most five in flight, and counters shared by UpdateAllSelected and UpdateEnd
 * decide when the controls are re-enabled.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.BLL.Screen.ScreenCtrl;
using Evtavo.Platform.BLL.Screen.ScreenCtrl.FontManage;
using Evtavo.Platform.DAL.Player.Access.Common;
using Evtavo.Platform.DAL.Player.Access.FontManagement;
using Evtavo.Platform.Enums;
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views.View;
using Evtavo.ViPlex.Express.ScreenCtrl.View.FontManagement;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Text;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using FontFamily = System.Drawing.FontFamily;
using FontStyle = System.Drawing.FontStyle;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.FontManagement
{
    /// <summary>
    /// Holds both the screen-list state and the font-picking state; FontPath, _selectedFontNames
    /// and _systemFontInfoList are rebuilt together each time the font dialog is confirmed, and
    /// _tempFontManagementInfoList keeps every row while FontManagementInfoList is the filtered,
    /// sorted view.
    /// </summary>
    public class FontManagementViewModel : ViewModelBase
    {
        /// <summary>
        /// Style labels appended by GetFontStyle and GetFontFileStyle, always in the order Bold,
        /// Italic, Normal, Underline, Strikeout.
        /// </summary>
        private readonly string NORMAL = "Normal";
        private readonly string BOLD = "Bold";
        private readonly string ITALIC = "Italic";
        private readonly string UNDERLINE = "Underline";
        private readonly string STRIKEOUT = "Strikeout";

        /// <summary>
        /// Cap on font updates running at once; UpdateAllSelected stops starting new ones when
        /// _isUpdateNum reaches it, and UpdateEnd resumes the scan as each one finishes.
        /// </summary>
        private readonly int MAXUPDATENUM = 5;

        /// <summary>
        /// 全选
        /// </summary>
        private bool _isCheckedAll;

        /// <summary>
        /// Comma-joined face names chosen in the font dialog, e.g. "Arial,SimSun"; OnUpdateFont
        /// refuses to start while it is null or empty.
        /// </summary>
        private string _fontPath;
        /// <summary>
        /// Windows Fonts directory built from the windir variable; bare file names from the
        /// registry are resolved against it, and it is passed to each FontManagementBLL that
        /// performs an update.
        /// </summary>
        private string _systemFontpath = Environment.GetEnvironmentVariable("windir") + "\\Fonts";

        public bool IsCheckedAll
        {
            get { return _isCheckedAll; }
            set
            {
                // Written by BeSelected when single boxes change, and read by OnCheckedAll, which
                // copies it onto every visible row.
                SetProperty(ref _isCheckedAll, value, "IsCheckedAll"); 
            }
        }


        /// <summary>
        /// 字体文件路径
        /// </summary>
        public string FontPath
        {
            get { return _fontPath; }
            set
            {
                SetProperty(ref _fontPath, value, "FontPath");
            }
        }

        private FontManagementInfo _fontManagementInfo;
        /// <summary>
        /// 列表选中的信息。
        /// </summary>
        public FontManagementInfo FontManagementInfo
        {
            get { return _fontManagementInfo; }
            set
            {
                // The selected row; OnMouseLeftButtonUp and OnTerminalFontBrowse read its Sn,
                // Alias and FontNameList.
                SetProperty(ref _fontManagementInfo, value, "FontManagementInfo");

            }
        }

        /// <summary>
        /// 列表数据
        /// </summary>
        private ObservableCollection<FontManagementInfo> _fontManagementInfoList;
        /// <summary>
        /// Visible list, filtered by SearchName and reordered by the sort methods, which assign a
        /// new collection rather than reorder this one in place.
        /// </summary>
        public ObservableCollection<FontManagementInfo> FontManagementInfoList
        {
            get { return _fontManagementInfoList; }
            set
            {
                SetProperty(ref _fontManagementInfoList, value, "FontManagementInfoList");
            }
        }

        /// <summary>
        /// Unfiltered copy of every row, filled in OnLoaded; the search filter re-adds rows from
        /// here, so any row added to the screen must be added here too or it can never reappear
        /// after filtering.
        /// </summary>
        private ObservableCollection<FontManagementInfo> _tempFontManagementInfoList;

        private int _selectedIndex;
        /// <summary>
        /// OnMouseLeftButtonUp acts only when this is 0 or more, and the terminal font dialog
        /// writes FontInfoString back to the row at this index.
        /// </summary>
        public int SelectedIndex
        {
            get { return _selectedIndex; }
            set { SetProperty(ref _selectedIndex, value, "SelectedIndex"); }
        }

        /// <summary>
        /// 列表下拉状态
        /// </summary>
        private bool _isChooseEnabled;

        /// <summary>
        /// Set false while an update batch runs, and back to true once every expected screen has
        /// replied.
        /// </summary>
        public bool IsChooseEnabled
        {
            get { return _isChooseEnabled; }
            set
            {
                SetProperty(ref _isChooseEnabled, value, "IsChooseEnabled");
            }
        }

        private bool _canUpdate;

        /// <summary>
        /// True only when at least one checked row is logged in (see BeSelected); it is forced off
        /// during an update batch and during read-back.
        /// </summary>
        public bool CanUpdate
        {
            get { return _canUpdate; }
            set { SetProperty(ref _canUpdate, value, "CanUpdate"); }
        }


        /// <summary>
        /// Copies of the fonts ticked in the dialog; this list, not FontPath, is what
        /// UpdateFontInfo hands to the business layer.
        /// </summary>
        private ObservableCollection<SystemFontInfo> _systemFontInfoList;

        /// <summary>
        /// Updates started but not yet reported through UpdateEnd.
        /// </summary>
        private int _isUpdateNum;

        /// <summary>
        /// Scan cursor into FontManagementInfoList: the index of the next row UpdateAllSelected
        /// examines, so a scan paused at the concurrency cap resumes where it stopped.
        /// </summary>
        private int _hasUpdateNum;

        private FontManagementBLL _fontManagementBLL;

        /// <summary>
        /// 要更新总条数
        /// </summary>
        private int _allNum;

        /// <summary>
        /// 回读以后的条数
        /// </summary>
        private int _backNum;

        /// <summary>
        /// 字体选择界面的vm属性
        /// </summary>
        private SystemFontSelectionViewModel _systemFontSelectionViewModel;

        /// <summary>
        /// Subscribes to its own PropertyChanged so the search and sort properties drive filtering
        /// and sorting through OnPropertyChanged; all lists are created here so later handlers
        /// never meet a null collection.
        /// </summary>
        public FontManagementViewModel()
        {
            PropertyChanged += OnPropertyChanged;
           
            IsChooseEnabled = true;
            FontManagementInfoList = new ObservableCollection<FontManagementInfo>();
            _tempFontManagementInfoList = new ObservableCollection<FontManagementInfo>();

            _systemFontInfoList = new ObservableCollection<SystemFontInfo>();
            _fontManagementBLL = new FontManagementBLL();
            _selectedFontNames = new List<string>();
        }


        private string _searchName;

        public string SearchName
        {
            get { return _searchName; }
            set
            {
                // A change triggers the filter in OnPropertyChanged; OnClearSearchNameOpr sets it
                // to "" to show every row again.
                SetProperty(ref _searchName, value, "SearchName");
            }
        }

        private SortEnum _nameSortWay;

        /// <summary>
        /// 名称排序方式。Normal正常、ASC升序、DES降序。
        /// </summary>
        public SortEnum NameSortWay
        {
            get
            {
                return _nameSortWay;
            }
            set
            {
                SetProperty(ref _nameSortWay, value, "NameSortWay");

                // Only one sort column is active at a time: the IP sort is reset to Default with
                // _isCanSort cleared, so OnPropertyChanged ignores that reset and runs no
                // DefaultSort for it.
                if (_isCanSort)
                {
                    _isCanSort = false;
                    IpSortWay = SortEnum.Default;
                    _isCanSort = true;
                }
            }
        }

        private SortEnum _ipSortWay;

        /// <summary>
        /// IP排序方式。Normal正常、ASC升序、DES降序。
        /// </summary>
        public SortEnum IpSortWay
        {
            get
            {
                return _ipSortWay;
            }
            set
            {
                SetProperty(ref _ipSortWay, value, "IpSortWay");

                // Mirror of the NameSortWay setter: resets the name sort without triggering a
                // sort.
                if (_isCanSort)
                {
                    _isCanSort = false;
                    NameSortWay = SortEnum.Default;
                    _isCanSort = true;
                }
            }
        }


        /// <summary>
        /// Guard shared by both sort setters and OnPropertyChanged; false only during the
        /// cross-reset of the other sort column.
        /// </summary>
        private bool _isCanSort = true;
        /// <summary>
        /// Face names ticked the last time the font dialog was confirmed; GetFontInfoList uses them
        /// to pre-tick the same fonts when the dialog opens again.
        /// </summary>
        private List<string> _selectedFontNames;

        /// <summary>
        /// Each property name is tested on its own, so one change runs at most one of the filter,
        /// name-sort and IP-sort blocks.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if (e.PropertyName == "SearchName")
            {

                // Non-empty search: walks the full list and makes visible membership match a
                // case-insensitive substring test on Alias. Example: search "hall" keeps "Main
                // Hall", removes "Lobby", and re-adds a hidden "Hall 2" at the end of the visible
                // list.
                if (this.SearchName != "" && null != this.SearchName)
                {
                    for (int i = _tempFontManagementInfoList.Count - 1; i >= 0; i--)
                    {
                        // flag is the row's current position in the visible list, found by Sn, or
                        // -1 when the row is hidden.
                        int flag = GetIndexBySn(_tempFontManagementInfoList[i].Sn, FontManagementInfoList);
                        if (_tempFontManagementInfoList[i].Alias.ToLower().Contains(this.SearchName.ToLower()))
                        {
                            if (flag == -1)
                            {
                                // Appended at the end, so rows restored by the filter do not
                                // regain their earlier sort position.
                                FontManagementInfoList.Add(_tempFontManagementInfoList[i]);
                            }
                        }
                        else
                        {
                            if (flag != -1)
                            {
                                FontManagementInfoList.RemoveAt(flag);
                            }
                        }
                    }
                }
                else
                {
                    // Empty or null search: re-adds every hidden row, again at the end of the
                    // visible list.
                    for (int i = 0; i < _tempFontManagementInfoList.Count; i++)
                    {
                        if (GetIndexBySn(_tempFontManagementInfoList[i].Sn, FontManagementInfoList) == -1)
                        {
                            FontManagementInfoList.Add(_tempFontManagementInfoList[i]);
                        }
                    }
                }


            }

            if (e.PropertyName == "NameSortWay")
            {
                // Skipped while the other sort column is being reset to Default.
                if (_isCanSort)
                {
                    switch (NameSortWay)
                    {
                        // Default regroups rows by state through DefaultSort rather than restoring
                        // the load order.
                        case SortEnum.Default:
                            DefaultSort();
                            break;
                        case SortEnum.ASC:
                            NameASC();
                            break;
                        case SortEnum.DES:
                            NameDES();
                            break;
                    }
                }
            }
            if (e.PropertyName == "IpSortWay")
            {
                if (_isCanSort)
                {
                    switch (IpSortWay)
                    {
                        case SortEnum.Default:
                            DefaultSort();
                            break;
                        case SortEnum.ASC:
                            IPASC();
                            break;
                        case SortEnum.DES:
                            IPDES();
                            break;
                    }
                }

            }


        }

        #region 事件

        /// <summary>
        /// Each command getter builds a new DelegateCommand whose CanExecute always returns true,
        /// so none of these commands ever disables itself.
        /// </summary>
        public ICommand Loaded
        {
            get
            {
                return new DelegateCommand<object>(OnLoaded, arg => true);
            }
        }

        /// <summary>
        /// Builds one row per screen in ScreenProtoStore whose UnbindingFlag is 0, mirrors every
        /// row into the unfiltered list, hides each row's progress display and registers FTP
        /// channel details per Sn with a password from GetFTPPassword.
        /// </summary>
        private void OnLoaded(object obj)
        {
            foreach (var item in ScreenProtoStore.GetInstance().Screenlist.Where(x => x.UnbindingFlag == 0))
            {
                FontManagementInfoList.Add(new FontManagementInfo(item));
            }
            foreach (var item in FontManagementInfoList)
            {
                _tempFontManagementInfoList.Add(item);
            }
            if (FontManagementInfoList != null && FontManagementInfoList.Count > 0)
            {
                foreach (FontManagementInfo item in FontManagementInfoList)
                {
                    item.IsVisibility = Visibility.Hidden;
                    // FtpChannelInfoItem takes its ports as strings, hence the concatenation with
                    // "".
                    FtpChannelInfoManager.Instance.Update(item.Sn, new FtpChannelInfoItem(item.Ip, item.FtpPort + "",
                        item.SyssetFtpPort + "", GetFTPPassword(item), item.IsPrivacy));
                }
            }
        }

        public ICommand SelectTypeChanged
        {
            get
            {
                return new DelegateCommand<object>(OnSelectTypeChanged, arg => true);
            }
        }

        private void OnSelectTypeChanged(object obj)
        {

        }


        public ICommand MouseLeftButtonUpCommand
        {
            get
            {
                return new DelegateCommand<object>(OnMouseLeftButtonUp, arg => true);
            }
        }

        /// <summary>
        /// Toggles the checkbox of the clicked row; the row is found by the selected item's Sn, so
        /// this works in any sort order, and BeSelected then refreshes the select-all and update
        /// flags.
        /// </summary>
        private void OnMouseLeftButtonUp(object obj)
        {
            if (SelectedIndex >= 0)
            {
                int index = GetIndexBySn(FontManagementInfo.Sn, FontManagementInfoList);

                FontManagementInfoList[index].IsChecked = !FontManagementInfoList[index].IsChecked;

                BeSelected();
            }
        }



        public ICommand ChooseFontFile
        {
            get
            {
                return new DelegateCommand<object>(OnChooseFontFile, arg => true);
            }
        }

        /// <summary>
        /// Opens the system font dialog: the installed-font scan fills the dialog's view model
        /// under a waiting box before the modal ShowDialog, and the OperatInfo callback copies the
        /// confirmed choice back into this view model.
        /// </summary>
        private void OnChooseFontFile(object obj)
        {
            SystemFontSelection systemFontSelection = new SystemFontSelection();
            _systemFontSelectionViewModel = (SystemFontSelectionViewModel)systemFontSelection.DataContext;
            List<string> fontFileNames = new List<string>();

            string LanguageResources = ResourceDictionaryManager.GetResource("ScreenCtl_FontManage_GettingFont", null);
            // The waiting box is shown through the application dispatcher; GetSystemFontInfo
            // itself dispatches its list edits back to the UI thread.
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                WaitingBox.Show(() =>
                {
                    GetSystemFontInfo(fontFileNames);

                }, LanguageResources, null, null, true, false, 10000, true, false);
            }));

            // Registered before ShowDialog so the dialog can report its result; res false leaves
            // the previous choice untouched.
            _systemFontSelectionViewModel.OperatInfo = new Action<bool>((res) =>
            {
                if (res)
                {
                    // All three selection stores are cleared and rebuilt together from the ticked
                    // rows, which keeps FontPath, _selectedFontNames and _systemFontInfoList in
                    // step.
                    FontPath = "";
                    _systemFontInfoList.Clear();
                    _selectedFontNames.Clear();
                    foreach (SystemFontInfo item in _systemFontSelectionViewModel.SystemFontInfoList)
                    {
                        if (item.IsChecked)
                        {
                            _selectedFontNames.Add(item.FontName);
                            FontPath = FontPath + item.FontName + ",";
                            _systemFontInfoList.Add(new SystemFontInfo(item));
                        }
                    }
                    // Drops the trailing comma, so "Arial,SimSun," becomes "Arial,SimSun". With
                    // nothing ticked FontPath stays "" and OnUpdateFont will refuse to run.
                    if (FontPath.Length > 0)
                    {
                        FontPath = FontPath.Substring(0, FontPath.Length - 1);
                    }
                }
            });

            systemFontSelection.ShowDialog();
        }


        public ICommand CheckedAll
        {
            get
            {
                return new DelegateCommand<object>(OnCheckedAll, arg => true);
            }
        }

        /// <summary>
        /// Applies the select-all box to every visible row; an empty list forces the box back off.
        /// CanUpdate follows the box only if some row is logged in, otherwise it keeps its previous
        /// value.
        /// </summary>
        private void OnCheckedAll(object obj)
        {
            if (FontManagementInfoList.Count == 0)
            {
                IsCheckedAll = false;
                return;
            }
            foreach (FontManagementInfo fontManagementInfo in FontManagementInfoList)
            {
                fontManagementInfo.IsChecked = IsCheckedAll;
                if (fontManagementInfo.ScreenInfo.State == ScreenStateEnum.LOGIN)
                {
                    CanUpdate = IsCheckedAll;
                }
            }

        }

        public ICommand IsCheckedOpra
        {
            get
            {
                return new DelegateCommand<object>(OnIsCheckedOpra, arg => true);
            }
        }

        /// <summary>
        /// Per-row checkbox command; it only recomputes the summary flags.
        /// </summary>
        private void OnIsCheckedOpra(object obj)
        {
            BeSelected();

        }

        public ICommand UpdateFont
        {
            get
            {
                return new DelegateCommand<object>(OnUpdateFont, arg => true);
            }
        }

        private void OnUpdateFont(object obj)
        {
            //是否没有选择字体
            if (null == FontPath || FontPath == "")
            {
                string Message = ResourceDictionaryManager.GetResource("ScreenCtl_FontManage_NoFontTip", null);
                WaitingBox.ShowResult(Message, 5, 5, false);

                return;
            }

            // Both controls stay off until UpdateAllSelected or UpdateEnd finds that every
            // expected screen has replied.
            IsChooseEnabled = false;
            CanUpdate = false;

            // Counter reset before the scan: _allNum starts at the visible row count and
            // UpdateAllSelected subtracts each row it will not update, so it ends as the number of
            // replies expected.
            _isUpdateNum = 0;
            _hasUpdateNum = 0;
            _allNum = FontManagementInfoList.Count;
            _backNum = 0;
            UpdateAllSelected();
        }


        public ICommand ReadbackFontInfo
        {
            get
            {
                return new DelegateCommand<object>(OnReadbackFontInfo, arg => true);
            }
        }

        private void OnReadbackFontInfo(object obj)
        {
            string LanguageResources = ResourceDictionaryManager.GetResource("ScreenCtl_Monitor_ReadingBack", null);
            // The whole read-back, including the blocking poll in GetFontInfo, runs inside the
            // waiting box.
            WaitingBox.Show(() =>
            {
                GetFontInfo();
            }, LanguageResources, null, null, true, false, 10000, true, false);
        }

        public ICommand TerminalFontBrowse
        {
            get
            {
                return new DelegateCommand<object>(OnTerminalFontBrowse, arg => true);
            }
        }

        /// <summary>
        /// Opens the per-terminal font dialog for the selected row. Fonts whose Src is "custom"
        /// come first, sorted by name, then all others sorted by name. With 2 custom and 3 system
        /// fonts, SerialNum runs 1 to 2 for custom and 3 to 5 for system; only custom fonts are
        /// marked deletable.
        /// </summary>
        private void OnTerminalFontBrowse(object obj)
        {
            ObservableCollection<TerminalFontInfo> _customerFontList = new ObservableCollection<TerminalFontInfo>();
            ObservableCollection<TerminalFontInfo> _systemFontList = new ObservableCollection<TerminalFontInfo>();
            Evtavo.ViPlex.Express.ScreenCtrl.View.FontManagement.TerminalFontBrowse terminalFontBrowse = new Evtavo.ViPlex.Express.ScreenCtrl.View.FontManagement.TerminalFontBrowse();
            TerminalFontBrowseViewModel terminalFontBrowseViewModel = (TerminalFontBrowseViewModel)terminalFontBrowse.DataContext;

            terminalFontBrowseViewModel.TerminalName = FontManagementInfo.Alias;
            terminalFontBrowseViewModel.Sn = FontManagementInfo.Sn;

            List<SupportFontInfo> tempFontList = new List<SupportFontInfo>();
            foreach (SupportFontInfo item in FontManagementInfo.FontNameList)
            {
                if (item.Src == "custom")
                { _customerFontList.Add(new TerminalFontInfo() { FontName = item.FontName, FontType = ResourceDictionaryManager.GetResource("ScreenCtl_FontManage_CustemType", null), IsCanDelete = true }); }
                else
                { _systemFontList.Add(new TerminalFontInfo() { FontName = item.FontName, FontType = ResourceDictionaryManager.GetResource("ScreenCtl_FontManage_TeminalType", null), IsCanDelete = false }); }
            }

            var _result1 = _customerFontList.OrderBy(x => x.FontName);
            _customerFontList = new ObservableCollection<TerminalFontInfo>(_result1);
            var _result2 = _systemFontList.OrderBy(x => x.FontName);
            _systemFontList = new ObservableCollection<TerminalFontInfo>(_result2);
           
            for (int i = 0; i < _customerFontList.Count; i++)
            {
                terminalFontBrowseViewModel.TerminalFontInfoList.Add(new TerminalFontInfo() { SerialNum = i + 1, FontName = _customerFontList[i].FontName, FontType = _customerFontList[i].FontType, IsCanDelete = _customerFontList[i].IsCanDelete });
            }
            for (int i = 0; i < _systemFontList.Count; i++)
            {
                terminalFontBrowseViewModel.TerminalFontInfoList.Add(new TerminalFontInfo() { SerialNum = _customerFontList.Count + i + 1, FontName = _systemFontList[i].FontName, FontType = _systemFontList[i].FontType, IsCanDelete = _systemFontList[i].IsCanDelete });
            }
            // On confirm, the dialog's remaining list becomes the row's FontNameList; Src is
            // recovered by comparing FontType with the localized custom-type text, and anything
            // else becomes "system".
            terminalFontBrowseViewModel.OperatInfo = new Action<bool>((res) =>
            {
                if (res)
                {
                    string fontInfo = "";
                    tempFontList.Clear();
                    foreach (TerminalFontInfo terminalFontInfo in terminalFontBrowseViewModel.TerminalFontInfoList)
                    {
                        fontInfo = fontInfo + terminalFontInfo.FontName + ",";
                        tempFontList.Add(new SupportFontInfo() { FontName = terminalFontInfo.FontName, Src = terminalFontInfo.FontType == ResourceDictionaryManager.GetResource("ScreenCtl_FontManage_CustemType", null) ? "custom" : "system" });
                    }
                    // With an empty dialog list FontInfoString keeps its old text, while
                    // FontNameList is still replaced by the empty list.
                    if (fontInfo.Length > 0)
                    {
                        // FontInfoString goes to the row at SelectedIndex and FontNameList to
                        // FontManagementInfo; both refer to the selected row.
                        FontManagementInfoList[SelectedIndex].FontInfoString = fontInfo.Substring(0, fontInfo.Length - 1);
                    }
                    FontManagementInfo.FontNameList = tempFontList;
                }
            });

            terminalFontBrowse.ShowDialog();
        }

        public ICommand ClearSearchNameOpr
        {
            get
            {
                return new DelegateCommand<object>(OnClearSearchNameOpr, arg => true);
            }
        }

        private void OnClearSearchNameOpr(object obj)
        {
            // Raises the SearchName change, so the filter puts every row back.
            this.SearchName = "";
        }

        public ICommand RefreshScreenInfo
        {
            get { return new DelegateCommand<object>(OnRefreshScreenInfo, arg => true); }
        }

        private void OnRefreshScreenInfo(object obj)
        {

        }

        #endregion

        #region 方法

        /// <summary>
        /// Rebuilds the list grouped by state: LOGIN rows first, then LOGOUT, then OFFLINE, each
        /// group keeping the current relative order.
        /// </summary>
        private void DefaultSort()
        {
            ObservableCollection<FontManagementInfo> tempPSM = new ObservableCollection<FontManagementInfo>();
            foreach (FontManagementInfo fmin in FontManagementInfoList)
            {
                if (fmin.State == ScreenStateEnum.LOGIN)
                {
                    tempPSM.Add(fmin);
                }
            }
            foreach (FontManagementInfo fmin in FontManagementInfoList)
            {
                if (fmin.State == ScreenStateEnum.LOGOUT)
                {
                    tempPSM.Add(fmin);
                }
            }
            foreach (FontManagementInfo fmin in FontManagementInfoList)
            {
                if (fmin.State == ScreenStateEnum.OFFLINE)
                {
                    tempPSM.Add(fmin);
                }
            }

            FontManagementInfoList = tempPSM;
        }

        private void NameASC()
        {
            // LINQ orderby on Alias is stable, so rows with equal Alias keep their order; the new
            // collection replaces the bound list.
            var query = from x in FontManagementInfoList orderby x.Alias ascending select x;
            FontManagementInfoList = new ObservableCollection<FontManagementInfo>(query);
        }

        private void NameDES()
        {
            // Descending order: sorts ascending, then inserts each item at index 0, which reverses
            // the sequence, including the order of rows with equal Alias.
            var query = from x in FontManagementInfoList orderby x.Alias ascending select x;
            ObservableCollection<FontManagementInfo> temp = new ObservableCollection<FontManagementInfo>();
            foreach (FontManagementInfo item in query)
            {
                temp.Insert(0, item);
            }
            FontManagementInfoList = temp;
        }

        private void IPASC()
        {
            for (int i = 0; i < FontManagementInfoList.Count(); i++)
            {
                FontManagementInfoList[i].Ip = Regex.Replace(
                    FontManagementInfoList[i].Ip, @"(\d+)", "00$1");
                FontManagementInfoList[i].Ip = Regex.Replace(
                    FontManagementInfoList[i].Ip, @"0*(\d{3})", "$1");
            }

            List<FontManagementInfo> temp = new List<FontManagementInfo>(FontManagementInfoList);
            // temp holds the same row objects as the visible list, so stripping the padding
            // through the visible list also restores the Ip values of the sorted rows.
            temp.Sort(IPComparer.Default.Compare);
            for (int i = 0; i < FontManagementInfoList.Count(); i++)
            {
                FontManagementInfoList[i].Ip = Regex.Replace(FontManagementInfoList[i].Ip, @"0*(\d+)", "$1");
            }

            FontManagementInfoList = new ObservableCollection<FontManagementInfo>(temp);
        }

        /// <summary>
        /// Same padding, sort and strip as IPASC, then reversed by inserting each sorted row at
        /// index 0.
        /// </summary>
        private void IPDES()
        {
            for (int i = 0; i < FontManagementInfoList.Count(); i++)
            {
                FontManagementInfoList[i].Ip = Regex.Replace(FontManagementInfoList[i].Ip, @"(\d+)", "00$1");
                FontManagementInfoList[i].Ip = Regex.Replace(FontManagementInfoList[i].Ip, @"0*(\d{3})", "$1");
            }

            List<FontManagementInfo> temp = new List<FontManagementInfo>(FontManagementInfoList);
            temp.Sort(IPComparer.Default.Compare);
            for (int i = 0; i < FontManagementInfoList.Count(); i++)
            {
                FontManagementInfoList[i].Ip = Regex.Replace(FontManagementInfoList[i].Ip, @"0*(\d+)", "$1");
            }

            ObservableCollection<FontManagementInfo> temp1 = new ObservableCollection<FontManagementInfo>();
            foreach (FontManagementInfo item in temp)
            {
                temp1.Insert(0, item);
            }

            FontManagementInfoList = temp1;
        }

        /// <summary>
        /// 获取系统已安装字体信息
        /// </summary>
        /// <param name="fontFileNames"></param>
        private void GetSystemFontInfo(List<string> fontFileNames)
        {

            // Machine fonts are listed before per-user fonts; a later file whose face name already
            // exists is merged into the first entry, so the first file found supplies the path
            // kept for that face.
            ObservableCollection<SystemFontInfo> fontFileList = new ObservableCollection<SystemFontInfo>();
            //获取本地字体文件列表
            GetLocalFontFileList(fontFileList);
            //从用户表里面获取，下边是检测用户表的（先都放进去）
            GetUserFontFileList(fontFileList);
            //通过本地文件获取字体信息
            GetFontInfoList(fontFileList);
            //对字体列表按名称排序并重新编号
            SortFontInfoForUI();
        }

        private void GetUserFontFileList(ObservableCollection<SystemFontInfo> fontFileList)
        {
            // Same scan as GetLocalFontFileList, on the current user's Fonts key; a missing key
            // just adds nothing.
            RegistryKey user = Registry.CurrentUser;
            RegistryKey user_fonts = user.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts", false);
            if (user_fonts != null)
            {
                string[] fileNames = user_fonts.GetValueNames();

                foreach (string str in fileNames)
                {
                    // Each value is a font file name or full path; values of 4 characters or fewer
                    // are skipped because fontFileNameConvert reads a 4-character extension.
                    string fileName = user_fonts.GetValue(str).ToString();
                    if (fileName != null && fileName.Length > 4)
                    {
                        SystemFontInfo fileInfo = fontFileNameConvert(fileName);

                        if (fileInfo != null)
                        {
                            fontFileList.Add(fileInfo);
                        }
                        else
                        {
                            continue;
                        }

                    }
                }
                user_fonts.Close();
            }
        }

        /// <summary>
        /// 获取本地字体文件表
        /// </summary>
        /// <param name="fontFileList">返回的字体列表</param>
        private void GetLocalFontFileList(ObservableCollection<SystemFontInfo> fontFileList)
        {
            RegistryKey machine = Registry.LocalMachine;
            // Opened read-only and closed after the scan; a missing key adds nothing.
            RegistryKey machine_fonts = machine.OpenSubKey("SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion\\Fonts", false);
            if (machine_fonts != null)
            {
                string[] fileNames = machine_fonts.GetValueNames();

                foreach (string str in fileNames)
                {
                    string fileName = machine_fonts.GetValue(str).ToString();
                    if (fileName != null && fileName.Length > 4)
                    {
                        SystemFontInfo fileInfo = fontFileNameConvert(fileName);

                        if (fileInfo != null)
                        {
                            fontFileList.Add(fileInfo);
                        }
                        else
                        {
                            continue;
                        }

                    }
                }
                machine_fonts.Close();
            }
        }


        /// <summary>
        /// 字符串处理,如果是全路径,取出字体文件名,如果只是字体文件名，则组成全路径名
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private SystemFontInfo fontFileNameConvert(string fileName)
        {
            SystemFontInfo fileInfo = new SystemFontInfo();
            // Only .ttf and .ttc files, in any letter case, are accepted; anything else returns
            // null and the callers skip it.
            if (fileName.Substring(fileName.Length - 4).ToUpper() == ".TTF" || fileName.Substring(fileName.Length - 4).ToUpper() == ".TTC")
            {

                // A value whose second and third characters are ":\" is a full path, e.g.
                // "D:\MyFonts\a.ttf" gives name "a.ttf" and that path unchanged; otherwise
                // "arial.ttf" becomes _systemFontpath + "\arial.ttf".
                if (fileName.Substring(1, 2).ToUpper() != ":\\")
                {
                    fileInfo.FontName = fileName;
                    fileInfo.FontPath = _systemFontpath + "\\" + fileName;
                    return fileInfo;
                }
                else
                {
                    int applicationNum = (fileName.Split('\\')).Count();
                    fileInfo.FontName = fileName.Split('\\')[applicationNum - 1];


                    fileInfo.FontPath = fileName;
                    return fileInfo;
                }
            }

            return null;
        }

        /// <summary>
        /// 获取所有已安装字体信息
        /// </summary>
        /// <param name="fontFileList">字体文件集合</param>
        private void GetFontInfoList(ObservableCollection<SystemFontInfo> fontFileList)
        {
            List<string> tempNameList;

            // Runs the whole merge on the UI thread because it edits the dialog view model's
            // SystemFontInfoList. For each file every face is read; a face name already listed
            // gains this file and its styles, while a new name gets an entry whose FontPath is the
            // file's directory, found by removing the file name from its full path.
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                for (int i = 0; i < fontFileList.Count; i++)
                {
                    //临时SystemFontInfo
                    SystemFontInfo tempSystemFontInfo = new SystemFontInfo();
                    //获取文件信息
                    FileInfo file = new FileInfo(fontFileList[i].FontPath);
                    //style列表
                    List<string> tempStyleList = new List<string>();
                    // tempNameList is filled from the same Families array in the same order, so
                    // index j pairs each family with its name; null means the file is missing or
                    // failed to load, and the file is skipped.
                    FontFamily[] tempFontFamilys = GetFontFamilys(fontFileList[i].FontPath, out tempNameList);
                    if (tempFontFamilys != null)
                    {

                        #region 这个表示处理一个文件有多个字体
                        for (int j = 0; j < tempFontFamilys.Count(); j++)
                        {

                            // Faces with an empty name are skipped.
                            if (tempFontFamilys[j] != null && tempNameList != null && "" != tempNameList[j])
                            {
                                tempStyleList.Clear();
                                tempSystemFontInfo = new SystemFontInfo();
                                GetFontStyle(tempFontFamilys[j], tempStyleList);

                                //如果字体face名同名，那么将多个字体文件限制到同一个字体名称之下
                                if (IsExitSameFontName(tempNameList[j]))
                                {
                                    //已经存在字体对象
                                    string existFontName = tempNameList[j];
                                    // First finds an entry because IsExitSameFontName has just
                                    // confirmed one with this exact name.
                                    SystemFontInfo exsitSystemFontInfo = _systemFontSelectionViewModel.SystemFontInfoList.First(x => x.FontName == existFontName);
                                    for (int k = 0; k < tempStyleList.Count(); k++)
                                    {
                                        // One file name is added per style, so FontFileName and
                                        // FontStyle stay index-aligned.
                                        exsitSystemFontInfo.FontInfo.FontFileName.Add(fontFileList[i].FontName);
                                        exsitSystemFontInfo.FontInfo.FontStyle.Add(tempStyleList[k]);
                                        //累计字体名称对应的所有文件的字体大小
                                       
                                        try
                                        { 
                                            // FontSize has the form "<n>kb". The last two
                                            // characters are cut off before parsing, so for
                                            // "120kb" the 2 characters "kb" are removed and 120 is
                                            // parsed. If parsing fails, the size is reset to this
                                            // file alone.
                                            exsitSystemFontInfo.FontSize = (Convert.ToInt32(exsitSystemFontInfo.FontSize.Substring(0, exsitSystemFontInfo.FontSize.Count() - 2)) + (file.Length / 1024)).ToString() + "kb";
                                        }
                                        catch(Exception)
                                        {

                                            exsitSystemFontInfo.FontSize = (file.Length / 1024).ToString() + "kb";
                                        }
                                       
                                    }
                                }
                                else
                                {

                                    // Pre-ticks the face if it was chosen the last time the dialog
                                    // was confirmed.
                                    for (int p=0;p< _selectedFontNames.Count; p++)
                                    {
                                        if (_selectedFontNames[p] == tempNameList[j])
                                        { 
                                            tempSystemFontInfo.IsChecked = true;
                                            break;
                                        }
                                    }


                                    //这个字体face名称不存在
                                    tempSystemFontInfo.FontInfo.FontPath = tempSystemFontInfo.FontPath = fontFileList[i].FontPath.Replace(fontFileList[i].FontName, "");
                                    tempSystemFontInfo.FontInfo.FontName = tempSystemFontInfo.FontName = tempNameList[j];
                                    for (int k = 0; k < tempStyleList.Count(); k++)
                                    {
                                       
                                        tempSystemFontInfo.FontInfo.FontFileName.Add(fontFileList[i].FontName);
                                        tempSystemFontInfo.FontInfo.FontStyle.Add(tempStyleList[k]);
                                    }
                                    // A new entry's size is this file's length in whole kilobytes
                                    // by integer division, e.g. 52,300 bytes gives "51kb".
                                    tempSystemFontInfo.FontSize = (file.Length / 1024).ToString() + "kb";
                                    _systemFontSelectionViewModel.SystemFontInfoList.Add(new SystemFontInfo(tempSystemFontInfo));
                                }
                            }

                            else
                                continue;
                        }
                        #endregion
                    }
                }
            }));


        }


        /// <summary>
        /// 从字体文件获取字体名称和字体风格
        /// </summary>
        /// <param name="fontfileName">字体文件名称</param>
        /// <returns></returns>
        private static FontFamily GetFontNameFromFile(string fontfileName, out string fontName)
        {
            // Loads one file into a private collection and returns its first family, with that
            // family's name in fontName; a file with no families or a load error makes the method
            // return null with fontName still "".
            fontName = "";
            PrivateFontCollection pfc = new PrivateFontCollection();
            try
            {

                pfc.AddFontFile(fontfileName);
                if (pfc.Families.Count() > 0)
                {
                    fontName = pfc.Families[0].Name;
                }

                return pfc.Families[0];
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// 有的字体文件包含多个字体face
        /// </summary>
        /// <param name="fontfileName"></param>
        /// <param name="fontName"></param>
        /// <returns></returns>
        private static FontFamily[] GetFontFamilys(string fontfileName, out List<string> fontName)
        {
            // Returns every face in the file, with names in fontName in the same order; returns
            // null if the file does not exist or loading throws. fontName is never null.
            fontName = new List<string>();
            PrivateFontCollection pfc = new PrivateFontCollection();
            try
            {
                if (!File.Exists(fontfileName))
                {
                    return null;
                }
                pfc.AddFontFile(fontfileName);
                if (pfc.Families.Count() > 0)
                {
                    foreach (var item in pfc.Families)
                    {
                        fontName.Add(item.Name);
                    }
                }

                return pfc.Families;

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取字体风格
        /// </summary>
        /// <param name="fontFamily"></param>
        /// <param name="styleList"></param>
        private void GetFontStyle(FontFamily fontFamily, List<string> styleList)
        {
            //在FontFamily对象没有直接获取style枚举的方法，只提供判断是否存在某种style的方法
            if (fontFamily.IsStyleAvailable(FontStyle.Bold))
            {
                // Appends one label per style the family reports; e.g. a family reporting only
                // Regular and Bold yields Bold, Normal.
                styleList.Add(BOLD);
            }
            if (fontFamily.IsStyleAvailable(FontStyle.Italic))
            {
                styleList.Add(ITALIC);
            }
            if (fontFamily.IsStyleAvailable(FontStyle.Regular))
            {
                styleList.Add(NORMAL);
            }
            if (fontFamily.IsStyleAvailable(FontStyle.Underline))
            {
                styleList.Add(UNDERLINE);
            }
            if (fontFamily.IsStyleAvailable(FontStyle.Strikeout))
            {
                styleList.Add(STRIKEOUT);
            }

        }

        /// <summary>
        /// 获取字体风格
        /// </summary>
        /// <param name="tempName"></param>
        /// <param name="fontInfo"></param>
        private void GetFontFileStyle(string tempName, FontInfo fontInfo)
        {
            //在FontFamily对象没有直接获取style枚举的方法，只提供判断是否存在某种style的方法
            FontFamily tempFontFamily = new FontFamily(tempName);
            // Same checks as GetFontStyle, but the family is looked up by installed name and the
            // labels go into the given FontInfo's style list.
            if (tempFontFamily.IsStyleAvailable(FontStyle.Bold))
            {
                fontInfo.FontStyle.Add(BOLD);
            }
            if (tempFontFamily.IsStyleAvailable(FontStyle.Italic))
            {
                fontInfo.FontStyle.Add(ITALIC);
            }
            if (tempFontFamily.IsStyleAvailable(FontStyle.Regular))
            {
                fontInfo.FontStyle.Add(NORMAL);
            }
            if (tempFontFamily.IsStyleAvailable(FontStyle.Underline))
            {
                fontInfo.FontStyle.Add(UNDERLINE);
            }
            if (tempFontFamily.IsStyleAvailable(FontStyle.Strikeout))
            {
                fontInfo.FontStyle.Add(STRIKEOUT);
            }
        }

        /// <summary>
        /// 是否存在同样的字体face
        /// </summary>
        /// <param name="tempFontName"></param>
        /// <returns></returns>
        private bool IsExitSameFontName(string tempFontName)
        {
            // Exact, case-sensitive comparison, linear in the length of the dialog's list.
            for (int i = 0; i < _systemFontSelectionViewModel.SystemFontInfoList.Count; i++)
            {
                if (tempFontName == _systemFontSelectionViewModel.SystemFontInfoList[i].FontName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 对UI的字体数组信息按名称排序
        /// </summary>
        private void SortFontInfoForUI()
        {
            // Bubble sort by FontName, ascending, using culture-sensitive string.Compare, run on
            // the UI thread; SerialNum is then renumbered from 1.
            Application.Current.Dispatcher.Invoke((Action)(() =>
            {
                SystemFontInfo tempSystemFontInfo = new SystemFontInfo();
                for (int i = 0; i < _systemFontSelectionViewModel.SystemFontInfoList.Count - 1; i++)
                    for (int j = 0; j < _systemFontSelectionViewModel.SystemFontInfoList.Count - 1 - i; j++)
                    {
                        if (string.Compare(_systemFontSelectionViewModel.SystemFontInfoList[j].FontName, _systemFontSelectionViewModel.SystemFontInfoList[j + 1].FontName) > 0)
                        {
                            tempSystemFontInfo = _systemFontSelectionViewModel.SystemFontInfoList[j];
                            _systemFontSelectionViewModel.SystemFontInfoList[j] = _systemFontSelectionViewModel.SystemFontInfoList[j + 1];
                            _systemFontSelectionViewModel.SystemFontInfoList[j + 1] = tempSystemFontInfo;
                        }
                    }

                for (int i = 0; i < _systemFontSelectionViewModel.SystemFontInfoList.Count; i++)
                {
                    _systemFontSelectionViewModel.SystemFontInfoList[i].SerialNum = i + 1;
                }

                // Ticks the dialog's select-all when the number of remembered names equals the
                // number of listed faces, which also holds when both are 0.
                if (_selectedFontNames.Count == _systemFontSelectionViewModel.SystemFontInfoList.Count)
                {
                    _systemFontSelectionViewModel.IsCheckedAll = true;
                }
            }
            ));


        }




        /// <summary>
        /// 获取选中的字体信息。
        /// </summary>
        /// 
        private void GetFontInfo()
        {
            // Resets each row's progress fields, asks the business layer for the fonts of every
            // checked, logged-in row, and counts all other rows out of _allNum. It then blocks,
            // polling every 300 ms up to 30 times (about 9 seconds) until every request has
            // replied, and re-enables updating either way.
            CanUpdate = false;
            _allNum = FontManagementInfoList.Count;
            _backNum = 0;
            for (int i = 0; i < FontManagementInfoList.Count; i++)
            {
                FontManagementInfoList[i].IsVisibility = Visibility.Hidden;
                FontManagementInfoList[i].Percent = 0;
                FontManagementInfoList[i].UpdateFontPercent = "";
                FontManagementInfoList[i].UpdateResultInfo = "";



                if (FontManagementInfoList[i].IsChecked && FontManagementInfoList[i].ScreenInfo.State == ScreenStateEnum.LOGIN)
                {

                    // A separate FontManagementBLL per screen, with OnGetFontInfoResult as its
                    // completion callback.
                    FontManagementBLL fontManagementBLL = new FontManagementBLL();

                    fontManagementBLL.ReadBackFontInfo(FontManagementInfoList[i], OnGetFontInfoResult);

                }
                else
                {
                    _allNum--;
                }
            }
            int tempMaxResult = 0;
            while (_allNum != _backNum && tempMaxResult < 30)
            {

                Thread.Sleep(300);
                tempMaxResult++;

            }
            CanUpdate = true;
        }

        /// <summary>
        /// Counts a reply whether it succeeded or not; the poll loop in GetFontInfo only compares
        /// this count with _allNum.
        /// </summary>
        private void OnGetFontInfoResult(bool obj)
        {
            _backNum++;
        }

        private void UpdateAllSelected()
        {
            // Scans from _hasUpdateNum and starts an update for each checked, logged-in row until
            // MAXUPDATENUM are in flight; rows that will not be updated are subtracted from
            // _allNum. With eight such rows, rows 0 to 4 start, the scan returns at row 5 with
            // _hasUpdateNum = 5, and each UpdateEnd resumes it until all eight have started.
            for (int i = _hasUpdateNum; i < FontManagementInfoList.Count; i++)
            {


                if (FontManagementInfoList[i].IsChecked)
                {
                    if (FontManagementInfoList[i].ScreenInfo.State == ScreenStateEnum.LOGIN)
                    {
                        if (_isUpdateNum >= MAXUPDATENUM)
                        {
                            // Returning before _hasUpdateNum++ leaves the cursor on this row, so
                            // the next call starts it.
                            return;
                        }
                        FontManagementInfoList[i].IsVisibility = Visibility.Hidden;
                        FontManagementInfoList[i].Percent = 0;
                        FontManagementInfoList[i].UpdateFontPercent = "";
                        FontManagementInfoList[i].UpdateResultInfo = "";

                        UpdateFontInfo(FontManagementInfoList[i]);
                        _isUpdateNum++;
                    }
                    else
                    {
                        _allNum--;
                    }

                }
                else
                {
                    _allNum--;
                }
                _hasUpdateNum++;
            }



            // Covers a batch where nothing was started, e.g. no row checked: no UpdateEnd will
            // arrive, so the controls are re-enabled here.
            if (_allNum == 0)
            {
                IsChooseEnabled = true;
                CanUpdate = true;
            }
        }

        private void UpdateFontInfo(FontManagementInfo fontManagementInfo)
        {
            // One FontManagementBLL per screen, given the Fonts directory and the chosen fonts,
            // with UpdateEnd as its completion callback.
            FontManagementBLL fontManagementBLL = new FontManagementBLL(_systemFontpath);


            fontManagementBLL.UpdateFontInfo(fontManagementInfo, _systemFontInfoList, UpdateEnd);
        }


        private void UpdateEnd(bool result)
        {
            // Completion of one screen's update, whatever the result: frees a slot and counts the
            // reply. If the scan has not reached the end it continues it; otherwise the controls
            // return once replies equal the expected total.
            _isUpdateNum--;
            _backNum++;
            if (_hasUpdateNum < FontManagementInfoList.Count)
            {
                UpdateAllSelected();
            }
            else
            {
                if (_backNum == _allNum)
                {
                    IsChooseEnabled = true;
                    CanUpdate = true;

                }
            }
        }



        /// <summary>
        /// 复选框被点击后更新全选与更新按钮状态
        /// </summary>
        private void BeSelected()
        {
            // _id stays true only if every visible row is checked, so an empty list also turns
            // select-all on; cou counts checked rows whose screen is logged in.
            bool _id = true;
            int cou = 0;
            foreach (var item in FontManagementInfoList)
            {
                if (!(bool)item.IsChecked)
                {
                    _id = false;
                }
                else if (item.ScreenInfo.State == ScreenStateEnum.LOGIN)
                {
                    cou++;
                }
            }

            if (cou > 0)
            {
                CanUpdate = true;
            }
            else
            {
                CanUpdate = false;
            }

            IsCheckedAll = _id;
        }


        private string GetFTPPassword(ScreenProto sc)
        {
            // Password is the last 8 characters of Sn, or Sn left-padded with '0' to 8 characters,
            // followed by "@" and the screen's Key; e.g. Sn "ABC123" gives "00ABC123@" plus the
            // key.
            string ftpPassword = null;
            string tSn = sc.Sn;
            if (tSn.Length >= 8)
            {
                tSn = tSn.Substring(tSn.Length - 8, 8);
            }
            else
            {
                tSn = tSn.PadLeft(8, '0');
            }

            ftpPassword = tSn + "@" + sc.Key;

            return ftpPassword;
        }

        private int GetIndexBySn(string sn, ObservableCollection<FontManagementInfo> fontManagementInfoList)
        {
            // Linear search by Sn returning the first match's index or -1; the filter reads -1 as
            // "row not currently visible".
            for (int i = 0; i < fontManagementInfoList.Count; i++)
            {
                if (fontManagementInfoList[i].Sn == sn)
                {
                    return i;
                }
            }
            return -1;
   
        }


        #endregion
    }
}

/*
 * Backs the dialog that creates or edits a named advanced program: an ordered list of ScheduleData
 * entries plus an optional bottom playlist, which the code calls the filler ("垫片"). OnLoaded
 * compares Title with localized strings to pick a mode. In edit mode it loads the saved entries
 * and the filler from ScheduleBLL; in add mode it starts with an empty list. Entry commands open
 * child dialogs and merge their results into ScheduleDataList, then renumber GroupID in list
 * order. Row selection lives on each entry's IsSelected and is mirrored into
 * SelectScheduleDataList and IsCheckedAll whenever the list is replaced. Confirm stamps the
 * program name, saves the filler, reports and hands the list to OperatInfo; cancel passes null and
 * closes the window.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Newtonsoft.Json;
using Evtavo.Platform.BLL.ReportData;
using Evtavo.Platform.Model.Bll.ModelBLL;
using Evtavo.Platform.Model.Data;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.AdvancedProgram.View;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.AdvancedProgram.ViewModel
{
    /// <summary>
    /// Title must equal one of the two resource strings checked in OnLoaded before Loaded runs;
    /// otherwise neither branch runs and only the GroupID sort happens.
    /// </summary>
    public class AdvancedSolutionEditViewModel : ViewModelBase
    {
        /// <summary>
        /// 高级节目编辑成功的回调
        /// </summary>
        public Action<List<ScheduleData>> OperatInfo { get; set; }

        /// <summary>
        /// 不再提示的回调
        /// </summary>
        public Action NoTips { get; set; }

        /// <summary>
        /// 增加时播放计划时当前时间
        /// </summary>
        public DateTime? AddCurrentDatetime { get; set; }

        /// <summary>
        /// 底部垫片的guid
        /// </summary>
        public Guid? BottomPlaylistGuid { get; set; }

        /// <summary>
        /// 双击视频播放条件后需要回传的参数
        /// </summary>
        public ScheduleData CurrentData { get; set; }

        /// <summary>
        /// 选中数据
        /// </summary>
        private ObservableCollection<ScheduleData> _selectScheduleDataList = new ObservableCollection<ScheduleData>();
        /// <summary>
        /// Rebuilt by FlushChecked to hold the rows whose IsSelected is true, in list order;
        /// nothing else in this class writes to it.
        /// </summary>
        public ObservableCollection<ScheduleData> SelectScheduleDataList
        {
            get => _selectScheduleDataList;
            set => SetProperty(ref _selectScheduleDataList, value);
        }

        /// <summary>
        /// 数据源
        /// </summary>
        private ObservableCollection<ScheduleData> _scheduleDataList;
        /// <summary>
        /// Replacing the whole collection goes through SetProperty and the PropertyChanged handler,
        /// which resyncs the selection state; Add, Insert and Remove on the existing collection
        /// bypass that path.
        /// </summary>
        public ObservableCollection<ScheduleData> ScheduleDataList
        {
            get => _scheduleDataList;
            set => SetProperty(ref _scheduleDataList, value);
        }

        private ScheduleData _selectedScheduleData;
        /// <summary>
        /// 选中当前行数据
        /// </summary>
        public ScheduleData SelectedScheduleData
        {
            get => _selectedScheduleData;
            set => SetProperty(ref _selectedScheduleData, value);
        }

        /// <summary>
        /// 界面标题
        /// </summary>
        private string _title;
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        /// <summary>
        /// 确认按钮的提示语
        /// </summary>
        private string _buttonTip;
        public string ButtonTip
        {
            get => _buttonTip;
            set => SetProperty(ref _buttonTip, value);
        }

        /// <summary>
        /// 高级节目名称
        /// </summary>
        private string _advancedPalyListName;
        public string AdvancedPalyListName
        {
            get => _advancedPalyListName;
            // Strips every listed token before storing, so "My Show-1" is stored as "MyShow1"
            // because the space and "-" are removed; a null value is stored unchanged.
            set
            {
                if (value != null)
                {
                    string[] strArryChar =
                    {
                        "'", "'delete", "?", "<", ">", "%", "\"\"", ",", ".", ">=", "=<", "_", ";", "||",
                        "\\", "{", "}", "\"", "[", "]", "&", "/", "-", "|", " ", "''", "@", "!", "#", "$",
                        "^", "*", "~", "`", "-", "+", "=", ":", "，", "。", "、", "‘", "“", "；", "：", "【", "】",
                        "！", "￥", "……", "（", "）", "——"
                    };
                    // Replacements run in array order, each on the result of the previous one, so
                    // a token only matches text that earlier removals left in place.
                    for (int i = 0; i < strArryChar.Length; i++)
                    {
                        value = value.Replace(strArryChar[i], string.Empty);
                    }
                }
                SetProperty(ref _advancedPalyListName, value);
            }
        }

        /// <summary>
        /// 不允许修改的时候行编辑锁定
        /// </summary>
        private bool _isCanModify;
        public bool IsCanModify
        {
            get => _isCanModify;
            set => SetProperty(ref _isCanModify, value);
        }

        /// <summary>
        /// 禁止删除的时候行删除留存
        /// </summary>
        private bool _isCanDelete;
        public bool IsCanDelete
        {
            get => _isCanDelete;
            set => SetProperty(ref _isCanDelete, value);
        }

        /// <summary>
        /// 全选值
        /// </summary>
        private bool _isCheckedAll;
        public bool IsCheckedAll
        {
            get => _isCheckedAll;
            set => SetProperty(ref _isCheckedAll, value);
        }

        /// <summary>
        /// 垫片
        /// </summary>
        private string _defaultSolutionName;
        public string DefaultSolutionName
        {
            get => _defaultSolutionName;
            // The clear button's visibility is derived here: it is collapsed for null or "" and
            // visible for any other name, whitespace included.
            set
            {
                SetProperty(ref _defaultSolutionName, value);
                if (DefaultSolutionName == "" || DefaultSolutionName == null)
                {
                    VisibleValueOfClearBt = Visibility.Collapsed;
                }
                else
                {
                    VisibleValueOfClearBt = Visibility.Visible;
                }
            }
        }

        private Visibility _visibleValueOfClearBt = Visibility.Collapsed;
        /// <summary>
        /// Written only by the DefaultSolutionName setter; it starts collapsed so the button stays
        /// hidden until a filler name is set.
        /// </summary>
        public Visibility VisibleValueOfClearBt
        {
            get => _visibleValueOfClearBt;
            set => SetProperty(ref _visibleValueOfClearBt, value);

        }

        /// <summary>
        /// 高级节目提示图片
        /// </summary>
        private Visibility _isSeniorProgramTip;
        public Visibility IsSeniorProgramTip
        {
            get => _isSeniorProgramTip;
            set => SetProperty(ref _isSeniorProgramTip, value);
        }

        /// <summary>
        /// The view model listens to its own PropertyChanged so that every replacement of
        /// ScheduleDataList (load, sort, delete) recomputes the checkbox state.
        /// </summary>
        public AdvancedSolutionEditViewModel()
        {
            IsCanModify = true;
            this.PropertyChanged += ModelPropertyChanged;
        }

        /// <summary>
        /// Only the ScheduleDataList notification is acted on; other property changes are ignored.
        /// </summary>
        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ScheduleDataList")
            {
                FlushChecked();
            }
        }

        /// <summary>
        /// 不显示提示
        /// </summary>
        public ICommand NoTip =>
            new DelegateCommand<object>(OnNoTip, arg =>
            {
                return true;
            });

        /// <summary>
        /// Stores "true" under SeniorProgramTip, the value OnLoaded checks to hide the tip on later
        /// loads; NoTips is called directly, so the host assigns it before this runs.
        /// </summary>
        private void OnNoTip(object obj)
        {
            Evtavo.Platform.Global.ConfigFileManager.SetKeyAndValue("SeniorProgramTip", "true");
            IsSeniorProgramTip = Visibility.Collapsed;
            NoTips();
        }

        /// <summary>
        /// 条目对应操作
        /// </summary>
        public ICommand ConditionOpr =>
            new DelegateCommand<object>(OnConditionOpr, arg =>
            {
                return true;
            });

        private void OnConditionOpr(object obj)
        {
            // The parameter is converted through its string form: 0 add, 1 edit, 2 delete, 3 up, 4
            // down, and other numbers do nothing. A null parameter gives Convert.ToInt32 a null
            // string, which yields 0 and so runs add.
            switch (Convert.ToInt32(obj?.ToString()))
            {
                case 0:
                    AddAdvancedSolutionItem();
                    break;
                case 1:
                    EditAdvancedSolutionItem();
                    break;
                case 2:
                    DeleteAdvancedSolutionItem();
                    break;
                case 3:
                    UpAdvancedSolutionItem();
                    break;
                case 4:
                    DownAdvancedSolutionItem();
                    break;
            }
        }

        /// <summary>
        /// 界面加载回调
        /// </summary>
        public ICommand Loaded =>
            new DelegateCommand<object>(OnLoaded, arg =>
            {
                return true;
            });

        public void OnLoaded(object obj)
        {
            //初始化时加载高级节目提示
            if (Evtavo.Platform.Global.ConfigFileManager.GetAndCreateValueByKey("SeniorProgramTip", "false") == "true")
            {
                IsSeniorProgramTip = Visibility.Collapsed;
                NoTips();
            }

            if (Title == Platform.Global.ResourceDictionaryManager.GetResource("AS_EditAdvancedSolution"))
            {
                ReportUserData.ProgramMgReport("express_super_program", AdvancedPalyListName, "Express编辑高级节目", true, null);

                // Keeps only entries whose TimeList has at least one item; a null TimeList makes
                // the comparison false, so those entries are dropped too.
                ScheduleDataList = new ObservableCollection<ScheduleData>(ScheduleBLL
                   .GetInstance().GetModelByName(AdvancedPalyListName)
                   .Where(x => x.TimeList?.Count > 0)
                   .ToList());
                
                //垫片回填
                var bottomPlaylist = ScheduleBLL
                    .GetInstance().GetBottomPlaylistModel(AdvancedPalyListName);
                DefaultSolutionName = bottomPlaylist?.name;
                BottomPlaylistGuid = bottomPlaylist?.uuid;
            }
            else if (Title == Platform.Global.ResourceDictionaryManager.GetResource("AS_AddAdvancedSolution"))
            {
                ScheduleDataList = new ObservableCollection<ScheduleData>();
            }

            // Runs in both modes and sorts by GroupID; the list replacement then triggers
            // FlushChecked.
            FlushDataGrid();
        }

        public ICommand MouseLeftButtonUpCommand =>
           new DelegateCommand<object>(OnMouseLeftButtonUpCommand, arg =>
           {
               return true;
           });

        /// <summary>
        /// Toggles the clicked row's IsSelected and recomputes the aggregates; when no row is
        /// current, nothing changes.
        /// </summary>
        public void OnMouseLeftButtonUpCommand(object obj)
        {
            if (SelectedScheduleData == null)
            {
                return;
            }
            if (SelectedScheduleData.IsSelected)
            {
                SelectedScheduleData.IsSelected = false;
            }
            else
            {
                SelectedScheduleData.IsSelected = true;
            }
            FlushChecked();
        }

        /// <summary>
        /// 获取当前复选框是否应该全选中
        /// </summary>
        /// <returns></returns>
        private bool GetAllIsChecked()
        {
            // Starts as true, so an empty list yields true here; FlushChecked then forces
            // IsCheckedAll to false for an empty list.
            bool isAllChecked = true;
            foreach (var item in ScheduleDataList)
            {
                if (!item.IsSelected)
                {
                    isAllChecked = false;
                    break;
                }
            }

            IsCheckedAll = isAllChecked;
            return isAllChecked;
        }

        /// <summary>
        /// 刷新值
        /// </summary>
        private void FlushChecked()
        {
            // Example: with rows A (selected) and B (not selected), IsCheckedAll becomes false and
            // SelectScheduleDataList becomes [A].
            GetAllIsChecked();
            if (ScheduleDataList?.Count == 0)
            {
                IsCheckedAll = false;
            }
            SelectScheduleDataList?.Clear();
            foreach (var item in ScheduleDataList)
            {
                if (item.IsSelected)
                {
                    SelectScheduleDataList?.Add(item);
                }
            }
        }

        /// <summary>
        /// 刷新数据源
        /// </summary>
        public void FlushDataGrid()
        {
            // OrderBy is stable, so rows with equal GroupID keep their relative order; building a
            // new collection also raises the list notification.
            ScheduleDataList = new ObservableCollection<ScheduleData>(ScheduleDataList?.OrderBy(x => x.GroupID)
                    .ToList());
        }

        /// <summary>
        /// 设置全选或者半选反选
        /// </summary>
        public ICommand IsCheckedAllCommand =>
            new DelegateCommand<object>(OnIsCheckedAllCommand, arg =>
            {
                return true;
            });

        /// <summary>
        /// Uses IsCheckedAll as the target state for every row, then rebuilds the selected list
        /// from the result.
        /// </summary>
        private void OnIsCheckedAllCommand(object obj)
        {
            foreach (var item in ScheduleDataList)
            {
                item.IsSelected = IsCheckedAll;
            }
            FlushChecked();
        }

        /// <summary>
        /// 选择垫片
        /// </summary>
        public ICommand DefaultSolutionSelect =>
          new DelegateCommand<object>(OnDefaultSolutionSelect, arg =>
          {
              return true;
          });

        /// <summary>
        /// Preselects the current filler by name only. The callback ignores a null result, so
        /// closing the picker without a choice keeps the existing filler and its guid.
        /// </summary>
        private void OnDefaultSolutionSelect(object obj)
        {
            SelectSolutionWindow window = new SelectSolutionWindow();
            SelectSolutionViewModel selectSolutionViewModel = (SelectSolutionViewModel)window.DataContext;
            if (!string.IsNullOrWhiteSpace(DefaultSolutionName))
            {
                selectSolutionViewModel.SelectedPlayItem = new PlayListData()
                {
                    name = DefaultSolutionName
                };
            }

            selectSolutionViewModel.OperatInfo = res =>
            {
                if (res == null)
                {
                    return;
                }
                DefaultSolutionName = res?.name;
                BottomPlaylistGuid = res?.uuid;
            };
            window.ShowDialog();
        }

        /// <summary>
        /// 清空垫片
        /// </summary>
        public ICommand ClearDefaultSoluton =>
          new DelegateCommand<object>(OnClearDefaultSoluton, arg =>
          {
              return true;
          });

        /// <summary>
        /// Setting the name to null also collapses the clear button; at confirm, the null guid is
        /// saved as an empty Guid.
        /// </summary>
        private void OnClearDefaultSoluton(object obj)
        {
            DefaultSolutionName = null;
            BottomPlaylistGuid = null;
        }

        /// <summary>
        /// 完成
        /// </summary>
        public ICommand ConfirmCommand =>
            new DelegateCommand<object>(OnConfirmCommand, arg =>
            {
                return true;
            });

        /// <summary>
        /// Steps run in this order: name check, stamping the name onto every entry and its
        /// relations, renumbering, saving the filler, reporting, then the callback. A failed filler
        /// save shows a message but does not stop the remaining steps.
        /// </summary>
        private void OnConfirmCommand(object obj)
        {
            if (string.IsNullOrWhiteSpace(AdvancedPalyListName))
            {
                Evtavo.ViPlex.Express.Views.View.WaitingBox.ShowResource("UC_PlaylistManage_NameIsNull", showButton: 5, seconds: 5);
                return;
            }

            #region 增加垫片
            foreach (var item in ScheduleDataList)
            {
                item.Name = _advancedPalyListName;
                foreach (var schedule in item.RelationList)
                {
                    schedule.scheduleName = AdvancedPalyListName;
                }
            }
            // Renumbers so the entries carry GroupID 1..n and matching relation ids before the
            // list is handed back.
            FlushGroupID();
            bool bottomSuccess = true;
            // When no filler is chosen, an empty Guid is passed; any result of zero or less is
            // treated as a failed save.
            if (ScheduleBLL.GetInstance().
                AddOrUpdateBottomPlaylist(AdvancedPalyListName, BottomPlaylistGuid ?? new Guid()) <= 0)
            {
                Evtavo.ViPlex.Express.Views.View.WaitingBox.ShowResource("AS_NotAddBottomPlaylist", showButton: 2, seconds: 5);
                bottomSuccess = false;
            }
            #endregion

            // Add mode sends a create report, whose success flag follows the filler save, and then
            // an edit report; edit mode already reported once in OnLoaded.
            if (Title == Platform.Global.ResourceDictionaryManager.GetResource("AS_AddAdvancedSolution"))
            {
                if (bottomSuccess)
                {
                    ReportUserData.ProgramMgReport("express_super_program", AdvancedPalyListName, "Express新建高级节目", true, null);
                }
                else
                {
                    ReportUserData.ProgramMgReport("express_super_program", AdvancedPalyListName, "Express新建高级节目", false, "添加垫片失败");
                }
                ReportUserData.ProgramMgReport("express_super_program", AdvancedPalyListName, "Express编辑高级节目", true, null);
            }

            // Hands the final list to the host; unlike cancel, this method does not close the
            // window.
            OperatInfo(ScheduleDataList?.ToList());
        }

        /// <summary>
        /// 取消
        /// </summary>
        public ICommand CancelCommand =>
            new DelegateCommand<object>(OnCancelCommand, arg =>
            {
                return true;
            });

        /// <summary>
        /// The command parameter must be the Window itself, because it is cast and closed here;
        /// OperatInfo(null) tells the host that nothing was saved.
        /// </summary>
        private void OnCancelCommand(object obj)
        {
            OperatInfo(null);
            Window win = (Window)obj;
            win.Close();
        }

        /// <summary>
        /// 添加播放计划
        /// </summary>
        private void AddAdvancedSolutionItem()
        {
            // Opens the entry editor as a modal dialog and forwards AddCurrentDatetime only when
            // it has a value; a non-null result is appended and renumbered, so with three rows it
            // gets GroupID 4.
            AdvancedSolutionItemEdit wnd = new AdvancedSolutionItemEdit();
            AdvancedSolutionItemEditViewModel vm = (AdvancedSolutionItemEditViewModel)wnd.DataContext;
            if (AddCurrentDatetime.HasValue)
            {
                if (AddCurrentDatetime.HasValue)
                {
                    vm.AddCurrentDatetime = AddCurrentDatetime;
                }
            }
            vm.Title = Evtavo.Platform.Global.ResourceDictionaryManager.GetResource("AS_AddPlaybackPlan");
            vm.ButtonTip = Evtavo.Platform.Global.ResourceDictionaryManager.GetResource("UC_ReStart_Add");

            vm.OperatInfo = res =>
            {
                if (res == null)
                {
                    return;
                }
                ScheduleDataList?.Add(res);

                FlushGroupID();
            };
            wnd.ShowDialog();
        }

        /// <summary>
        /// 编辑
        /// </summary>
        private void EditAdvancedSolutionItem()
        {
            // Works on the first selected row only. A missing constraint name leaves PalylistGuid
            // unset and still opens the dialog, while a name with no matching playlist shows a tip
            // and returns without opening it. With no row selected, the dialog opens with no entry
            // passed in.
            AdvancedSolutionItemEdit wnd = new AdvancedSolutionItemEdit();
            AdvancedSolutionItemEditViewModel vm = (AdvancedSolutionItemEditViewModel)wnd.DataContext;
            foreach (var item in ScheduleDataList)
            {
                if (item.IsSelected)
                {
                    vm.iScheduleData = item;
                    string name = item.Constraints?.FirstOrDefault()?.name;
                    if (name == null)
                    {
                        break;
                    }
                    var cur = Evtavo.Platform.BLL.ModelBLL.PlayListModelBLL.GetInstance().GetModelByName(name);
                    if (cur == null)
                    {
                        Evtavo.ViPlex.Express.Views.View.WaitingBox.ShowResource("Playlist_Tips", showButton: 5, seconds: 5);
                        return;
                    }
                    vm.PalylistGuid = cur.uuid;
                    break;
                }
            }
            vm.Title = Evtavo.Platform.Global.ResourceDictionaryManager.GetResource("AS_EditPlaybackPlan");
            vm.ButtonTip = Evtavo.Platform.Global.ResourceDictionaryManager.GetResource("Confirm");

            vm.OperatInfo = res =>
            {
                if (res == null)
                {
                    return;
                }
                for (int i = 0; i < ScheduleDataList.Count; i++)
                {
                    // The result replaces the row with the same Guid at the same index, keeps that
                    // row's Name and stays selected; rows without constraints are never matched.
                    if (ScheduleDataList[i].Constraints?.Count > 0 && ScheduleDataList[i].Guid == res.Guid)
                    {
                        res.Name = ScheduleDataList[i].Name;
                        ScheduleDataList.Remove(ScheduleDataList[i]);
                        ScheduleDataList.Insert(i, res);
                        res.IsSelected = true;
                        break;
                    }
                }
                FlushGroupID();
            };
            wnd.ShowDialog();
        }

        /// <summary>
        /// Example: three rows receive GroupID 1, 2 and 3, and their relations get scheduleuuid
        /// "1", "2" and "3", except relations marked "Bottom", which keep that value. ToList runs
        /// the Select before index++, so each row's relations see that row's number.
        /// </summary>
        private void FlushGroupID()
        {
            int index = 1;
            foreach (var item in ScheduleDataList)
            {
                item.GroupID = index;
                item.RelationList = item.RelationList.Select(x =>
                {
                    if (x.scheduleuuid != "Bottom")
                    {
                        x.scheduleuuid = index.ToString();
                    }
                    return x;
                })?.ToList();

                index++;
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void DeleteAdvancedSolutionItem()
        {
            // Only a callback result of "1" (OK) deletes, and it removes every selected row.
            // GroupIDs are not renumbered, so deleting 2 from 1, 2, 3 leaves 1 and 3 until the
            // next FlushGroupID; up and down still work because they look for the nearest lower or
            // higher id.
            Views.View.DialogWindow dialogWindow = new Views.View.DialogWindow();
            DialogBoxViewModel dialogBoxViewModel = (DialogBoxViewModel)dialogWindow.DataContext;
            string resource = Evtavo.Platform.Global.ResourceDictionaryManager.GetResource("ScreenCtl_BrightAdjust_ConfirmDeleteTip");
            dialogBoxViewModel.SetDialogType(Views.Enum.DialogTypeEnum.OKCancelMessage, resource);
            dialogBoxViewModel.Callback = res =>
            {
                if (res == "1")
                {
                    ScheduleDataList = new ObservableCollection<ScheduleData>(ScheduleDataList?.Except(ScheduleDataList.Where(x => x.IsSelected)?.ToList())?.ToList());
                }
            };
            dialogWindow.ShowDialog();
        }

        /// <summary>
        /// 上移
        /// </summary>
        private void UpAdvancedSolutionItem()
        {
            // Swaps the first selected row's GroupID with the nearest lower one and re-sorts.
            // Example: with ids 1, 3, 5 and the row with 3 selected, the two rows swap to 1 and 3,
            // so the selected row moves to the top.
            var SelectItem = ScheduleDataList?.Where(x => x.IsSelected)?.FirstOrDefault();
            if (SelectItem != null)
            {
                if (SelectItem.GroupID == ScheduleDataList?.Min(x => x.GroupID))
                {
                    return;
                }

                var LastID = ScheduleDataList?.Where(x => x.GroupID < SelectItem.GroupID)?.Max(x => x.GroupID);
                if (LastID == null)
                {
                    return;
                }
                int index = ScheduleDataList?.FirstOrDefault(x => x.GroupID == LastID).GroupID ?? default;
                var target = ScheduleDataList?.FirstOrDefault(x => x.GroupID == LastID);
                target.GroupID = SelectItem.GroupID;
                SelectItem.GroupID = index;
            }
            FlushDataGrid();
        }

        /// <summary>
        /// 下移
        /// </summary>
        private void DownAdvancedSolutionItem()
        {
            // Mirror of up: swaps with the nearest higher GroupID. The row already holding the
            // maximum stays put, and the list is then re-sorted.
            var SelectItem = ScheduleDataList?.Where(x => x.IsSelected)?.FirstOrDefault();
            if (SelectItem != null)
            {
                if (SelectItem.GroupID == ScheduleDataList?.Max(x => x.GroupID))
                {
                    return;
                }

                var LastID = ScheduleDataList?.Where(x => x.GroupID > SelectItem.GroupID)?.Min(x => x.GroupID);
                if (LastID == null)
                {
                    return;
                }
                int index = ScheduleDataList?.FirstOrDefault(x => x.GroupID == LastID).GroupID ?? default;
                var target = ScheduleDataList?.FirstOrDefault(x => x.GroupID == LastID);
                target.GroupID = SelectItem.GroupID;
                SelectItem.GroupID = index;
            }
            FlushDataGrid();
        }
    }
}

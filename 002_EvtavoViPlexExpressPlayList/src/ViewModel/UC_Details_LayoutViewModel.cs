/*
 * Holds the editing state for an item's layout: the layout model, maximum X/Y/width/height bounds,
 * checkbox visibility, an aspect-ratio lock, a collapsible grid height and a media-type label. The
 * constructor sets visibility and enablement from its arguments, wires the commands, creates an
 * empty layout and sets the grid height to 80. Changing the lock flips IsWHEnable to its inverse
 * in the setter, and ModelPropertyChanged then forwards the new state to
 * lockAspectRatioActionDelegete. ButtonClick collapses or restores the grid by IsChecked, and
 * LaycoutChangeCommand runs LayoutChangedAction.
 */
using Evtavo.Platform.Global;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Source.JsonModel;
using System;
using System.Windows;
using System.Windows.Input;
using Evtavo.Platform.Enums;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class UC_Details_LayoutViewModel : FormViewModelBase
    {
        private Action _layoutChangedAction;

        private int xMax;
        private int yMax;
        private int wMax;
        private int hMax;
        private bool _isAllEnable = true;
        /// <summary>
        /// Set by the owner and called by the handler with the lock state each time
        /// LockAspectRatioChecked raises a change; a null value skips the call.
        /// </summary>
        public UC_Details_LayoutViewModel.LockAspectRatioActionDelegete lockAspectRatioActionDelegete;
        private Visibility checkBoxVisibility;
        private bool lockAspectRatioChecked;
        private layout ilayout;
        private int gridHeight;
        private bool isChecked;
        private bool isWHEnable;
        private string strMediaType;
        private bool showMediaType = false;

        /// <summary>
        /// Keeps the expanded grid height (80) so ButtonClick can restore it after collapsing to 0.
        /// </summary>
        private int tempHeight;

        public UC_Details_LayoutViewModel(bool isShowCheckBox = false, MediaTypeEnum mediaType = MediaTypeEnum.None)
            : base("UC_Details_Layout")
        {
            // With the checkbox hidden, width and height start editable; with it shown, IsWHEnable
            // stays false until the lock is cleared.
            checkBoxVisibility = isShowCheckBox ? Visibility.Visible : Visibility.Collapsed;
            if (!isShowCheckBox)
            {
                IsWHEnable = true;
            }
            if (mediaType == MediaTypeEnum.None)
            {
                ShowMediaType = false;
            }
            else
            {
                ShowMediaType = true;
                // Only colorful text gets a label string from resources; other non-None types show
                // the label area with StrMediaType still null.
                if (mediaType == MediaTypeEnum.COLORFUL_TEXT)
                {
                    StrMediaType = ResourceDictionaryManager.GetResource("CololfulText");
                }
            }

            // Subscribed before Ilayout and GridHeight are assigned, so their notifications reach
            // the handler; the Ilayout case does nothing with them.
            PropertyChanged += ModelPropertyChanged;
            ButtonClick = new DelegateCommand<object>(OnButtonClick, (object arg) => {
                return true;
            });
            LoadCommand = new DelegateCommand<object>(OnLoadCommand, (object arg) => {
                return true;
            });

            Ilayout = new layout();

            tempHeight= GridHeight = 80;
            // Written to the field, not the property, so it starts locked without a notification,
            // without calling the delegate and without changing IsWHEnable.
            lockAspectRatioChecked = true;
        }
        public Action LayoutChangedAction
        {
            get { return _layoutChangedAction; }
            set { _layoutChangedAction = value; }
        }
        public ICommand LaycoutChangeCommand
        {
            get
            {
                // Each read makes a new command that can always run and calls LayoutChangedAction
                // only when one is set.
                return new DelegateCommand<object>(OnLaycoutChangeCommand, (object arg) => {

                    return true;
                });
            }
        }
        public void OnLaycoutChangeCommand(object obj)
        {
            LayoutChangedAction?.Invoke();
        }

        private void ModelPropertyChanged(object sender, EventArgs e)
        {
            var text = ((System.ComponentModel.PropertyChangedEventArgs)e).PropertyName;
            switch (text)
            {
                case nameof(Ilayout)://坐标改变
                    break;
                case "SelectedItems":
                    break;
                case nameof(LockAspectRatioChecked):
                    // Passes the field's current value, so the delegate receives the new lock
                    // state.
                    if (lockAspectRatioActionDelegete != null)
                        lockAspectRatioActionDelegete(lockAspectRatioChecked);
                    break;
            }
        }
        public Action<string, int> RectChanged { get; set; }
        /// <summary>
        /// 固定标识 不可修改
        /// </summary>
        public bool IsAllEnable
        {
            get { return _isAllEnable; }
            set { SetProperty(ref _isAllEnable, value, nameof(IsAllEnable)); }
        }
        /// <summary>
        /// x最大值
        /// </summary>
        public int XMax
        {
            get
            {
                return xMax;
            }

            set
            {
                SetProperty(ref xMax, value, nameof(XMax));
            }
        }
        /// <summary>
        /// Y最大值
        /// </summary>
        public int YMax
        {
            get
            {
                return yMax;
            }

            set
            {
                SetProperty(ref yMax, value, nameof(YMax));
            }
        }
        /// <summary>
        /// 宽度最大值
        /// </summary>
        public int WMax
        {
            get
            {
                return wMax;
            }

            set
            {
                SetProperty(ref wMax, value, nameof(WMax));
            }
        }
        /// <summary>
        /// 高度最大值
        /// </summary>
        public int HMax
        {
            get
            {
                return hMax;
            }

            set
            {
                SetProperty(ref hMax, value, nameof(HMax));
            }
        }

        /// <summary>
        /// x控件显示控制
        /// </summary>
        public Visibility CheckBoxVisibility
        {
            get
            {
                return checkBoxVisibility;
            }

            set
            {
                SetProperty(ref checkBoxVisibility, value, nameof(CheckBoxVisibility));
            }
        }

        /// <summary>
        /// 宽高等比例按键是否选中
        /// </summary>
        public bool LockAspectRatioChecked
        {
            get
            {
                return lockAspectRatioChecked;
            }

            set
            {
                // IsWHEnable is set to the opposite of the lock before the lock is stored, so
                // locking turns off free width and height entry. The assignment happens even when
                // the value has not changed.
                IsWHEnable = !value;
                SetProperty(ref lockAspectRatioChecked, value, nameof(LockAspectRatioChecked));
            }
        }

        public delegate void LockAspectRatioActionDelegete(bool isLockChecked);
        /// <summary>
        /// 绑定数据模型
        /// </summary>
        public layout Ilayout
        {
            get
            {
                return ilayout;
            }

            set
            {
                SetProperty(ref ilayout, value, nameof(Ilayout));
            }
        }
        /// <summary>
        /// 大小栅格高度
        /// </summary>
        public int GridHeight
        {
            get
            {
                return gridHeight;
            }

            set
            {
                SetProperty(ref gridHeight, value, nameof(GridHeight));
            }
        }

        public bool IsChecked
        {
            get
            {
                return isChecked;
            }

            set
            {
                SetProperty(ref isChecked, value, nameof(IsChecked));
            }
        }

        public bool IsWHEnable
        {
            get
            {
                return isWHEnable;
            }

            set
            {
                SetProperty(ref isWHEnable, value, nameof(IsWHEnable));
            }
        }
        
        
        /// <summary>
        /// 媒体类型 
        /// </summary>
        public string StrMediaType
        {
            get
            {
                return strMediaType;
            }

            set
            {
                SetProperty(ref strMediaType, value, nameof(StrMediaType));
            }
        }
        /// <summary>
        /// 是否显示媒体类型
        /// </summary>
        public bool ShowMediaType
        {
            get
            {
                return showMediaType;
            }

            set
            {
                SetProperty(ref showMediaType, value, nameof(ShowMediaType));
            }
        }

        
        #region 绑定命令
        public ICommand ButtonClick { get; set; }

        public void OnButtonClick(object obj)
        {
            // Checked collapses the size grid to height 0; unchecked restores tempHeight, which is
            // 80 unless changed elsewhere.
            if (IsChecked)
            {
                GridHeight = 0;
            }
            else
            {
                GridHeight = tempHeight;
            }
        }

        public ICommand LoadCommand { get; set; }

        public void OnLoadCommand(object obj)
        {

        }
        #endregion
    }
}

/*
 * Backs a collapsible animation-display settings panel. It holds the animation type list, the
 * selected type and the widget model as bindable properties. Its ButtonClick command collapses the
 * panel to height 0 or restores 250, depending on IsChecked.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class UC_MediaDisplayViewModel : ViewModelBase
    {
        public UC_MediaDisplayViewModel()
        {
            this.PropertyChanged += ModelPropertyChanged;
            // The command is created once here, so every read of ButtonClick returns the same
            // instance and it can always execute.
            ButtonClick = new DelegateCommand<object>(OnButtonClick, (arg) => true);
            // 250 is both the initial height and the height restored after a collapse.
            tempHeight = GridHeight = 250;
        }

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectedAnimationType":
                    break;
                case "SelectedItems":
                    break;
            }
        }

        /// <summary>
        /// Nothing in this class fills the list; it stays null until it is assigned from outside.
        /// </summary>
        private ObservableCollection<MemberValue> animationTypeList;

        public ObservableCollection<MemberValue> AnimationTypeList
        {
            get
            {
                return animationTypeList;
            }

            set
            {
                SetProperty(ref animationTypeList, value);
            }
        }

        private MemberValue selectedAnimationType;
        /// <summary>
        /// 动画显示 选项
        /// </summary>
        public MemberValue SelectedAnimationType
        {
            get
            {
                return selectedAnimationType;
            }

            set
            {
                SetProperty(ref selectedAnimationType, value);
            }
        }

        private int tempHeight;
        private int gridHeight;

        /// <summary>
        /// 表格高度
        /// </summary>
        public int GridHeight
        {
            get
            {
                return gridHeight;
            }

            set
            {
                SetProperty(ref gridHeight, value);
            }
        }

        private bool isChecked;
        /// <summary>
        /// 折叠按钮
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return isChecked;
            }

            set
            {
                SetProperty(ref isChecked, value);
            }
        }

        private WidgetData widgetModel;

        public WidgetData WidgetModel
        {
            get { return widgetModel; }
            set { SetProperty(ref widgetModel, value); }
        }

        public ICommand ButtonClick { get; set; }

        /// <summary>
        /// For example, with IsChecked true GridHeight becomes 0; with IsChecked false it goes back
        /// to 250.
        /// </summary>
        public void OnButtonClick(object obj)
        {
            if (IsChecked)
            {
                GridHeight = 0;
            }
            else
            {
                GridHeight = tempHeight;
            }
        }
    }
}

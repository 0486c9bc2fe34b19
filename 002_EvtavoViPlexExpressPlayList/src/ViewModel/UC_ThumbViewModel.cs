/*
 * Backs a play-area thumbnail with a cover image source and a display name, plus a bindable
 * selection command. The constructor hooks the instance to its own PropertyChanged event and
 * routes the command to OnSelectedItemChanged.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views;
using System.ComponentModel;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class UC_ThumbViewModel : ViewModelBase
    {
        private string thumbImagSource;
        private string thumbName;
        public UC_ThumbViewModel()
        {
            this.PropertyChanged += this.ModelPropertyChanged;

            // Because the predicate always returns true, the command can always execute, and its
            // parameter is passed through untyped.
            SelectedItemChanged = new DelegateCommand<object>(this.OnSelectedItemChanged, arg => true);
        }

        private void ModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SearchKey":
                    break;
                case "MaterialList":
                    break;                
            }
        }
        /// <summary>
        /// 播放区项目封面
        /// </summary>
        public string ThumbImagSource
        {
            get { return thumbImagSource; }
            // The string given to SetProperty is the property's name, and by-name listeners such
            // as ModelPropertyChanged match on it, so it must be kept in step if the property is
            // renamed.
            set { SetProperty(ref thumbImagSource, value, "ThumbImagSource"); }
        }
        /// <summary>
        /// 播放区项目名称
        /// </summary>
        public string ThumbName
        {
            get { return thumbName; }
            set { SetProperty(ref thumbName, value, "ThumbName"); }
        }
        public ICommand SelectedItemChanged { set; get; }
        public void OnSelectedItemChanged(object obj)
        {
        }
    }
}

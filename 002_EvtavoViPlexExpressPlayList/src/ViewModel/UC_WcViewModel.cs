using System.Collections.ObjectModel;
using System.Linq;
using Evtavo.Platform.Source.Data;
using Evtavo.Platform.ViewModel;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// 窗口媒体库：the folder a window's media are picked from, its files, and the order of the widgets in the
    /// window selected in the editor.
    /// </summary>
    public class UC_WcViewModel : ViewModelBase
    {
        private readonly PlayListEditViewModel editor;

        public UC_WcViewModel(PlayListEditViewModel editor)
        {
            this.editor = editor;
        }

        private string currentPath;
        public string CurrentPath
        {
            get { return currentPath; }
            set { SetProperty(ref currentPath, value); }
        }

        private ObservableCollection<string> files = new ObservableCollection<string>();
        public ObservableCollection<string> Files
        {
            get { return files; }
            set { SetProperty(ref files, value); }
        }

        /// <summary>
        /// Moves the selected window's widget at oldIndex to newIndex; the play order follows the list. On a long screen
        /// the editor asks both its view models, and only the one it shows moves the widget.
        /// </summary>
        public void DropChildWidgets(int oldIndex, int newIndex)
        {
            if (editor.uc_WcViewModel != this)
                return;
            var container = editor.SelectedFrameworkElement?.Tag as WidgetContainerData;
            var widgets = container?.contents.Widgets;
            if (widgets == null || oldIndex < 0 || newIndex < 0 || oldIndex >= widgets.Count || newIndex >= widgets.Count)
                return;
            widgets.Move(oldIndex, newIndex);
            for (int i = 0; i < widgets.Count; i++)
                widgets[i].zOrder = i + 1;
        }
    }
}

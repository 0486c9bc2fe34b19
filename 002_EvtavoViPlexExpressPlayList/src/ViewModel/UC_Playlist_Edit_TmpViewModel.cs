using System;
using System.Windows.Input;
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// 节目编辑页的模版布局选择：each button hands its layout key ("0" empty to "4") to AddTmpNo, which the editor sets.
    /// </summary>
    public class UC_Playlist_Edit_TmpViewModel : ViewModelBase
    {
        public UC_Playlist_Edit_TmpViewModel()
        {
            AddTmpCommand = new DelegateCommand<object>(OnAddTmpCommand, arg => true);
        }

        public Action<string> AddTmpNo { get; set; }

        public ICommand AddTmpCommand { get; set; }

        public void OnAddTmpCommand(object obj)
        {
            if (obj != null)
                AddTmpNo?.Invoke(obj.ToString());
        }
    }
}

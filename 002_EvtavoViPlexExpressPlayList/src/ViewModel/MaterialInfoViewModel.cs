/*
 * Backs a small dialog for entering a material group name. Save hands the current GroupName to the
 * groupInfoChanged callback, and Close hands it null, so a null argument covers both a cancel and
 * a name that was never entered.
 */
using System;
using System.Windows.Input;
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.Source.DBModel;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class MaterialInfoViewModel : ViewModelBase
    {
        private string labText;
        private string _ititle;
        private string groupName;
        public Material_customgroup Group = null;
        public MaterialInfoViewModel()
        {
            SaveCommand = new DelegateCommand<object>(OnSaveCommand, arg => true);
            CloseCommand = new DelegateCommand<object>(OnCloseCommand, arg => true);
        }

        public string LabText
        {
            get { return labText; }
            set { SetProperty(ref labText, value); }
        }



        //标题
        public string Ititle
        {
            get { return _ititle; }
            set { SetProperty(ref _ititle, value); }
        }

        public Action<string> groupInfoChanged { get; set; }
        public string GroupName
        {
            get => groupName;
            set
            {
                SetProperty(ref groupName, value);
            }
        }
        public ICommand SaveCommand { get; set; }

        public void OnSaveCommand(object obj)
        {
            // The callback must be assigned first, because it is called without a null check; the
            // window is not closed here.
            groupInfoChanged(GroupName);
        }
        public ICommand CloseCommand { get; set; }

        public void OnCloseCommand(object obj)
        {
            groupInfoChanged(null );
            
        }
    }
}

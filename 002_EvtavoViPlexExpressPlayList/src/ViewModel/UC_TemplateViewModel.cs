/*
 * Holds the search text for a template view and exposes a selection command for the view to bind.
 * The constructor subscribes the instance to its own PropertyChanged event, so
 * ModelPropertyChanged can react by property name, and wires the command to OnSelectedItemChanged.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.Views;
using System.ComponentModel;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class UC_TemplateViewModel : ViewModelBase
    {
        public UC_TemplateViewModel()
        {
            this.PropertyChanged += this.ModelPropertyChanged;

            // The can-execute predicate returns true for every argument, so the command stays
            // enabled, and the bound parameter reaches OnSelectedItemChanged as object.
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

        private string searchKey;
        public string SearchKey
        {
            get { return searchKey; }
            set { SetProperty(ref searchKey, value, "SearchKey"); }
        }
        public ICommand SelectedItemChanged { set; get; }
        public void OnSelectedItemChanged(object obj)
        {
        }
    }
}

using Evtavo.Platform.ViewModel;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    /// <summary>
    /// Base of the attribute panels' view models; the name is the panel the model serves.
    /// </summary>
    public class FormViewModelBase : ViewModelBase
    {
        public FormViewModelBase(string formName)
        {
            FormName = formName;
        }

        public string FormName { get; private set; }
    }
}

/*
 * Offers one command that opens a new, empty email to the support mailbox through the system's
 * mail handler. The PropertyChanged handler has only a default case and reacts to no property.
 */
using Evtavo.Platform.ViewModel;
using Evtavo.ViPlex.Express.StandAlone.Class;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.StandAlone.ViewModel
{
    /// <summary>
    /// SubmitFeedbackViewModel VM
    /// </summary>
    public class SubmitFeedbackViewModel : ViewModelBase
    {
        public SubmitFeedbackViewModel()
        {
            PropertyChanged += ModelPropertyChanged;
        }

        private void ModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                default:
                    break;
            }
        }

        public ICommand MailboxConnectionJump
        {
            get
            {
                return new Microsoft.Practices.Composite.Presentation.Commands.DelegateCommand<object>(OnMailboxConnectionJump);
            }
        }
        private void OnMailboxConnectionJump(object obj)
        {  
            try
            {
                // A mailto address with an empty subject and body. If no handler is registered or
                // the launch fails, the exception is swallowed and nothing is shown.
                System.Diagnostics.Process.Start("mailto:support@vendor-support.example?subject=&body=");
            }
            catch (System.Exception)
            { }
        }
    }
}

/*
 * Backs a dialog for the default display duration of widgets. The constructor reads the stored
 * value from the config file, and the view edits Duration. Save writes it back and hands it to the
 * groupInfoChanged callback; Close hands -1 instead.
 */
using System;
using System.Windows.Input;
using Evtavo.Platform.Global;
using Evtavo.Platform.ViewModel;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace Evtavo.ViPlex.Express.PlayList.ViewModel
{
    public class DefaultTimeSpanSettingViewModel : ViewModelBase
    {
        private string labText;
        private string _ititle;
        private int duration;

        public DefaultTimeSpanSettingViewModel()
        {
            // TryParse leaves duration at 0 when the key is missing or the value is not an
            // integer.
            int.TryParse(ConfigFileManager.GetValueByKey("DefaultWidgetDuration"), out duration);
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

        public Action<int> groupInfoChanged { get; set; }
        public int Duration
        {
            get => duration;
            set
            {
                SetProperty(ref duration, value);
            }
        }
        public ICommand SaveCommand { get; set; }

        /// <summary>
        /// Confirm keeps the duration (seconds) as the default of new widgets and pages.
        /// </summary>
        public void OnSaveCommand(object obj)
        {
            ConfigFileManager.SetKeyAndValue("DefaultWidgetDuration", Duration.ToString());
            // The callback must be assigned before Save or Close runs, since neither command
            // checks it for null; neither command closes the window itself.
            groupInfoChanged(Duration);
        }
        public ICommand CloseCommand { get; set; }

        public void OnCloseCommand(object obj)
        {
            groupInfoChanged(-1); 
        }
    }
}

using Evtavo.Platform.BLL.ScreenControl;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.OnOffManager
{
    /// <summary>
    /// Screen on/off plan page (navigator Tag 4): the timed power policies of the selected
    /// terminal, read back and set through PowerOnOffBLL.
    /// </summary>
    public class OnOffManagerViewModel : ScreenCtrlViewModelBase
    {
        private ObservableCollection<AdvanceFeatureManager.PowerOnOffData> _policyList = new ObservableCollection<AdvanceFeatureManager.PowerOnOffData>();
        private bool _isEnable = true;

        public OnOffManagerViewModel()
        {
            ReadBackDelegate = sn =>
            {
                var list = PolicyList;
                bool ok = PowerOnOffBLL.GetInstance().ReadBack(sn, ref list) == 1;
                PolicyList = list;
                return ok;
            };
            ApplyDelegate = sn => PowerOnOffBLL.GetInstance().SetPowerOnOff(sn,
                new AdvanceFeatureManager.PowerOnOffInfo() { enable = IsEnable, policyList = PolicyList.ToList() }) == 1;
        }

        public ObservableCollection<AdvanceFeatureManager.PowerOnOffData> PolicyList
        {
            get { return _policyList; }
            set { SetProperty(ref _policyList, value, "PolicyList"); }
        }

        /// <summary>
        /// Whether the plan as a whole is in force.
        /// </summary>
        public bool IsEnable
        {
            get { return _isEnable; }
            set { SetProperty(ref _isEnable, value, "IsEnable"); ApplyIsEnabled = true; }
        }

        /// <summary>
        /// Adds a policy: parameter "OPEN" or "CLOSE", at the given daily time (the view's time
        /// box) as a cron "s m h ? * *".
        /// </summary>
        public ICommand AddPolicyCommand
        {
            get { return new DelegateCommand<object>(OnAddPolicy, arg => true); }
        }

        private string _time = "00:00:00";

        public string Time
        {
            get { return _time; }
            set { SetProperty(ref _time, value, "Time"); }
        }

        private void OnAddPolicy(object obj)
        {
            System.TimeSpan time;
            if (!System.TimeSpan.TryParse(Time, out time))
                return;
            PolicyList.Add(new AdvanceFeatureManager.PowerOnOffData()
            {
                action = obj as string ?? "OPEN",
                enable = true,
                cron = new string[] { string.Format("{0} {1} {2} ? * *", time.Seconds, time.Minutes, time.Hours) }
            });
            ApplyIsEnabled = true;
        }

        public ICommand DeletePolicyCommand
        {
            get { return new DelegateCommand<object>(OnDeletePolicy, arg => true); }
        }

        private void OnDeletePolicy(object obj)
        {
            if (PolicyList.Remove(obj as AdvanceFeatureManager.PowerOnOffData))
                ApplyIsEnabled = true;
        }
    }
}

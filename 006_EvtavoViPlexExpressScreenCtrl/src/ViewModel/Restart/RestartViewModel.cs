/*
 * Edits and sends the selected terminal's timed reboot conditions, and reboots the selected
 * terminals at once. Read-back and apply go through RebootBLL with the terminal taken from
 * ScreenProtoStore. The conditions are edited in the CreatCondition dialog, which hands its result
 * back through InfoChanged. Adding or removing a condition enables Apply.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.Source.Bll.ScreenControl;
using Evtavo.ViPlex.Express.ScreenCtrl.View.ReStart;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Restart
{
    /// <summary>
    /// Restart page (navigator Tag 6): the terminal's timed reboot conditions (read back and set
    /// through RebootBLL), edited in CreatCondition, and a reboot now.
    /// </summary>
    public class RestartViewModel : ScreenCtrlViewModelBase
    {
        /// <summary>
        /// Changed in place by the edit and delete commands, and replaced as a whole by read-back.
        /// </summary>
        private ObservableCollection<AdvanceFeatureManager.Corn> _conditionList = new ObservableCollection<AdvanceFeatureManager.Corn>();

        public RestartViewModel()
        {
            ReadBackDelegate = sn =>
            {
                // The current list goes in by ref. Whatever comes back replaces ConditionList even
                // when the read does not return 1.
                var list = ConditionList;
                bool ok = RebootBLL.GetInstance().ReadBack(ScreenProtoStore.GetInstance().GetScreen(sn), ref list) == 1;
                ConditionList = list;
                return ok;
            };
            // All conditions are sent together as one RebootData, using a snapshot copied from the
            // collection.
            ApplyDelegate = sn => RebootBLL.GetInstance().SetReboot(ScreenProtoStore.GetInstance().GetScreen(sn),
                new AdvanceFeatureManager.RebootData() { conditions = ConditionList.ToList() }) == 1;
        }

        public ObservableCollection<AdvanceFeatureManager.Corn> ConditionList
        {
            get { return _conditionList; }
            set { SetProperty(ref _conditionList, value, "ConditionList"); }
        }

        /// <summary>
        /// Opens CreatCondition for a new condition (parameter null) or the given one; a saved
        /// condition is added to the list and enables Apply.
        /// </summary>
        public ICommand EditConditionCommand
        {
            get { return new DelegateCommand<object>(OnEditCondition, arg => true); }
        }

        private void OnEditCondition(object obj)
        {
            var window = new CreatCondition();
            var vm = (CreatConditionViewModel)window.DataContext;
            // A null parameter leaves CornModel null, which is the new-condition case. The dialog
            // model is loaded before InfoChanged is wired and before the window shows.
            vm.CornModel = obj as AdvanceFeatureManager.Corn;
            vm.OnLoaded(null);
            vm.InfoChanged = corn =>
            {
                if (corn != null)
                {
                    // A condition already in the list is not added a second time.
                    if (!ConditionList.Contains(corn))
                        ConditionList.Add(corn);
                    ApplyIsEnabled = true;
                }
                // The dialog closes on every InfoChanged call, whether or not a condition came
                // back.
                window.Close();
            };
            window.ShowDialog();
        }

        public ICommand DeleteConditionCommand
        {
            get { return new DelegateCommand<object>(OnDeleteCondition, arg => true); }
        }

        private void OnDeleteCondition(object obj)
        {
            // Remove returns false for null or unknown items, and then Apply is left as it was.
            if (ConditionList.Remove(obj as AdvanceFeatureManager.Corn))
                ApplyIsEnabled = true;
        }

        /// <summary>
        /// Reboots the selected terminals now; RebootList returns the ones that refused.
        /// </summary>
        public ICommand RebootNowCommand
        {
            // Enabled only when at least one terminal is selected; a null selection compares as
            // false.
            get { return new DelegateCommand<object>(OnRebootNow, arg => SelectScreenList?.Count > 0); }
        }

        private void OnRebootNow(object obj)
        {
            var snList = SelectScreenList.Select(x => x.Sn).ToList();
            // Reports 1 only if no terminal refused. For example, with three selected and one
            // refusing, the count is 1 and the result is -1.
            ShowSetting(() => RebootBLL.GetInstance().RebootList(snList).Count == 0 ? 1 : -1);
        }
    }
}

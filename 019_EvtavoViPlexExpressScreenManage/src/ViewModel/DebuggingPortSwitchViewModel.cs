/*
 * Backs a dialog that switches the SSH and MonitorWeb services on selected screens.
 * getSSHAndMonitorWebStatus fills the two checkbox properties from one screen's reported states.
 * OnConfirm sends both checkbox states to each logged-in selected screen, counts outstanding
 * replies, and shows one result notice when the last reply arrives. Connection details for each
 * call come from ScreenProtoStore by serial number.
 */
using Microsoft.Practices.Composite.Presentation.Commands;
using Evtavo.Platform;
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access.AdvancedFeature;
using Evtavo.Platform.Enums;
using Evtavo.Platform.ViewModel;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenManage.ViewModel
{
    public class DebuggingPortSwitchViewModel : ViewModelBase
    {
        AdvanceFeatureManager afm = new AdvanceFeatureManager();

        public DebuggingPortSwitchViewModel()
        {
            // Both commands can always execute; OnCancel takes the dialog window as its command
            // parameter.
            ConfirmCmd = new DelegateCommand<object>(OnConfirm, arg => { return true; });
            CancelCmd = new DelegateCommand<object>(OnCancel, arg => { return true; });
        }

        public void getSSHAndMonitorWebStatus()
        {
            // Status is read only when exactly one screen is selected; with zero or several, the
            // checkboxes keep their current values.
            if (SelectedScreenList.Count == 1)
            {
                AdvanceFeatureManager.GetServiceStatusData obj = new AdvanceFeatureManager.GetServiceStatusData();
                obj.value = new List<string>();
                obj.value.Add("SSH");
                obj.value.Add("MonitorWeb");
                ScreenProtoModel item = ScreenProtoStore.GetInstance().GetScreen(SelectedScreenList[0]?.Sn);
                afm.GetSshAndMonitorWeb(SelectedScreenList[0]?.Sn, obj, (obj1) =>
                {
                    // Any nonzero State counts as enabled; entries with other Type names are
                    // ignored.
                    foreach (AdvanceFeatureManager.ServiceStatusObj.ServiceStatus st in obj1.ServiceStatuss)
                    {
                        if (st.Type.Equals("SSH"))
                        {
                            IsShellChecked = st.State == 0 ? false : true;
                        }
                        if (st.Type.Equals("MonitorWeb"))
                        {
                            IsMonitorWebChecked = st.State == 0 ? false : true;
                        }
                    }
                }, (s, i) =>
                {

                }, item.Ip, item.TerminalEntrancePortHttps, item.token);
            }
        }

        List<ScreenProtoModel> _selectedScreenList = new List<ScreenProtoModel>();
        public List<ScreenProtoModel> SelectedScreenList
        {
            get { return _selectedScreenList; }
            set { SetProperty(ref _selectedScreenList, value, "SelectedScreenList"); }
        }

        bool _isShellChecked = false;
        public bool IsShellChecked
        {
            get { return _isShellChecked; }
            set { SetProperty(ref _isShellChecked, value, "IsShellChecked"); }
        }

        bool _isMonitorWebChecked = false;
        public bool IsMonitorWebChecked
        {
            get { return _isMonitorWebChecked; }
            set { SetProperty(ref _isMonitorWebChecked, value, "IsMonitorWebChecked"); }
        }

        public ICommand ConfirmCmd { get; set; }

        public ICommand CancelCmd { get; set; }


        public void OnConfirm(object obj)
        {
            AdvanceFeatureManager.ServiceStatusObj ssh = new AdvanceFeatureManager.ServiceStatusObj();
            List<AdvanceFeatureManager.ServiceStatusObj.ServiceStatus> lst = new List<AdvanceFeatureManager.ServiceStatusObj.ServiceStatus>();
            AdvanceFeatureManager.ServiceStatusObj.ServiceStatus sshStatus = new AdvanceFeatureManager.ServiceStatusObj.ServiceStatus();
            sshStatus.Persisted = false;
            sshStatus.Type = "SSH";
            sshStatus.State = IsShellChecked ? 1 : 0;
            lst.Add(sshStatus);
            AdvanceFeatureManager.ServiceStatusObj.ServiceStatus webStatus = new AdvanceFeatureManager.ServiceStatusObj.ServiceStatus()
            {
                Persisted = false,
                Type = "MonitorWeb"
            };
            webStatus.State = IsMonitorWebChecked ? 1 : 0;
            lst.Add(webStatus);
            // The same request object goes to every screen, so all logged-in selected screens get
            // identical settings.
            ssh.ServiceStatuss = lst;
            // pending starts at 1 as a guard so the count cannot reach zero while requests are
            // still being sent. Example: two logged-in screens raise it to 3; two replies and the
            // final finish() bring it to 0 in any order, and only the call reaching 0 shows the
            // notice.
            int pending = 1;
            bool failed = false;
            Action finish = () =>
            {
                if (System.Threading.Interlocked.Decrement(ref pending) == 0)
                {
                    // Posting to the dispatcher shows the notice on the UI thread whichever thread
                    // makes the last decrement.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Evtavo.ViPlex.Express.Views.View.WaitingBox.ShowResource(failed ? "UC_Reastart_SetError" : "UC_Reastart_SetSuccess", !failed, 5, 5, true);
                    }));
                }
            };
            foreach (ScreenProtoModel item in SelectedScreenList)
            {
                // Screens not in the LOGIN state are skipped and add nothing to pending.
                if (item.State == ScreenStateEnum.LOGIN)
                {
                    ScreenProtoModel att = ScreenProtoStore.GetInstance().GetScreen(item.Sn);
                    // Raised before sending, so a reply that arrives at once cannot drop the count
                    // to zero early.
                    System.Threading.Interlocked.Increment(ref pending);
                    afm.SetSshAndMonitorWeb(item.Sn, ssh, () =>
                    {
                        finish();
                    }, (s, i) =>
                    {
                        // One failed screen marks the whole batch as failed.
                        failed = true;
                        finish();
                    }, att.Ip, att.TerminalEntrancePortHttps, att.token);
                }
            }
            // The notice is shown once every request has completed: success only if none failed.
            finish();
            // Status is re-read as soon as the requests are sent, without waiting for their
            // replies.
            getSSHAndMonitorWebStatus();
        }

        public void OnCancel(object obj)
        {
            // A null parameter leaves the window open.
            if (obj != null)
                (obj as Window).Close();
        }
    }
}

/*
 * Reads the sensors of the selected terminal and exposes them for binding. The read-back sends one
 * GET task named "SUPPORT_SENSOR_INFO" through CommandT<SensorData>.TaskListExecute. It fills
 * SensorList and IsUpgradeSensorProgram from the matching task in the reply. The constructor sets
 * only ReadBackDelegate, so this page has no apply step of its own.
 */
using Evtavo.Platform.BLL.Screen;
using Evtavo.Platform.DAL.Player.Access;
using Evtavo.Platform.DAL.Player.Access.TaskArray;
using Evtavo.Platform.Model.Data.ScreenContrl;
using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;
using System.Collections.Generic;
using System.Linq;

namespace Evtavo.ViPlex.Express.ViewModel.Control_ViewModel
{
    /// <summary>
    /// Sensor page (navigator Tag 16): the sensors the selected terminal reports (its sensor
    /// config task, as GetTInfo reads it), and whether its sensor program needs an upgrade (the
    /// page then links to the upgrade page).
    /// </summary>
    public class SensorViewModel : ScreenCtrlViewModelBase
    {
        private List<SensorItem> _sensorList = new List<SensorItem>();
        private bool _isUpgradeSensorProgram;

        public SensorViewModel()
        {
            ReadBackDelegate = sn =>
            {
                var screen = ScreenProtoStore.GetInstance().GetScreen(sn);
                var result = CommandT<SensorData>.TaskListExecute(screen.Sn, (byte)HttpActionE.GET, "SUPPORT_SENSOR_INFO", Evtavo.Platform.Gateway.Url.GetSensor, screen.Ip, screen.TerminalEntrancePortHttps, screen.token, null, 100);
                // A null or unsuccessful result leaves task null. Otherwise the first task whose
                // Type equals the requested name is used.
                var task = result != null && result.IsSuccess ? result.TaskArray.FirstOrDefault(x => x.Type == "SUPPORT_SENSOR_INFO") : null;
                // On a missing task or missing data, both properties keep their previous values.
                if (task?.Data == null)
                    return false;
                // A reply without SensorInfos shows an empty list rather than null.
                SensorList = task.Data.SensorInfos ?? new List<SensorItem>();
                IsUpgradeSensorProgram = task.Data.IsUpgradeSensorProgram;
                return true;
            };
        }

        public List<SensorItem> SensorList
        {
            get { return _sensorList; }
            set { SetProperty(ref _sensorList, value, "SensorList"); }
        }

        public bool IsUpgradeSensorProgram
        {
            get { return _isUpgradeSensorProgram; }
            set { SetProperty(ref _isUpgradeSensorProgram, value, "IsUpgradeSensorProgram"); }
        }
    }
}

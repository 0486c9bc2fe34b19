/*
 * Sends screen commands such as black screen, normal mode, play control and brightness over a
 * radio-frequency link by mapping an operation type to calls on a shared RadioFrequencyManager.
 * GetInstance creates the single BLL object and the manager on first use, and stamps the group ID
 * on the manager at every call. The other members delegate to that manager, so GetInstance must be
 * called before any of them. The manager is static, so its group ID and serial port name persist
 * between calls and are shared by all callers.
 */
using System.IO.Ports;
using Evtavo.Platform.Enums;
using Evtavo.Platform.DAL.Player.Access;
using Evtavo.Platform.DAL.Player.Access.RadioFrequency;


namespace Evtavo.Platform.Model.Bll.RadioFrequency
{
    public class RadioFrequencyBLL
    {
        private static RadioFrequencyBLL _instance;
        /// <summary>
        /// Static, so it outlives and is shared across all uses of the singleton.
        /// </summary>
        private static Evtavo.Platform.DAL.Player.Access.RadioFrequency.RadioFrequencyManager _radioFrequencyManager;
        public SerialPort SerialPort=new SerialPort();
        private RadioFrequencyBLL()
        {

        }

        /// <summary>
        /// Exposes the shared manager so callers can use it directly.
        /// </summary>
        public RadioFrequencyManager BLLRadioFrequencyManager
        {
            get { return _radioFrequencyManager; }
        }

        public static RadioFrequencyBLL GetInstance(string groupID)
        {
            if (_instance == null)
            {
                _instance = new RadioFrequencyBLL();
            }

            if (_radioFrequencyManager == null)
                _radioFrequencyManager = new RadioFrequencyManager();
            // Runs on every call, so the group ID from the most recent caller applies to all later
            // commands.
            _radioFrequencyManager.GroupID = groupID;
            return _instance;
        }


        public bool IsHasSerialPort()
        {
            // Delegates to the manager, so it throws if GetInstance has not yet created one.
            return _radioFrequencyManager.IsHasSerialPort();
        }

        public void ClosePort()
        {
            _radioFrequencyManager.CloseSerialPort();
        }


        /// <summary>
        /// Sends the command on the manager's current serial port setting. Every path returns 0, so
        /// the result does not report whether anything was sent.
        /// </summary>
        public int OperatCommand(RadioFrequencyOperationType type,int orderIndex, string value = null)
        {
            switch (type)
            {
                case RadioFrequencyOperationType.ScreenStatusControl_Black://黑屏
                    _radioFrequencyManager.sendKillScreen(orderIndex);
                    break;
                case RadioFrequencyOperationType.ScreenStatusControl_Normal://正常模式
                    _radioFrequencyManager.sendNormalScreen(orderIndex);
                    break;
                case RadioFrequencyOperationType.PlayManager_Start:
                    _radioFrequencyManager.sendResume(orderIndex);
                    break;
                case RadioFrequencyOperationType.PlayManager_Stop:
                    _radioFrequencyManager.sendStop(orderIndex);
                    break;
                case RadioFrequencyOperationType.PlayManager_Pause:
                    _radioFrequencyManager.sendPause(orderIndex);
                    break;
                case RadioFrequencyOperationType.PlayManager_PlaySomeone:
                    // Playing a named item needs a value, and without one nothing is sent.
                    if (value == null) return 0;
                    _radioFrequencyManager.sendPlay(value, orderIndex);
                    break;
                case RadioFrequencyOperationType.BrightnessAdjust_Set:
                case RadioFrequencyOperationType.BrightnessAdjust_SetRed:
                case RadioFrequencyOperationType.BrightnessAdjust_SetGreen:
                    if (value == null) return 0;
                    int brightness;
                    // A value that is not an integer, for example "abc", is skipped without
                    // sending anything or reporting an error.
                    if (int.TryParse(value, out brightness))
                    {
                        _radioFrequencyManager.sendBrightness(brightness, orderIndex);
                    }
                    break;
            }

            return 0;

        }

        /// <summary>
        /// Same dispatch as the overload above, but it first selects the serial port by name.
        /// </summary>
        public int OperatCommand(RadioFrequencyOperationType type, string serialPortName, int orderIndex, string value = null)
        {
            // The port name stays set on the shared manager after this call, so the first overload
            // then uses it too.
            _radioFrequencyManager._serialPortName = serialPortName;
            switch (type)
            {
                case RadioFrequencyOperationType.ScreenStatusControl_Black://黑屏
                    _radioFrequencyManager.sendKillScreen(orderIndex);
                    break;
                case RadioFrequencyOperationType.ScreenStatusControl_Normal://正常模式
                    _radioFrequencyManager.sendNormalScreen(orderIndex);
                    break;
                case RadioFrequencyOperationType.PlayManager_Start:
                    _radioFrequencyManager.sendResume(orderIndex);
                    break;
                case RadioFrequencyOperationType.PlayManager_Stop:
                    _radioFrequencyManager.sendStop(orderIndex);
                    break;
                case RadioFrequencyOperationType.PlayManager_Pause:
                    _radioFrequencyManager.sendPause(orderIndex);
                    break;
                case RadioFrequencyOperationType.PlayManager_PlaySomeone:
                    if (value == null) return 0;
                    _radioFrequencyManager.sendPlay(value, orderIndex);
                    break;
                // All three brightness operations reach the same sendBrightness call with the
                // parsed value.
                case RadioFrequencyOperationType.BrightnessAdjust_Set:
                case RadioFrequencyOperationType.BrightnessAdjust_SetRed:
                case RadioFrequencyOperationType.BrightnessAdjust_SetGreen:
                    if (value == null) return 0;
                    int brightness;
                    if (int.TryParse(value, out brightness))
                    {
                        _radioFrequencyManager.sendBrightness(brightness, orderIndex);
                    }
                    break;
            }

            return 0;

        }

        private void ScreenStatusControl_Black()
        {
        }

        private void ScreenStatusControl_Normal()
        {

        }

        private void PlayManager_Start()
        {
        }

        private void PlayManager_Stop()
        {
        }

        private void PlayManager_Pause()
        {
        }

        private void BrightnessAdjust_Set()
        {
        }
    }
}

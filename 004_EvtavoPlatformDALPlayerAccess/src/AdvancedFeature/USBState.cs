/*
 * Wraps the USB storage state returned by GetUSBState; a new instance reports disabled.
 */
namespace Evtavo.Platform.DAL.Player.Access.AdvancedFeature
{
    public class USBState
    {
        public bool IsEnable
        {
            get { return _isEnable; }
            set { _isEnable = value; }
        }


        private bool _isEnable = false;
    }
}

/*
 * Holds one enable flag for GPS time correction, with no serialization attributes.
 */
namespace Evtavo.Platform.DAL.Player.Access.Time.Parameter
{
    public class Gps
    {
        private bool _enable;

        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
    }
}

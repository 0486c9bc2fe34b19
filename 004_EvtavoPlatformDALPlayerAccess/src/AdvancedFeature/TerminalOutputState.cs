/*
 * Wraps the output state returned by GetOutputState; a new instance reports HDMI until State is
 * assigned.
 */
namespace Evtavo.Platform.DAL.Player.Access.AdvancedFeature
{
    public class TerminalOutputState
    {
        public OutputState State
        {
            get { return _state; }
            set { _state = value; }
        }

        private OutputState _state = OutputState.HDMI;
    }
}

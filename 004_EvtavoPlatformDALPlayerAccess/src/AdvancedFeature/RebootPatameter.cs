/*
 * Carries the arguments for the Reboot request of the advanced feature manager: the task source, a
 * reason text, the execution type and optional conditions.
 */
namespace Evtavo.Platform.DAL.Player.Access.AdvancedFeature
{
    public class RebootPatameter
    {
        public Upgrade.TaskSource Source;
        public string RebootReason;
        public Upgrade.ExecutionType ExecutionType;
        /// <summary>
        /// Stays null unless the four-argument constructor is used or the field is assigned
        /// directly.
        /// </summary>
        public string[] Conditions;

        public RebootPatameter()
        {

        }

        public RebootPatameter(Upgrade.TaskSource source, string rebootReason, Upgrade.ExecutionType executionType)
        {
            Source = source;

            RebootReason = rebootReason;

            ExecutionType = executionType;

        }

        public RebootPatameter(Upgrade.TaskSource source, string rebootReason, Upgrade.ExecutionType executionType,string[] conditions)
        {
            Source = source;

            RebootReason = rebootReason;

            ExecutionType = executionType;

            Conditions = conditions;
        }
    }
}

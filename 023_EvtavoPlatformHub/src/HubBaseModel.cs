/*
 * Supplies the integer Id inherited by NovaHubCenter and HubCommonModel.
 */
namespace Evtavo.Platform.Hub
{
    public class HubBaseModel
    {
        /// <summary>
        /// 流水号
        /// </summary>
        public int Id { get; set; }
    }
}

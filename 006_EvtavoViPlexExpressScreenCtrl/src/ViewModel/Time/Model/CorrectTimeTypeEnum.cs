
namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Time.Model
{
    public enum CorrectTimeTypeEnum
    {
        /// <summary>
        /// 手动对时
        /// </summary>
        Manual,
        /// <summary>
        /// Time synchronisation from an NTP server.
        /// </summary>
        NTP,
        /// <summary>
        /// 无线对时
        /// </summary>
        Lora,
        /// <summary>
        /// gps对时
        /// </summary>
        GPS
    }
}

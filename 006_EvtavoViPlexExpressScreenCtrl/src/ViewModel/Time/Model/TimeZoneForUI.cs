namespace Evtavo.ViPlex.Express.ScreenCtrl.ViewModel.Time.Model
{
    /// <summary>
    /// A time zone as the pages list it: zone id, shown name "(UTC offset) name" and its offset.
    /// </summary>
    public class TimeZoneForUI
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Gmt { get; set; }
    }
}

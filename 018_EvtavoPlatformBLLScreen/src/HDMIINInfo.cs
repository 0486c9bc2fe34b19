/*
 * Plain data holder that pairs a Name string with a ShowPic string and has no behaviour.
 */
namespace Evtavo.Platform.BLL.Screen
{ 
    public class HDMIINInfo
    {
        public string Name { get; set; }
        public string ShowPic { get; set; }
    }
}

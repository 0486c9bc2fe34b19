/*
 * Wraps one Path string that starts as "-" and is returned by ToString.
 */
namespace Evtavo.Platform.BLL.Screen
{
    public class ResetInfoPathModel
    {
        public string Path { get; set; } = "-";

        public override string ToString()
        { 
            return Path.ToString();
        }
    }
}

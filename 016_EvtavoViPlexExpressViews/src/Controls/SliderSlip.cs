using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// The slider the brightness, play-volume and radio views place beside their number box; it
    /// slides as a plain Slider does.
    /// </summary>
    public class SliderSlip : Slider
    {
    }
}

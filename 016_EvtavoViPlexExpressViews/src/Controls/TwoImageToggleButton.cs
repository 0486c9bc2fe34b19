using System.Windows.Controls.Primitives;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// Toggle used as a check box or switch; its look (one image per state) comes from the theme.
    /// </summary>
    public class TwoImageToggleButton : ToggleButton
    {
    }
}

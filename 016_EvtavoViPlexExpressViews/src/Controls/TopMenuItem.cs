using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// Top-level item of a window's menu; the guide points at it.
    /// </summary>
    public class TopMenuItem : MenuItem
    {
    }
}

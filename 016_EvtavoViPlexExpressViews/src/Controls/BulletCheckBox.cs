using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// On/off switch of a settings page; the view model reads IsChecked from the command parameter.
    /// </summary>
    public class BulletCheckBox : CheckBox
    {
    }
}

/*
 * Declares a CheckBox whose static constructor points its default style key at its own type, so a
 * BasicCheckBox-keyed style supplies its look.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// 没有视觉特征的checkbox
    /// </summary>
    public class BasicCheckBox : CheckBox
    {
        static BasicCheckBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BasicCheckBox), new FrameworkPropertyMetadata(typeof(BasicCheckBox)));
        }
    }
}

/*
 * Extends ToggleButton with a second image source, an info string, and edit and delete commands,
 * all as dependency properties that default to null. IsChecked and the checked/unchecked toggling
 * are inherited unchanged from ToggleButton. The class adds no handlers, so the two commands run
 * only where a template binds them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class ImageToggleButton : ToggleButton
    {
        #region Dependency Property

        /// <summary>
        /// This is a separate value from the button's Content, so a template can show both.
        /// </summary>
        public static readonly DependencyProperty ToggleImagePathProperty = DependencyProperty.Register("ToggleImagePath", typeof(ImageSource), typeof(ImageToggleButton), new PropertyMetadata(null));
        public ImageSource ToggleImagePath
        {
            get { return (ImageSource)GetValue(ToggleImagePathProperty); }
            set { SetValue(ToggleImagePathProperty, value); }
        }

        public static readonly DependencyProperty InfoStrProperty = DependencyProperty.Register("InfoStr", typeof(string), typeof(ImageToggleButton), new PropertyMetadata(null));
        public string InfoStr
        {
            get { return (string)GetValue(InfoStrProperty); }
            set { SetValue(InfoStrProperty, value); }
        }

        /// <summary>
        /// Registered with this type as owner, so it is independent of
        /// ImageButtonAndEditX.EditCommand even though the two share a name.
        /// </summary>
        public static readonly DependencyProperty EditCommandProperty = DependencyProperty.Register("EditCommand", typeof(ICommand), typeof(ImageToggleButton), new PropertyMetadata(null));
        public ICommand EditCommand
        {
            get { return (ICommand)GetValue(EditCommandProperty); }
            set { SetValue(EditCommandProperty, value); }
        }

        /// <summary>
        /// Null by default. A template element bound to it does nothing until a command is
        /// assigned.
        /// </summary>
        public static readonly DependencyProperty DeleteCommandProperty = DependencyProperty.Register("DeleteCommand", typeof(ICommand), typeof(ImageToggleButton), new PropertyMetadata(null));
        public ICommand DeleteCommand
        {
            get { return (ICommand)GetValue(DeleteCommandProperty); }
            set { SetValue(DeleteCommandProperty, value); }
        }

        #endregion Dependency Property
    }
}

/*
 * Edits one password through two fields stacked in one Grid cell, a masked PasswordBox and a plain
 * TextBox, with a toggle docked at the right whose checked state decides which field is visible.
 * Typing in either field and setting Password from outside all end in the same three values.
 * SetPassword and OnPasswordChanged keep those values equal and share the _isUpdating flag so that
 * no write echoes back. The toggle's picture is chosen again whenever its checked, hover or
 * pressed state changes, or when one of the six image properties changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// Password box with an eye button that shows the password as plain text. Password is bindable;
    /// the six images are the button's normal, hover and pressed looks in each mode.
    /// </summary>
    public class PasswordImageBox : UserControl
    {
        private readonly PasswordBox _passwordBox = new PasswordBox { VerticalContentAlignment = VerticalAlignment.Center };
        private readonly TextBox _textBox = new TextBox { VerticalContentAlignment = VerticalAlignment.Center, Visibility = Visibility.Collapsed };
        /// <summary>
        /// Not focusable, so clicking the eye leaves keyboard focus in the field being typed in.
        /// </summary>
        private readonly ToggleButton _eye = new ToggleButton { Width = 25, Focusable = false, Background = Brushes.Transparent, BorderThickness = new Thickness(0) };
        private readonly Image _eyeImage = new Image { Width = 16, Height = 16 };
        /// <summary>
        /// True while one sync path writes the other values; the change events those writes raise
        /// then return at once instead of recursing.
        /// </summary>
        private bool _isUpdating;

        public PasswordImageBox()
        {
            // Lets the control itself take focus so OnGotKeyboardFocus can hand it on to the
            // visible field.
            Focusable = true;
            _eye.Content = _eyeImage;
            var panel = new DockPanel();
            DockPanel.SetDock(_eye, Dock.Right);
            // The eye goes in first because the DockPanel gives its remaining space to the last
            // child, the Grid holding both fields.
            panel.Children.Add(_eye);
            panel.Children.Add(new Grid { Children = { _passwordBox, _textBox } });
            Content = panel;
            _passwordBox.PasswordChanged += (s, e) => SetPassword(_passwordBox.Password);
            _textBox.TextChanged += (s, e) => SetPassword(_textBox.Text);
            _eye.Checked += (s, e) => SwitchMode();
            _eye.Unchecked += (s, e) => SwitchMode();
            _eye.MouseEnter += (s, e) => UpdateImage();
            _eye.MouseLeave += (s, e) => UpdateImage();
            // The pressed image lasts only until the click toggles the button: SwitchMode then
            // calls UpdateImage without pressed, which shows the hover image.
            _eye.PreviewMouseLeftButtonDown += (s, e) => UpdateImage(true);
            Loaded += (s, e) => UpdateImage();
        }

        /// <summary>
        /// Two-way by default, so a plain binding writes typed text back to its source; the default
        /// value is an empty string.
        /// </summary>
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register("Password", typeof(string), typeof(PasswordImageBox),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));
        public string Password
        {
            get { return (string)GetValue(PasswordProperty); }
            set { SetValue(PasswordProperty, value); }
        }

        public static readonly DependencyProperty PasswordImageProperty = Register("PasswordImage");
        public ImageSource PasswordImage { get { return (ImageSource)GetValue(PasswordImageProperty); } set { SetValue(PasswordImageProperty, value); } }
        public static readonly DependencyProperty PasswordImageHoverProperty = Register("PasswordImageHover");
        public ImageSource PasswordImageHover { get { return (ImageSource)GetValue(PasswordImageHoverProperty); } set { SetValue(PasswordImageHoverProperty, value); } }
        public static readonly DependencyProperty PasswordImagePressedProperty = Register("PasswordImagePressed");
        public ImageSource PasswordImagePressed { get { return (ImageSource)GetValue(PasswordImagePressedProperty); } set { SetValue(PasswordImagePressedProperty, value); } }
        public static readonly DependencyProperty UnPasswordImageProperty = Register("UnPasswordImage");
        public ImageSource UnPasswordImage { get { return (ImageSource)GetValue(UnPasswordImageProperty); } set { SetValue(UnPasswordImageProperty, value); } }
        public static readonly DependencyProperty UnPasswordImageHoverProperty = Register("UnPasswordImageHover");
        public ImageSource UnPasswordImageHover { get { return (ImageSource)GetValue(UnPasswordImageHoverProperty); } set { SetValue(UnPasswordImageHoverProperty, value); } }
        public static readonly DependencyProperty UnPasswordImagePressedProperty = Register("UnPasswordImagePressed");
        public ImageSource UnPasswordImagePressed { get { return (ImageSource)GetValue(UnPasswordImagePressedProperty); } set { SetValue(UnPasswordImagePressedProperty, value); } }

        /// <summary>
        /// Each image property's change callback re-runs UpdateImage, so a new picture appears
        /// without waiting for a mouse or toggle event.
        /// </summary>
        private static DependencyProperty Register(string name)
        {
            return DependencyProperty.Register(name, typeof(ImageSource), typeof(PasswordImageBox),
                new PropertyMetadata(null, (d, e) => ((PasswordImageBox)d).UpdateImage()));
        }

        /// <summary>
        /// Runs when Password is set from outside, and returns when SetPassword set it. Null
        /// becomes an empty string, and the field events these writes raise stop at the guard in
        /// SetPassword.
        /// </summary>
        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (PasswordImageBox)d;
            if (box._isUpdating)
                return;
            box._isUpdating = true;
            box._passwordBox.Password = (string)e.NewValue ?? "";
            box._textBox.Text = (string)e.NewValue ?? "";
            box._isUpdating = false;
        }

        private void SetPassword(string value)
        {
            if (_isUpdating)
                return;
            _isUpdating = true;
            // Only differing values are written, so the field being typed in is not reset.
            if (_passwordBox.Password != value)
                _passwordBox.Password = value;
            if (_textBox.Text != value)
                _textBox.Text = value;
            // Example: typing "a" in the masked field copies "a" to the text box, whose
            // TextChanged stops at the guard. It then sets Password, whose callback also stops
            // there.
            Password = value;
            _isUpdating = false;
        }

        private void SwitchMode()
        {
            bool plain = _eye.IsChecked == true;
            _textBox.Visibility = plain ? Visibility.Visible : Visibility.Collapsed;
            _passwordBox.Visibility = plain ? Visibility.Collapsed : Visibility.Visible;
            UpdateImage();
        }

        private void UpdateImage(bool pressed = false)
        {
            bool plain = _eye.IsChecked == true;
            // Pressed beats hover, which beats normal, and checked picks the Un* set, so checked
            // with the mouse over shows UnPasswordImageHover. An unset image property leaves the
            // button empty.
            if (pressed)
                _eyeImage.Source = plain ? UnPasswordImagePressed : PasswordImagePressed;
            else if (_eye.IsMouseOver)
                _eyeImage.Source = plain ? UnPasswordImageHover : PasswordImageHover;
            else
                _eyeImage.Source = plain ? UnPasswordImage : PasswordImage;
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            // Focus() on the box goes on to the field that is shown.
            if (e.NewFocus == this)
            {
                // Uses the same test as SwitchMode, so focus goes to the field that is visible.
                if (_eye.IsChecked == true)
                    _textBox.Focus();
                else
                    _passwordBox.Focus();
            }
        }
    }
}

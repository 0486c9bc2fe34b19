/*
 * A TextBox that carries a Watermark string and a ClearSearchCommand; by default that command
 * empties the Text.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class WatermarkTextBox : TextBox
    {
        public WatermarkTextBox()
        {
            // This is stored as a local value, so a binding or assignment to ClearSearchCommand
            // replaces it; its CanExecute always returns true.
            SetValue(ClearSearchCommandProperty, new DelegateCommand<object>(OnClearSearchCommand, arg => true));
        }

        #region Dependency properties

        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register("Watermark", typeof(string), typeof(WatermarkTextBox), new PropertyMetadata(null));

        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        public static readonly DependencyProperty ClearSearchCommandProperty =
        DependencyProperty.Register("ClearSearchCommand", typeof(ICommand), typeof(WatermarkTextBox), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the command which clears the entered text.
        /// </summary>
        public ICommand ClearSearchCommand
        {
            get
            {
                return (ICommand)GetValue(ClearSearchCommandProperty);
            }
            set
            {
                SetValue(ClearSearchCommandProperty, value);
            }
        }

        public void OnClearSearchCommand(object obj)
        {
            // The text is cleared whatever command parameter is passed.
            SetValue(WatermarkTextBox.TextProperty, "");
        }

        #endregion
    }
}

/*
 * A DatePicker that restyles its drop-down calendar, wires a go-to-today button inside that
 * calendar, and exposes a watermark string and a clear command. OnApplyTemplate runs each time the
 * template is applied. It looks up the text box and popup parts, applies CustomCalendarStyle to
 * the popup's calendar, and hooks the calendar's PART_GoToday button to GoToday_Click, which
 * selects the current moment and closes the popup. The constructor installs a ClearSearchCommand
 * that empties Text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Practices.Composite.Presentation.Commands;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class WatermarkDatePicker : DatePicker
    {
        public DatePickerTextBox textBox;
        Popup popup;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            textBox = GetTemplateChild("PART_TextBox") as DatePickerTextBox;

            popup = GetTemplateChild("PART_Popup") as Popup;
            // The template must provide a PART_Popup whose Child is a Calendar, because the lines
            // below use both directly.
            Calendar calendar = popup.Child as Calendar;

            calendar.Style = CustomCalendarStyle;
            // ApplyTemplate is forced after the style change so that the calendar's template, and
            // PART_GoToday inside it, exist before FindName searches for them.
            calendar.ApplyTemplate();
            goToday = calendar.Template.FindName("PART_GoToday", calendar) as Button;
            if (goToday != null)
            {
                // Removing the handler before adding it keeps exactly one handler on the button
                // when the template, and this method, run more than once.
                goToday.Click -= GoToday_Click;
                goToday.Click += GoToday_Click;
            }
            // This is reset to Short on every template application, so a format set earlier, such
            // as in XAML, is overwritten.
            SelectedDateFormat = DatePickerFormat.Short;
        }

        private void GoToday_Click(object sender, RoutedEventArgs e)
        {
            // DateTime.Now includes the time of day as well as the date.
            SelectedDate = DateTime.Now;
            popup.IsOpen = false;
        }
        /// <summary>
        /// On each OnApplyTemplate this is replaced by the template's PART_GoToday button, or by
        /// null if none is found.
        /// </summary>
        private Button goToday = new Button();

        public WatermarkDatePicker()
        {
            // This is stored as a local value, so a binding or setter on ClearSearchCommand
            // replaces it; its CanExecute always returns true.
            SetValue(ClearSearchCommandProperty, new DelegateCommand<object>(OnClearSearchCommand, arg => true));
        }

        #region Dependency properties

        public static readonly DependencyProperty CustomCalendarStyleProperty =
            DependencyProperty.Register("CustomCalendarStyle", typeof(Style), typeof(WatermarkDatePicker),
            new FrameworkPropertyMetadata(null, null));

        public Style CustomCalendarStyle
        {
            get { return (Style)GetValue(CustomCalendarStyleProperty); }
            set { SetValue(CustomCalendarStyleProperty, value); }
        }

        public static readonly DependencyProperty WatermarkProperty =
            DependencyProperty.Register("Watermark", typeof(string), typeof(WatermarkDatePicker), new PropertyMetadata(null));

        public string Watermark
        {
            get { return (string)GetValue(WatermarkProperty); }
            set { SetValue(WatermarkProperty, value); }
        }

        public static readonly DependencyProperty ClearSearchCommandProperty =
        DependencyProperty.Register("ClearSearchCommand", typeof(ICommand), typeof(WatermarkDatePicker), new PropertyMetadata(null));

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
            // The command parameter is ignored.
            SetValue(WatermarkDatePicker.TextProperty, "");
        }

        #endregion


    }

}

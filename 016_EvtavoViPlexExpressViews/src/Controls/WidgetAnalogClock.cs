/*
 * A Control whose BorderWidth property shrinks the control's own Height and Width by the new value
 * each time it changes, clamped at zero.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    public class WidgetAnalogClock : Control
    {
        public WidgetAnalogClock()
        {

        }


        public int BorderWidth
        {
            get { return (int)GetValue(BorderWidthProperty); }
            set { SetValue(BorderWidthProperty, value); }
        }
        public static readonly DependencyProperty BorderWidthProperty =
            DependencyProperty.Register("BorderWidth", typeof(int), typeof(WidgetAnalogClock), new PropertyMetadata(0, valueScondAngleChangedCallback));

        private static void valueScondAngleChangedCallback(DependencyObject d,
DependencyPropertyChangedEventArgs e)
        {
            WidgetAnalogClock myControl = (WidgetAnalogClock)d;

            // The full new value is subtracted, not the difference. With Height 200, setting
            // BorderWidth to 10 gives 190, and setting it to 12 afterwards gives 178. An unset
            // Height is NaN and stays NaN, because Math.Max returns NaN when an argument is NaN.
            myControl.Height = Math.Max(0, myControl.Height - Convert.ToInt32(e.NewValue));
            myControl.Width = Math.Max(0, myControl.Width - Convert.ToInt32(e.NewValue));
        }
    }

}

/*
 * When the control loads, it paints the twelve elements r01 to r12 with one brush resource,
 * choosing "brush" when EllipseRadiusX is 1 and "Longbrush" otherwise, so EllipseRadiusX must be
 * set before Loaded fires.
 */
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// WaitBox.xaml 的交互逻辑
    /// </summary>
    public partial class WaitBox : UserControl
    {
        public WaitBox()
        {
            InitializeComponent();
        }
        public int EllipseRadiusX { get; set; }
        public int EllipseRadiusY { get; set; }

        private void SetResource(string resKey)
        {
            // FindResource searches this control, its ancestors and the application resources, and
            // throws if the key is not found; the cast throws if the resource is not a Brush.
            var key = FindResource(resKey);
            r01.Fill = (System.Windows.Media.Brush)key;
            r02.Fill = (System.Windows.Media.Brush)key;
            r03.Fill = (System.Windows.Media.Brush)key;
            r04.Fill = (System.Windows.Media.Brush)key;
            r05.Fill = (System.Windows.Media.Brush)key;
            r06.Fill = (System.Windows.Media.Brush)key;
            r07.Fill = (System.Windows.Media.Brush)key;
            r08.Fill = (System.Windows.Media.Brush)key;
            r09.Fill = (System.Windows.Media.Brush)key;
            r10.Fill = (System.Windows.Media.Brush)key;
            r11.Fill = (System.Windows.Media.Brush)key;
            r12.Fill = (System.Windows.Media.Brush)key;
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the exact value 1 selects "brush"; the default 0 and any other value select
            // "Longbrush".
            if (EllipseRadiusX == 1)
            {
                SetResource("brush");
            }
            else
            {
                SetResource("Longbrush");
            }

        }
    }
}

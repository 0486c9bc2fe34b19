using Evtavo.Platform.Enums;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// A DataGrid column header that sorts its column: each click moves SortWay on from Default
    /// to ASC to DES and back to Default, and raises SortWayChangedEvent with the new way. The
    /// press is handled here, so the DataGrid does not sort the column itself.
    /// </summary>
    public class ColumnHeaderControl : ContentControl
    {
        public delegate void SortWayChangedEventHandler(object Sender, SortEnum e);

        public event SortWayChangedEventHandler SortWayChangedEvent;

        static ColumnHeaderControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ColumnHeaderControl), new FrameworkPropertyMetadata(typeof(ColumnHeaderControl)));
        }

        public SortEnum SortWay
        {
            get { return (SortEnum)GetValue(SortWayProperty); }
            set { SetValue(SortWayProperty, value); }
        }

        public static readonly DependencyProperty SortWayProperty =
            DependencyProperty.Register("SortWay", typeof(SortEnum), typeof(ColumnHeaderControl),
            new PropertyMetadata(SortEnum.Default, (d, e) => ((ColumnHeaderControl)d).SortWayChangedEvent?.Invoke(d, (SortEnum)e.NewValue)));

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            SortWay = (SortEnum)(((int)SortWay + 1) % 3);
            e.Handled = true;
        }
    }
}

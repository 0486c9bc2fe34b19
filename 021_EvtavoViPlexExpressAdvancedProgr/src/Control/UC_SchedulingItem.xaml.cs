/*
 * Defines a self-bound cell that shows a title and text inside a border whose brush and visibility
 * are settable dependency properties. Setting DataContext to itself lets its markup bind to these
 * properties. The cell also carries grid placement values, and setting RowSpan records every row
 * index the cell covers.
 */
using Evtavo.Platform.BLL;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evtavo.ViPlex.Express.AdvancedProgram.Control
{
    /// <summary>
    /// 分时段下标节目单元
    /// </summary>
    public partial class UC_SchedulingItem : UserControl
    {
        /// <summary>
        /// Row indices covered by this cell; only the RowSpan setter fills it.
        /// </summary>
        public List<int> RowIndexList { get; set; } = new List<int>();

        public UC_SchedulingItem()
        {
            InitializeComponent();
            DataContext = this;
        }

        public SolidColorBrush BackgroundBorder
        {
            get { return (SolidColorBrush)GetValue(BackgroundBorderPropertyProperty); }
            set { SetValue(BackgroundBorderPropertyProperty, value); }
        }

        /// <summary>
        /// Registered under the name BackgroundBorder to match the wrapper property. The default is
        /// a dark gray brush, shared by every instance that does not set its own.
        /// </summary>
        public static readonly DependencyProperty BackgroundBorderPropertyProperty =
            DependencyProperty.Register("BackgroundBorder", typeof(SolidColorBrush), typeof(UC_SchedulingItem), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(43, 43, 43))));

        public string TextBlockText
        {
            get { return (string)GetValue(TextBlockTextProperty); }
            set { SetValue(TextBlockTextProperty, value); }
        }

        /// <summary>
        /// Both text defaults are the property names themselves, so an unbound instance shows those
        /// literal strings.
        /// </summary>
        public static readonly DependencyProperty TextBlockTextProperty =
            DependencyProperty.Register("TextBlockText", typeof(string), typeof(UC_SchedulingItem), new PropertyMetadata("TextBlockText"));

        public string TextBlockTitle
        {
            get { return (string)GetValue(TextBlockTitleProperty); }
            set { SetValue(TextBlockTitleProperty, value); }
        }

        public static readonly DependencyProperty TextBlockTitleProperty =
            DependencyProperty.Register("TextBlockTitle", typeof(string), typeof(UC_SchedulingItem), new PropertyMetadata("TextBlockTitle"));

        public Visibility BorderVisibility
        {
            get { return (Visibility)GetValue(BorderVisibilityProperty); }
            set { SetValue(BorderVisibilityProperty, value); }
        }

        /// <summary>
        /// The border starts collapsed until a caller sets it visible.
        /// </summary>
        public static readonly DependencyProperty BorderVisibilityProperty =
            DependencyProperty.Register("BorderVisibility", typeof(Visibility), typeof(UC_SchedulingItem), new PropertyMetadata(Visibility.Collapsed));

        private int rowSpan;
        public int RowIndex { get; set; }
        /// <summary>
        /// Appends RowIndex and the next RowSpan indices, so RowIndex must be set first; with
        /// RowIndex 3 and RowSpan 2 the list gains 3, 4 and 5. Each assignment appends again
        /// without clearing, so setting it twice repeats entries, and a zero or negative span adds
        /// only RowIndex.
        /// </summary>
        public int RowSpan { get => rowSpan; set { rowSpan = value; RowIndexList.Add(RowIndex); for (int i = 1; i <= RowSpan; i++) { RowIndexList.Add(RowIndex + i); } } }

        public int ColumnIndex { get; set; }

        public int ColumnSpan { get; set; }
    }
}

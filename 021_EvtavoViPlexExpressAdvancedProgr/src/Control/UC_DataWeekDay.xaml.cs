using System;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.AdvancedProgram.Control
{
    /// <summary>
    /// Header of one day column of the week calendar: its weekday and date.
    /// </summary>
    public partial class UC_DataWeekDay : UserControl
    {
        public UC_DataWeekDay()
        {
            InitializeComponent();
        }

        private DateTime _date;
        public DateTime Date
        {
            get { return _date; }
            set { ChangeDate(value); }
        }

        public void ChangeDate(DateTime date)
        {
            _date = date;
            weekText.Text = date.ToString("ddd");
            dateText.Text = date.ToString("MM-dd");
        }
    }
}

using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace Evtavo.ViPlex.Express.StandAlone.View
{
    /// <summary>
    /// Feedback window (SubmitFeedbackViewModel: a mail to support). Its owner disables itself while it is open;
    /// closing enables the owner again.
    /// </summary>
    public partial class SubmitFeedback : Window
    {
        [DllImport("user32.dll")]
        private extern static Boolean EnableWindow(IntPtr hWnd, Boolean bEnable);

        public SubmitFeedback()
        {
            InitializeComponent();
            Closed += (sender, e) => EnableWindow(new WindowInteropHelper(Owner).Handle, true);
        }
    }
}

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.Authorization
{
    using Evtavo.ViPlex.Express.ScreenCtrl.ViewModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    /// <summary>
    /// UC_Authorization.xaml 的交互逻辑
    /// </summary>
    public partial class UC_Authorization : UserControl
    {
        #region 构造器

        /// <summary>
        /// Initializes a new instance of the <see cref="UC_Authorization"/> class.
        /// </summary>
        public UC_Authorization()
        {
            // Loads the XAML layout; deviceControlHeader, readBack and scrollViewer stay null
            // until this call returns.
            this.InitializeComponent();
        }
        #endregion
    }
}

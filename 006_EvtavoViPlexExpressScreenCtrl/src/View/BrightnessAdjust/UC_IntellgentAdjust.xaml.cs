namespace Evtavo.ViPlex.Express.ScreenCtrl.View.BrightnessAdjust
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// UC_IntellgentAdjust.xaml 的交互逻辑
    /// </summary>
    public partial class UC_IntellgentAdjust : UserControl
    {
        #region 构造器

        /// <summary>
        /// Initializes a new instance of the <see cref="UC_IntellgentAdjust"/> class.
        /// </summary>
        public UC_IntellgentAdjust()
        {
            // Builds the named elements from the XAML; they stay null until this call returns.
            this.InitializeComponent();
        }
        #endregion
    }
}

/*
 * An upgrade list view whose enabled state is two-way bound to IsParentEnable. Its check-box
 * clicks are forwarded to UpgradeViewModel together with the grid's selection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.Upgrade
{
    /// <summary>
    /// UpgradeView.xaml 的交互逻辑
    /// </summary>
    public partial class UpgradeView : UserControl
    {
        public UpgradeView()
        {
            InitializeComponent();
            this.SetBinding(IsEnabledProperty, new Binding() { Path = new PropertyPath("IsParentEnable"), Mode = BindingMode.TwoWay });

        }
        /// <summary>
        /// IsEnable is a separate dependency property. It is not the inherited IsEnabled that the
        /// binding above sets.
        /// </summary>
        public static readonly DependencyProperty IsEnableProperty =
         DependencyProperty.Register("IsEnable", typeof(bool), typeof(UpgradeView));
        public bool IsEnable
        {
            get { return (bool)GetValue(IsEnableProperty); }
            set { SetValue(IsEnableProperty, value); }
        }

        /// <summary>
        /// The work is queued on the dispatcher, so it runs after the current mouse-up handling. It
        /// then passes the toggle's CommandParameter to the view model and refreshes the selection
        /// from dataGrid.
        /// </summary>
        private void CheckBox_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            //先触发点击事件
            Application.Current.Dispatcher.InvokeAsync(new Action(()=> { ((ViewModel.Upgrade.UpgradeViewModel)this.DataContext).OnCheckBoxClickCommand(((Views.Controls.TwoImageToggleButton)sender).CommandParameter);  ((ViewModel.Upgrade.UpgradeViewModel)this.DataContext).OnDataGridSelectionChanged(this.dataGrid); e.Handled = true; }));
        }
    }
}

/*
 * A modal hint window: showSource looks up the given resource key, puts the result in the text
 * block, sets the main window as owner, centers the window on it and blocks until it closes. The
 * hyperlink runs the caller's callback and then closes the window, while the close button closes
 * it without calling back.
 */
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.View
{
    /// <summary>
    /// VMHint.xaml 的交互逻辑
    /// </summary>
    public partial class VMHint : Window
    {
        public Action CallBackResult { get; set; } = null;
        public VMHint()
        {
            InitializeComponent();
        }

        public static void showSource(Action CallBackResult, string text)
        {
            VMHint win = new VMHint();
            win.CallBackResult = CallBackResult;
            win.tx.Text = ResourceDictionaryManager.GetResource(text);
            win.Owner = Evtavo.Platform.Global.GlobalVariable.MainWindow;
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            win.ShowDialog();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            CallBackResult.Invoke();
            this.Close();
        }
    }
}

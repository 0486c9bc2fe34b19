using System.Linq;
using System.Windows;
using Evtavo.ViPlex.Express.Views.ViewModel;

namespace Evtavo.ViPlex.Express.Views.View
{
    /// <summary>
    /// DialogWindow.xaml 的交互逻辑. Its DataContext is a DialogBoxViewModel: callers set the type,
    /// texts and Callback on it before ShowDialog.
    /// </summary>
    public partial class DialogWindow : Window
    {
        public DialogWindow()
        {
            InitializeComponent();
            // Centred on the active window unless the caller sets another Owner.
            Owner = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
            // The flag is applied again once the caller has set it.
            Loaded += (sender, e) => ((DialogBoxViewModel)DataContext).Loaded.Execute(this);
        }
    }
}

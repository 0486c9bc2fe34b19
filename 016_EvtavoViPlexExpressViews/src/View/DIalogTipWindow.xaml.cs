/*
 * Shows an important-operation tip that the user can turn off for good. ShowDialog reads a per-key
 * flag from the config file and takes the text from TipText, or from the resource dictionary entry
 * for TipKey when TipText is blank. It shows the window only when the flag is missing or parses as
 * true. Closing through the button with the checkbox ticked writes "false" under TipKey, so later
 * ShowDialog calls with that key show nothing.
 */
using System.Windows;
using System.Windows.Controls;

using Evtavo.Platform.Global;
using Evtavo.Platform.Log;
using Evtavo.ViPlex.Express.Views.Controls;

namespace Evtavo.ViPlex.Express.Views.View
{
    /// <summary>
    /// DialogTipWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DialogTipWindow : System.Windows.Window
    {
        private string Tips { get; set; } = null;

        public string TipText { get; set; } = null;

        public DialogTipWindow()
        {
            InitializeComponent();

            // Only this parameterless constructor reactivates the owner on closing; the other two
            // set the owner to the main window instead.
            this.Closing += (sender, e) => { Owner?.Activate(); };
        }

        public DialogTipWindow(string tip)
        {
            InitializeComponent();
            Tips = tip;
            Owner = GlobalVariable.MainWindow;
            this.TipKey = tip;
        }

        public DialogTipWindow(string tipKey, string text)
        {
            this.InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
            this.TipKey = tipKey;
            this.TipText = text;
        }

        /// <summary>
        /// Shows the window modally without reading the config flag and without setting the tip
        /// text.
        /// </summary>
        public new void ShowDialog(bool isTrue)
        {
            base.ShowDialog();
        }

        public new void ShowDialog()
        {
            #region 加载提示配置
            // A null result means no setting is stored for this key; a stored value that does not
            // parse as a boolean also leads to no window being shown.
            string configValue = ConfigFileManager.GetValueByKey(TipKey, 0);
            string tipValue = "";
            if (!string.IsNullOrWhiteSpace(TipText))
            {
                tipValue = TipText;
            }
            else
            {
                tipValue = ResourceDictionaryManager.GetResource(TipKey);
            }

            //配置文件不存在 ，按照“重要操作提示”默认选中处理
            if (configValue == null)
            {
                Txbtips.Text = tipValue;
                base.ShowDialog();
                return;
            }

            if (bool.TryParse(configValue, out bool bTip))
            {
                if (bTip == true)
                {
                    Txbtips.Text = tipValue;
                    base.ShowDialog();
                }
                else
                {
                    //不执行
                }
            }
            #endregion
        }

        public string TipKey { get; set; }

        private void GroupWindow_Loaded(object sender, RoutedEventArgs e)
        {
            if (Tips != null)
            {
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (checkbox.IsChecked.Value)
            {
                ConfigFileManager.SetKeyAndValue(TipKey, "false", 0);
            }

            this.Close();
        }
    }
}

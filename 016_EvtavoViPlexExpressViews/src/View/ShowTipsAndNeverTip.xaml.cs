/*
 * Shows a tip window owned by the main window unless the configuration stores "false" under the
 * tip's key. Show and ShowDialog read that value and take the text from TipText, or else from the
 * resource for the same key. They show the window only when the value is missing or parses to
 * true. The hyperlink stores "false" to suppress the tip later, while the close button closes and
 * reports "0" to an optional callback.
 */
using Evtavo.Platform.Global;
using System;
using System.Windows;

namespace Evtavo.ViPlex.Express.Views.View
{
    /// <summary>
    /// ShowTipsAndNeverTip.xaml 的交互逻辑
    /// </summary>
    public partial class ShowTipsAndNeverTip : Window
    {
        /// <summary>
        /// 关闭时的回调
        /// </summary>
        private Action<string> _callBack { get; set; } = null;

        /// <summary>
        /// Takes precedence over the resource text for TipKey unless it is null or whitespace.
        /// </summary>
        public string TipText { get; set; } = null;

        private ShowTipsAndNeverTip()
        {
            InitializeComponent();

            this.Owner = GlobalVariable.MainWindow;
        }


        /// <summary>
        /// 模态层显示
        /// </summary>
        public void ShowDialog()
        {
            var value = ConfigFileManager.GetValueByKey(TipKey);
            var text = "";
            if (!string.IsNullOrWhiteSpace(TipText))
            {
                text = TipText;
            }
            else
            {
                text = ResourceDictionaryManager.GetResource(TipKey);
            }

            // A missing value means the tip was never suppressed, so it is shown. A stored
            // "false", or a value bool.TryParse rejects, leaves the window unshown.
            if (value != null)
            {
                if (bool.TryParse(value, out bool result))
                {
                    if (result)
                    {
                        Txbtips.Text = text;
                        base.ShowDialog();
                    }
                    else
                    {
                    }

                }
            }
            else
            {
                Txbtips.Text = text;
                base.ShowDialog();
            }
        }

        /// <summary>
        /// 非模态显示
        /// </summary>
        public new void Show()
        {
            var value = ConfigFileManager.GetValueByKey(TipKey);
            // As in ShowDialog, the resource text for the key is used when no tip text is given.
            var text = !string.IsNullOrWhiteSpace(TipText) ? TipText : ResourceDictionaryManager.GetResource(TipKey);
            if (value != null)
            {
                if (bool.TryParse(value, out bool result))
                {
                    if (result)
                    {
                        Txbtips.Text = text;
                        base.Show();
                        return;
                    }
                }
            }
            else
            {
                Txbtips.Text = text;
                base.Show();
                return;
            }

            // Reached when the stored value is false or unparseable, so the window is closed
            // instead of shown. ShowDialog simply returns in that case.
            this.Close();
        }

        public ShowTipsAndNeverTip(string tipKey)
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
            TipKey = tipKey;
        }

        /// <summary>
        /// 带回调函数
        /// </summary>
        /// <param name="tipKey"></param>
        /// <param name="callBack"></param>
        public ShowTipsAndNeverTip(string tipKey, Action<string> callBack)
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
            TipKey = tipKey;
            _callBack = callBack;
        }

        public ShowTipsAndNeverTip(string tipKey, string text)
        {
            InitializeComponent();
            this.Owner = GlobalVariable.MainWindow;
            TipKey = tipKey;
            this.TipText = text;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Example: text 335 wide and a link 48 wide give offset 100, so Width grows by 100
                // and Left moves 50 to keep the center. A negative offset shrinks the window the
                // same way.
                double offset = Txbtips.ActualWidth - 235;//实际宽度-实际宽度
                offset += Txbhyperlink.ActualWidth - 48;//实际宽度-实际宽度
                if (this.Width + offset > 0)
                {
                    this.Width += offset;//左
                }

                if ((ThisWindow.Left - offset / 2) > 0)
                {
                    ThisWindow.Left = ThisWindow.Left - (offset / 2); //右
                }

            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The key names both the configuration entry and the resource text, and every public
        /// constructor sets it.
        /// </summary>
        public string TipKey { get; set; }

        #region EventHandlers

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            // Runs after Close and always passes "0". The hyperlink path closes without calling
            // it.
            _callBack?.Invoke("0");
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // Later Show or ShowDialog calls with this key will now skip the window.
            ConfigFileManager.SetKeyAndValue(TipKey, "false");
            this.Close();
        }
        #endregion

    }
}

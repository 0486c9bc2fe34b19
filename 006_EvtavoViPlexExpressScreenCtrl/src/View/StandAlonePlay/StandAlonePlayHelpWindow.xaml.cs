/*
 * Shows a help picture that depends on the language: the constructor reads the current language
 * setting and builds a resource path, which it stores in the HelpImg dependency property for the
 * markup to bind to.
 */
using Evtavo.Platform.Global;
using Evtavo.ViPlex.Express.Views;
using System;
using System.Windows;
using System.Windows.Controls;
using static Evtavo.ViPlex.Express.ScreenCtrl.View.StandAlonePlay.StandAlonePlayView;

namespace Evtavo.ViPlex.Express.ScreenCtrl.View.StandAlonePlay
{
    /// <summary>
    /// StandAlonePlayHelpWindow.xaml 的交互逻辑
    /// </summary>
    public partial class StandAlonePlayHelpWindow : Window
    {
        // Using a DependencyProperty as the backing store for HelpImg.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MyPropertyProperty =
          DependencyProperty.Register("HelpImg", typeof(string), typeof(StandAlonePlayHelpWindow), new PropertyMetadata(null));

        /// <summary>
        /// The property is registered as "HelpImg" although its field is named MyPropertyProperty;
        /// bindings use the registered name.
        /// </summary>
        public string HelpImg
        {
            get { return (string)GetValue(MyPropertyProperty); }
            set { SetValue(MyPropertyProperty, value); }
        }


        public StandAlonePlayHelpWindow()
        {
            InitializeComponent();

            // The owner is set only when none is set yet and this is not the main window itself,
            // because a window cannot own itself.
            if (this.Owner is null && this != Platform.Global.GlobalVariable.MainWindow)
                this.Owner = Platform.Global.GlobalVariable.MainWindow;

            string cName = ConfigFileManager.GetValueByKey("CurrentLanguage");
            // Example: a CurrentLanguage of "EN" gives ".../PlayManager/help_en.jpg"; lower-casing
            // makes "EN" and "en" resolve to the same file.
            HelpImg = "/Evtavo.ViPlex.Express.Views;component/Themes/Images/PlayManager/help_" + cName.ToLower() + ".jpg";
        }
    }
}

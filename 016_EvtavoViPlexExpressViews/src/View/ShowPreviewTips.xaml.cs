/*
 * A small tip window that closes itself five seconds after loading and can shake horizontally on
 * request. On load it splits the tip on '+' into two text blocks. It sizes its width from two
 * measured resource strings, or from a per-language table if measuring throws.
 */
using Evtavo.Platform.Global;
using System;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace Evtavo.ViPlex.Express.Views.View
{
  /// <summary>
  /// 播放提示界面
  /// </summary>
  public partial class ShowPreviewTips : Window
  {
    private string tipString;
    public ShowPreviewTips(string tips)
    {
      this.InitializeComponent();
      this.tipString = tips;
      this.Left = 50.0;
      this.Top = 50.0;
    }

    /// <summary>
    /// Places the window 50 units right and below the given point, fills both message blocks and
    /// hides hotkeyborder.
    /// </summary>
    public ShowPreviewTips(string tips1, string tips2, int x, int y, int w, int h)
    {
      this.InitializeComponent();
      this.tipString = tips1;
      this.txtMessage.Text = tips1;
      this.txtMessage2.Text = tips2;
      this.hotkeyborder.Visibility = Visibility.Collapsed;
      this.Left = (x + 50);
      this.Top = (y + 50);
    }
    /// <summary>
    /// Queues four 0.05-second animations of Left, each starting where the window now is and going
    /// 6 units left or right, for a 0.2-second shake.
    /// </summary>
    public void WindwosDouDong()
    {
      Storyboard storyboard = new Storyboard();
      for (int i = 0; i < 4; i++)
      {
        DoubleAnimation daClock = new DoubleAnimation();
        daClock.BeginTime = new Nullable<TimeSpan>(TimeSpan.FromSeconds(i * 0.05));
        daClock.Duration = TimeSpan.FromSeconds(0.05);
        daClock.From = new Nullable<double>(Left);
        if (0 == i % 2)
        {
          daClock.To = new Nullable<double>(Left - 6);
        }
        else
        {
          daClock.To = new Nullable<double>(Left + 6);
        }
        daClock.EasingFunction = new BounceEase()
        {
          Bounces = 6,
          EasingMode = EasingMode.EaseInOut
        };
        Storyboard.SetTarget(daClock, this);
        Storyboard.SetTargetProperty(daClock, new PropertyPath("(Left)"));
        storyboard.Children.Add(daClock);
      }
      storyboard.Begin();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      // Started before the sizing code, so the window still closes after five seconds when
      // measuring fails.
      System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
      dispatcherTimer.Tick += new EventHandler(this.OnTimedEvent);
      dispatcherTimer.Interval = new TimeSpan(0, 0, 5);
      dispatcherTimer.Start();
      try
      {
        // 设置提示框长度
        if (tipString.Contains("+"))
        {
          // Only the first two parts are used; a tip without '+' leaves both blocks unchanged.
          var strs = tipString.Split('+');
          if (strs.Count() > 1)
          {
            FristTxb.Text = strs[0];
            SecTxb.Text = strs[1];
          }
        }

        var fontFamily = txtMessage.FontFamily.ToString();
        var font1 = new Font(fontFamily, (float)txtMessage.FontSize, System.Drawing.FontStyle.Regular);
        // Uses GDI TextRenderer with the text blocks' font family and size to measure the two
        // localized strings without padding.
        var MeasureSize1 = TextRenderer.MeasureText(ResourceDictionaryManager.GetResource("ShowPreviewTips11", null), font1, new System.Drawing.Size(0, 0), TextFormatFlags.NoPadding);

        fontFamily = txtMessage2.FontFamily.ToString();
        var font2 = new Font(fontFamily, (float)txtMessage2.FontSize, System.Drawing.FontStyle.Regular);
        var MeasureSize2 = TextRenderer.MeasureText(ResourceDictionaryManager.GetResource("ShowPreviewTips22", null), font2, new System.Drawing.Size(0, 0), TextFormatFlags.NoPadding);

        // Measured widths of 120 and 90 give a window 310 wide.
        this.Width = MeasureSize1.Width + MeasureSize2.Width + 100;
      }
      catch (Exception)
      {
        // The current language code from the config picks a fixed width; unlisted codes use 470.
        var currentLanguage = ConfigFileManager.GetValueByKey("CurrentLanguage", 0);
        switch (currentLanguage)
        {
          case "ZH":
            this.Width = 260;
            break;
          case "EN":
            this.Width = 350;
            break;
          case "JP":
            this.Width = 400;
            break;
          case "ES":
            this.Width = 470;
            break;
          case "KR":
            this.Width = 350;
            break;
          case "FR":
            this.Width = 550;
            break;
          default:
            this.Width = 470;
            break;
        }
      }
    }

    private void OnTimedEvent(object sender, EventArgs e)
    {
      Close();
    }
  }
}

using System.Windows.Media;

namespace RisCaptureLib
{
    /// <summary>
    /// 截图裁剪比例
    /// </summary>
    public enum ScreenProportion
    {
        Free,       // 自由
        Original,   // 原始比例
        W16H9,
        W9H16,
        W4H3,
        W3H4,
        W1H1
    }

    /// <summary>
    /// Settings the crop toolbar shares across its windows: the last chosen ratio and the theme
    /// brushes, which a host may set before it shows the toolbar.
    /// </summary>
    public static class Config
    {
        public static ScreenProportion ScreenProportion { get; set; } = ScreenProportion.Free;

        public static Brush ToolBarBackgroudBrush { get; set; } = new SolidColorBrush(Color.FromRgb(0x33, 0x33, 0x33));

        public static Brush SelectionBackgroudBrush { get; set; } = new SolidColorBrush(Color.FromRgb(0x4c, 0x4c, 0x4c));

        public static Brush BorderBrush { get; set; } = Brushes.Black;
    }
}

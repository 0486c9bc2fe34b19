using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// 倒计时组件在编辑画布上的控件；内容取自 DataContext（WidgetData，其 metadata 为 CountdownMediaInfo）。
    /// </summary>
    public class CountdownMediaControl : Control
    {
    }
}

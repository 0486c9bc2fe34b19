using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// GIF 组件在编辑画布上的图片：Source 绑到组件的 originalDataSource（文件路径），显示其首帧。
    /// </summary>
    public class GifImage : Image
    {
    }
}

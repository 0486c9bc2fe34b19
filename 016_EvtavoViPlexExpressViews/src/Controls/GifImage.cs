using System.Windows.Controls;

namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// GIF 组件在编辑画布上的图片：Source 绑到组件的 originalDataSource（文件路径），显示其首帧。
    /// </summary>
    public class GifImage : Image
    {
        /// <summary>The GIF's file path, as the editor sets it (the picture shows the file).</summary>
        public new string Source
        {
            get { return base.Source?.ToString(); }
            set { base.Source = string.IsNullOrEmpty(value) ? null : new System.Windows.Media.Imaging.BitmapImage(new System.Uri(value, System.UriKind.RelativeOrAbsolute)); }
        }
    }
}

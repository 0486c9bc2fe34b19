using Evtavo.ViPlex.Express.Views.Controls;

namespace RisCaptureLib
{
    /// <summary>
    /// 裁剪工具栏的比例按钮: the project's image toggle button under the toolbar's name.
    /// </summary>
    public class ImageToggleButtonMask : ImageToggleButton
    {
    }

    /// <summary>
    /// 裁剪工具栏的取消/完成按钮: the project's image button under the toolbar's name.
    /// </summary>
    public class ImageButtonMask : ImageButton
    {
    }
}

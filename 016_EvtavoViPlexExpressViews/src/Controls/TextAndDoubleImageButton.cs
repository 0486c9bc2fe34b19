namespace Evtavo.ViPlex.Express.Views.Controls
{
    /// <summary>
    /// The terminal-control header button: a TextAndImageButton (text, image and checked image)
    /// under the name CtrlMainBoard gives it.
    /// </summary>
    public class TextAndDoubleImageButton : TextAndImageButton
    {
    }
}

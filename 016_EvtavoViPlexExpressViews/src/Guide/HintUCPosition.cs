/*
 * Names four corners with values 1 to 4, so a default value of 0 matches none of them.
 */
namespace Evtavo.ViPlex.Express.Views.Guide
{
    public enum HintUCPosition
    {
        LeftTop = 1,
        RightTop = 2,
        LeftBottom = 3,
        RightBottom = 4
    }
}

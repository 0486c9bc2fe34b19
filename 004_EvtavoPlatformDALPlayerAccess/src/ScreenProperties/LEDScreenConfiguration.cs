/*
 * Holds a screen's module model name, unit counts along each axis, the per-card unit limit and the
 * unit ordering, as public fields that callers read and set directly. The parameterless
 * constructor chains to the full one with a null name, zero counts and no ordering.
 */
namespace Evtavo.Platform.DAL.Player.Access.ScreenProperties
{
    /// <summary>
    /// 屏体当前的配置结构
    /// </summary>
    public class LEDScreenConfiguration
    {
        /// <summary>
        /// 屏体模组类型
        /// </summary>
        public string ModelName;

        /// <summary>
        /// LED显示单元的数量（行）
        /// </summary>
        public int XCount;

        /// <summary>
        /// LED显示单元的数量（列）
        /// </summary>
        public int YCount;

        /// <summary>
        /// 每个接收卡带载的最大LED显示单元数量
        /// </summary>
        public int MaxCount;

        /// <summary>
        /// 屏体显示单元排序情况
        /// </summary>
        public LineOrder LineOrder;

        public LEDScreenConfiguration(string modelName, int xCount, int yCount, int maxCount, LineOrder lineOrder)
        {
            ModelName = modelName;
            XCount = xCount;
            YCount = yCount;
            MaxCount = maxCount;
            LineOrder = lineOrder;
        }

        public LEDScreenConfiguration()
            : this(null,0,0,0,null)
        {

        }
    }
}

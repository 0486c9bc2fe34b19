/*
 * Plain data holder for one module's temperature reading, keyed by its X and Y port numbers. The
 * temperature is a whole number, and the empty constructor leaves all three fields at zero.
 */
namespace Evtavo.Platform.DAL.Player.Access.ScreenProperties
{
    /// <summary>
    /// 获取指定模组温度的信息
    /// </summary>
    public class ModelTemperatureDescription
    {
        /// <summary>
        /// 模组的X方向的端口号
        /// </summary>
        public int X;

        /// <summary>
        /// 模组的Y方向的端口号
        /// </summary>
        public int Y;

        /// <summary>
        /// 该模组的实际温度值
        /// </summary>
        public int FTemperature;

        public ModelTemperatureDescription(int x, int y, int ftemperature)
        {
            X = x;
            Y = y;
            FTemperature = ftemperature;
        }

        public ModelTemperatureDescription()
        {

        }
    }
}

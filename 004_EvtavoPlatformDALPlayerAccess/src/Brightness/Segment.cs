/*
 * Holds one point of the ambient-to-screen brightness mapping, pairing an ambient light reading
 * with a screen brightness value, as listed in Condition.Segments.
 */
namespace Evtavo.Platform.DAL.Player.Access.Brightness
{
    /// <summary>
    /// 环境光变换的段数，每段设置起点环境光值和终点环境光值
    /// </summary>
    public class Segment
    {
        /// <summary>
        /// //环境光亮度采集值
        /// </summary>
        public int EnvironmentBrightness { get; set; }
        /// <summary>
        /// 屏幕亮度采集值
        /// </summary>
        public int ScreenBrightness { get; set; }
        public Segment(int environmentBrightness, int screenBrightness)
        {
            this.EnvironmentBrightness = environmentBrightness;
            this.ScreenBrightness = screenBrightness;
        }

        /// <summary>
        /// Leaves both values at zero.
        /// </summary>
        public Segment()
        { }
    }
}

namespace Evtavo.Platform.BLL.Preview
{
    /// <summary>
    /// 矩形
    /// </summary>
    public class RectCustom
    {
        /// <summary>
        /// x
        /// </summary>
        public int x { get; set; }

        /// <summary>
        /// y
        /// </summary>
        public int y { get; set; }

        /// <summary>
        /// h
        /// </summary>
        public int h { get; set; }

        /// <summary>
        /// w
        /// </summary>
        public int w { get; set; }

        /// <summary>
        /// 宽
        /// </summary>
        public int width { get; set; }

        /// <summary>
        /// 高
        /// </summary>
        public int height { get; set; }
    }
}

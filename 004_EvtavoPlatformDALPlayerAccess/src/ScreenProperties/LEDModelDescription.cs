/*
 * Plain data holder for one LED model: a name, two pixel sizes and two counts, set by the
 * five-argument constructor or left at defaults by the empty one.
 */
namespace Evtavo.Platform.DAL.Player.Access.ScreenProperties
{
	public  class LEDModelDescription
	{
		public string ModelName;
		public int XPixel;//模组宽度像素
		public int YPixel;
		public int XCount;//模组个数
		public int YCount;

		public LEDModelDescription(string name, int xPixel, int yPixel, int xcount, int ycount)
		{
			ModelName = name;
			XPixel = xPixel;
			YPixel = yPixel;
			XCount = xcount;
			YCount = ycount;
		}
		public LEDModelDescription()
		{
		}
	}
}

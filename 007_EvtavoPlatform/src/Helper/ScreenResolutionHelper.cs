/*
 * Reads the primary screen's pixel bounds through Windows Forms and returns them as a tuple, width
 * in Item1 and height in Item2.
 */
using System;

namespace Evtavo.Platform.Helper
{
    public class ScreenResolutionHelper
    {
        public static Tuple<int, int> GetScreenResolution()
        {
            int ScreenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            int ScreenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            return new Tuple<int, int>(ScreenWidth, ScreenHeight);
        }
    }
}

/*
 * Declares P/Invoke bindings into a native timing-calculation library. All four functions share
 * one set of display options: bits per component, colour format multiplier, reduced-blanking mode
 * passed as a string, and margins, interlaced and video-optimized flags.
 */
using System.Runtime.InteropServices;

namespace Evtavo.Platform.Helper
{
    public class TimingCalculationsHelper
    {
        /// <summary>
        /// Every import below loads this DLL by name, so it must be on the native search path;
        /// otherwise the first call throws DllNotFoundException.
        /// </summary>
        private const string LIBCURL = "timingcalculations.dll";

        /// <summary>
        /// Cdecl must match the native exports. The string marshals as ANSI by default, and each
        /// bool as a 4-byte Win32 BOOL.
        /// </summary>
        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getMaxVFreq(int width, int height,
                      double max_pix_clock,
                      int bpc, double color_fmt_multiplier,
                      string reduced_blanking, bool margins,
                      bool interlaced, bool video_optimized);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getMaxHPixs(int height, int refresh_rate,
                      double max_pix_clock,
                      int bpc, double color_fmt_multiplier,
                      string reduced_blanking, bool margins,
                      bool interlaced, bool video_optimized);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl)]
        public static extern int getMaxVPixs(int width, int refresh_rate,
                      double max_pix_clock,
                      int bpc, double color_fmt_multiplier,
                      string reduced_blanking, bool margins,
                      bool interlaced, bool video_optimized);

        /// <summary>
        /// Unlike the other three, this returns a double and takes the refresh rate as input
        /// instead of a maximum pixel clock.
        /// </summary>
        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl)]
        public static extern double getPixClock(int width, int height,
                      int refresh_rate,
                      int bpc, double color_fmt_multiplier,
                      string reduced_blanking, bool margins,
                      bool interlaced, bool video_optimized);
    }
}

/*
 * Produces new 24-bit RGB copies of a bitmap with colours remapped pixel by pixel: one method
 * swaps pure black and pure white, one inverts only near-black and near-white pixels, and one
 * inverts every pixel. Each method follows the same path. It locks the source for reading and a
 * new bitmap of the same size for writing, walks both buffers in step with raw pointers, then
 * unlocks both and returns the new bitmap. The source is only read, and the returned bitmap
 * belongs to the caller.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Evtavo.Platform.Helper.OfficeHelper {
    /// <summary>
    ///  图片的灰度处理
    /// </summary>
    public static class ImageColorHelper {
        /// <summary>
        /// 转黑白(仅将背景变为白色)
        /// </summary>
        /// <param name="original">原始图像</param>
        /// <returns>黑白图像</returns>
        public static unsafe Bitmap WhilteToBalck(Bitmap original) {
            int width = original.Width;
            int height = original.Height;
            Bitmap b = new Bitmap(original.Width, original.Height, PixelFormat.Format24bppRgb);
            // Locking as Format24bppRgb gives three bytes per pixel in blue, green, red order,
            // which is why offsets 0, 1 and 2 are read as blue, green and red.
            BitmapData bmpData1 = original.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            BitmapData bmpData2 = b.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            byte* p1 = (byte*)(bmpData1.Scan0.ToPointer());
            byte* p2 = (byte*)(bmpData2.Scan0.ToPointer());
            // Both bitmaps have the same width and 24-bit format, so the source stride serves both
            // buffers; stride is the padded row length in bytes and can exceed width * 3.
            int nOffset = bmpData1.Stride;

            int red, green, blue;

            for (int y = 0; y < height; y++) {
                for (int x = 0; x < width; x++) {
                    byte* pTemp = p1;
                    red = pTemp[2];
                    green = pTemp[1];
                    blue = pTemp[0];
                    // Only an exact (0,0,0) becomes white and only an exact (255,255,255) becomes
                    // black; a pixel such as (1,0,0) is copied unchanged.
                    if (red == 0 && green == 0 && blue == 0) {
                        p2[2] = 255; p2[1] = 255; p2[0] = 255;
                    } else if (red == 255 && green == 255 && blue == 255) {
                        p2[2] = 0; p2[1] = 0; p2[0] = 0;
                    } else {
                        p2[2] = (byte)red; p2[1] = (byte)green; p2[0] = (byte)blue;
                    }
                    p1 += 3;
                    p2 += 3;
                }
                // Skips the row padding to reach the start of the next row: for width 5 a row
                // holds 15 pixel bytes in a 16-byte stride, so both pointers move 1 extra byte.
                p1 += (nOffset - width * 3);
                p2 += (nOffset - width * 3);
            }
            // Unlocking commits the written pixels to the output bitmap and releases both bitmaps
            // for normal use.
            original.UnlockBits(bmpData1);
            b.UnlockBits(bmpData2);
            return b;
        }
        /// <summary>
        /// 转白底黑字(仅将背景变为白色)
        /// </summary>
        /// <param name="original">原始图像</param>
        /// <returns>白底黑字图像</returns>
        public static unsafe Bitmap BalckToWhilte(Bitmap original) {
            int width = original.Width;
            int height = original.Height;
            Bitmap b = new Bitmap(original.Width, original.Height, PixelFormat.Format24bppRgb);
            BitmapData bmpData1 = original.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            BitmapData bmpData2 = b.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            byte* p1 = (byte*)(bmpData1.Scan0.ToPointer());
            byte* p2 = (byte*)(bmpData2.Scan0.ToPointer());
            int nOffset = bmpData1.Stride;

            int red, green, blue;

            for (int y = 0; y < height; y++) {
                for (int x = 0; x < width; x++) {
                    byte* pTemp = p1;
                    red = pTemp[2];
                    green = pTemp[1];
                    blue = pTemp[0];
                    // All three channels must be below 55 (near-black) or, in the next branch, all
                    // above 200 (near-white) for the pixel to be inverted. For example, (10,20,30)
                    // becomes (245,235,225) and (210,220,250) becomes (45,35,5), while (10,20,100)
                    // fails both tests and is copied.
                    if (red < 55 && green < 55 && blue < 55) {
                        p2[2] = (byte)(255 - red); p2[1] = (byte)(255 - green); p2[0] = (byte)(255 - blue);
                    } else if (red > 200 && green > 200 && blue > 200) {
                        p2[2] = (byte)(255 - red); p2[1] = (byte)(255 - green); p2[0] = (byte)(255 - blue);
                    } else {
                        p2[2] = (byte)red; p2[1] = (byte)green; p2[0] = (byte)blue;
                    }
                    p1 += 3;
                    p2 += 3;
                }
                p1 += (nOffset - width * 3);
                p2 += (nOffset - width * 3);
            }
            original.UnlockBits(bmpData1);
            b.UnlockBits(bmpData2);
            return b;
        }

        /// <summary>
        /// 图片反色
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        public static unsafe Bitmap PContray(Bitmap b) {
            int width = b.Width;
            int height = b.Height;
            Bitmap b1 = new Bitmap(b.Width, b.Height, PixelFormat.Format24bppRgb);
            BitmapData bmpData1 = b.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            BitmapData bmpData2 = b1.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);

            byte* p1 = (byte*)(bmpData1.Scan0.ToPointer());
            byte* p2 = (byte*)(bmpData2.Scan0.ToPointer());
            int nOffset = bmpData1.Stride;

            int red, green, blue;

            for (int y = 0; y < height; y++) {
                for (int x = 0; x < width; x++) {
                    byte* pTemp = p1;
                    red = pTemp[2];
                    green = pTemp[1];
                    blue = pTemp[0];
                    // Each channel becomes 255 minus its value, so (0,128,255) maps to
                    // (255,127,0); results stay within 0..255, so the byte casts never truncate.
                    p2[2] = (byte)((255 - red));
                    p2[1] = (byte)((255 - green));
                    p2[0] = (byte)((255 - blue));
                    p1 += 3;
                    p2 += 3;
                }
                p1 += (nOffset - width * 3);
                p2 += (nOffset - width * 3);
            }
            b.UnlockBits(bmpData1);
            b1.UnlockBits(bmpData2);
            return b1;
        }
    }
}

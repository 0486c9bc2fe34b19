/*
 * Captures WPF elements as image files and resizes images with System.Drawing. The SaveToImage
 * methods render an element on the application's UI dispatcher into a 96 DPI PNG. The overloads
 * that take a size first write that PNG to Tmp.png under ConfigFileManager.ConfigPath, then pass
 * it to GenerateHighThumbnail or GenerateHighThumbnail2, which write a quality-100 JPEG to the
 * second path. Both sized overloads share that single Tmp.png, so each call overwrites the
 * previous intermediate image. AdjustSize supplies the aspect-preserving size and GetEncoderInfo
 * finds the JPEG encoder, while the two GetThumbnail overloads draw onto a fixed-size transparent
 * canvas.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Evtavo.Platform.Global
{
    public static class ControlManager
    {
        /// <summary>
        /// Renders the element at its laid-out ActualWidth and ActualHeight, truncated to whole
        /// pixels, and writes a PNG to fileName, creating the containing directory first.
        /// </summary>
        public static void SaveToImage(FrameworkElement frameworkElement, string fileName)
        {
            // The directory is found by removing the last backslash-separated segment from the
            // path, e.g. C:\out\shot.png gives C:\out\ with its trailing backslash.
            List<string> strList = fileName.Split('\\').ToList();
            string getPath = fileName.Replace(strList[strList.Count - 1], string.Empty);
            if (!Directory.Exists(getPath))
            {
                DirectoryInfo dir = new DirectoryInfo(getPath);
                dir.Create();
            }

            try
            {
                // Invoke runs the delegate synchronously on the UI thread, because the element may
                // only be touched by the thread that owns it; the method returns after the file is
                // written, and exceptions raised inside the delegate reach the caller.
                Application.Current.Dispatcher.Invoke(delegate
                {
                    using (var stream = new FileStream(fileName, FileMode.Create))
                    {
                        // Pbgra32 keeps the alpha channel, so transparent parts of the element
                        // stay transparent in the PNG.
                        var render = new RenderTargetBitmap((int)frameworkElement.ActualWidth, (int)frameworkElement.ActualHeight, 96, 96, PixelFormats.Pbgra32);
                        render.Render(frameworkElement);

                        var pngEncoder = new PngBitmapEncoder();
                        pngEncoder.Frames.Add(BitmapFrame.Create(render));
                        pngEncoder.Save(stream);
                        render.Clear();
                    }
                });

            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Captures the element into the shared Tmp.png, then writes an aspect-preserving JPEG no
        /// larger than w by h to sourceFileName, which is the output path here; the PNG stays on
        /// disk.
        /// </summary>
        public static void SaveToImage(FrameworkElement ui, string sourceFileName, int w, int h)
        {

            string fileName = Path.Combine(ConfigFileManager.ConfigPath, "Tmp.png");
            List<string> strList = fileName.Split('\\').ToList();
            string getPath = fileName.Replace(strList[strList.Count - 1], string.Empty);
            if (!Directory.Exists(getPath))
            {
                DirectoryInfo dir = new DirectoryInfo(getPath);
                dir.Create();
            }

            try
            {
                Application.Current.Dispatcher.Invoke(delegate
                {

                    using (var stream = new FileStream(fileName, FileMode.Create))
                    {
                        // Uses Width/Height when set, and ActualWidth/ActualHeight when an
                        // element has no explicit size (NaN).
                        var render = new RenderTargetBitmap((int)(double.IsNaN(ui.Width) ? ui.ActualWidth : ui.Width), (int)(double.IsNaN(ui.Height) ? ui.ActualHeight : ui.Height), 96, 96, PixelFormats.Pbgra32);
                        render.Render(ui);

                        var pngEncoder = new PngBitmapEncoder();
                        pngEncoder.Frames.Add(BitmapFrame.Create(render));
                        pngEncoder.Save(stream);
                        stream.Close();
                    }

                    // Runs after the using block has closed the stream, so Image.FromFile reads a
                    // complete PNG rather than a file still open for writing.
                    GenerateHighThumbnail(fileName, sourceFileName, w, h);
                });

            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Performs the same capture as the previous overload, but GenerateHighThumbnail2 stretches
        /// the image to exactly w by h without keeping its aspect ratio.
        /// </summary>
        public static void SaveToImage2(FrameworkElement ui, string sourceFileName, int w, int h)
        {

            string fileName = Path.Combine(ConfigFileManager.ConfigPath, "Tmp.png");
            List<string> strList = fileName.Split('\\').ToList();
            string getPath = fileName.Replace(strList[strList.Count - 1], string.Empty);
            if (!Directory.Exists(getPath))
            {
                DirectoryInfo dir = new DirectoryInfo(getPath);
                dir.Create();
            }

            try
            {
                Application.Current.Dispatcher.Invoke(delegate
                {

                    using (var stream = new FileStream(fileName, FileMode.Create))
                    {
                        var render = new RenderTargetBitmap((int)(double.IsNaN(ui.Width) ? ui.ActualWidth : ui.Width), (int)(double.IsNaN(ui.Height) ? ui.ActualHeight : ui.Height), 96, 96, PixelFormats.Pbgra32);
                        render.Render(ui);

                        var pngEncoder = new PngBitmapEncoder();
                        pngEncoder.Frames.Add(BitmapFrame.Create(render));
                        pngEncoder.Save(stream);
                        stream.Close();
                    }

                    GenerateHighThumbnail2(fileName, sourceFileName, w, h);
                });

            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Loads the image, shrinks it to fit within width by height using AdjustSize, and saves it
        /// as a quality-100 JPEG to newImagePath. If no JPEG encoder is installed, nothing is
        /// written and no error is raised.
        /// </summary>
        public static void GenerateHighThumbnail(string oldImagePath, string newImagePath, int width, int height)
        {
            Image oldImg = Image.FromFile(oldImagePath);
            var newtempslale = AdjustSize(width, height, oldImg.Width, oldImg.Height);
            int newWidth = newtempslale.Width;
            int newHeight = newtempslale.Height;
            Image newImg;
            // GetThumbnailImage requires an abort delegate and a callback-data pointer, so
            // ThumbnailCallback and IntPtr.Zero are passed.
            newImg = oldImg.GetThumbnailImage(newWidth, newHeight, new Image.GetThumbnailImageAbort(ThumbnailCallback), IntPtr.Zero);
            Bitmap fBitmap = new Bitmap(newImg);
            ImageCodecInfo fImageCodecInfo = GetEncoderInfo("image/jpeg");

            if (fImageCodecInfo != null)
            {
                EncoderParameters fEncoderParameters = new EncoderParameters(1);
                fEncoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
                fBitmap.Save(newImagePath, fImageCodecInfo, fEncoderParameters);
                fEncoderParameters.Dispose();
                fEncoderParameters = null;
            }
            fImageCodecInfo = null;

            // Image.FromFile keeps the source file locked until the image is disposed, so these
            // disposals let the next capture overwrite Tmp.png.
            fBitmap.Dispose();
            fBitmap = null;
            newImg.Dispose();
            // 释放资源
            oldImg.Dispose();
            oldImg = null;
        }
        /// <summary>
        /// Works like GenerateHighThumbnail but uses width and height directly, so an image can be
        /// enlarged or stretched; e.g. 800×600 into 300×300 becomes 300×300.
        /// </summary>
        public static void GenerateHighThumbnail2(string oldImagePath, string newImagePath, int width, int height)
        {
            Image oldImg = Image.FromFile(oldImagePath);

            Image newImg;
            newImg = oldImg.GetThumbnailImage(width, height, new Image.GetThumbnailImageAbort(ThumbnailCallback), IntPtr.Zero);
            Bitmap fBitmap = new Bitmap(newImg);
            ImageCodecInfo fImageCodecInfo = GetEncoderInfo("image/jpeg");

            if (fImageCodecInfo != null)
            {
                EncoderParameters fEncoderParameters = new EncoderParameters(1);
                fEncoderParameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, 100L);
                fBitmap.Save(newImagePath, fImageCodecInfo, fEncoderParameters);
                fEncoderParameters.Dispose();
                fEncoderParameters = null;
            }
            fImageCodecInfo = null;

            fBitmap.Dispose();
            fBitmap = null;
            newImg.Dispose();
            // 释放资源
            oldImg.Dispose();
        }
        /// <summary>
        /// Never asks GetThumbnailImage to abort.
        /// </summary>
        private static bool ThumbnailCallback()
        {
            return false;
        }
        /// <summary>
        /// Returns the first installed GDI+ encoder whose MimeType equals mimeType by exact,
        /// case-sensitive comparison, or null when none matches.
        /// </summary>
        private static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            int j;
            ImageCodecInfo[] encoders = ImageCodecInfo.GetImageEncoders();
            for (j = 0; j < encoders.Length; j++)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }
        /// <summary>
        /// Fits orgWidth by orgHeight inside spcWidth by spcHeight and keeps the aspect ratio. An
        /// image that already fits keeps its size and is never enlarged.
        /// </summary>
        public static PicSize AdjustSize(
           int spcWidth,
           int spcHeight,
           int orgWidth,
           int orgHeight)
        {
            PicSize picSize = new PicSize();

            // 原始图片尺寸不大于目标图片规格时按原始规格输出
            if (orgWidth <= spcWidth && orgHeight <= spcHeight)
            {
                picSize.Width = orgWidth;
                picSize.Height = orgHeight;
            }
            else
            {
                // Each rate says how many times the original exceeds the target along one axis,
                // and the axis with the larger rate limits the result.
                float rateW = (float)orgWidth / (float)spcWidth;
                float rateH = (float)orgHeight / (float)spcHeight;

                // 按比率缩放后宽度大于规格宽度或者缩放后高度等于规格高度时
                // 调整后的宽度取目标规格宽度, 高度按比率取整
                if (rateW > rateH)
                {
                    // Width is the limiting axis: target 200×100 and original 400×100 give rateW 2
                    // and rateH 1, so the result is 200 wide and round(100/2) = 50 high.
                    picSize.Width = spcWidth;
                    picSize.Height = (int)(
                            rateW >= 1 ?
                            Math.Round(orgHeight / rateW) :
                            Math.Round(orgHeight * rateW));
                }
                // 按比率缩放后高度大于规格高度或者缩放后宽度等于规格宽度时
                // 调整后的高度取目标规格高度, 宽度按比例取整
                else if (rateW < rateH)
                {
                    // Height is the limiting axis: target 200×100 and original 300×300 give rateW
                    // 1.5 and rateH 3, so the result is 100 high and round(300/3) = 100 wide.
                    picSize.Height = spcHeight;
                    picSize.Width = (int)(
                           rateH >= 1 ?
                           Math.Round(orgWidth / rateH) :
                           Math.Round(orgWidth * rateH));
                }
                // 等比缩放
                else
                {
                    // Equal rates mean the original already has the target's aspect ratio, e.g.
                    // 400×200 into 200×100, so the target size is used unchanged.
                    picSize.Width = spcWidth;
                    picSize.Height = spcHeight;
                }
            }

            return picSize;
        }

        /// <summary>
        /// 在指定的图片上进行压缩，生成缩略图
        /// </summary>
        /// <param name="b">原始Bitmap</param>
        /// <param name="destHeight">压缩后的高度</param>
        /// <param name="destWidth">压缩后的宽度</param>
        /// <returns>一个 Image 对象</returns>
        public static System.Drawing.Bitmap GetThumbnail(System.Drawing.Bitmap b, int destHeight, int destWidth)
        {
            // imgSource is the caller's bitmap itself rather than a copy, so the Dispose below
            // frees b and the caller must not use b after this returns.
            System.Drawing.Image imgSource = b;
            System.Drawing.Imaging.ImageFormat thisFormat = imgSource.RawFormat;
            int sW = 0, sH = 0;
            // 按比例缩放
            int sWidth = imgSource.Width;
            int sHeight = imgSource.Height;
            // A source is scaled only when it is larger than the destination in either dimension;
            // a smaller source keeps its size and is centred.
            if (sHeight > destHeight || sWidth > destWidth)
            {
                // Cross-multiplying compares aspect ratios without division, using integer
                // arithmetic that truncates. E.g. 400×200 into 100×100 gives 40000 > 20000, so the
                // image is 100×50 and is drawn at (0, 25).
                if ((sWidth * destHeight) > (sHeight * destWidth))
                {
                    sW = destWidth;
                    sH = (destWidth * sHeight) / sWidth;
                }
                else
                {
                    sH = destHeight;
                    sW = (sWidth * destHeight) / sHeight;
                }
            }
            else
            {
                sW = sWidth;
                sH = sHeight;
            }

            // The output is always destWidth by destHeight, and any area outside the drawn image
            // stays transparent from the Clear call.
            Bitmap outBmp = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage(outBmp);
            g.Clear(System.Drawing.Color.Transparent);
            // 设置画布的描绘质量
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(imgSource, new Rectangle((destWidth - sW) / 2, (destHeight - sH) / 2, sW, sH), 0, 0, imgSource.Width, imgSource.Height, GraphicsUnit.Pixel);

            g.Dispose();

            // 以下代码为保存图片时，设置压缩质量
            System.Drawing.Imaging.EncoderParameters ep = new System.Drawing.Imaging.EncoderParameters();
            long[] qy = { 100 };
            System.Drawing.Imaging.EncoderParameter eParam = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qy);
            ep.Param[0] = eParam;

            imgSource.Dispose();
            return outBmp;
        }
        /// <summary>
        /// Stretches the whole source image to exactly width by height and saves it as a PNG to
        /// thumbnailImagePath, without keeping the aspect ratio.
        /// </summary>
        public static void GetThumbnail(string serverImagePath, string thumbnailImagePath, int width, int height)
        {
            Image originalImage = Image.FromFile(serverImagePath);
            int towidth = originalImage.Width;
            int toheight = originalImage.Height;
            if (towidth > toheight)
            {
                var newHeight = originalImage.Height * width / originalImage.Width;
            }
            else
            {
                var newWidth = originalImage.Width * height / originalImage.Height;
            }
            //新建一个画板
            Image bitmap = new System.Drawing.Bitmap(width, height);
            //新建一个画笔
            Graphics g = Graphics.FromImage(bitmap);
            //设置高质量插值法  
            g.CompositingQuality = CompositingQuality.HighQuality;
            //设置高质量,低速度呈现平滑程度  
            g.SmoothingMode = SmoothingMode.HighQuality;
            //设置高质量,低速度双三次插值  
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            //清空画布并以透明背景色填充  
            g.Clear(System.Drawing.Color.Transparent);
            //在指定位置并且按指定大小绘制原图片的指定部分  
            g.DrawImage(originalImage, new System.Drawing.Rectangle(0, 0, width, height), 0, 0, towidth, toheight, System.Drawing.GraphicsUnit.Pixel);
            // An exception from Save is caught and not rethrown, so a failed save leaves no file
            // and sends no error to the caller; the finally block still disposes the image, canvas
            // and graphics.
            try
            {
                bitmap.Save(thumbnailImagePath, System.Drawing.Imaging.ImageFormat.Png);
            }
            catch (Exception )
            {
            }
            finally
            {
                originalImage.Dispose();
                bitmap.Dispose();
                g.Dispose();
            }
        }
        /// <summary>
        /// The width and height pair that AdjustSize returns.
        /// </summary>
        public struct PicSize
        {
            public int Width;
            public int Height;
        }
    }
}

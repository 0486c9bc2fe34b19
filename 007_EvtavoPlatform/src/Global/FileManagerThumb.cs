using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// The parts of FileManager that use the configured folders.
    /// </summary>
    public static partial class FileManager
    {
        /// <summary>
        /// Appends a line to FileLog.txt in the log folder.
        /// </summary>
        public static void WriteToLog(string content)
        {
            WriteToFileAppend(DataUtil.FileLogPath, content);
        }

        /// <summary>
        /// Makes (once) a thumbnail of at most 200 px of the image originalDataSource as
        /// ThumbPath\dataSource and returns its path; the original's path when it is no image.
        /// </summary>
        public static string GetThumbImage(string originalDataSource, string dataSource)
        {
            string thumbPath = Path.Combine(ConfigFileManager.ThumbPath, dataSource);
            if (File.Exists(thumbPath)) return thumbPath;
            var image = GetImage(originalDataSource);
            if (image == null || string.IsNullOrEmpty(dataSource)) return originalDataSource;
            double scale = 200.0 / System.Math.Max(image.PixelWidth, image.PixelHeight);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(scale < 1 ? new TransformedBitmap(image, new ScaleTransform(scale, scale)) : (BitmapSource)image));
            checkDir(ConfigFileManager.ThumbPath);
            using (var stream = File.Create(thumbPath))
            {
                encoder.Save(stream);
            }
            return thumbPath;
        }
    }
}

using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Media.Imaging;
using Evtavo.Platform.JsonConvert;

namespace Evtavo.Platform.Global
{
    /// <summary>
    /// File helpers: copies, sizes, MD5 names of media, JSON files and text logs. Methods that
    /// write return false (or log nothing) instead of throwing.
    /// </summary>
    public static partial class FileManager
    {
        /// <summary>
        /// MD5 already computed, by file path.
        /// </summary>
        public static Dictionary<string, string> MD5List = new Dictionary<string, string>();

        private static volatile bool stopMD5;

        private static readonly object lockWrite = new object();

        public static bool CopyFile(string sourceFile, string destFile)
        {
            try
            {
                checkDir(Path.GetDirectoryName(destFile));
                File.Copy(sourceFile, destFile, true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool DeleteFile(string filePath)
        {
            try
            {
                if (File.Exists(filePath)) File.Delete(filePath);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Size in bytes, 0 when the file is missing.
        /// </summary>
        public static long GetFileSizeByFilePath(string filePath)
        {
            return File.Exists(filePath) ? new FileInfo(filePath).Length : 0;
        }

        /// <summary>
        /// Loads the image fully, so the file stays free; null when it cannot be read.
        /// </summary>
        public static BitmapImage GetImage(string imagePath)
        {
            try
            {
                var image = new BitmapImage();
                using (var stream = new MemoryStream(File.ReadAllBytes(imagePath)))
                {
                    image.BeginInit();
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.StreamSource = stream;
                    image.EndInit();
                }
                image.Freeze();
                return image;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static BitmapImage GetMonitorThumbImage(string imagePath)
        {
            return GetImage(imagePath);
        }

        /// <summary>
        /// Lower-case hex MD5 of the file's content; "" when it cannot be read, or when canStop is set
        /// and StopMD5 is called meanwhile.
        /// </summary>
        public static string GetMD5WithFilePath(string filePath, bool canStop = false)
        {
            try
            {
                stopMD5 = false;
                using (var md5 = MD5.Create())
                using (var stream = File.OpenRead(filePath))
                {
                    var buffer = new byte[1024 * 1024];
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        if (canStop && stopMD5) return "";
                        md5.TransformBlock(buffer, 0, read, null, 0);
                    }
                    md5.TransformFinalBlock(buffer, 0, 0);
                    return ToHex(md5.Hash);
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static string GetMD5WithString(string text)
        {
            using (var md5 = MD5.Create())
            {
                return ToHex(md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")));
            }
        }

        private static string ToHex(byte[] hash)
        {
            var sb = new StringBuilder();
            foreach (byte b in hash) sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        public static void StopMD5()
        {
            stopMD5 = true;
        }

        /// <summary>
        /// The object in a JSON file; default(T) when missing or unreadable.
        /// </summary>
        public static T ObjectFromFile<T>(string filePath)
        {
            try
            {
                return iJsonConvert.DeserializeObject<T>(File.ReadAllText(filePath));
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// The object in a file of Base64-coded UTF-8 JSON (command.json of an export).
        /// </summary>
        public static T ObjectFromFileByBase64<T>(string filePath)
        {
            try
            {
                return iJsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(Convert.FromBase64String(File.ReadAllText(filePath))));
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        /// <summary>
        /// One object per non-empty line of JSON; lines that do not parse are skipped.
        /// </summary>
        public static List<T> ObjectFromFileByLine<T>(string filePath)
        {
            var list = new List<T>();
            if (!File.Exists(filePath)) return list;
            foreach (var line in File.ReadAllLines(filePath))
            {
                try
                {
                    if (!string.IsNullOrWhiteSpace(line)) list.Add(iJsonConvert.DeserializeObject<T>(line));
                }
                catch (Exception)
                {
                }
            }
            return list;
        }

        public static string StringFromFile(string filePath)
        {
            return File.Exists(filePath) ? File.ReadAllText(filePath) : null;
        }

        public static bool WriteToFile(string filePath, string content)
        {
            try
            {
                lock (lockWrite)
                {
                    checkDir(Path.GetDirectoryName(filePath));
                    File.WriteAllText(filePath, content);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the file, making its folder first when it does not exist.
        /// </summary>
        public static bool WriteToFilePathNoEx(string filePath, string content)
        {
            return WriteToFile(filePath, content);
        }

        /// <summary>
        /// Appends one line with the time in front.
        /// </summary>
        public static void WriteToFileAppend(string filePath, string content)
        {
            try
            {
                lock (lockWrite)
                {
                    checkDir(Path.GetDirectoryName(filePath));
                    File.AppendAllText(filePath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff ") + content + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }

        public static void WriteToFileApped(string filePath, string content)
        {
            WriteToFileAppend(filePath, content);
        }

        public static void checkDir(string dirPath)
        {
            if (!string.IsNullOrEmpty(dirPath) && !Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
        }
    }
}

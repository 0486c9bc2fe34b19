using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Evtavo.Platform.Global
{
    /// <summary>Small file jobs of the upgrade and office code.</summary>
    public static class FileHelper
    {
        /// <summary>True while another process holds the file open (it cannot be opened exclusively).</summary>
        public static bool IsFileInUse(string fileName)
        {
            if (!File.Exists(fileName))
            {
                return false;
            }
            try
            {
                using (new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    return false;
                }
            }
            catch (IOException)
            {
                return true;
            }
        }

        /// <summary>The file's text (UTF-8), or "" when it cannot be read.</summary>
        public static string FileToString(string filePath)
        {
            try
            {
                return File.ReadAllText(filePath, Encoding.UTF8);
            }
            catch (Exception)
            {
                return "";
            }
        }

        public static bool IsExistFile(string filePath)
        {
            return File.Exists(filePath);
        }

        /// <summary>Empties the folder (files and subfolders); the folder itself stays.</summary>
        public static void DeleteFolder(string dirPath)
        {
            DirectoryInfo dir = new DirectoryInfo(dirPath);
            if (!dir.Exists)
            {
                return;
            }
            foreach (FileInfo file in dir.GetFiles())
            {
                file.Delete();
            }
            foreach (DirectoryInfo sub in dir.GetDirectories())
            {
                sub.Delete(true);
            }
        }

        /// <summary>Adds to the list the files under the folder (its subfolders too) that end with the extension.</summary>
        public static List<FileInfo> GetFileWithExt(string dirPath, string extension, List<FileInfo> files)
        {
            files = files ?? new List<FileInfo>();
            if (Directory.Exists(dirPath))
            {
                foreach (FileInfo file in new DirectoryInfo(dirPath).GetFiles("*", SearchOption.AllDirectories))
                {
                    if (file.Name.EndsWith(extension, StringComparison.OrdinalIgnoreCase))
                    {
                        files.Add(file);
                    }
                }
            }
            return files;
        }
    }
}

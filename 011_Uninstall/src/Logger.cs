/*
 * Appends timestamped lines to a fixed uninstall log under the machine-wide application data
 * folder, creating the folder on first use; each call opens, appends to and closes the file.
 */
using System;
using System.IO;

namespace Uninstall
{
    class Logger
    {
        private static string dir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\VNNOX2.0\\log\\";
        private static string path = dir + "uninstall.log";

        public static void Write(string className,string functionName,string s = "")
        {
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }

            using (var SystemFileStream = new FileStream(path,FileMode.Append,FileAccess.Write))
            {
                var sw = new StreamWriter(SystemFileStream);
                
                // Fields are separated by " --- " and each line begins with a space; s defaults to
                // empty, which leaves a trailing separator.
                var msg = string.Format(" {0} --- {1} --- {2} --- {3}",DateTime.Now,className,functionName,s);

                sw.WriteLine(msg);
                sw.Close();
            }

        }
    }


}

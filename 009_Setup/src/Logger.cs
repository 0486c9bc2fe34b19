/*
 * Appends one timestamped line per call to an install log under the common application data
 * folder, creating the folder on first use. Each call opens and closes the file, so nothing is
 * held open between calls.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Setup
{
    class Logger
    {

        static string dir = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\VNNOX2.0\log\";
        private static string path = dir + "install.log";

        public static void Write(string className, string functionName, string s = "")
        {
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            using (FileStream fs = new FileStream(path, FileMode.Append, FileAccess.Write))
            {
                StreamWriter sw = new StreamWriter(fs);
                // Write("Server", "StopService", "x") gives " <DateTime.Now> --- Server ---
                // StopService --- x", and an omitted message leaves the last field empty.
                string info = string.Format(" {0} --- {1} --- {2} --- {3}", DateTime.Now, className, functionName, s);
                sw.WriteLine(info);
                sw.Close();
            }


        }
    }
}

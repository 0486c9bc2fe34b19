/*
 * Binds four C runtime stdio functions from msvcrt.dll so native file streams can be opened, read,
 * written and closed. The IntPtr returned by fopen is the stream passed to fread, fwrite and
 * fclose. fread and fwrite return the number of whole items moved, which can be below count at end
 * of file or on error.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtavo.Public.Net.Ftp
{
    public class FileUtil
    {
         [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int fread(IntPtr buffer, int size, int count, IntPtr stream);

         [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int fwrite(IntPtr buffer, int size, int count, IntPtr stream);

         [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr fopen(string path, string mode);

         [DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int fclose(IntPtr stream);

    }
}

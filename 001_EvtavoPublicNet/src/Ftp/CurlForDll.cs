/*
 * Exposes libcurl's C entry points to managed code through P/Invoke so transfers can be driven
 * from C#. The global init call comes first; then an easy handle is created, configured with
 * curl_easy_setopt and run with curl_easy_perform, and then freed, with global cleanup last. All
 * the setopt overloads bind the same native function, and the managed parameter type chosen
 * decides how the value is marshalled. The delegate types give the native signatures of callbacks
 * that libcurl invokes during a transfer.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtavo.Public.Net.Ftp
{
    public class CurlForDll
    {

        /// <summary>
        /// The loader resolves this file on the first call into any import below, and that call
        /// throws DllNotFoundException if the file cannot be found.
        /// </summary>
        private const string LIBCURL = "libcurl-x64.dll";

        #region 调用dll库中的方法 [DllImport(动态库名,EntryPoint=函数入口,CallingConvention=?)]  

        /// <summary>
        /// Takes CurlInitFlag values cast to int; call it before creating any handle and balance it
        /// with curl_global_cleanup.
        /// </summary>
        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_global_init")]
        public static extern CurlCode curl_global_init(int flags);


        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_global_cleanup")]
        public static extern void curl_global_cleanup();


        /// <summary>
        /// Returns the handle passed as pCurl to the other calls; IntPtr.Zero means creation
        /// failed.
        /// </summary>
        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_init")]
        public static extern IntPtr curl_easy_init();


        /// <summary>
        /// After this call the handle must not be passed to any other function.
        /// </summary>
        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_cleanup")]
        public static extern void curl_easy_cleanup(IntPtr pCurl);


        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_setopt")]
        public static extern CurlCode curl_easy_setopt(IntPtr pCurl, CurlOption opt, IntPtr parm);

        /// <summary>
        /// The string is converted with the default ANSI marshalling into a native buffer that
        /// lasts for the call.
        /// </summary>
        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_setopt")]
        public static extern CurlCode curl_easy_setopt(IntPtr pCurl, CurlOption opt, string parm);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_setopt")]
        public static extern CurlCode curl_easy_setopt(IntPtr pCurl, CurlOption opt, byte[] parm);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_setopt")]
        public static extern CurlCode curl_easy_setopt(IntPtr pCurl, CurlOption opt, Int64 parm);

        /// <summary>
        /// By default this is marshalled as a four-byte Win32 BOOL, so true arrives as 1.
        /// </summary>
        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_setopt")]
        public static extern CurlCode curl_easy_setopt(IntPtr pCurl, CurlOption opt, Boolean parm);

        /// <summary>
        /// libcurl keeps the function pointer, so the delegate passed here must stay referenced
        /// until the transfer ends, or the garbage collector may free it while native code still
        /// calls it.
        /// </summary>
        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_setopt")]
        public static extern CurlCode curl_easy_setopt(IntPtr pCurl, CurlOption opt, _CurlGenericCallback parm);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_setopt")]
        public static extern CurlCode curl_easy_setopt(IntPtr pCurl, CurlOption opt, _CurlProgressCallback parm);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_setopt")]
        public static extern CurlCode curl_easy_setopt(IntPtr pCurl, CurlOption opt, _CurlDebugCallback parm);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_setopt")]
        public static extern CurlCode curl_easy_setopt(IntPtr pCurl, CurlOption opt, _CurlSslCtxCallback parm);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_setopt")]
        public static extern CurlCode curl_easy_setopt(IntPtr pCurl, CurlOption opt, _CurlIoctlCallback parm);

        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_setopt")]
        public static extern CurlCode curl_easy_setopt(IntPtr pCurl, CurlOption opt, _CurlDataCallback parm);

        /// <summary>
        /// Passes the address of the Int64 rather than its value.
        /// </summary>
        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_setopt")]
        public static extern CurlCode curl_easy_setopt(IntPtr pCurl, CurlOption opt, ref Int64 parm);


        /// <summary>
        /// Blocks the calling thread until the transfer finishes, and the callbacks run on this
        /// thread during the call.
        /// </summary>
        [DllImport(LIBCURL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "curl_easy_perform")]
        public static extern CurlCode curl_easy_perform(IntPtr pCurl);

        #endregion


        #region delegate
        /// <summary>
        /// Each block holds sz * nmemb bytes at ptr; for example, sz 1 and nmemb 512 give 512
        /// bytes.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int _CurlGenericCallback(IntPtr ptr, int sz, int nmemb, IntPtr userdata);

        /// <summary>
        /// A nonzero return asks libcurl to abort the transfer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int _CurlProgressCallback(IntPtr extraData, Int64 dlTotal, Int64 dlNow, Int64 ulTotal, Int64 ulNow);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int _CurlDebugCallback(IntPtr ptrCurl, CurlInfoType infoType, [MarshalAs(UnmanagedType.LPStr)] string message, int size, IntPtr ptrUserData);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate Int32 _CurlSslCtxCallback(IntPtr ctx, IntPtr parm);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate CurlIoError _CurlIoctlCallback(CurlIoCommand cmd, IntPtr parm);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate long _CurlDataCallback(IntPtr ptr, int dlTotal, int dlNow, IntPtr stream);
        #endregion

    }
}

/*
 * Declares the managed side of a native player library: static entry points reached through
 * platform invoke, an interface for a player implementation, and the enums and callback delegate
 * types that cross the boundary. Every import uses the Cdecl convention and marshals strings as
 * UTF-16. Two calling styles sit side by side. Handle-based Playcore functions take the IntPtr
 * returned by _createPlaycorePlayer, while global setters suffixed 4Play or 4Preview take no
 * handle at all. Results come back either as return values or through the delegate types declared
 * at the end, which native code calls as function pointers.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;

namespace Evtavo.Play
{
    /// <summary>
    /// Holds only extern declarations and no state. Each method maps one-to-one onto the native
    /// export named in its EntryPoint. A missing export shows up as EntryPointNotFoundException on
    /// the first call to that method, not when the class loads.
    /// </summary>
    public class PlayWrapper
    {

        /// <summary>
        /// Returns the opaque handle that every other Playcore function takes as playerPtr, and
        /// which _destroyPlaycorePlayer releases. The optional arguments are C# defaults filled in
        /// at each call site, so leaving them out sends true and false. Native code keeps
        /// destroycallback as a raw function pointer, so the caller must hold a reference to the
        /// delegate for as long as it can be called; otherwise the garbage collector may reclaim
        /// it.
        /// </summary>
        [DllImport("novaplayer.dll", EntryPoint = "createPlaycorePlayer", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr _createPlaycorePlayer(commonplayCoreDelegate destroycallback, bool isPrevew = true, bool bIsOverLength = false);

        /// <summary>
        /// Ends the life of a handle from _createPlaycorePlayer; further Playcore calls need a
        /// fresh handle from it.
        /// </summary>
        [DllImport("novaplayer.dll", EntryPoint = "destroyPlaycorePlayer", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _destroyPlaycorePlayer(IntPtr playerPtr);

        /// <summary>
        /// The status comes back as a plain int, as with the other int-returning Playcore calls.
        /// Casting it to EnNovaPlayerResult maps 0 to the OK names and 1 to the failed names.
        /// </summary>
        [DllImport("novaplayer.dll", EntryPoint = "setPlaycoreRect", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _setPlaycoreRect(IntPtr playerPtr, int x, int y, int width, int height);

        /// <summary>
        /// CharSet.Unicode marshals jsonPath as a null-terminated UTF-16 string.
        /// </summary>
        [DllImport("novaplayer.dll", EntryPoint = "startPlaycorePlay", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _startPlaycorePlay(IntPtr playerPtr, String jsonPath);

        [DllImport("novaplayer.dll", EntryPoint = "stopPlaycorePlay", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _stopPlaycorePlay(IntPtr playerPtr);

        [DllImport("novaplayer.dll", EntryPoint = "pausePlaycore", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _pausePlaycore(IntPtr playerPtr);

        [DllImport("novaplayer.dll", EntryPoint = "resumePlaycore", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _resumePlaycore(IntPtr playerPtr);

        /// <summary>
        /// By default a managed bool is marshalled as a 4-byte Win32 BOOL, so native code sees 0 or
        /// 1 in an int-sized slot. The bool return of _getVisiblePlaycore is read back the same
        /// way.
        /// </summary>
        [DllImport("novaplayer.dll", EntryPoint = "setVisiblePlaycore", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _setVisiblePlaycore(IntPtr playerPtr, bool visible);

        [DllImport("novaplayer.dll", EntryPoint = "getVisiblePlaycore", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool _getVisiblePlaycore(IntPtr playerPtr);

        [DllImport("novaplayer.dll", EntryPoint = "setTitlePlaycore", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _setTitlePlaycore(IntPtr playerPtr, String strTitle);

        [DllImport("novaplayer.dll", EntryPoint = "setRightMenuPlaycore", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _setRightMenuPlaycore(IntPtr playerPtr, String strMenu);

        /// <summary>
        /// Takes the top mode as a plain int, unlike the global setters, which take
        /// EnNovaPlayerTopPattern. Passing (int)EnNovaPlayerTopPattern.Playing sends 2.
        /// </summary>
        [DllImport("novaplayer.dll", EntryPoint = "setTopPlaycore", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern int _setTopPlaycore(IntPtr playerPtr, int topmode);

        /// <summary>
        /// The 4Play functions from here on carry no handle, so they act on state held inside the
        /// native library rather than on a Playcore player.
        /// </summary>
        [DllImport("novaplayer.dll", EntryPoint = "setBasePath4Play", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _setBasePath4Play(String logPath);

        [DllImport("novaplayer.dll", EntryPoint = "setRect4Play", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _setRect4Play(int x, int y, int width, int height);

        [DllImport("novaplayer.dll", EntryPoint = "setProgramPath4Play", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _setProgramPath4Play(String path);

        /// <summary>
        /// The enum is marshalled as its underlying int: Always is 0, Never is 1 and Playing is 2.
        /// </summary>
        [DllImport("novaplayer.dll", EntryPoint = "setTopPattern4Play", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _setTopPattern4Play(EnNovaPlayerTopPattern topPattern);

        [DllImport("novaplayer.dll", EntryPoint = "setVisible4Play", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _setVisible4Play(bool visible);

        /// <summary>
        /// Native code stores the delegate as a function pointer, so the caller must keep a
        /// reference to it while callbacks can still arrive. The same rule applies to every
        /// delegate-taking import below.
        /// </summary>
        [DllImport("novaplayer.dll", EntryPoint = "setStartCallback4Play", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _setStartDelegate4Play(commonDelegate startPlay);

        [DllImport("novaplayer.dll", EntryPoint = "setStopCallback4Play", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _setStopDelegate4Play(commonDelegate stopPlay);

        [DllImport("novaplayer.dll", EntryPoint = "setCloseCallback4Play", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _setCloseDelegate4Play(commonDelegate closePlay);

        [DllImport("novaplayer.dll", EntryPoint = "startPlay", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _startPlay();

        [DllImport("novaplayer.dll", EntryPoint = "pausePlay", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _pausePlay();

        [DllImport("novaplayer.dll", EntryPoint = "stopPlay", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _stopPlay();

        [DllImport("novaplayer.dll", EntryPoint = "closePlay", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _closePlay();

        [DllImport("novaplayer.dll", EntryPoint = "setBasePath4Preview", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _setBasePath4Preview(String logPath);

        [DllImport("novaplayer.dll", EntryPoint = "setRect4Preview", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _setRect4Preview(int x, int y, int width, int height);

        [DllImport("novaplayer.dll", EntryPoint = "setProgramPath4Preview", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _setProgramPath4Preview(String path);

        [DllImport("novaplayer.dll", EntryPoint = "setTopPattern4Preview", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _setTopPattern4Preview(EnNovaPlayerTopPattern topPattern);

        [DllImport("novaplayer.dll", EntryPoint = "setVisible4Preview", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.Cdecl)]
        public static extern void _setVisible4Preview(bool visible);

        /// <summary>
        /// Preview has a start callback and a close callback but no stop callback. Its close
        /// callback is a closePreviewDelegate, which also reports a rectangle.
        /// </summary>
        [DllImport("novaplayer.dll", EntryPoint = "setStartCallback4Preview", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        // 启动
        public static extern void _setStartDelegate4Preview(commonDelegate startPreview);

        [DllImport("novaplayer.dll", EntryPoint = "setCloseCallback4Preview", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        // 结束
        public static extern void _setCloseDelegate4Preview(closePreviewDelegate closePreview);

        // Start Preview
        [DllImport("novaplayer.dll", EntryPoint = "startPreview", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _startPreview();

        [DllImport("novaplayer.dll", EntryPoint = "closePreview", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _closePreview();

        /// <summary>
        /// ref Byte passes the address of one byte. Passing an array's first element pins the array
        /// for the call and hands native code the start of that buffer. No length is sent with it.
        /// </summary>
        [DllImport("novaplayer.dll", EntryPoint = "getLocalPlayLog", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _getLocalPlayLog(ref Byte str);

        /// <summary>
        /// Uses the same byte-buffer convention as _getLocalPlayLog.
        /// </summary>
        [DllImport("novaplayer.dll", EntryPoint = "getRemotePlayLog", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _getRemotePlayLog(ref Byte str);

        /// <summary>
        /// Uses the same byte-buffer convention as _getLocalPlayLog.
        /// </summary>
        [DllImport("novaplayer.dll", EntryPoint = "getPreviewRect", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _getPreviewRect(ref Byte str);
        [DllImport("novaplayer.dll", EntryPoint = "setCallback4EmptyWindow", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _setCallback4EmptyWindow(commonDelegate emptyWindowCB);

        [DllImport("novaplayer.dll", EntryPoint = "showEmptyWindow", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _showEmptyWindow();

        [DllImport("novaplayer.dll", EntryPoint = "getVisible4Play", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern bool _getVisible4Play();
        [DllImport("novaplayer.dll", EntryPoint = "prePlay", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _prePlay();
        [DllImport("novaplayer.dll", EntryPoint = "setPreViewTitle", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _setPreViewTitle(string jsonFilePath, string jsonKey);
        /// <summary>
        /// The file path and key pair has the same shape as in _setPreViewTitle and
        /// _updateLanguage. Native code keeps closeDel like the other callbacks.
        /// </summary>
        [DllImport("novaplayer.dll", EntryPoint = "startMonitor", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _startMonitor(string jsonFilePath, string jsonKey, int width, int height, commonDelegate closeDel);
        [DllImport("novaplayer.dll", EntryPoint = "stopMonitor", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _stopMonitor();
        [DllImport("novaplayer.dll", EntryPoint = "updateLanguage", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _updateLanguage(string jsonFilePath, string jsonKey);
        [DllImport("novaplayer.dll", EntryPoint = "resumePlay", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Unicode)]
        public static extern void _resumePlay();
    }

    /// <summary>
    /// Describes a player surface in managed terms: callers pass WPF Window objects, delegates and
    /// enums instead of native handles.
    /// </summary>
    public interface IPlay
    {
        void setBasePath(String path);
        void setTopPattern(EnNovaPlayerTopPattern topPattern);

        /// <summary>
        /// Both overloads default to always-on-top and visible. They differ only in how the end of
        /// play is reported: one overload takes a single closePreviewDelegate carrying a rectangle,
        /// the other takes separate close and stop commonDelegates.
        /// </summary>
        void startPlay(String programPath, int x, int y, int width, int height, commonDelegate startPlay, closePreviewDelegate closePlay, EnNovaPlayerTopPattern topPattern = EnNovaPlayerTopPattern.Always, bool visible = true);
        void startPlay(String programPath, int x, int y, int width, int height, commonDelegate startPlay, commonDelegate closePlay, commonDelegate stopPlay, EnNovaPlayerTopPattern topPattern = EnNovaPlayerTopPattern.Always, bool visible = true);

        void stopPlay();
        void closePlay();


        void pausePlay();
        void resumePlay();

        string GetPlayLog();
        string GetPreviewRect();

        /// <summary>
        /// hotKey defaults to the text Ctrl+h. The method takes a WPF Window, as SetHotkey does.
        /// </summary>
        void ShowEmptyWindow(int x, int y, int width, int height, Window window, commonDelegate showWindowDel, commonDelegate setHotKeyDel, EnNovaPlayerTopPattern topPattern = EnNovaPlayerTopPattern.Always, bool visible = true, string hotKey = "Ctrl+h");

        bool GetVisible();
        void SetVisible(bool visible);

        void SetHotkey(Window window, string hotKey, commonDelegate setHotkey);
        void  SetPreViewTitle(string jsonFiePath ,string jsonKey);
        void StopMonitor();
        void  StartMonitor(string jsonFilePath,string jsonKey,int w,int h,commonDelegate closeMonitor);
        void UpdateLanguage(string jsonFilePath, string jsonKey);
        /// <summary>
        /// ResumePlay and PausePlay sit beside the lowercase resumePlay and pausePlay with the same
        /// empty parameter lists. C# names are case-sensitive, so these are four distinct members
        /// and an implementation must provide all of them.
        /// </summary>
        void ResumePlay();
        void PausePlay();

    }

    /// <summary>
    /// Values 0 and 1 each have two names. Enum.ToString on a duplicated value may return either
    /// name, so compare values rather than printed text.
    /// </summary>
    public enum EnNovaPlayerResult
    {
        NOVAPLAYERERROR_OK = 0,
        NOVAPLAYERERROR_FAILED = 1,
        Success = NOVAPLAYERERROR_OK,       // the names 003's PreviewBLL reports with
        Failed = NOVAPLAYERERROR_FAILED,
    };

    public enum EnNovaPlayerTopPattern
    {
        Always,		// Always on top.
        Never,		// Never on top.
        Playing		// On top when playing.
    };

    /// <summary>
    /// Preview is 0, and Normal, PlayLocal, VPLAYER and Camyu are all 1. Because these aliases are
    /// the same constant, a switch cannot list two of them as separate cases.
    /// </summary>
    public enum EnPlayType
    {
        Preview,    // 预览
        Normal,     // 播放
        PlayLocal = Normal,  // 本地播放: the callers' names of normal play (PreviewBLL, VPlayer language, play log)
        VPLAYER = Normal,
        Camyu = Normal
    }

    /// <summary>
    /// The Cdecl convention here matches the imports, so native code can call the delegate through
    /// a plain function pointer. The result arrives as the enum's underlying int.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public   delegate void commonDelegate(EnNovaPlayerResult result);

    /// <summary>
    /// Adds four ints after the result, in the same x, y, width, height order that the rect setters
    /// use.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public  delegate void closePreviewDelegate(EnNovaPlayerResult result, int x, int y, int width, int height);

    /// <summary>
    /// Takes no arguments. Its only use shown here is as the destroy callback passed to
    /// _createPlaycorePlayer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl, CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
    public delegate void commonplayCoreDelegate();


}

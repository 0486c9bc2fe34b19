/*
 * Registers one system-wide Ctrl, Alt, Shift or Win key combination for a WPF window through
 * user32 and raises OnHotKey when Windows posts WM_HOTKEY to that window. Register calls
 * RegisterHotKey, hooks the window's HwndSource message loop with a static handler and records the
 * instance in the static KeyPair table. The handler finds the instance by the message's wParam id.
 * The table holds at most one entry, because Register clears it before adding and Unregister
 * clears it after removing the hook.
 */
namespace Evtavo.Play
{
    using System;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Forms;
    using System.Windows.Interop;

    public class HotKey
    {
        [DllImport("user32", EntryPoint = "RegisterHotKey")]
        private static extern bool RegisterHotKey(
            IntPtr hWnd,                //Window handle
            int id,                     //ID of hot key
            uint controlKey,            //ControlKey
            uint virtualKey             //Virtual key
            );

        [DllImport("user32", EntryPoint = "UnregisterHotKey")]
        private static extern bool UnregisterHotKey(
            IntPtr hWnd,                //Window handle
            int id                      //ID of hot key
            );

        /// <summary>
        /// "Control" key
        /// </summary>
        public enum KeyFlags
        {
            MOD_ALT = 0x0001,
            MOD_CONTROL = 0x0002,
            MOD_SHIFT = 0x0004,
            MOD_WIN = 0x0008
        }

        public delegate void OnHotKeyEventHandler();

        /// <summary>
        /// Hot-key Event
        /// </summary>
        public event OnHotKeyEventHandler OnHotKey;

        private int KeyId = -1;

        private const int WM_HOTKEY = 0x0312;

        private IntPtr Handle;

        public static System.Collections.Hashtable KeyPair = new System.Collections.Hashtable();

        private Window Window;

        private uint ControlKey;

        private uint Key;

        public HotKey(Window win, KeyFlags control, Keys key)
        {
            // The handle is read once here; for a window that has no handle yet
            // WindowInteropHelper gives IntPtr.Zero, and InstallHotKeyHook then returns false, so
            // Register throws.
            Handle = new WindowInteropHelper(win).Handle;
            Window = win;
            ControlKey = (uint)control;
            Key = (uint)key;
            // The id is modifier + 10 × key: Ctrl+H gives 2 + 72 × 10 = 722. It is the id passed
            // to RegisterHotKey and the key used in KeyPair.
            KeyId = (int)ControlKey + (int)Key * 10;
        }
        /// <summary>
        /// Unregisters again when the object is collected, using the stored handle and id.
        /// </summary>
        ~HotKey()
        {
            UnregisterHotKey(Handle, KeyId);
        }
        public void Register()
        {
            // An id already in the table counts as registered, and the method returns without
            // calling Windows.
            if (KeyPair.ContainsKey(KeyId))
            {
                return;
            }
            // A false return from RegisterHotKey, such as when another program holds the
            // combination, becomes an exception; SetHotkey catches it.
            if (!RegisterHotKey(Handle, KeyId, ControlKey, Key))
            {
                throw new Exception("Hot key is registered by other apps!");
            }

            if (KeyPair.Count != 0)
            {
                KeyPair.Clear(); //limited one hotkey in app
            }
            // A window with no handle or no HwndSource cannot receive WM_HOTKEY through a hook, so
            // this throws.
            if (!InstallHotKeyHook(this))
            {
                throw new Exception("Register hot key event error!");
            }
            KeyPair.Add(KeyId, this);
        }
        public void Unregister()
        {
            UnregisterHotKey(Handle, KeyId);
            UnInstallHotKeyHook(this);
            KeyPair.Clear();//limited one hotkey in app
        }

        private static bool InstallHotKeyHook(HotKey hk)
        {
            if (hk.Window == null || hk.Handle == IntPtr.Zero)
            {
                return false;
            }

            HwndSource src = HwndSource.FromHwnd(hk.Handle);
            if (src == null)
            {
                return false;
            }
            // The hook is a static method, so the same handler is added for every instance and
            // RemoveHook can take it off again.
            src.AddHook(HotKeyHook);
            return true;
        }

        private static bool UnInstallHotKeyHook(HotKey hk)
        {
            if (hk.Window == null || hk.Handle == IntPtr.Zero)
            {
                return false;
            }
            HwndSource src = HwndSource.FromHwnd(hk.Handle);
            if (src == null)
            {
                return false;
            }
            src.RemoveHook(HotKeyHook);
            return true;
        }

        /// <summary>
        /// wParam carries the id passed to RegisterHotKey. The handled flag is left unchanged, so
        /// the message goes on to other hooks and the window.
        /// </summary>
        private static IntPtr HotKeyHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_HOTKEY && KeyPair.Contains((int)wParam))
            {
                HotKey hk = (HotKey)KeyPair[(int)wParam];
                hk.OnHotKey?.Invoke();
            }
            return IntPtr.Zero;
        }
    }
}

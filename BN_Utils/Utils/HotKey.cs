/*
 * Registers a system-wide key combination for a window with the Win32 RegisterHotKey call and
 * hooks the window's message handling. When WM_HOTKEY arrives with this instance's id, the action
 * runs. Dispose unregisters the key and removes the hook, and it may be called more than once.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace BN_Utils.Utils
{
    /// <summary>
    /// 窗口的全局热键 (RegisterHotKey)
    /// </summary>
    public class HotKey : IDisposable
    {
        private const int WM_HOTKEY = 0x0312;
        /// <summary>
        /// Ids come from a shared counter that starts at 0x1000, so each instance gets its own id.
        /// </summary>
        private static int nextId = 0x1000;
        private readonly int id = nextId++;
        private readonly Action pressed;
        private HwndSource source;

        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        public HotKey(Window window, ModifierKeys modifiers, Key key, Action pressed)
        {
            this.pressed = pressed;
            // EnsureHandle creates the window handle if it does not exist yet, so a hot key can be
            // registered before the window is shown.
            this.source = HwndSource.FromHwnd(new WindowInteropHelper(window).EnsureHandle());
            this.source.AddHook(this.Hook);
            // WPF ModifierKeys values (Alt 1, Control 2, Shift 4, Windows 8) match the Win32
            // modifier flags, so they are passed unchanged. The Key is converted to a virtual-key
            // code.
            RegisterHotKey(this.source.Handle, this.id, (uint)modifiers, (uint)KeyInterop.VirtualKeyFromKey(key));
        }

        private IntPtr Hook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // wParam carries the id of the pressed hot key, so hot keys that belong to other
            // instances on the same window are left alone.
            if (msg == WM_HOTKEY && wParam.ToInt32() == this.id)
            {
                this.pressed?.Invoke();
                handled = true;
            }
            return IntPtr.Zero;
        }

        public void Dispose()
        {
            if (this.source != null)
            {
                UnregisterHotKey(this.source.Handle, this.id);
                this.source.RemoveHook(this.Hook);
                // Clearing source makes a second Dispose do nothing.
                this.source = null;
            }
        }
    }
}

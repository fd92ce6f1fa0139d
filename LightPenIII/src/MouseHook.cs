using System;
using System.Runtime.InteropServices;

namespace LightPenIII
{
    public static class MouseHook
    {
        /// <summary>Handle of the global mouse hook (zero while none is installed).</summary>
        public static IntPtr _hookID = IntPtr.Zero;

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool UnhookWindowsHookEx(IntPtr hhk);
    }
}

/*
 * Exposes two user32.dll functions through P/Invoke: finding a top-level window by class or title,
 * and setting its show state.
 */
using System;
using System.Runtime.InteropServices;

namespace LightPenIII
{
    public static class NaWin32
    {
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
    }
}

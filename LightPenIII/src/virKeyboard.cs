using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;

namespace LightPenIII
{
    /// <summary>
    /// Opens and closes the Windows touch keyboard (TabTip.exe).
    /// </summary>
    public static class virKeyboard
    {
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_CLOSE = 0xF060;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        public static void Open_Click(object sender, RoutedEventArgs e)
        {
            // TabTip.exe sits in the 64-bit Common Files folder on a 64-bit Windows, which a
            // 32-bit process finds through CommonProgramW6432.
            string commonFiles = Environment.GetEnvironmentVariable("CommonProgramW6432")
                ?? Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
            Process.Start(Path.Combine(commonFiles, @"microsoft shared\ink\TabTip.exe"));
        }

        public static void Close_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hWnd = FindWindow("IPTip_Main_Window", null);
            if (hWnd != IntPtr.Zero)
            {
                PostMessage(hWnd, WM_SYSCOMMAND, (IntPtr)SC_CLOSE, IntPtr.Zero);
            }
        }
    }
}

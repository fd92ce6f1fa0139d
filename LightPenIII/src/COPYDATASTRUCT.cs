using System;
using System.Runtime.InteropServices;

namespace LightPenIII
{
    /// <summary>The data a WM_COPYDATA message points to.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct COPYDATASTRUCT
    {
        public IntPtr dwData;
        public int cbData;
        public IntPtr lpData;
    }
}

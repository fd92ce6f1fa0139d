/*
 * Declares constants and interop types for the ink pad window: the canvas size, SetWindowPos flags
 * and the topmost handle, numbered window messages, a routed clear command, a stroke holder, an
 * Office enum, and two sequential-layout classes for native calls.
 */
using System;
using System.Windows.Ink;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media.Effects;
using System.Windows.Resources;
using System.Runtime.InteropServices;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Markup;
using System.Management;
using Microsoft.Win32;

namespace LightPenIII
{
    public partial class InkPadWindow : Window
    {
        // ----- Window Settings -----
        public static readonly double widthCanvas = 1536;
        /// <summary>
        /// The canvas is 1536 by 960, a 1.6 (16:10) ratio.
        /// </summary>
        public static readonly double heightCanvas = 960;

        /// <summary>
        /// These are bit flags combined with OR, so SWP_NOMOVE | SWP_NOSIZE gives 0x0003, which
        /// keeps both position and size.
        /// </summary>
        public static readonly uint SWP_NOMOVE = 0x0002;
        public static readonly uint SWP_NOSIZE = 0x0001;
        public static readonly uint SWP_ASYNCWINDOWPOS = 0x4000;
        public static readonly uint SWP_NOZORDER = 0x0004;
        public static readonly uint SWP_FRAMECHANGED = 0x0020;
        public static readonly uint SWP_SHOWWINDOW = 0x0040;
        public static readonly uint SWP_HIDEWINDOW = 0x0080;
        /// <summary>
        /// As the insert-after handle for SetWindowPos, -1 places the window above all non-topmost
        /// windows.
        /// </summary>
        public static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);

        /// <summary>
        /// The four side messages fall in the WM_USER range, which starts at 1024. The rest are in
        /// the WM_APP range, which starts at 32768, so WM_LP3CLOSE is 0x8002.
        /// </summary>
        public enum SideMessages
        {
            WM_RIGHTSIDE = 1111,
            WM_LEFTSIDE = 1112,
            WM_TOPSIDE = 1113,
            WM_BOTTOMSIDE = 1114,
            WM_LP3CLOSE = 32770,
            WM_SPOTLIGHT = 32771,
            WM_TRANSFER = 32772,
            WM_CLEAR = 32773,
            WM_Capture = 32774,
            WM_ReDraw = 32775,
            WM_AP = 32776,
            WM_AP1 = 32777,
            /// <summary>
            /// Each value is set explicitly, so WM_AP2 is 32784 (0x8010) and does not follow on
            /// from WM_AP1.
            /// </summary>
            WM_AP2 = 32784,
            WM_MouseMode = 32785,
            WM_PenMode = 32786,
            WM_SendUndo = 32787,
            WM_SendRedo = 32788,
            WM_ShowToolBar = 32789,
            WM_HideToolBar = 32790,
            WM_ReStart = 32791,
            WM_Show = 32800,
            WM_Hide = 32801
        }

        /// <summary>
        /// Being static readonly, every window shares this one command instance.
        /// </summary>
        public static readonly RoutedCommand ClearCommand = new RoutedCommand("Clear", typeof(InkPadWindow));

        public sealed class MyCustomStrokes
        {
            /// <summary>
            /// Each inner array holds the points of one stroke.
            /// </summary>
            public System.Windows.Point[][] StrokeCollection;
        }
        public enum OfficeComponent
        {
            /// <summary>
            /// Word is 0 and the rest follow: Excel 1, PowerPoint 2, Outlook 3.
            /// </summary>
            Word = 0,
            Excel,
            PowerPoint,
            Outlook
        }

        /// <summary>
        /// Sequential layout keeps the fields in Win32 order: four 32-bit ints, 16 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public Int32 left;
            public Int32 top;
            public Int32 right;
            public Int32 bottom;
        }

        [StructLayout(LayoutKind.Sequential)]

        public class SHELLEXECUTEINFO
        {

            /// <summary>
            /// 15 fields of 4 bytes each make 60, which holds while strings and handles marshal as
            /// 32-bit values.
            /// </summary>
            public int cbSize = 60;         // この構造体のサイズ(バイト単位)
            public int fMask;               // 何を返して欲しいか。0を推薦。
            public int hwnd;               // エラーの時メッセージボックスを出すのでは
            public string lpVerb;                 // 動作の指定
            public string lpFile;           //「セキュリティの警告画面」で「ファイル名」欄に出す文字列
            public string lpParameters;           // lpFileに渡す引数。lpFileが実行ファイルの時のみ有効。
            public string lpDirectory;              // カレントディレクトリ@NULL推薦
            public int nShow;          // ShowWindowに渡される値。
            public int hInstApp;          // lpFileからexeが判断できない時だけ、ここにそのexeのインスタンス
            public int lpIDList;           // PIDLを返す時ここに突っ込む。
            public string lpClass;                // ファイルタイプを表す文字列("exe"など)
            public int hkeyClass;       // lpClassで渡さずここに突っ込んでもOK
            public int dwHotKey;           // 今使われてないので0を推薦
            public int hIcon;               // Win2000とかの時、アイコンファイルとして使われるっぽい

            public int hProcess;          // プロセスのハンドル。ここでかえる。
        }
    }
}

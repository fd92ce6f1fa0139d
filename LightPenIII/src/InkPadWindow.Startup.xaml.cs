using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using Microsoft.Win32;
using LightPenIII.LightPenUtil.UI.Controller.CommandPattern;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace LightPenIII
{
    /// <summary>
    /// Start-up of the overlay: the window's state, timers, tray icon and Win32 calls.
    /// </summary>
    public partial class InkPadWindow : Window
    {
        #region Win32
        public const int WM_COMMAND = 0x0111;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, out RECT lpRect);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        public static extern bool SetCursorPos(int X, int Y);

        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_NOACTIVATE = 0x08000000;

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        #endregion

        #region Texts
        private const string ObjectMsg = "Please Select Objects first.";
        private const string ObjectTitle = "LightPenIII";
        private const string SelectLoadImage = "Select a background image";
        #endregion

        #region State
        /// <summary>Documents folder, where screen.BMP and the .isf buffers are exchanged.</summary>
        private string Docfile;

        private CommandStack _cmdStack;
        private int _editingOperationCount;

        private int _currentMode;
        /// <summary>
        /// Mode number of the tray icon (0 cursor, 2-6 pens, 9 shape, 10 eraser, 13/14 select).
        /// Every change shows the matching icon.
        /// </summary>
        public int CurrentMode
        {
            get { return _currentMode; }
            set
            {
                _currentMode = value;
                ChangeTrayIcon();
            }
        }
        /// <summary>Mode saved when the pen leaves the screen edge; 0 means none saved.</summary>
        private int TempMode;

        private System.Windows.Forms.NotifyIcon ni;

        // Pen and shape drawing
        private Color currColor = Color.FromRgb(255, 0, 0);
        private int ShapeFlag = ShapeType.None;
        private string ShapeStyle;
        private bool DropShape;
        private bool isDrawing;
        private int ClickCount;
        private Point ptCenter;
        private Point Secondpt;
        private Ellipse ShapeCenter;
        private Ellipse SecondptE;
        private double dRadiusX;
        private double dRadiusY;
        private Ellipse elips;
        private Line line;
        private Rectangle rectangle;
        private Polygon triangle01;
        private Polygon triangle02;

        private Adorner adorner;
        private AdornerLayer adornerLayer;
        private StrokeCollection strBuffer = new StrokeCollection();
        private StrokeCollection strBufferCopy = new StrokeCollection();

        // Touch slots (Window1_StylusUp, Strokes_StrokesChanged)
        private StrokeCollectionChangedEventArgs eBuffer = new StrokeCollectionChangedEventArgs(new StrokeCollection(), new StrokeCollection());
        private int Touch1ID, Touch2ID, Touch3ID, Touch4ID, Touch5ID;
        private bool isT1Use, isT2Use, isT3Use, isT4Use, isT5Use;
        private int idTouchCount;
        private StylusPointCollection eP2 = new StylusPointCollection();
        private StylusPointCollection eP3 = new StylusPointCollection();
        private StylusPointCollection eP4 = new StylusPointCollection();
        private StylusPointCollection eP5 = new StylusPointCollection();
        private StylusPointCollection ePBuffer2 = new StylusPointCollection();
        private StylusPointCollection ePBuffer3 = new StylusPointCollection();
        private StylusPointCollection ePBuffer4 = new StylusPointCollection();
        private StylusPointCollection ePBuffer5 = new StylusPointCollection();
        private StrokeCollection srcBuffer2 = new StrokeCollection();
        private StrokeCollection srcBuffer3 = new StrokeCollection();
        private StrokeCollection srcBuffer4 = new StrokeCollection();
        private StrokeCollection srcBuffer5 = new StrokeCollection();

        // Backgrounds
        private BitmapImage BGimage;
        private ImageBrush bk;
        private bool b_ScreenCaptureBackgroundFlag;
        private bool b_WhiteBoardBackgroundFlag;
        private bool b_WhiteBoardFlag;
        private bool Viewerflag;
        private string strCmdLine;

        // Toolbars and bars
        private bool HorToolbarShow;
        private bool IsEditorBarOpen;
        private bool IsMediaEditorBarOpen;
        private Storyboard myStoryboard01;
        private int preMouseDownCount;
        private int preMouseUpCount;

        /// <summary>True while the overlay is shown (it starts shown).</summary>
        private bool Showflag = true;
        private bool PenActive;
        private System.Windows.Point oldPos;
        private bool isOfficeInstall;
        /// <summary>Title of the last entry picked in the process list.</summary>
        private string selectedTitle;

        // Timers
        private DispatcherTimer TimerClock = new DispatcherTimer();
        private DispatcherTimer toolPositionAdjustClock = new DispatcherTimer();
        private DispatcherTimer toolHorPositionAdjustClock = new DispatcherTimer();
        private DispatcherTimer pptButtonLock = new DispatcherTimer();
        private DispatcherTimer pptScreenClassCheck = new DispatcherTimer();
        private DispatcherTimer btn_UPAndDownClock = new DispatcherTimer();
        private System.Windows.Forms.Timer timer1 = new System.Windows.Forms.Timer();
        private System.Windows.Forms.Timer closetimer;
        private System.Windows.Forms.Timer poolingTimer = new System.Windows.Forms.Timer();
        #endregion

        static InkPadWindow()
        {
            CommandManager.RegisterClassCommandBinding(typeof(InkPadWindow),
                new CommandBinding(ApplicationCommands.Undo, OnExecutedCommands, OnCanExecutedCommands));
            CommandManager.RegisterClassCommandBinding(typeof(InkPadWindow),
                new CommandBinding(ApplicationCommands.Redo, OnExecutedCommands, OnCanExecutedCommands));
        }

        public InkPadWindow()
        {
            InitializeComponent();

            Docfile = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            _cmdStack = new CommandStack(inkCanv_draw.Strokes);

            // The clocks have no tick work; a one-second interval keeps a started one from
            // firing continuously.
            foreach (DispatcherTimer clock in new[] { TimerClock, toolPositionAdjustClock, toolHorPositionAdjustClock, pptButtonLock, pptScreenClassCheck, btn_UPAndDownClock })
            {
                clock.Interval = TimeSpan.FromSeconds(1);
            }
            timer1.Tick += new EventHandler(timer1_Tick);

            // The tray icon must exist before CurrentMode is first set, since that sets its icon.
            ni = new System.Windows.Forms.NotifyIcon();
            ni.ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip();
            ni.ContextMenuStrip.Items.Add(TryFindResource("Menu_About") as string, null, (s, args) =>
            {
                AboutWindow about = new AboutWindow();
                about.Owner = this;
                about.Show();
            });
            ni.Visible = true;

            inkCanv_draw.Strokes.StrokesChanged += Strokes_StrokesChanged;
            inkCanv_draw.SelectionMoving += InkCanvas_SelectionMovingOrResizing;
            inkCanv_draw.SelectionResizing += InkCanvas_SelectionMovingOrResizing;
            // handledEventsToo: the InkCanvas marks the stylus events it inks as handled.
            AddHandler(StylusDownEvent, new StylusDownEventHandler(Window1_StylusDown), true);
            AddHandler(StylusMoveEvent, new StylusEventHandler(Window1_StylusMove), true);
            AddHandler(StylusUpEvent, new StylusEventHandler(Window1_StylusUp), true);
            // Each mouse press in the window, toolbars and popups included, starts an editing
            // operation too, so an action after a stroke is an undo step of its own.
            AddHandler(PreviewMouseDownEvent, new MouseButtonEventHandler((s, args) => _editingOperationCount++), true);
            SourceInitialized += (s, args) =>
            {
                IntPtr handle = new WindowInteropHelper(this).Handle;
                HwndSource.FromHwnd(handle).AddHook(HwndSourceHook);
                // A click does not activate the overlay, so Page Up / Page Down and the on-screen
                // keyboard still type into the program underneath.
                SetWindowLong(handle, GWL_EXSTYLE, GetWindowLong(handle, GWL_EXSTYLE) | WS_EX_NOACTIVATE);
            };

            btn_Mouse_Click(null, null);
        }

        /// <summary>
        /// Checks the mode buttons of both toolbars (and the editor bar's select buttons) that
        /// match InkCanvasStatus and the chosen shape, and unchecks the others.
        /// </summary>
        private void UpdateBtnStatus()
        {
            bool shape = ShapeFlag != ShapeType.None && DropShape;
            bool ink = !shape && InkCanvasStatus.EditingMode == InkCanvasEditingMode.Ink;
            string pen = InkCanvasStatus.CurrentPenColor;

            btn_Mouse.IsChecked = btn_MouseHor.IsChecked = !shape && InkCanvasStatus.EditingMode == InkCanvasEditingMode.None;
            btn_PenRed.IsChecked = btn_PenRedHor.IsChecked = ink && pen == EditingModeId.RedPen.ToString();
            btn_PenGreen.IsChecked = btn_PenGreenHor.IsChecked = ink && pen == EditingModeId.GreenPen.ToString();
            btn_PenBlue.IsChecked = btn_PenBlueHor.IsChecked = ink && pen == EditingModeId.BluePen.ToString();
            btn_MarkerPen.IsChecked = btn_MarkerPenHor.IsChecked = ink && pen == EditingModeId.MarkerPen.ToString();
            btn_Eraser.IsChecked = btn_EraserHor.IsChecked = InkCanvasStatus.EditingMode == InkCanvasEditingMode.EraseByPoint;
            btn_Select.IsChecked = btn_SelectHor.IsChecked = InkCanvasStatus.EditingMode == InkCanvasEditingMode.Select;
            btn_DrawingTool.IsChecked = btn_DrawingToolHor.IsChecked = shape;
            btn_PenWidth.IsChecked = popWidth.IsOpen;
            btn_PenWidthHor.IsChecked = popWidthHor.IsOpen;
        }

        /// <summary>
        /// Copies the primary screen.
        /// </summary>
        private static Bitmap CapturePrimaryScreen()
        {
            System.Drawing.Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
            Bitmap map = new Bitmap(rect.Width, rect.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            using (Graphics grap = Graphics.FromImage(map))
            {
                grap.CopyFromScreen(rect.X, rect.Y, 0, 0, rect.Size, CopyPixelOperation.SourceCopy);
            }
            return map;
        }

        /// <summary>
        /// Saves the primary screen as Docfile\screen.BMP, the background the whiteboard opens with.
        /// </summary>
        private void SaveBackGround()
        {
            using (Bitmap map = CapturePrimaryScreen())
            {
                map.Save(Docfile + "\\screen.BMP", ImageFormat.Bmp);
            }
        }

        /// <summary>
        /// Saves the screen with the ink on it as a PNG the user names.
        /// </summary>
        private void btn_Save_Click(object sender, RoutedEventArgs e)
        {
            // The screen is copied before the dialog opens, so the dialog is not in the picture.
            using (Bitmap map = CapturePrimaryScreen())
            {
                Microsoft.Win32.SaveFileDialog dlgSave = new Microsoft.Win32.SaveFileDialog();
                dlgSave.Filter = "PNG (*.png)|*.png";
                dlgSave.DefaultExt = ".png";
                if (dlgSave.ShowDialog(this) == true)
                {
                    map.Save(dlgSave.FileName, ImageFormat.Png);
                }
            }
        }

        /// <summary>
        /// Repaints the whiteboard's background: the capture file named by strCmdLine when a screen
        /// capture was sent, else the chosen picture, else plain white.
        /// </summary>
        private void RedrawWhiteBoard()
        {
            if (b_ScreenCaptureBackgroundFlag)
            {
                // Read into memory so the capture file is not kept locked.
                BitmapImage capture = new BitmapImage();
                capture.BeginInit();
                capture.StreamSource = new MemoryStream(File.ReadAllBytes(strCmdLine));
                capture.CacheOption = BitmapCacheOption.OnLoad;
                capture.DecodePixelWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                capture.DecodePixelHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                capture.EndInit();
                inkCanv_draw.Background = new ImageBrush(capture);
            }
            else if (b_WhiteBoardBackgroundFlag)
            {
                inkCanv_draw.Background = bk;
            }
            else
            {
                inkCanv_draw.Background = System.Windows.Media.Brushes.White;
            }
        }

        /// <summary>
        /// Path of the component's program from the App Paths registry key; empty when it is not
        /// installed.
        /// </summary>
        private static string GetComponentPath(OfficeComponent _component)
        {
            string exeName;
            switch (_component)
            {
                case OfficeComponent.Word:
                    exeName = "winword.exe";
                    break;
                case OfficeComponent.Excel:
                    exeName = "excel.exe";
                    break;
                case OfficeComponent.PowerPoint:
                    exeName = "powerpnt.exe";
                    break;
                default:
                    exeName = "outlook.exe";
                    break;
            }
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\" + exeName))
            {
                object path = key == null ? null : key.GetValue(string.Empty);
                return path == null ? string.Empty : path.ToString();
            }
        }

        /// <summary>
        /// Major file version of the program at path (e.g. 14 for Office 2010); 0 when there is no
        /// such file.
        /// </summary>
        private static int GetMajorVersion(string path)
        {
            if (!File.Exists(path))
            {
                return 0;
            }
            return FileVersionInfo.GetVersionInfo(path).FileMajorPart;
        }
    }
}

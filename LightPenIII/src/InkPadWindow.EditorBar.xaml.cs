/*
 * Event handlers for the window's toolbar buttons, plus the Undo/Redo command handlers and the
 * selection-move handler. Handlers whose names end in Hor serve a second, horizontal bar: they
 * either forward to the matching vertical handler or repeat its steps and update both bars'
 * controls. All of them work on shared window state such as the ink canvas inkCanv_draw,
 * InkCanvasStatus, b_WhiteBoardFlag, TimerClock, the adorner layer and _cmdStack. In normal mode
 * the page buttons send Page Up/Down keystrokes to other windows. In whiteboard mode they load or
 * clear a background image instead. Other handlers start external executables from the startup
 * folder, kill processes, print a capture of the canvas, or shut the process down.
 */
namespace LightPenIII
{
    using Microsoft.Win32;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Management;
    using System.Printing;
    using System.Resources;
    using System.Threading;
    using System.Windows;
    using System.Windows.Annotations;
    using System.Windows.Annotations.Storage;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Forms;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;
    using System.Windows.Threading;

    public partial class InkPadWindow : Window
    {
        #region Code for button btn_WhiteBoard_Click
        /// <summary>
        /// Handles the whiteboard button. It looks up three window classes, may kill running
        /// POWERPNT processes, and launches MultiPage.exe when the Office component's major version
        /// passes the check. The three handles are read once, here, so every later branch sees the
        /// state at click time, not the state after any process is killed.
        /// </summary>
        private void btn_WhiteBoard_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hWnd = NaWin32.FindWindow("screenClass", null);
            IntPtr hWnd1 = NaWin32.FindWindow("PP12FrameClass", null);
            IntPtr hWnd2 = NaWin32.FindWindow("PPTFrameClass", null);

            // Runs only when one of the two frame classes was found. The user must answer Yes, and
            // No is the default button, before anything is closed.
            if (hWnd1 != IntPtr.Zero || hWnd2 != IntPtr.Zero)
            {

                MessageBoxResult result = System.Windows.MessageBox.Show("The function will close Microsoft PowerPoint® file which is edited," +
                     "do you want to perform it?",
                     "LightPen5",
                      System.Windows.MessageBoxButton.YesNo,
                      System.Windows.MessageBoxImage.Question,
                      MessageBoxResult.No);

                if (result == MessageBoxResult.Yes)
                {
                    // Every process named POWERPNT is killed outright, without saving, whatever
                    // document it has open.
                    Process[] proArry = Process.GetProcessesByName("POWERPNT");
                   
                        foreach (Process pro in proArry)
                        {
                            pro.Kill();
                        }
                   

                    ProcessStartInfo prc;
                    Process pro1;
                    // The reported version is compared against pairs of strings. "11" or "2003"
                    // leaves isOfficeInstall false. "12"/"2007", "14"/"2010" and "15"/"2013" set
                    // it true. Any other value keeps the false assigned just before.
                    // GetComponentPath and GetMajorVersion are called again for each comparison,
                    // up to eight times.
                    isOfficeInstall = false;
                    if (GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "11" ||
                        GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "2003")
                    {
                        isOfficeInstall = false;
                    }
                    else if (GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "12" ||
                        GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "2007")
                    {
                        isOfficeInstall = true;
                    }
                    else if (GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "14" ||
                        GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "2010")
                    {
                        isOfficeInstall = true;
                    }
                    else if (GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "15" ||
                        GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "2013")
                    {
                        isOfficeInstall = true;
                    }

                    if (isOfficeInstall)
                    {
                        // The window is hidden before the launch. If MultiPage.exe is not in the
                        // startup folder, the window stays hidden and nothing is started.
                        Visibility = Visibility.Hidden;
                        if (File.Exists(System.Windows.Forms.Application.StartupPath + @"\MultiPage.exe"))
                        {
                            prc = new ProcessStartInfo(System.Windows.Forms.Application.StartupPath + @"\MultiPage.exe");
                            prc.Arguments = "AppStart";
                            prc.CreateNoWindow = false;
                            prc.UseShellExecute = true;
                            pro1 = Process.Start(prc);
                            // WaitForExit(0) returns at once, and Close only releases this Process
                            // object's resources, so the launched program runs on independently.
                            pro1.WaitForExit(0);
                            pro1.Close();
                        }
                        btn_WhiteBoard.IsChecked = false;
                        btn_WhiteBoardHor.IsChecked = false;                       
                    }
                    else
                    {
                        // Reached whenever the version check left the flag false, for example a
                        // reported version of "11".
                        System.Windows.MessageBox.Show("Please install Microsoft PowerPoint® 2007/2010/2013");
                    }
                }
                 
            }

            // This block needs all three handles to be zero, while the one above needs a frame
            // handle, so at most one launch path runs per click. When only the "screenClass"
            // window exists, neither runs and the click just unchecks the button.
            if (hWnd == IntPtr.Zero && hWnd1 == IntPtr.Zero && hWnd2 == IntPtr.Zero)
            {
                ProcessStartInfo prc;
                Process pro1;
                isOfficeInstall = false;
                // Same version table as above, applied without a prompt or any process kill
                // because no frame window was found at click time.
                if (GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "11" ||
                    GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "2003")
                {
                    isOfficeInstall = false;
                }
                else if (GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "12" ||
                    GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "2007")
                {
                    isOfficeInstall = true;
                }
                else if (GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "14" ||
                        GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "2010")
                {
                    isOfficeInstall = true;
                }
                else if (GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "15" ||
                    GetMajorVersion(GetComponentPath(InkPadWindow.OfficeComponent.PowerPoint)).ToString() == "2013")
                {
                    isOfficeInstall = true;
                }

                if (isOfficeInstall)
                {
                    Visibility = Visibility.Hidden;
                    if (File.Exists(System.Windows.Forms.Application.StartupPath + @"\MultiPage.exe"))
                    {
                        prc = new ProcessStartInfo(System.Windows.Forms.Application.StartupPath + @"\MultiPage.exe");
                        prc.Arguments = "AppStart";
                        prc.CreateNoWindow = false;
                        prc.UseShellExecute = true;
                        pro1 = Process.Start(prc);
                        pro1.WaitForExit(0);
                        pro1.Close();
                    }
                    btn_WhiteBoard.IsChecked = false;
                    btn_WhiteBoardHor.IsChecked = false;                    
                }
                else
                {
                    System.Windows.MessageBox.Show("Please install Microsoft PowerPoint® 2007/2010/2013");
                }

            }
            // Runs on every path, so the vertical whiteboard button never stays checked after a
            // click.
            btn_WhiteBoard.IsChecked = false;

        }

        #endregion

        #region Code for button btn_PageUP_Click
        /// <summary>
        /// In normal mode, forwards a Page Up keystroke to whichever window has focus. In
        /// whiteboard mode, it lets the user pick an image file and makes it the canvas background.
        /// </summary>
        private void btn_PageUp_Click(object sender, RoutedEventArgs e)
        {
            HiddenPopTool();
            if (adornerLayer != null)
                adornerLayer.Remove(adorner);
            if (b_WhiteBoardFlag == false)
            {
                // SendWait blocks until the keystroke has been processed.
                System.Windows.Forms.SendKeys.SendWait("{PGUP}");
            }
            else
            {
                // TimerClock is stopped and disabled while the modal dialog is open. It is
                // re-enabled and restarted afterwards whether or not a file was chosen.
                TimerClock.Stop();
                TimerClock.IsEnabled = false;
                Microsoft.Win32.OpenFileDialog dlgOpen = new Microsoft.Win32.OpenFileDialog();
                dlgOpen.Reset();
                dlgOpen.Filter = "Image type(*.bmp *.jpg *.png)|*.bmp;*.jpg;*.png";
                dlgOpen.Title = SelectLoadImage;
                string docPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // The dialog opens in a background subfolder of the user's Documents folder.
                // RestoreDirectory resets the current directory after the dialog closes.
                dlgOpen.InitialDirectory = docPath + @"\background\";
                dlgOpen.RestoreDirectory = true;
                if (dlgOpen.ShowDialog() == true)
                {
                    b_WhiteBoardBackgroundFlag = true;
                    // The whole file is copied into memory, and both file streams are closed
                    // before decoding, so the background image does not keep the file open.
                    FileStream fs = new FileStream(dlgOpen.FileName, FileMode.Open, FileAccess.Read);
                    BinaryReader br = new BinaryReader(fs);
                    byte[] imgByte = br.ReadBytes((int)fs.Length);
                    MemoryStream stream = new MemoryStream(imgByte);
                    br.Close();
                    fs.Close();

                    BGimage = new BitmapImage();
                    BGimage.BeginInit();


                    BGimage.StreamSource = stream;
                    // OnLoad makes EndInit decode the entire stream immediately rather than on
                    // demand.
                    BGimage.CacheOption = BitmapCacheOption.OnLoad;
                    // Both decode sizes are set to the primary screen's, so the picture is scaled
                    // to that size regardless of its aspect ratio. An 800×600 file on a 1920×1080
                    // screen is decoded at 1920×1080.
                    BGimage.DecodePixelWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                    BGimage.DecodePixelHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                    BGimage.EndInit();
                    bk = new System.Windows.Media.ImageBrush(BGimage);
                    inkCanv_draw.Background = bk;
                    // Clearing these two flags marks the loaded file, not a viewer or screen
                    // capture, as the current background.
                    Viewerflag = false;
                    b_ScreenCaptureBackgroundFlag = false;
                }
                TimerClock.IsEnabled = true;
                TimerClock.Start();

            }
        }
        #endregion
        #region Code for button btn_PageDown_Click
        /// <summary>
        /// In normal mode, sends Page Down. In whiteboard mode, it drops the loaded background and
        /// restores a plain white canvas, clearing the same flags that PageUp sets.
        /// </summary>
        private void btn_PageDown_Click(object sender, RoutedEventArgs e)
        {
            HiddenPopTool();
            if (adornerLayer != null)
                adornerLayer.Remove(adorner);
            if (b_WhiteBoardFlag == false)
            {
                System.Windows.Forms.SendKeys.SendWait("{PGDN}");
            }
            else
            {
                b_WhiteBoardBackgroundFlag = false;
                BGimage = null;
                inkCanv_draw.Background = System.Windows.Media.Brushes.White;
                Viewerflag = false;
                b_ScreenCaptureBackgroundFlag = false;
            }
        }
        #endregion
        #region Code for button btn_Print_Click
        /// <summary>
        /// Prints the ink canvas through a print dialog. In normal mode, the window is minimized
        /// and the canvas collapsed before the screen is captured into inkCanvBg. In whiteboard
        /// mode, the capture is still taken but never assigned. TimerClock is paused for the whole
        /// operation.
        /// </summary>
        private void btn_Print_Click(object sender, RoutedEventArgs e)
        {
            TimerClock.Stop();

            if (adornerLayer != null)
                adornerLayer.Remove(adorner);
            if (b_WhiteBoardFlag == false)
            {
                WindowState = System.Windows.WindowState.Minimized;
                inkCanv_draw.Visibility = System.Windows.Visibility.Collapsed;
            }
            // The current editing mode is stored in InkCanvasStatus before any stroke selection is
            // cleared.
            InkCanvasStatus.EditingMode = inkCanv_draw.EditingMode;
            if (inkCanv_draw.GetSelectedStrokes().Count > 0)
            {
                inkCanv_draw.Select(null, null);
            }

            System.Drawing.Rectangle rect = Screen.PrimaryScreen.Bounds;
            Bitmap map = new Bitmap(rect.Width, Screen.PrimaryScreen.Bounds.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics grap = Graphics.FromImage(map);
            // The left margin goes through its string form, so int.Parse succeeds only for a whole
            // number such as 10, not 10.5.
            int tmpLeft = int.Parse(inkCanv_draw.Margin.Left.ToString());
            // The capture origin is shifted by the left margin on both axes. With the primary
            // screen at (0,0) and a margin of 10, copying starts at (-10,-10) and fills a bitmap
            // the size of the screen.
            grap.CopyFromScreen(System.Windows.Forms.Screen.PrimaryScreen.Bounds.X - tmpLeft,
                System.Windows.Forms.Screen.PrimaryScreen.Bounds.Y - tmpLeft,
                0,
                0, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Size,
                CopyPixelOperation.SourceCopy);


            MemoryStream stream = new System.IO.MemoryStream();
            // The capture is encoded as BMP in memory, and a BitmapImage is built from a fresh
            // MemoryStream over those bytes.
            map.Save(stream, ImageFormat.Bmp);//to create a stream
            BitmapImage img = new BitmapImage();
            img.BeginInit();
            img.StreamSource = new System.IO.MemoryStream(stream.ToArray());
            img.EndInit();
            inkCanvBg.Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            inkCanvBg.Height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
            if (b_WhiteBoardFlag == false)
            {
                inkCanvBg.Source = img;
            }
            
                // The GDI+ graphics and bitmap are disposed once the encoded bytes exist.
                grap.Dispose();
                map.Dispose();
            
            // The canvas is shown again and the window maximized before the print dialog opens.
            if (b_WhiteBoardFlag == false)
            {
                inkCanv_draw.Visibility = System.Windows.Visibility.Visible;
                WindowState = System.Windows.WindowState.Maximized;
            }
            System.Windows.Controls.PrintDialog printDlg = new System.Windows.Controls.PrintDialog();
            // The ticket is preset to user page ranges, landscape, a bordered page and a scaling
            // factor of 50, all of which the user can change in the dialog.
            printDlg.PageRangeSelection = System.Windows.Controls.PageRangeSelection.UserPages;
            printDlg.PrintTicket.PageOrientation = PageOrientation.Landscape;
            printDlg.PrintTicket.PageBorderless = PageBorderless.None;
            printDlg.PrintTicket.PageScalingFactor = 50;

            bool? printResult = printDlg.ShowDialog();
            if (printResult == true)
            {
                // Only inkCanv_draw is passed to PrintVisual. Afterwards inkCanvBg's source is
                // cleared and TimerClock restarted, whether the dialog was confirmed or cancelled.
                printDlg.PrintVisual(inkCanv_draw, "Print Job");
            }
            inkCanvBg.Source = null;          
            TimerClock.Start();

        }
        #endregion

        

        #region Code for button btn_OSK_Click
        /// <summary>
        /// Closes the built-in virtual keyboard, waits 300 ms, and switches to mouse mode through
        /// btn_Mouse_Click. It then reopens the built-in keyboard when GetOsInfo reports "8", or
        /// otherwise starts the system osk.exe.
        /// </summary>
        private void btn_OSK_Click(object sender, RoutedEventArgs e)
        {

            virKeyboard.Close_Click(null, null);
            System.Threading.Thread.Sleep(300);
            btn_Mouse_Click(null, null);
            GetOsInfo getosinfo = new GetOsInfo();
            if (getosinfo.getOSLegacy() == "8")
            {
                virKeyboard.Open_Click(null, null);
            }
            else
            {
               // Any existing window of class OSKMainClass is shown first; if none exists the
               // handle is zero. osk.exe is then started through the shell in either case.
               IntPtr oskhWnd = NaWin32.FindWindow("OSKMainClass", null);
               NaWin32.ShowWindow(oskhWnd, 1);
               ProcessStartInfo prc = new ProcessStartInfo("osk.exe");
               prc.CreateNoWindow = false;
               prc.UseShellExecute = true;
               Process pro = Process.Start(prc);
               pro.WaitForExit(0);
               pro.Close();
             }


        }
        #endregion

        #region Code for btn_Exit_Click
        /// <summary>
        /// Ends the program. If a window titled "LightPen 3" is found, it returns early instead,
        /// with poolingTimer already stopped and nothing else changed.
        /// </summary>
        private void btn_Exit_Click(object sender, RoutedEventArgs e)
        {
            poolingTimer.Stop();

            IntPtr hWnd = NaWin32.FindWindow(null, "LightPen 3");
            if (hWnd != IntPtr.Zero)
            {
                return;
            }

            // Cleanup runs in this order: ni is disposed, screen.BMP in Docfile is deleted if
            // present, the mouse hook is unhooked, the adorner is removed, the editor bar popup is
            // hidden, and finally the window is hidden.
            ni.Dispose();            



            if (File.Exists(Docfile + "\\" + "screen.BMP"))
            {
                File.Delete(Docfile + "\\" + "screen.BMP");
            }

            MouseHook.UnhookWindowsHookEx(MouseHook._hookID);

            if (adornerLayer != null)
                adornerLayer.Remove(adorner);

            if (popEditorBar.IsVisible == true)
            {
                popEditorBar.Visibility = Visibility.Hidden;
            }

            this.Hide();
            // Shutdown asks WPF to close. Environment.Exit(0) then ends the process immediately,
            // so nothing queued on the dispatcher afterwards runs.
            System.Windows.Application.Current.Shutdown();
            System.Environment.Exit(0);
        }
        #endregion
        #region Code for the Undo and Redo
        /// <summary>
        /// Static handler for the Undo and Redo routed commands. It casts sender to InkPadWindow,
        /// so the binding must be attached to that window type, and it delegates to that instance's
        /// Undo or Redo.
        /// </summary>
        private static void OnExecutedCommands(object sender, ExecutedRoutedEventArgs e)
        {
            InkPadWindow inkPad = (InkPadWindow)sender;
            if (e.Command == ApplicationCommands.Undo)
            {
                inkPad.Undo(sender, e);
            }
            else if (e.Command == ApplicationCommands.Redo)
            {
                inkPad.Redo(sender, e);
            }
        }

        /// <summary>
        /// Any command routed here is enabled by default. Only Undo and Redo are gated, by whether
        /// _cmdStack currently has something to undo or redo.
        /// </summary>
        private static void OnCanExecutedCommands(object sender, CanExecuteRoutedEventArgs e)
        {
            InkPadWindow inkPad = (InkPadWindow)sender;
            e.CanExecute = true;
            if (e.Command == ApplicationCommands.Undo)
            {
                e.CanExecute = inkPad._cmdStack.CanUndo;
            }
            else if (e.Command == ApplicationCommands.Redo)
            {
                e.CanExecute = inkPad._cmdStack.CanRedo;
            }
        }
        #endregion
        #region Code for the Selection Moved or Resized
        /// <summary>
        /// Runs while a selection is dragged or resized. It removes the adorner, keeps the
        /// selection from moving above or left of the canvas origin, and records the change on
        /// _cmdStack.
        /// </summary>
        private void InkCanvas_SelectionMovingOrResizing(object sender, InkCanvasSelectionEditingEventArgs e)
        {
            if (adornerLayer != null)
                adornerLayer.Remove(adorner);

            Rect newRect = e.NewRectangle;
            Rect oldRect = e.OldRectangle;
            if (newRect.Top < 0 || newRect.Left < 0)
            {
                // Only the negative coordinate is clamped; width and height stay unchanged. Left
                // -15, top 30, 100×50 becomes left 0, top 30, 100×50.
                var rect = new Rect(newRect.Left < 0 ? 0 : newRect.Left, newRect.Top < 0 ? 0 : newRect.Top, newRect.Width, newRect.Height);
                e.NewRectangle = rect;
            }
            // The recorded undo entry uses the clamped rectangle, where the strokes actually go.
            CommandItem ci = new SelectionMovedOrResizedCI(_cmdStack, inkCanv_draw.GetSelectedStrokes(), e.NewRectangle, oldRect, _editingOperationCount);
            // Each moving-or-resizing event adds one entry, tagged with the current
            // _editingOperationCount.
            _cmdStack.Enqueue(ci);
        }
        #endregion

        #region Code for button btn_Curtain_Click
        /// <summary>
        /// Launches Curtain.exe from the startup folder if it exists. First it disables eight
        /// buttons: spotlight, curtain, erase and whiteboard-display, on both bars. Nothing in this
        /// handler enables them again.
        /// </summary>
        private void btn_Curtain_Click(object sender, RoutedEventArgs e)
        {
            GetOsInfo getosinfo = new GetOsInfo();
            if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + @"\Curtain.exe"))
            {
                btn_Spotlight.IsEnabled = false;
                btn_Curtain.IsEnabled = false;
                btn_SpotlightHor.IsEnabled = false;
                btn_CurtainHor.IsEnabled = false;
                btn_Send_Erase.IsEnabled = false;
                btn_Send_EraseHor.IsEnabled = false;
                btn_Send_DisWB.IsEnabled = false;
                btn_Send_DisWBHor.IsEnabled = false;
                // The 200 ms pause is skipped only when GetOsInfo reports "XP".
                if (getosinfo.getOSLegacy() != "XP")
                    Thread.Sleep(200);
                ProcessStartInfo prc = new ProcessStartInfo(System.Windows.Forms.Application.StartupPath + @"\Curtain.exe");
                prc.CreateNoWindow = false;
                prc.UseShellExecute = true;
                Process pro = Process.Start(prc);
                // As with the other launches, the handle is released without waiting for
                // Curtain.exe to finish.
                pro.WaitForExit(0);
                pro.Close();
            }
        }
        #endregion





        #region Pen Event

        /// <summary>
        /// This handler, and several below, pass their arguments straight to the vertical bar's
        /// handler.
        /// </summary>
        private void btn_MouseHor_Click(object sender, RoutedEventArgs e)
        {
            btn_Mouse_Click(sender, e);
        }

        /// <summary>
        /// Switches to a red ink pen. Editing is turned off, all strokes are deep-copied into
        /// strBuffer and removed, and then the pen attributes, shape state and width labels are
        /// set. UpdateInkCanvas runs before the copies are added back. The green and blue handlers
        /// repeat this order exactly.
        /// </summary>
        private void btn_PenRedHor_Click(object sender, RoutedEventArgs e)
        {

            inkCanv_draw.EditingMode = InkCanvasEditingMode.None;

            strBuffer = inkCanv_draw.Strokes.Clone();
            inkCanv_draw.Strokes.Clear();
            CurrentMode = (int)EditingModeId.RedPen;
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);
            }

            // The enum name, such as "RedPen", is stored as the current color in InkCanvasStatus.
            InkCanvasStatus.CurrentPenColor = EditingModeId.RedPen.ToString();

            InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
            // Width and height both take the stored pen width, which with the Ellipse tip gives a
            // round nib.
            inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = InkCanvasStatus.CurrentPenWidth;
            inkCanv_draw.DefaultDrawingAttributes.StylusTip = StylusTip.Ellipse;
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor = System.Windows.Media.Color.FromRgb(255, 0, 0);
            // Leaving shape mode clears all of its drawing state: no shape type or style, no
            // drawing in progress, click count zero and no dropped shape.
            if (ShapeFlag != ShapeType.None)
            {
                ShapeFlag = ShapeType.None;
                ShapeStyle = null;
                isDrawing = false;
                ClickCount = 0;
                DropShape = false;
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
                btn_PenRedHor.IsChecked = true;
            }
            inkCanv_draw.IsEnabled = true;

            // borderImage is kept nearly, but not fully, transparent.
            borderImage.Opacity = 0.01;

            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            // One-digit widths get a leading zero on both bars: a width of 4 shows "04", while 12
            // shows "12".
            if (InkCanvasStatus.CurrentPenWidth < 10)
            {
                btn_PenWidth_text.Text = "0" + InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = "0" + InkCanvasStatus.CurrentPenWidth.ToString();
            }
            else
            {
                btn_PenWidth_text.Text = InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = InkCanvasStatus.CurrentPenWidth.ToString();
            }

            UpdateInkCanvas();
            // All the copied strokes are added back in a single call, after UpdateInkCanvas.
            inkCanv_draw.Strokes.Add(strBuffer);
            HiddenPopTool();
        }

        /// <summary>
        /// Green counterpart of the red handler. It differs only in the enum value, the color
        /// (0,255,0) and the button it checks.
        /// </summary>
        private void btn_PenGreenHor_Click(object sender, RoutedEventArgs e)
        {

            inkCanv_draw.EditingMode = InkCanvasEditingMode.None;

            strBuffer = inkCanv_draw.Strokes.Clone();
            inkCanv_draw.Strokes.Clear();
            CurrentMode = (int)EditingModeId.GreenPen;
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);
            }

            InkCanvasStatus.CurrentPenColor = EditingModeId.GreenPen.ToString();

            InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
            inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = InkCanvasStatus.CurrentPenWidth;
            inkCanv_draw.DefaultDrawingAttributes.StylusTip = StylusTip.Ellipse;
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor = System.Windows.Media.Color.FromRgb(0, 255, 0);
            if (ShapeFlag != ShapeType.None)
            {
                ShapeFlag = ShapeType.None;
                ShapeStyle = null;
                isDrawing = false;
                ClickCount = 0;
                DropShape = false;
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
                btn_PenGreenHor.IsChecked = true;
            }
            inkCanv_draw.IsEnabled = true;

            borderImage.Opacity = 0.01;

            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            if (InkCanvasStatus.CurrentPenWidth < 10)
            {
                btn_PenWidth_text.Text = "0" + InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = "0" + InkCanvasStatus.CurrentPenWidth.ToString();
            }
            else
            {
                btn_PenWidth_text.Text = InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = InkCanvasStatus.CurrentPenWidth.ToString();
            }

            UpdateInkCanvas();
            inkCanv_draw.Strokes.Add(strBuffer);
            HiddenPopTool();
        }

        /// <summary>
        /// Blue counterpart of the red handler, with color (0,0,255) and its own button.
        /// </summary>
        private void btn_PenBlueHor_Click(object sender, RoutedEventArgs e)
        {
            inkCanv_draw.EditingMode = InkCanvasEditingMode.None;

            strBuffer = inkCanv_draw.Strokes.Clone();
            inkCanv_draw.Strokes.Clear();
            CurrentMode = (int)EditingModeId.BluePen;
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);
            }

            InkCanvasStatus.CurrentPenColor = EditingModeId.BluePen.ToString();

            InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
            inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = InkCanvasStatus.CurrentPenWidth;
            inkCanv_draw.DefaultDrawingAttributes.StylusTip = StylusTip.Ellipse;
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor = System.Windows.Media.Color.FromRgb(0, 0, 255);
            if (ShapeFlag != ShapeType.None)
            {
                ShapeFlag = ShapeType.None;
                ShapeStyle = null;
                isDrawing = false;
                ClickCount = 0;
                DropShape = false;
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
                btn_PenBlueHor.IsChecked = true;
            }
            inkCanv_draw.IsEnabled = true;

            borderImage.Opacity = 0.01;

            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            if (InkCanvasStatus.CurrentPenWidth < 10)
            {
                btn_PenWidth_text.Text = "0" + InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = "0" + InkCanvasStatus.CurrentPenWidth.ToString();
            }
            else
            {
                btn_PenWidth_text.Text = InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = InkCanvasStatus.CurrentPenWidth.ToString();
            }

            UpdateInkCanvas();
            inkCanv_draw.Strokes.Add(strBuffer);
            HiddenPopTool();
        }

        /// <summary>
        /// Switches to a yellow highlighter. Unlike the three pens, it uses a fixed tip size and a
        /// larger rectangular eraser instead of the stored pen width.
        /// </summary>
        private void btn_MarkerPenHor_Click(object sender, RoutedEventArgs e)
        {
            inkCanv_draw.EditingMode = InkCanvasEditingMode.None;

            strBuffer = inkCanv_draw.Strokes.Clone();
            inkCanv_draw.Strokes.Clear();
            CurrentMode = (int)EditingModeId.MarkerPen;
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);
            }

            // The current pen width is saved before the highlighter overwrites it with 5 x 20,
            // unless the highlighter is already on.
            if (!inkCanv_draw.DefaultDrawingAttributes.IsHighlighter)
                InkCanvasStatus.CurrentPenWidth = inkCanv_draw.DefaultDrawingAttributes.Width;
            InkCanvasStatus.CurrentPenColor = EditingModeId.MarkerPen.ToString();

            inkCanv_draw.DefaultDrawingAttributes.IsHighlighter = true;
            InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
            // Alpha 70 of 255 gives a translucent yellow.
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor = System.Windows.Media.Color.FromArgb(70, 255, 255, 0);
            // The tip is 5 wide and 20 high. Both width labels show "20", the height.
            inkCanv_draw.DefaultDrawingAttributes.Width = 5;
            inkCanv_draw.DefaultDrawingAttributes.Height = 20;
            // The eraser becomes an 80×80 rectangle.
            inkCanv_draw.EraserShape = new RectangleStylusShape(80, 80);
            if (ShapeFlag != ShapeType.None)
            {
                ShapeFlag = ShapeType.None;
                ShapeStyle = null;
                isDrawing = false;
                ClickCount = 0;
                DropShape = false;
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
                // When leaving shape mode, both the horizontal and vertical marker buttons are
                // checked.
                btn_MarkerPenHor.IsChecked = true;
                btn_MarkerPen.IsChecked = true;
            }
            inkCanv_draw.IsEnabled = true;

            borderImage.Opacity = 0.01;

            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_textHor.Text = "20";


            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_text.Text = "20";

            UpdateInkCanvas();
            inkCanv_draw.Strokes.Add(strBuffer);
            HiddenPopTool();
        }

        /// <summary>
        /// Runs the vertical drawing-tool handler, then sets both drawing-tool buttons from
        /// DropShape, checked only when it is true.
        /// </summary>
        private void btn_DrawingToolHor_Click(object sender, RoutedEventArgs e)
        {
            btn_DrawingTool_Click(sender, e);
            if (DropShape == false)
            {
                btn_DrawingTool.IsChecked = false;
                btn_DrawingToolHor.IsChecked = false;
            }
            else
            {
                btn_DrawingTool.IsChecked = true;
                btn_DrawingToolHor.IsChecked = true;
            }

            // When the canvas is left disabled and takes no input, the horizontal mouse button is
            // shown as checked.
            if (inkCanv_draw.IsEnabled == false)
            {
                btn_MouseHor.IsChecked = true;
            }
        }

        private void btn_PenWidthHor_Click(object sender, RoutedEventArgs e)
        {
            btn_PenWidth_Click(sender, e);
        }

        private void btn_EraserHor_Click(object sender, RoutedEventArgs e)
        {
            btn_Eraser_Click(sender, e);
        }

        private void btn_EraserAllHor_Click(object sender, RoutedEventArgs e)
        {
            btn_EraserAll_Click(sender, e);
        }

        private void btn_SaveHor_Click(object sender, RoutedEventArgs e)
        {
            btn_Save_Click(sender, e);
        }

        /// <summary>
        /// Passes a null sender and null arguments to the vertical handler, then also unchecks the
        /// horizontal whiteboard button.
        /// </summary>
        private void btn_WhiteBoardHor_Click(object sender, RoutedEventArgs e)
        {
            btn_WhiteBoard_Click(null, null);
            btn_WhiteBoardHor.IsChecked = false;
        }

        private void btn_PageUpHor_Click(object sender, RoutedEventArgs e)
        {
            btn_PageUp_Click(sender, e);
        }

        private void btn_PageDownHor_Click(object sender, RoutedEventArgs e)
        {
            btn_PageDown_Click(sender, e);
        }

        #endregion
    }
}

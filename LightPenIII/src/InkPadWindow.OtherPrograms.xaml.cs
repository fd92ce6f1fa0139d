
/*
 * Partial code of the ink pad window that keeps the vertical and horizontal toolbars in step,
 * talks to other top-level windows through Win32 calls, and toggles the media bar. Pen, erase,
 * undo and redo buttons find the window titled "LightPenIII EXT" and send it custom messages;
 * before a transfer, the strokes are written to inkbuffer.isf under Docfile. ShowProcess fills
 * lst_ProcessList with window titles, selectedTitle keeps the chosen one, and the move handlers
 * look the titles up again to reposition those windows. Play and stop start a helper executable
 * through ExecuteDualPen after StartKiller arms one-shot WinForms timers, and CloseTimer_Tick
 * re-enables the play and stop buttons.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Diagnostics;
using System.Drawing.Text;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Text;
using System.Printing;
namespace LightPenIII
{
    /// <summary>
    /// InkPadWindow.xaml 的互動邏輯
    /// </summary>
    /// <summary>
    /// InkPadWindow.xaml 的交互逻辑
    /// </summary>
    public partial class InkPadWindow
    {

        #region 【垂直轉水平畫面同步】

        /// <summary>
        /// 【垂直轉水平畫面同步】
        /// </summary>
        private void HToVToolbarSync()
        {

            // RegisterName throws if a name is already registered in the scope. A fresh NameScope
            // on every call lets "AnimatedTranslateTransform" and the border name be registered
            // again on later calls.
            NameScope.SetNameScope(this, new NameScope());
            this.RegisterName(this.ToolbarFakeBorder.Name, this.ToolbarFakeBorder);
            TranslateTransform animatedTransform = new TranslateTransform();
            this.RegisterName("AnimatedTranslateTransform", animatedTransform);
            this.ToolbarFakeBorder.RenderTransform = animatedTransform;
            DoubleAnimation myDoubleAnimation1 = new DoubleAnimation();
            myDoubleAnimation1.From = this.ToolbarFakeBorder.Height;
            // Target height is the real toolbar's height less two button heights; for example, a
            // real height of 400 with btnHeight 40 gives 400 - 80 = 320.
            myDoubleAnimation1.To = this.ToolbarRealBorder.Height - InkCanvasStatus.btnHeight * 2;
            myDoubleAnimation1.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(myDoubleAnimation1, this.ToolbarFakeBorder.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation1,
                new PropertyPath(Border.HeightProperty));
            DoubleAnimation myDoubleAnimation = new DoubleAnimation();
            myDoubleAnimation.From = this.ToolbarFakeBorder.Height;
            myDoubleAnimation.To = this.ToolbarRealBorder.Height;
            myDoubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(myDoubleAnimation, this.ToolbarFakeBorder.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation,
                new PropertyPath(Border.HeightProperty));
            this.myStoryboard01 = new Storyboard();

            // Only checked states are copied from the horizontal buttons to the vertical ones. An
            // unchecked horizontal button leaves its vertical twin as it was.
            if (this.btn_PenRedHor.IsChecked ?? false)
            {
                this.btn_PenRed.IsChecked = true;
            }
            if (this.btn_PenGreenHor.IsChecked ?? false)
            {
                this.btn_PenGreen.IsChecked = true;
            }
            if (this.btn_PenBlueHor.IsChecked ?? false)
            {
                this.btn_PenBlue.IsChecked = true;
            }
            if (this.btn_MarkerPenHor.IsChecked ?? false)
            {
                this.btn_MarkerPen.IsChecked = true;
            }
            if (this.btn_PenWidthHor.IsChecked ?? false)
            {
                this.btn_PenWidth.IsChecked = true;
            }
            if (this.btn_EraserHor.IsChecked ?? false)
            {
                this.btn_Eraser.IsChecked = true;
            }
            if (this.btn_MouseHor.IsChecked??false)
            {
                this.btn_Mouse.IsChecked = true;
            }
            
            // Unlike the pen buttons, the drawing-tool pair is set from DropShape in both
            // directions, so both buttons end up checked or both unchecked.
            if (DropShape == false)
            {
                this.btn_DrawingTool.IsChecked = false;
                this.btn_DrawingToolHor.IsChecked = false;
            }
            else
            {
                this.btn_DrawingTool.IsChecked = true;
                this.btn_DrawingToolHor.IsChecked = true;
            }

        }

        #endregion【垂直轉水平畫面同步】

        

        #region 【水平轉垂直畫面同步】

        /// <summary>
        /// 【水平轉垂直畫面同步】
        /// </summary>
        private void VToHToolbarSync()
        {
            // Mirror of HToVToolbarSync: vertical buttons are copied onto the horizontal ones,
            // again only when checked.
            if (this.btn_PenRed.IsChecked ?? false)
            {
                this.btn_PenRedHor.IsChecked = true;
            }
            if (this.btn_PenGreen.IsChecked ?? false)
            {
                this.btn_PenGreenHor.IsChecked = true;
            }
            if (this.btn_PenBlue.IsChecked ?? false)
            {
                this.btn_PenBlueHor.IsChecked = true;
            }
            if (this.btn_MarkerPen.IsChecked ?? false)
            {
                this.btn_MarkerPenHor.IsChecked = true;
            }
            if (this.btn_PenWidth.IsChecked ?? false)
            {
                this.btn_PenWidthHor.IsChecked = true;
            }
            if (this.btn_Eraser.IsChecked ?? false)
            {
                this.btn_EraserHor.IsChecked = true;
            }
            if (this.btn_Mouse.IsChecked ?? false)
            {
                this.btn_MouseHor.IsChecked = true;
            }
            if (DropShape == false)
            {
                this.btn_DrawingTool.IsChecked = false;
                this.btn_DrawingToolHor.IsChecked = false;
            }
            else
            {
                this.btn_DrawingTool.IsChecked = true;
                this.btn_DrawingToolHor.IsChecked = true;
            }
        }

        #endregion【水平轉垂直畫面同步】



        #region 【濾鏡效果】


        /// <summary>
        /// The vertical and horizontal capture buttons both run ExecuteVote and do nothing else.
        /// </summary>
        private void btn_Capture_Click(object sender, RoutedEventArgs e)
        {
            ExecuteVote();
        }

        private void btn_CaptureHor_Click(object sender, RoutedEventArgs e)
        {
            ExecuteVote();
        }

        #endregion

        private void btn_Send_PenHor_Click(object sender, RoutedEventArgs e)
        {
            // The window is looked up by title only, with a null class. A zero handle means no
            // match, which leads to the error box below.
            IntPtr hControl = FindWindow(null, "LightPenIII EXT");

            if (hControl != IntPtr.Zero)
            {             
                // FileMode.Create overwrites any earlier inkbuffer.isf, so the file holds only the
                // current strokes, saved in ink serialized format by StrokeCollection.Save.
                using (FileStream fs = new FileStream(Docfile + "\\inkbuffer.isf", FileMode.Create, FileAccess.Write))
                {
                    inkCanv_draw.Strokes.Save(fs);
                    fs.Close();
                }              
                // The file is written and its stream disposed before the message is sent, so the
                // file is complete when WM_TRANSFER goes out with both parameters zero.
                SendMessage(hControl, (int)SideMessages.WM_TRANSFER, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                // The caption comes from the "Menu_About" resource and the text from
                // "Msg_Send_Error". FindResource throws if a key is missing.
                String caption = this.FindResource("Menu_About") as String;
                String message = this.FindResource("Msg_Send_Error") as String;
                MessageBox.Show(message, caption);
            }

        }

        private void btn_Send_EraseHor_Click(object sender, RoutedEventArgs e)
        {
            // The erase buttons send WM_CLEAR with no file written, and both orientations behave
            // the same.
            IntPtr hControl = FindWindow(null, "LightPenIII EXT");

            if (hControl != IntPtr.Zero)
            {
                SendMessage(hControl, (int)SideMessages.WM_CLEAR, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                String caption = this.FindResource("Menu_About") as String;
                String message = this.FindResource("Msg_Send_Error") as String;
                MessageBox.Show(message, caption);
            }
        }


        private void btn_Send_Erase_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hControl = FindWindow(null, "LightPenIII EXT");

            if (hControl != IntPtr.Zero)
            {
                SendMessage(hControl, (int)SideMessages.WM_CLEAR, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                String caption = this.FindResource("Menu_About") as String;
                String message = this.FindResource("Msg_Send_Error") as String;
                MessageBox.Show(message, caption);
            }
        }

        private void btn_Send_Pen_Click(object sender, RoutedEventArgs e)
        {
           // Vertical twin of btn_Send_PenHor_Click: same save-then-send order and the same error
           // box.
           IntPtr hControl = FindWindow(null, "LightPenIII EXT");

            if (hControl != IntPtr.Zero)
            {
                //確認目前所有筆劃
                using (FileStream fs = new FileStream(Docfile + "\\inkbuffer.isf", FileMode.Create, FileAccess.Write))
                {
                    inkCanv_draw.Strokes.Save(fs);
                    fs.Close();
                }
                //將目前所有筆劃存檔，並開始送訊點  

                SendMessage(hControl, (int)SideMessages.WM_TRANSFER, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                String caption = this.FindResource("Menu_About") as String;
                String message = this.FindResource("Msg_Send_Error") as String;
                MessageBox.Show(message, caption);
            }
        }

        private void btn_Send_Back_Click(object sender, RoutedEventArgs e)
        {
            
        }

        private void btn_Send_Redo_Click(object sender, RoutedEventArgs e)
        {
            // The handle from FindWindow goes straight to SendMessage. Unlike the transfer and
            // clear handlers, this path has no error box; undo below works the same way with
            // WM_SendUndo.
            IntPtr hControl = FindWindow(null, "LightPenIII EXT");

            SendMessage(hControl, (int)SideMessages.WM_SendRedo, IntPtr.Zero, IntPtr.Zero);
     
        }

        private void btn_Send_Undo_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hControl = FindWindow(null, "LightPenIII EXT");
            
            SendMessage(hControl, (int)SideMessages.WM_SendUndo, IntPtr.Zero, IntPtr.Zero);
            
        }

        private void btn_ShowList_Click(object sender, RoutedEventArgs e)
        {
          
        }

        public void ShowProcess()
        {
            // The list is rebuilt from scratch on each call. Clearing it also raises
            // SelectionChanged with no selected item.
            this.lst_ProcessList.Items.Clear();
            string processname;//抓取程式進程的名稱  
            //抓取目前開啟的應用程式                
            StringBuilder sb = new StringBuilder(256);
            foreach (Process p in Process.GetProcesses()) //遞回方式抓取目前開啟的程式
            {
                // Only processes that have a main window handle are considered, which drops
                // background processes without a window.
                if (p.MainWindowHandle != IntPtr.Zero)
                {
                    // GetWindowText fills the shared 256-character buffer, so a title of 256
                    // characters or more is cut short here. The buffer is used only for the empty
                    // test.
                    GetWindowText(p.MainWindowHandle, sb, sb.Capacity);
                    if (sb.ToString() != string.Empty)
                    {                                            
                        // The entry added is the process's MainWindowTitle. Two processes with the
                        // same title produce two identical entries, and the move handlers match
                        // entries back to processes by this text.
                        processname = p.MainWindowTitle; 
                        this.lst_ProcessList.Items.Add(processname);
                    }        
                        
                    
                }
            }            
        }

        private void btn_ChangeItenLocation_Click(object sender, RoutedEventArgs e)
        {
            IntPtr processid = IntPtr.Zero;
            
            // selectedTitle holds the last selected list entry. With nothing selected, the panel is
            // simply hidden.
            if (selectedTitle != null)
            {
                // Every process is scanned, so when several share the title the last one found
                // wins. If none matches, processid stays IntPtr.Zero.
                foreach (Process p in Process.GetProcesses())
                {
                    if (p.MainWindowTitle == selectedTitle)
                    {
                        processid = p.MainWindowHandle;
                    }
                }

                //透過找到的handle將此程式畫面拉出
                NaWin32.ShowWindow(processid, 1);
                // The window found above is shown through NaWin32.ShowWindow with command 1,
                // called twice in a row.
                NaWin32.ShowWindow(processid, 1);
                //獲取程式視窗大小
                RECT lpRect1 = new RECT();
                // The current rectangle gives the size to keep. For example, left 100, right 900,
                // top 50 and bottom 650 pass width 800 and height 600, while the position becomes
                // 0,0.
                GetWindowRect(processid, out lpRect1);
                //將此程式視窗置頂
                SetWindowPos(processid, IntPtr.Zero, 0, 0, lpRect1.right - lpRect1.left, lpRect1.bottom - lpRect1.top, SWP_SHOWWINDOW);
                
                // The process panel is hidden whether or not a title was selected.
                ProcessbarFakeBorder.Visibility = Visibility.Hidden;
            }                        
            else
            {
                
                ProcessbarFakeBorder.Visibility = Visibility.Hidden;
            }
        }

        private void btn_ChangeAllItemLocation_Click(object sender, RoutedEventArgs e)
        {
            IntPtr processid = IntPtr.Zero;
            
            // Each list entry is handled in order, by its text rather than by a stored handle.
            int TotalNumber = this.lst_ProcessList.Items.Count;//計算程式數量
            string Title;
            for (int i = 0; i < TotalNumber; i++)
            {
                Title = this.lst_ProcessList.Items[i].ToString();
                // processid is not reset per entry. An entry whose title no longer matches any
                // process reuses the previous entry's handle, or IntPtr.Zero if it is the first
                // entry.
                foreach (Process p in Process.GetProcesses())
                {
                    if (p.MainWindowTitle == Title)
                    {
                        processid = p.MainWindowHandle;
                    }
                }

                //透過找到的handle將此程式畫面拉出
                NaWin32.ShowWindow(processid, 1);
                //獲取程式視窗大小
                RECT lpRect1 = new RECT();
                GetWindowRect(processid, out lpRect1);
                //將此程式視窗置頂
                SetWindowPos(processid, HWND_TOPMOST, 0, 0, lpRect1.right - lpRect1.left, lpRect1.bottom - lpRect1.top, SWP_SHOWWINDOW);

            }
            ProcessbarFakeBorder.Visibility = Visibility.Hidden;                
        }

        private void lst_ProcessList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged also fires when Items.Clear runs in ShowProcess, leaving
            // SelectedItem null. The null check keeps selectedTitle at its previous value in that
            // case.
            if (this.lst_ProcessList.SelectedItem != null)
            {
                this.selectedTitle = this.lst_ProcessList.SelectedItem.ToString();//取得目前選到的item
            }
           
        }

        private void btn_Send_BackALL_Click(object sender, RoutedEventArgs e)
        {
            // The process panel and MPToolbarRealBorder are kept mutually exclusive. Opening this
            // one hides the image toolbar, and btn_Send_IMGList_Click does the reverse.
            this.ProcessbarFakeBorder.Visibility = Visibility.Visible;            
            if (MPToolbarRealBorder.Visibility == Visibility.Visible)
            {
                MPToolbarRealBorder.Visibility = Visibility.Hidden;
            }
            // The list is refreshed each time the panel opens, so it reflects the windows that
            // exist at that moment.
            ShowProcess();

        }

        private void btn_Exit1_Click(object sender, RoutedEventArgs e)
        {
            this.ProcessbarFakeBorder.Visibility = Visibility.Hidden;
        }

        private void btn_PageDown_IconHor_ImageFailed(object sender, ExceptionRoutedEventArgs e)
        {

        }
        
        #region 【多媒體控制列 - 垂直】

        private void btn_MediaPlayerBar_Click(object sender, RoutedEventArgs e)
        {
            // Width and drawing-tool popups in both orientations are closed before the media bar
            // opens or closes.
            this.popWidth.IsOpen = this.popWidthHor.IsOpen = this.popDrawingTool.IsOpen = this.popDrawingToolHor.IsOpen = false;
            if (this.IsEditorBarOpen)
            {
                this.EditorbarFakeBorderHor.Visibility = this.EditorbarFakeBorder.Visibility = this.EditorbarRealBorderHor.Visibility = this.EditorbarRealBorder.Visibility = this.popEditorBarHor.Visibility = this.popEditorBar.Visibility = Visibility.Hidden;
                this.btn_EditorBar.IsChecked = false;
                this.btn_EditorBarHor.IsChecked = false;
                this.IsEditorBarOpen = false;
                popWidth.IsOpen = false;
                popWidthHor.IsOpen = false;
            }

            // The tray icon shows the cursor while the media bar is in use.
            this.CurrentMode = (int)EditingMode.Cursor;
            // Same reason as in HToVToolbarSync: a new scope each click avoids duplicate-name
            // errors from RegisterName on the second and later toggles.
            NameScope.SetNameScope(this, new NameScope());
            this.RegisterName(this.MediaEditorbarFakeBorder.Name,
                this.MediaEditorbarFakeBorder);
            this.RegisterName(this.MediaEditorbarRealBorder.Name,
                this.MediaEditorbarRealBorder);
            TranslateTransform animatedTransform = new TranslateTransform();
            this.RegisterName("AnimatedTranslateTransform",
                animatedTransform);
            this.MediaEditorbarFakeBorder.RenderTransform = animatedTransform;
            // Opening animation widens the fake border from 0 to the real border's width over 0.2
            // seconds.
            DoubleAnimation myDoubleAnimation1 = new DoubleAnimation();
            myDoubleAnimation1.From = 0;
            myDoubleAnimation1.To = this.MediaEditorbarRealBorder.Width;
            myDoubleAnimation1.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(myDoubleAnimation1, this.MediaEditorbarFakeBorder.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation1,
                new PropertyPath(Border.WidthProperty));
            // The real border fades in from transparent to opaque over one second, so it takes
            // longer to appear than the fake border takes to widen.
            DoubleAnimation myDoubleAnimation0 = new DoubleAnimation();
            myDoubleAnimation0.From = 0;
            myDoubleAnimation0.To = 1;
            myDoubleAnimation0.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTargetName(myDoubleAnimation0, this.MediaEditorbarRealBorder.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation0,
                new PropertyPath(Border.OpacityProperty));
            // Closing animation shrinks the fake border from its current Width to 0 over 0.2
            // seconds.
            DoubleAnimation myDoubleAnimation = new DoubleAnimation();
            myDoubleAnimation.From = this.MediaEditorbarFakeBorder.Width;
            myDoubleAnimation.To = 0;
            myDoubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(myDoubleAnimation, this.MediaEditorbarFakeBorder.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation,
                new PropertyPath(Border.WidthProperty));
            this.myStoryboard01 = new Storyboard();
            // IsMediaEditorBarOpen is shared with the horizontal handler. Opening the bar from one
            // orientation and clicking the other's button takes the closing branch.
            if (!this.IsMediaEditorBarOpen)
            {
                this.myStoryboard01.Children.Add(myDoubleAnimation1);
                this.myStoryboard01.Children.Add(myDoubleAnimation0);
                // Begin(this) resolves the target names in the window's scope, which is why the
                // borders were registered on this rather than on themselves.
                this.myStoryboard01.Begin(this);
                this.popMediaEditorBar.Visibility = this.MediaEditorbarRealBorder.Visibility = this.MediaEditorbarFakeBorder.Visibility = Visibility.Visible;
                this.IsMediaEditorBarOpen = true;
            }
            else
            {
                this.myStoryboard01.Children.Add(myDoubleAnimation);
                this.myStoryboard01.Begin(this);
                // On close, the real border and popup disappear at once. The fake border stays
                // Visible and only shrinks to width 0 through the animation.
                this.MediaEditorbarRealBorder.Visibility = this.popMediaEditorBar.Visibility = Visibility.Hidden;
                this.IsMediaEditorBarOpen = false;
            }




        }

        #region 【影音播放 - 垂直】

        private void btn_Pause_Click(object sender, RoutedEventArgs e)
        {
            // This window is found by class name "WMPlayerApp", not by title. If it is not found,
            // nothing is sent and no message is shown.
            IntPtr hControl = FindWindow("WMPlayerApp", null);

            if (hControl != IntPtr.Zero)
            {
                // WM_COMMAND is sent with the fixed command id 18808 and an lParam of 0.
                SendMessage(hControl, WM_COMMAND, 18808, 0);
            }
        }

        private void btn_Play_Click(object sender, RoutedEventArgs e)
        {

            // The strokes are cloned into strBufferCopy only when there are any. With an empty
            // canvas, strBufferCopy keeps whatever it held before.
            if (inkCanv_draw.Strokes.Count > 0)
            {
                strBufferCopy = inkCanv_draw.Strokes.Clone();
            }
            // The canvas is cleared, and the window is minimized and hidden, before the helper
            // program is started.
            inkCanv_draw.Strokes.Clear();
            this.WindowState = WindowState.Minimized;
            this.Visibility = Visibility.Hidden;



            // timer1 is enabled whether or not a window of class "Dual Pen White Board" exists.
            // The launch steps below run only when it does not exist.
            IntPtr hControl = FindWindow("Dual Pen White Board", null);
            this.timer1.Enabled = true;
            if (hControl == IntPtr.Zero)
            {
                // The play and stop buttons stay disabled until closetimer, armed by StartKiller,
                // fires about five seconds later and calls ReflashDualPen.
                this.btn_Play.IsEnabled = false;
                this.btn_Stop.IsEnabled = false;
                StartKiller();
                this.Showflag = false;

                SaveBackGround();
                ExecuteDualPen(1);
            }
        }

        private void btn_Stop_Click(object sender, RoutedEventArgs e)
        {
            // Unlike play, stop leaves the strokes on the canvas and the window visible.
            GetOsInfo myOSInfo = new GetOsInfo();

            IntPtr hControl = FindWindow("Dual Pen White Board", null);
            this.timer1.Enabled = true;
            if (hControl == IntPtr.Zero)
            {
                this.btn_Play.IsEnabled = false;
                this.btn_Stop.IsEnabled = false;
                StartKiller();
                this.Showflag = false;
                // When getOSLegacy returns "7", the UI thread sleeps for 500 ms before saving the
                // background, which freezes the window for that time.
                if (myOSInfo.getOSLegacy() == "7")  // Win 7
                {

                    System.Threading.Thread.Sleep(500);

                }

                SaveBackGround();
                // Mode 2 makes ExecuteDualPen start twoCanvasHalf.exe with no arguments.
                ExecuteDualPen(2);
            }
        }

        private void btn_Mute_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hControl = FindWindow("WMPlayerApp", null);

            if (hControl != IntPtr.Zero)
            {
                // Same pattern as pause, with WM_COMMAND id 84353.
                SendMessage(hControl, WM_COMMAND, 84353, 0);
            }
        }
        #endregion

        #endregion

        #region 【載入圖檔 - 垂直】

        /// <summary>
        /// 【載入 - 多視窗畫面選取】
        /// </summary>
        private void btn_Send_BackALLHor_Click(object sender, RoutedEventArgs e)
        {
            // Horizontal twin of btn_Send_BackALL_Click: it shows the process panel, hides the
            // image toolbar, and refills the list.
            this.ProcessbarFakeBorder.Visibility = Visibility.Visible;
            if (MPToolbarRealBorder.Visibility == Visibility.Visible)
            {
                MPToolbarRealBorder.Visibility = Visibility.Hidden;
            }
            ShowProcess();

        }

        #endregion

        #region 【多媒體控制列 - 水平】

        private void btn_MediaPlayerBarHor_Click(object sender, RoutedEventArgs e)
        {
            // Horizontal copy of btn_MediaPlayerBar_Click that animates the Hor borders. It shares
            // IsMediaEditorBarOpen and myStoryboard01 with the vertical handler.
            this.popWidth.IsOpen = this.popWidthHor.IsOpen = this.popDrawingTool.IsOpen = this.popDrawingToolHor.IsOpen = false;
            if (this.IsEditorBarOpen)
            {
                this.EditorbarFakeBorderHor.Visibility = this.EditorbarFakeBorder.Visibility = this.EditorbarRealBorderHor.Visibility = this.EditorbarRealBorder.Visibility = this.popEditorBarHor.Visibility = this.popEditorBar.Visibility = Visibility.Hidden;
                this.btn_EditorBar.IsChecked = false;
                this.btn_EditorBarHor.IsChecked = false;
                this.IsEditorBarOpen = false;
                popWidth.IsOpen = false;
                popWidthHor.IsOpen = false;
            }

            this.CurrentMode = (int)EditingMode.Cursor;
            NameScope.SetNameScope(this, new NameScope());
            this.RegisterName(this.MediaEditorbarFakeBorderHor.Name,
                this.MediaEditorbarFakeBorderHor);
            this.RegisterName(this.MediaEditorbarRealBorderHor.Name,
                this.MediaEditorbarRealBorderHor);
            TranslateTransform animatedTransform = new TranslateTransform();
            // A different transform name from the vertical handler; each handler starts with a
            // fresh scope anyway.
            this.RegisterName("AnimatedTranslateTransform2",
                animatedTransform);
            this.MediaEditorbarFakeBorderHor.RenderTransform = animatedTransform;
            DoubleAnimation myDoubleAnimation1 = new DoubleAnimation();
            myDoubleAnimation1.From = 0;
            myDoubleAnimation1.To = this.MediaEditorbarRealBorderHor.Width;
            myDoubleAnimation1.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(myDoubleAnimation1, this.MediaEditorbarFakeBorderHor.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation1,
                new PropertyPath(Border.WidthProperty));
            DoubleAnimation myDoubleAnimation0 = new DoubleAnimation();
            myDoubleAnimation0.From = 0;
            myDoubleAnimation0.To = 1;
            myDoubleAnimation0.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTargetName(myDoubleAnimation0, this.MediaEditorbarRealBorderHor.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation0,
                new PropertyPath(Border.OpacityProperty));
            DoubleAnimation myDoubleAnimation = new DoubleAnimation();
            myDoubleAnimation.From = this.MediaEditorbarFakeBorderHor.Width;
            myDoubleAnimation.To = 0;
            myDoubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(myDoubleAnimation, this.MediaEditorbarFakeBorderHor.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation,
                new PropertyPath(Border.WidthProperty));
            this.myStoryboard01 = new Storyboard();
            if (!this.IsMediaEditorBarOpen)
            {
                this.myStoryboard01.Children.Add(myDoubleAnimation1);
                this.myStoryboard01.Children.Add(myDoubleAnimation0);
                this.myStoryboard01.Begin(this);
                // Opening shows the horizontal popup and both horizontal borders; only the fake
                // border width and real border opacity are animated.
                this.popMediaEditorBarHor.Visibility = this.MediaEditorbarRealBorderHor.Visibility = this.MediaEditorbarFakeBorderHor.Visibility = Visibility.Visible;
                this.IsMediaEditorBarOpen = true;
            }
            else
            {
                this.myStoryboard01.Children.Add(myDoubleAnimation);
                this.myStoryboard01.Begin(this);
                this.MediaEditorbarRealBorderHor.Visibility = this.popMediaEditorBarHor.Visibility = Visibility.Hidden;
                this.IsMediaEditorBarOpen = false;
            }




        }

        #region 【影音播放 - 水平】

        /// <summary>
        /// Unlike btn_Play_Click, this does not copy or clear the strokes or hide the window, and
        /// it disables only the horizontal play and stop buttons.
        /// </summary>
        private void btn_PlayHor_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hControl = FindWindow("Dual Pen White Board", null);
            this.timer1.Enabled = true;
            if (hControl == IntPtr.Zero)
            {
                this.btn_PlayHor.IsEnabled = false;
                this.btn_StopHor.IsEnabled = false;
                StartKiller();
                this.Showflag = false;

                SaveBackGround();
                ExecuteDualPen(1);
            }
        }

        private void btn_PauseHor_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hControl = FindWindow("WMPlayerApp", null);

            if (hControl != IntPtr.Zero)
            {
                SendMessage(hControl, WM_COMMAND, 18808, 0);
            }
        }

        /// <summary>
        /// Horizontal copy of btn_Stop_Click, including the 500 ms pause when getOSLegacy returns
        /// "7".
        /// </summary>
        private void btn_StopHor_Click(object sender, RoutedEventArgs e)
        {
            GetOsInfo myOSInfo = new GetOsInfo();

            IntPtr hControl = FindWindow("Dual Pen White Board", null);
            this.timer1.Enabled = true;
            if (hControl == IntPtr.Zero)
            {
                this.btn_PlayHor.IsEnabled = false;
                this.btn_StopHor.IsEnabled = false;
                StartKiller();
                this.Showflag = false;
                if (myOSInfo.getOSLegacy() == "7")  // Win 7
                {

                    System.Threading.Thread.Sleep(500);

                }

                SaveBackGround();
                ExecuteDualPen(2);
            }
        }

        private void btn_MuteHor_Click(object sender, RoutedEventArgs e)
        {
            IntPtr hControl = FindWindow("WMPlayerApp", null);

            if (hControl != IntPtr.Zero)
            {
                SendMessage(hControl, WM_COMMAND, 84353, 0);
            }
        }
        #endregion

        #region 【載入圖檔 - 水平】
        private void btn_Send_IMGList_Click(object sender, RoutedEventArgs e)
        {
            // Shows the image toolbar and hides the process panel if it is open, the reverse of
            // btn_Send_BackALL_Click.
            this.MPToolbarRealBorder.Visibility = Visibility.Visible;
            if (ProcessbarFakeBorder.Visibility == Visibility.Visible)
            {
                ProcessbarFakeBorder.Visibility = Visibility.Hidden;
            }

            

        }

        /// <summary>
        /// 【關閉畫面選取】
        /// </summary>
        private void btn_LoadImage_Click(object sender, RoutedEventArgs e)
        {
            // Only hides the image toolbar; the process panel is left as it is.
            this.MPToolbarRealBorder.Visibility = Visibility.Hidden;
        
        }

        private void btn_Send_IMGListHor_Click(object sender, RoutedEventArgs e)
        {
            this.MPToolbarRealBorder.Visibility = Visibility.Visible;
            if (ProcessbarFakeBorder.Visibility == Visibility.Visible)
            {
                ProcessbarFakeBorder.Visibility = Visibility.Hidden;
            }

        }

        #endregion



        #endregion

        #region DualPen For IF2 Project
        


        private void btn_DualPen_Click(object sender, RoutedEventArgs e)
        {
            // oldPos keeps the button's top-left corner in screen coordinates at the moment of the
            // click.
            PenActive = true;//設定螢幕控制板可以書寫
            oldPos = btn_DualPen.PointToScreen(new System.Windows.Point(0, 0));
            // Both handlers ignore sender and e, so they are called directly with nulls. The media
            // bar call toggles, so it closes the bar if it is already open.
            btn_MediaPlayerBar_Click(null, null);
            btn_Play_Click(null, null);
            
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            // Stops the timer that raised the tick, so the 2-second timer from StartKiller fires
            // once and does nothing else.
            System.Windows.Forms.Timer myTimer = (System.Windows.Forms.Timer)sender;
            myTimer.Stop();
        }
        private void DelayTimer_Tick(object sender, EventArgs e)
        {
            // Re-enables the whiteboard, editor, drawing-tool and width buttons in both
            // orientations, then stops its own timer so this runs once per StartStop.
            this.btn_WhiteBoard.IsEnabled = true;
            this.btn_WhiteBoardHor.IsEnabled = true;
            this.btn_EditorBar.IsEnabled = true;
            this.btn_DrawingTool.IsEnabled = true;
            this.btn_PenWidth.IsEnabled = true;

            this.btn_EditorBarHor.IsEnabled = true;
            this.btn_DrawingToolHor.IsEnabled = true;
            this.btn_PenWidthHor.IsEnabled = true;
            System.Windows.Forms.Timer myTimer = (System.Windows.Forms.Timer)sender;
            myTimer.Stop();
        }

        private void ReflashDualPen()
        {

            // Undoes what the play and stop handlers disabled, in both orientations.
            this.btn_Play.IsEnabled = true;
            this.btn_Stop.IsEnabled = true;

            this.btn_PlayHor.IsEnabled = true;
            this.btn_StopHor.IsEnabled = true;

        }

        private void KillMessageBox()
        {
            // Looks up a window titled "Info.". If found, PostMessage queues message 0x10 to it
            // and returns without waiting for it to be handled.
            IntPtr mbWnd = FindWindow(null, "Info.");
            if (mbWnd != System.IntPtr.Zero)
            {
                PostMessage(mbWnd, 0x10, IntPtr.Zero, IntPtr.Zero);
            }
        }
        private void StartStop()
        {

            // One-shot timer: DelayTimer_Tick re-enables the toolbar buttons about 300 ms after
            // the call.
            System.Windows.Forms.Timer _Timer = new System.Windows.Forms.Timer();
            _Timer.Interval = 300;
            _Timer.Tick += new EventHandler(DelayTimer_Tick);
            _Timer.Start();
        }

        private void StartKiller()
        {

            // WinForms timers raise Tick through the message loop of the thread that started them.
            // When started from a UI handler, the tick handlers can touch WPF controls directly.
            System.Windows.Forms.Timer _Timer1 = new System.Windows.Forms.Timer();
            _Timer1.Interval = 2000;
            _Timer1.Tick += new EventHandler(Timer_Tick);
            _Timer1.Start();

            // closetimer is replaced on every call. An earlier timer still running fires once more
            // and stops itself, since CloseTimer_Tick stops its sender.
            closetimer = new System.Windows.Forms.Timer();
            closetimer.Interval = 5000;
            closetimer.Tick += new EventHandler(CloseTimer_Tick);


            closetimer.Start();

        }

        private void CloseTimer_Tick(object sender, EventArgs e)
        {
            // Runs once, about five seconds after StartKiller, to re-enable the play and stop
            // buttons.
            ReflashDualPen();
            System.Windows.Forms.Timer myTimer = (System.Windows.Forms.Timer)sender;
            myTimer.Stop();

        }

        /// <param name="i">開啟預設模式為1開啟2模式，關閉為2關閉2模式</param>
        public void ExecuteDualPen(int i)//開啟DualPen
        {
            // The path is built from the startup folder. For example, i = 1 gives StartupPath +
            // "\twoCanvas.exe", and any other value, such as 2, gives StartupPath +
            // "\twoCanvasHalf.exe".
            string filePath2 = System.Windows.Forms.Application.StartupPath + (i == 1 ? "\\twoCanvas.exe" : "\\twoCanvasHalf.exe");

            // If the executable is missing, nothing is launched and TimerClock keeps running. The
            // buttons disabled by the caller come back only through closetimer.
            if (System.IO.File.Exists(filePath2))
            {

                // TimerClock is stopped only when a launch is about to happen.
                TimerClock.Stop();
                ProcessStartInfo info;


                if (i == 1)
                {
                    info = new ProcessStartInfo(System.Windows.Forms.Application.StartupPath + "\\twoCanvas.exe");
                    // Only the full-canvas program receives the argument "001".
                    info.Arguments = "001";
                }
                else
                {

                    info = new ProcessStartInfo(System.Windows.Forms.Application.StartupPath + "\\twoCanvasHalf.exe");

                }
                info.CreateNoWindow = false;
                // With UseShellExecute the program is started through the shell rather than
                // created directly.
                info.UseShellExecute = true;

                Process p = Process.Start(info);
                // WaitForExit(0) returns immediately. Close then releases this Process object's
                // resources while the started program keeps running.
                p.WaitForExit(0);
                p.Close();

            }
        }
        #endregion
        #region DualPen For Hor
        private void btn_DualPenHor_Click(object sender, RoutedEventArgs e)
        {
            PenActive = true;//設定螢幕控制板可以書寫
            oldPos = btn_DualPenHor.PointToScreen(new System.Windows.Point(0, 0));
            // The horizontal media bar is toggled, but play goes through the vertical
            // btn_Play_Click, which clears the strokes and hides the window.
            btn_MediaPlayerBarHor_Click(null, null);
            btn_Play_Click(null, null);
        }
        #endregion
        private void btn_LoadImage_Right_Click(object sender, RoutedEventArgs e)
        {
            // Paging of the image view is handed to ScroPageView; the left button mirrors this
            // with PageLeft.
            ScroPageView.PageRight();
        }

        private void btn_LoadImage_Left_Click(object sender, RoutedEventArgs e)
        {
            ScroPageView.PageLeft();
        }


        private void lst_ProcessList_LostFocus(object sender, RoutedEventArgs e)
        {

        }

        private void lst_ProcessList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking an entry stores its text and runs the single-window move at once,
            // which also hides the process panel.
            if (this.lst_ProcessList.SelectedItem != null)
            {
                this.selectedTitle = this.lst_ProcessList.SelectedItem.ToString();
                this.btn_ChangeItenLocation_Click(null, null);
                
            }
        }
    }
}

/*
 * Switches the drawing overlay between cursor mode, red, green and blue pens, a highlighter, and a
 * custom color chosen from a popup grid, and sets pen width and eraser size. Two pieces of state
 * are kept in step: InkCanvasStatus holds the intended editing mode, pen color name and pen width,
 * and UpdateInkCanvas copies its mode onto inkCanv_draw. CurrentMode holds an integer mode that
 * drives the tray icon and that TopBottomOutSideFunction saves into TempMode, so leaving and
 * re-entering the edge can park and then restore the tool. Every pen handler follows the same
 * order: set the canvas mode to None, copy the strokes to strBuffer and clear them, reconfigure
 * the drawing attributes and buttons, call UpdateInkCanvas, then add the saved strokes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace LightPenIII
{
    public partial class InkPadWindow
    {
        /// <summary>
        /// 進入與離開時恢復成黑筆最細狀態，並檢查畫筆色彩還原
        /// </summary>
        public void TopBottomOutSideFunction()
        {
            #region 若在選取模式，會先關閉選取模式再處理
            // Select mode is ended first, unchecking both select buttons, so the mode checks below
            // see None or Ink rather than Select.
            if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Select)
            {
                btn_Select.IsChecked = btn_SelectHor.IsChecked = false;
                inkCanv_draw.EditingMode = InkCanvasEditingMode.None;
                btn_Mouse_Click(null, null);
            }
            #endregion            

            CloseAllMenu();

            // In whiteboard mode, only the menus are closed; no tool is parked or restored, and
            // the toolbar sync at the end is skipped.
            if (b_WhiteBoardFlag) return;

            // 畫筆離開邊緣，會關閉「螢光筆模式、放大模式」
            if (InkCanvasStatus.EditingMode == InkCanvasEditingMode.Ink && !isDrawing)
            {
                // Only the four named pens record CurrentMode in TempMode. A custom-color pen,
                // whose color name is CustomPen, leaves TempMode as it was, and then restoring
                // follows the default branch.
                if (InkCanvasStatus.CurrentPenColor == EditingModeId.RedPen.ToString())
                {
                    TempMode = CurrentMode;
                }
                else if (InkCanvasStatus.CurrentPenColor == EditingModeId.GreenPen.ToString())
                {
                    TempMode = CurrentMode;
                }
                else if (InkCanvasStatus.CurrentPenColor == EditingModeId.BluePen.ToString())
                {
                    TempMode = CurrentMode;
                }
                else if (InkCanvasStatus.CurrentPenColor == EditingModeId.MarkerPen.ToString())
                {
                    TempMode = CurrentMode;
                }

                // Leaving the edge with ink, not in the middle of a stroke, always drops to cursor
                // mode; TempMode keeps what to restore.
                btn_Mouse_Click(null, null);

            }
            else if (InkCanvasStatus.EditingMode == InkCanvasEditingMode.EraseByPoint && !isDrawing)
            {
                // The eraser is parked by its EditingModeId value rather than by CurrentMode.
                TempMode = (int)EditingModeId.EraseByPoint;
                btn_Mouse_Click(null, null);
            }
            else if (InkCanvasStatus.EditingMode == InkCanvasEditingMode.None && !isDrawing)
            {
                // TempMode 0 means nothing was parked, so the red pen is chosen. The switch below
                // then also reaches its default case and runs the red pen handler a second time.
                if (TempMode == 0)
                {
                    btn_PenRed_Click(null, null);
                    TempMode = 0;
                }

                // Each case restores the parked tool by calling its button handler directly, then
                // resets TempMode to 0, so the next exit starts fresh.
                switch (TempMode)
                {
                    case (int)EditingModeId.RedPen:
                        btn_PenRed_Click(null, null);
                        TempMode = 0;
                        break;
                    case (int)EditingModeId.GreenPen:
                        btn_PenGreen_Click(null, null);
                        TempMode = 0;
                        break;
                    case (int)EditingModeId.BluePen:
                        btn_PenBlue_Click(null, null);
                        TempMode = 0;
                        break;
                    case (int)EditingModeId.MarkerPen:
                        btn_MarkerPen_Click(null, null);
                        TempMode = 0;
                        break;
                    case (int)EditingModeId.EraseByPoint:
                        btn_Eraser_Click(null, null);
                        TempMode = 0;
                        break;
                    default:
                        btn_PenRed_Click(null, null);
                        TempMode = 0;
                        break;
                }

            }
            // Runs after any of the three branches; only the whiteboard early return skips it.
            VToHToolbarSync();
        }

        /// <summary>
        /// Copies InkCanvasStatus.EditingMode onto the canvas for the four modes that are handled;
        /// any other mode leaves the canvas as it is. Button states are then refreshed either way.
        /// </summary>
        public void UpdateInkCanvas()
        {
            switch (InkCanvasStatus.EditingMode)
            {
                case InkCanvasEditingMode.None:  // 游標
                    inkCanv_draw.EditingMode = InkCanvasEditingMode.None;
                    break;

                case InkCanvasEditingMode.Ink:  //  筆
                    inkCanv_draw.EditingMode = InkCanvasEditingMode.Ink;
                    break;

                case InkCanvasEditingMode.Select:
                    inkCanv_draw.EditingMode = InkCanvasEditingMode.Select;
                    break;


                case InkCanvasEditingMode.EraseByPoint:  // 橡皮擦
                    inkCanv_draw.EditingMode = InkCanvasEditingMode.EraseByPoint;
                    break;

                default:
                    break;
            }

            UpdateBtnStatus();
        }

        /// <summary>
        /// Loads a new icon from the application resources on each call. The cases mix values from
        /// EditingMode, ModeList and the literal 9; a mode with no case keeps the current icon.
        /// </summary>
        private void ChangeTrayIcon()
        {
            switch (CurrentMode)
            {
                case (int)EditingMode.Cursor:
                    ni.Icon = new System.Drawing.Icon(Application.GetResourceStream(new Uri("/resources/Icon/NI_Mouse.ico", UriKind.RelativeOrAbsolute)).Stream);
                    break;
                case (int)EditingMode.RedPen:
                    ni.Icon = new System.Drawing.Icon(Application.GetResourceStream(new Uri("/resources/Icon/NI_R_Pen.ico", UriKind.RelativeOrAbsolute)).Stream);
                    break;
                case (int)EditingMode.GreenPen:
                    ni.Icon = new System.Drawing.Icon(Application.GetResourceStream(new Uri("/resources/Icon/NI_G_Pen.ico", UriKind.RelativeOrAbsolute)).Stream);
                    break;
                case (int)EditingMode.BluePen:
                    ni.Icon = new System.Drawing.Icon(Application.GetResourceStream(new Uri("/resources/Icon/NI_B_Pen.ico", UriKind.RelativeOrAbsolute)).Stream);
                    break;
                case (int)EditingMode.MarkerPen:
                    ni.Icon = new System.Drawing.Icon(Application.GetResourceStream(new Uri("/resources/Icon/NI_Y_Pen.ico", UriKind.RelativeOrAbsolute)).Stream);
                    break;
                case (int)EditingMode.JellyPen:
                    ni.Icon = new System.Drawing.Icon(Application.GetResourceStream(new Uri("/resources/Icon/NI_C_Pen.ico", UriKind.RelativeOrAbsolute)).Stream);
                    break;
                case 9:
                    ni.Icon = new System.Drawing.Icon(Application.GetResourceStream(new Uri("/resources/Icon/NI_Shape.ico", UriKind.RelativeOrAbsolute)).Stream);
                    break;
                case (int)ModeList.RemoveObject:
                    ni.Icon = new System.Drawing.Icon(Application.GetResourceStream(new Uri("/resources/Icon/NI_Eraser.ico", UriKind.RelativeOrAbsolute)).Stream);
                    break;

                case (int)ModeList.SelectObject:
                case (int)ModeList.RotateObject:
                    ni.Icon = new System.Drawing.Icon(Application.GetResourceStream(new Uri("/resources/Icon/NI_Select.ico", UriKind.RelativeOrAbsolute)).Stream);
                    break;
                default: break;
            }
        }

        #region 第一層選單按鈕

        /// <summary>
        /// 一般滑鼠游標
        /// </summary>
        private void btn_Mouse_Click(object sender, RoutedEventArgs e)
        {
            // Cursor mode turns off the shape state and disables the canvas. borderImage opacity
            // goes to 0 here, while every pen handler sets it to 0.01; the two values are paired
            // with canvas disabled and canvas enabled.
            CurrentMode = (int)EditingMode.Cursor;
            // Any selection adorner is removed before the mode changes; this guard appears at the
            // start of each toolbar handler.
            if (this.adornerLayer != null)
                adornerLayer.Remove(this.adorner);

            if (ShapeFlag != ShapeType.None)
            {
                // 當前筆覺模式
                ShapeFlag = ShapeType.None;
                ShapeStyle = null;
                isDrawing = false;
                ClickCount = 0;
                DropShape = false;
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.None;
            }

            inkCanv_draw.EditingMode = InkCanvasEditingMode.None;
            InkCanvasStatus.EditingMode = InkCanvasEditingMode.None; // 當前筆覺模式
            inkCanv_draw.IsEnabled = false; //不啟用重疊畫筆蓋面
            borderImage.Opacity = 0;
            UpdateBtnStatus();
            HiddenPopTool();
        }

        /// <summary>
        /// 紅筆
        /// </summary>
        private void btn_PenRed_Click(object sender, RoutedEventArgs e)
        {
            // Canvas input is stopped before the strokes are cleared and rebuilt, so no stroke is
            // begun during the swap.
            inkCanv_draw.EditingMode = InkCanvasEditingMode.None;

            #region 重整 ICV
            // Clone copies the strokes so they survive the Clear and are added back at the end.
            // Strokes already on the canvas keep their own drawing attributes, so the new color
            // does not change them.
            strBuffer = inkCanv_draw.Strokes.Clone();
            inkCanv_draw.Strokes.Clear();
            #endregion

            CurrentMode = (int)EditingMode.RedPen;
            if (this.adornerLayer != null)
                adornerLayer.Remove(this.adorner);

            InkCanvasStatus.CurrentPenColor = EditingModeId.RedPen.ToString();
            InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
            // Width and height both take the stored pen width, giving a round tip of that size;
            // the highlighter handler writes to this stored width.
            inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = InkCanvasStatus.CurrentPenWidth;            
            inkCanv_draw.DefaultDrawingAttributes.StylusTip = StylusTip.Ellipse;
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor = Color.FromRgb(255, 0, 0);


            //螢光筆特例           
            if (inkCanv_draw.DefaultDrawingAttributes.IsHighlighter == true)
                btn_MarkerPen.IsChecked = true;
            else
                btn_MarkerPen.IsChecked = false;

            // If a shape tool was active, its state is dropped so that picking a pen always
            // returns to freehand ink.
            if (ShapeFlag != ShapeType.None)
            {
                // 當前筆覺模式
                ShapeFlag = ShapeType.None;
                ShapeStyle = null;
                isDrawing = false;
                ClickCount = 0;
                DropShape = false;
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
                btn_PenRed.IsChecked = true;
            }

            inkCanv_draw.IsEnabled = true; // 啟用重疊畫筆蓋面
            borderImage.Opacity = 0.01;
            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);

            // Pads widths below 10 to two digits so the label matches the width buttons' text, for
            // example 4 gives "04" and 10 gives "10".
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

            #region 重整 ICV
            // Strokes.Add with the whole saved collection brings back every stroke removed at the
            // start of the handler.
            inkCanv_draw.Strokes.Add(strBuffer);
            #endregion            

            HiddenPopTool();
        }

        /// <summary>
        /// 綠筆
        /// </summary>
        private void btn_PenGreen_Click(object sender, RoutedEventArgs e)
        {
            // Same sequence as the red pen, differing only in color (0,255,0), mode value and
            // which shape button is checked.
            inkCanv_draw.EditingMode = InkCanvasEditingMode.None;

            #region 重整 ICV
            strBuffer = inkCanv_draw.Strokes.Clone();
            inkCanv_draw.Strokes.Clear();
            #endregion

            CurrentMode = (int)EditingMode.GreenPen;

            if (this.adornerLayer != null)
                adornerLayer.Remove(this.adorner);

            InkCanvasStatus.CurrentPenColor = EditingModeId.GreenPen.ToString();
            InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
            inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = InkCanvasStatus.CurrentPenWidth;            
            inkCanv_draw.DefaultDrawingAttributes.StylusTip = StylusTip.Ellipse;
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor = Color.FromRgb(0, 255, 0);


            //螢光筆特例            
            if (inkCanv_draw.DefaultDrawingAttributes.IsHighlighter == true)
                btn_MarkerPen.IsChecked = true;
            else
                btn_MarkerPen.IsChecked = false;

            if (ShapeFlag != ShapeType.None)
            {
                // 當前筆覺模式
                ShapeFlag = ShapeType.None;
                ShapeStyle = null;
                isDrawing = false;
                ClickCount = 0;
                DropShape = false;
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
                btn_PenGreen.IsChecked = true;
            }

            inkCanv_draw.IsEnabled = true; // 啟用重疊畫筆蓋面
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

            #region 重整 ICV
            inkCanv_draw.Strokes.Add(strBuffer);
            #endregion

            HiddenPopTool();
        }

        /// <summary>
        /// 藍筆
        /// </summary>
        private void btn_PenBlue_Click(object sender, RoutedEventArgs e)
        {
            // Same sequence as the red pen with color (0,0,255); this handler does not touch the
            // marker button's checked state.
            inkCanv_draw.EditingMode = InkCanvasEditingMode.None;

            #region 重整 ICV
            strBuffer = inkCanv_draw.Strokes.Clone();
            inkCanv_draw.Strokes.Clear();
            #endregion                  

            CurrentMode = (int)EditingMode.BluePen;

            if (this.adornerLayer != null)
                adornerLayer.Remove(this.adorner);

            InkCanvasStatus.CurrentPenColor = EditingModeId.BluePen.ToString();
            InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
            inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = InkCanvasStatus.CurrentPenWidth;            
            inkCanv_draw.DefaultDrawingAttributes.StylusTip = StylusTip.Ellipse;
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor = Color.FromRgb(0, 0, 255);

            if (ShapeFlag != ShapeType.None)
            {
                // 當前筆覺模式
                ShapeFlag = ShapeType.None;
                ShapeStyle = null;
                isDrawing = false;
                ClickCount = 0;
                DropShape = false;
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
                btn_PenBlue.IsChecked = true;
            }

            inkCanv_draw.IsEnabled = true; // 啟用重疊畫筆蓋面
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

            #region 重整 ICV
            inkCanv_draw.Strokes.Add(strBuffer);
            #endregion      

            HiddenPopTool();
        }

        /// <summary>
        /// 螢光筆
        /// </summary>
        private void btn_MarkerPen_Click(object sender, RoutedEventArgs e)
        {           
                // Switches to a translucent yellow highlighter: alpha 70 of 255, with a 5-wide by
                // 20-tall tip. The label shows "20", the tip height, rather than the stored pen
                // width.
                inkCanv_draw.EditingMode = InkCanvasEditingMode.None;

                #region 重整 ICV
                strBuffer = inkCanv_draw.Strokes.Clone();
                inkCanv_draw.Strokes.Clear();
                #endregion

                CurrentMode = (int)EditingMode.MarkerPen;

                if (this.adornerLayer != null)
                    adornerLayer.Remove(this.adorner);

                // The width is saved before it is overwritten below, so the last normal pen width
                // is kept in InkCanvasStatus. A highlighter's width is not a pen width, so it is
                // not saved.
                if (!inkCanv_draw.DefaultDrawingAttributes.IsHighlighter)
                    InkCanvasStatus.CurrentPenWidth = inkCanv_draw.DefaultDrawingAttributes.Width;
                InkCanvasStatus.CurrentPenColor = EditingModeId.MarkerPen.ToString();
                // IsHighlighter is set only after the width-saving check above, so that check
                // still sees the previous pen type.
                inkCanv_draw.DefaultDrawingAttributes.IsHighlighter = true;
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
                inkCanv_draw.DefaultDrawingAttributes.Color = currColor = Color.FromArgb(70, 255, 255, 0);
                inkCanv_draw.DefaultDrawingAttributes.Width = 5;
                inkCanv_draw.DefaultDrawingAttributes.Height = 20;

                //橡皮擦優化成螢光筆是 80
                inkCanv_draw.EraserShape = new RectangleStylusShape(80, 80);

                if (ShapeFlag != ShapeType.None)
                {
                    // 當前筆覺模式
                    ShapeFlag = ShapeType.None;
                    ShapeStyle = null;
                    isDrawing = false;
                    ClickCount = 0;
                    DropShape = false;
                    InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;

                    btn_MarkerPen.IsChecked = true;
                    btn_MarkerPenHor.IsChecked = true;
                }

                inkCanv_draw.IsEnabled = true; // 啟用重疊畫筆蓋面
                borderImage.Opacity = 0.01;
                btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
                btn_PenWidth_text.Text = "20";

                btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
                btn_PenWidth_textHor.Text = "20";

                UpdateInkCanvas();

                #region 重整 ICV
                inkCanv_draw.Strokes.Add(strBuffer);
                #endregion          

                HiddenPopTool();            
        }

        /// <summary>
        /// 按下「筆寬」後，會出現「筆寬」選單
        /// </summary>
        private void btn_PenWidth_Click(object sender, RoutedEventArgs e)
        {
            //出現筆寬選單的時候要把以往出現的筆工具選單關閉掉
            if (IsEditorBarOpen == true || IsMediaEditorBarOpen == true || popDrawingTool.IsOpen == true || popDrawingToolHor.IsOpen == true)
            {
                popEditorBar.Visibility = popMediaEditorBar.Visibility = popEditorBarHor.Visibility = EditorbarRealBorder.Visibility = MediaEditorbarRealBorder.Visibility = EditorbarRealBorderHor.Visibility = EditorbarFakeBorder.Visibility = MediaEditorbarFakeBorder.Visibility = EditorbarFakeBorderHor.Visibility = System.Windows.Visibility.Hidden;
                btn_EditorBar.IsChecked = btn_MediaPlayerBar.IsChecked = btn_EditorBarHor.IsChecked = false;
                IsEditorBarOpen = IsMediaEditorBarOpen = popDrawingTool.IsOpen = popDrawingToolHor.IsOpen = false;
            }
            // TimerClock is stopped whenever the width popup is toggled.
            TimerClock.Stop();

            // The horizontal toolbar being visible chooses the horizontal popup; otherwise the
            // vertical popup is used.
            if (ToolbarRealBorderHor.IsVisible)
            {
                //水平
                if (popWidthHor.IsOpen == false)
                {
                    popWidthHor.IsOpen = true;
                    // Places the popup 2.5 button widths to the left and half a button height up.
                    // For example, a 40-wide, 30-tall button gives offsets of -100 and -15.
                    popWidthHor.HorizontalOffset = -(btn_PenWidthHor.Width + btn_PenWidthHor.Width * 1 + btn_PenWidthHor.Width * 0.5);
                    popWidthHor.VerticalOffset = -(btn_PenWidthHor.Height * 0.5);
                }
                else
                {
                    popWidthHor.IsOpen = false;
                }


                createGridOfColorHor();

            }
            else
            {
                if (popWidth.IsOpen == false)
                {
                    popWidth.IsOpen = true;
                    // The vertical popup opens on the side away from the screen edge where the
                    // toolbar sits. When it opens to the right, the offset of 161 is applied on
                    // every system except one that GetOsInfo reports as "XP".
                    if (ToolbarRealBorder.HorizontalAlignment == System.Windows.HorizontalAlignment.Right)
                    {
                        popWidth.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        popWidth.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    }
                    else
                    {
                        popWidth.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                        popWidth.VerticalAlignment = System.Windows.VerticalAlignment.Top;

                        GetOsInfo go = new GetOsInfo();
                        if (go.getOSLegacy() != "XP")
                        {
                            popWidth.HorizontalOffset = 161;
                        }
                    }
                }
                else
                {
                    popWidth.IsOpen = false;
                }


                // The color grid is rebuilt on every toggle, including when the popup closes.
                createGridOfColor();
            }


            // Both position-adjust timers are started whichever popup was toggled.
            toolPositionAdjustClock.IsEnabled = true;
            toolPositionAdjustClock.Start();
            toolHorPositionAdjustClock.IsEnabled = true;
            toolHorPositionAdjustClock.Start();
        }

        /// <summary>
        /// 關閉顯示「筆寬」選單
        /// </summary>
        private void txtPopWidthClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            popWidth.IsOpen = false;
            popWidthHor.IsOpen = false;
            UpdateBtnStatus();
        }

        /// <summary>
        /// Fills the vertical grid with 18 buttons: five grays from white to black, then 13 fully
        /// saturated hues. Children are cleared first, so repeated calls do not stack buttons or
        /// Click handlers.
        /// </summary>
        private void createGridOfColor()
        {
            if (this.adornerLayer != null)
                adornerLayer.Remove(this.adorner);

            ugColors.Children.Clear();
            AddColor(Colors.White);
            AddColor(Color.FromRgb(192, 192, 192));
            AddColor(Color.FromRgb(128, 128, 128));
            AddColor(Color.FromRgb(64, 64, 64));
            AddColor(Color.FromRgb(0, 0, 0));
            int numColors = 13;
            for (int i = 0; i < numColors; i++)
            {
                // Hue steps are 0.9/12 = 0.075, from 0 up to 0.9. The range stops short of 1.0,
                // which would repeat red, so i = 12 gives magenta-pink.
                double hue = 0.9 * i / (numColors - 1);
                Color color = HsvToColor(hue, 1, 1);
                AddColor(color);
            }
        }

        /// <summary>
        /// Same palette as createGridOfColor, built into the horizontal grid through AddColorHor.
        /// </summary>
        private void createGridOfColorHor()
        {
            if (this.adornerLayer != null)
                adornerLayer.Remove(this.adorner);

            ugColorsHor.Children.Clear();
            AddColorHor(Colors.White);
            AddColorHor(Color.FromRgb(192, 192, 192));
            AddColorHor(Color.FromRgb(128, 128, 128));
            AddColorHor(Color.FromRgb(64, 64, 64));
            AddColorHor(Color.FromRgb(0, 0, 0));
            int numColors = 13;
            for (int i = 0; i < numColors; i++)
            {
                double hue = 0.9 * i / (numColors - 1);
                Color color = HsvToColor(hue, 1, 1);
                AddColorHor(color);
            }
        }

        /// <summary>
        /// 參考文獻： 色彩系統 Wiki：http://en.wikipedia.org/wiki/HSL_and_HSV
        /// </summary>
        public static Color HsvToColor(double hue, double sat, double val)
        {
            double r = 0.0, g = 0.0, b = 0.0;

            // With zero saturation, every channel equals val, which gives the grays.
            if (sat == 0)
            {
                r = g = b = val;
            }
            else
            {
                // Hue 1.0 would make i = 6, which has no case, so it is wrapped to 0, the same
                // red.
                if (hue == 1.0) hue = 0.0;

                hue *= 6.0;

                int i;
                double f, p, q, t;

                i = (int)Math.Floor(hue); // 0~5
                f = hue - i; // 0.0~1.0

                p = val * (1 - sat); // 0.0

                q = val * (1 - (sat * f)); // 1.0~0.0

                t = val * (1 - sat * (1 - f)); // 0.0~1.0

                // A hue above 1.0 or below 0 gives an i outside 0..5; the default case then leaves
                // r, g and b at 0, so the result is black.
                switch (i) // i = 0~5
                {
                    case 0:
                        r = val; g = t; b = p;
                        break;
                    case 1:
                        r = q; g = val; b = p;
                        break;
                    case 2:
                        r = p; g = val; b = t;
                        break;
                    case 3:
                        r = p; g = q; b = val;
                        break;
                    case 4:
                        r = t; g = p; b = val;
                        break;
                    case 5:
                        r = val; g = p; b = q;
                        break;

                    default:
                        break;
                }
            }

            return Color.FromRgb(
                (byte)(r * byte.MaxValue),
                (byte)(g * byte.MaxValue),
                (byte)(b * byte.MaxValue));
        }

        /// <summary>
        /// The button's background brush is the only place the color is stored; b_Click reads it
        /// back from the sender.
        /// </summary>
        void AddColor(Color c)
        {
            Button b = new Button();
            b.Background = new SolidColorBrush(c);
            b.Foreground = Brushes.Transparent;
            b.BorderBrush = Brushes.Transparent;
            b.Click += new RoutedEventHandler(b_Click);
            ugColors.Children.Add(b);
        }

        /// <summary>
        /// Same as AddColor, but with a fixed height of 31 for the horizontal grid's layout.
        /// </summary>
        void AddColorHor(Color c)
        {
            Button b = new Button();
            b.Height = 31;
            b.Background = new SolidColorBrush(c);
            b.Foreground = Brushes.Transparent;
            b.BorderBrush = Brushes.Transparent;
            b.Click += new RoutedEventHandler(b_Click);
            ugColorsHor.Children.Add(b);
        }

        /// <summary>
        /// Picking a grid color switches to the custom pen. The color name becomes CustomPen, so
        /// TopBottomOutSideFunction will not park this tool in TempMode.
        /// </summary>
        void b_Click(object sender, RoutedEventArgs e)
        {
            #region 重整 ICV
            strBuffer = inkCanv_draw.Strokes.Clone();
            inkCanv_draw.Strokes.Clear();
            #endregion

            CurrentMode = (int)EditingMode.JellyPen;

            //關閉滑鼠勾子，不然會有錯
            MouseHook.UnhookWindowsHookEx(MouseHook._hookID);

            if (this.adornerLayer != null)
                adornerLayer.Remove(this.adorner);

            // The cast assumes the sender is one of the grid buttons, whose background is always a
            // SolidColorBrush.
            SolidColorBrush scb = (SolidColorBrush)(sender as Button).Background;
            currColor = scb.Color;
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor;

            btn_PenWidth_Icon.Background = new SolidColorBrush(currColor);
            btn_PenWidth_IconHor.Background = new SolidColorBrush(currColor);

            InkCanvasStatus.CurrentPenColor = EditingModeId.CustomPen.ToString();

            // If the highlighter is active, it keeps its 5-by-20 tip and only its color changes,
            // now taking the chosen color's full alpha. Otherwise the stored pen width and a round
            // tip are applied.
            if (inkCanv_draw.DefaultDrawingAttributes.IsHighlighter == true)
            {
                inkCanv_draw.DefaultDrawingAttributes.Width = 5;
                inkCanv_draw.DefaultDrawingAttributes.Height = 20;

                btn_PenWidth_text.Text = "20";
                btn_PenWidth_textHor.Text = "20";
            }
            else
            {
                inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = InkCanvasStatus.CurrentPenWidth;
                inkCanv_draw.DefaultDrawingAttributes.StylusTip = StylusTip.Ellipse;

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
            }

            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);

            // While a shape tool is active, DrawShape is called again with the same shape, so it
            // can take up the newly chosen color.
            if (ShapeFlag != ShapeType.None)
            {
                DrawShape(ShapeFlag);
            }

            // Ink is set both in InkCanvasStatus and on the canvas directly, and the width popups
            // are closed, so the chosen color is ready for drawing right away.
            InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
            inkCanv_draw.EditingMode = InkCanvasEditingMode.Ink;
            inkCanv_draw.IsEnabled = true; // 啟用重疊畫筆蓋面
            borderImage.Opacity = 0.01;
            popWidth.IsOpen = false;
            popWidthHor.IsOpen = false;

            UpdateInkCanvas();

            #region 重整 ICV
            inkCanv_draw.Strokes.Add(strBuffer);
            #endregion
        }



        /// <summary>
        /// Each size button's text chooses the width: "02" to "10" map to 2 to 10, and any other
        /// text falls back to 2 while the label still shows that text.
        /// </summary>
        private void btnPenSize(object sender, RoutedEventArgs e)
        {
            #region 重整 ICV
            strBuffer = inkCanv_draw.Strokes.Clone();
            inkCanv_draw.Strokes.Clear();
            #endregion

            //筆寬定義區域公共化
            #region 
            Button btn = e.Source as Button;
            switch (btn.Content.ToString())
            {
                case "02":
                    inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = 2;
                    break;
                case "04":
                    inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = 4;
                    break;
                case "06":
                    inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = 6;
                    break;
                case "08":
                    inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = 8;
                    break;
                case "10":
                    inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = 10;
                    break;
                default:
                    inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = 2;
                    break;
            }

            btn_PenWidth_text.Text = btn.Content.ToString();
            btn_PenWidth_textHor.Text = btn.Content.ToString();
            // Storing the width in InkCanvasStatus makes later pen switches reuse it. If the
            // highlighter is active, its tip also becomes n by n, and the next pen choice starts
            // from n.
            InkCanvasStatus.CurrentPenWidth = inkCanv_draw.DefaultDrawingAttributes.Height = inkCanv_draw.DefaultDrawingAttributes.Width;

            inkCanv_draw.EditingMode = InkCanvasEditingMode.None;

            // The eraser is four times the pen width; for example, width 6 gives a 24-by-24
            // eraser.
            inkCanv_draw.EraserShape = new RectangleStylusShape(InkCanvasStatus.CurrentPenWidth * 4, InkCanvasStatus.CurrentPenWidth * 4);

            // If a shape tool is active, DrawShape is called again with the current shape after
            // the size change.
            if (ShapeFlag != ShapeType.None)
            {
                DrawShape(ShapeFlag);
            }

            popWidth.IsOpen = false;
            popWidthHor.IsOpen = false;

            // The canvas was set to None above; UpdateInkCanvas restores the mode from
            // InkCanvasStatus, so the tool that was active before is kept.
            UpdateInkCanvas();

            #endregion

            #region 重整 ICV
            inkCanv_draw.Strokes.Add(strBuffer);
            #endregion

        }

        /// <summary>
        /// 若使用者自行按「取色計」，會顯示取色計選單
        /// </summary>
        private void btn_PenColor_Click(object sender, RoutedEventArgs e)
        {
        }

        private void txtpopColorClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        #endregion
    }
}

/*
 * Turns a shape chosen in the drawing-tool popup into ink on inkCanv_draw, and handles copy,
 * paste, undo and redo for that canvas. A shape button handler sets ShapeFlag and calls DrawShape,
 * which maps the flag to the ShapeStyle string, sets InkCanvasStatus.EditingMode to None and
 * closes the popups. When the mouse is released while isDrawing is set and ClickCount is 1,
 * OnMouseUp clears the preview elements from inkCanv_shape. It then builds stylus points from
 * ptCenter and the release point according to ShapeStyle and adds one stroke drawn with the
 * canvas's default pen. DrawingToolReset clears the same shared fields (ClickCount, ShapeStyle,
 * isDrawing, DropShape) when a shape is abandoned part way through.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using LightPenIII.LightPenUtil;
using LightPenIII.LightPenUtil.UI.Controller.CommandPattern;
using Point = System.Windows.Point;
using MessageBox = System.Windows.MessageBox;

namespace LightPenIII
{
    /// <summary>
    /// Interaction logic for InkPadWindow.xaml
    /// </summary>
    public partial class InkPadWindow : Window
    {
        #region constructor:
        #region main part:
        /// <summary>
        /// Commits the previewed shape; pt is taken relative to inkCanv_draw so the stroke lands in
        /// the canvas's own coordinates. Only a left-button release with ClickCount at 1 commits a
        /// shape; any other release only closes menus and runs the base handler.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs args)
        {
            CloseAllMenu();
            base.OnMouseUp(args);
            Point pt = args.GetPosition(inkCanv_draw);
          
            if (isDrawing)
            {
                if (args.ChangedButton == MouseButton.Left && ClickCount == 1)
                {
                    // The preview elements and the two markers are taken off the overlay canvas
                    // and the overlay is hidden, so after this release only the real ink stroke is
                    // left on screen.
                    this.inkCanv_shape.Children.Remove(ShapeCenter);
                    this.inkCanv_shape.Children.Remove(SecondptE);
                    this.inkCanv_shape.Children.Remove(elips);
                    this.inkCanv_shape.Children.Remove(rectangle);
                    this.inkCanv_shape.Children.Remove(triangle01);
                    this.inkCanv_shape.Children.Remove(triangle02);
                    this.inkCanv_shape.Children.Remove(line);
                    this.inkCanv_shape.Visibility = Visibility.Hidden;
                    // Resetting ClickCount to 0 makes the next press start a new shape rather than
                    // finish this one.
                    ClickCount = 0;
                   
                    // StylusPoint is a struct, so this one variable can be reused in the ellipse
                    // loop: each Add stores a copy of its current X and Y.
                    StylusPoint point=new StylusPoint();
                    StylusPointCollection points = new StylusPointCollection();

                    double a = 0;
                    double b = 0;
                    double cx = 0;
                    double cy = 0;

                    switch (ShapeStyle)
                    {
                        case "Ellipse":
                            a = dRadiusX;
                            b = dRadiusY;
                            // The ellipse centre is moved from ptCenter by the radii toward the
                            // release point, so ptCenter acts as a corner of the bounding box, not
                            // as the centre. Example: ptCenter (100,100), release (40,60),
                            // dRadiusX 30, dRadiusY 20 takes this first branch and gives a centre
                            // of (70,80). If either coordinate of the release point equals
                            // ptCenter, none of the first three tests holds and the final branch
                            // is used.
                            if (ptCenter.X > pt.X && ptCenter.Y > pt.Y)
                            {
                                a = dRadiusX;
                                b = dRadiusY;
                                cx = ptCenter.X - a;
                                cy = ptCenter.Y - b;
                            }
                            else if (ptCenter.X < pt.X && ptCenter.Y > pt.Y)
                            {
                                a = dRadiusX;
                                b = dRadiusY;
                                cx = ptCenter.X + a;
                                cy = ptCenter.Y - b;
                            }
                            else if (ptCenter.X > pt.X && ptCenter.Y < pt.Y)
                            {
                                a = dRadiusX;
                                b = dRadiusY;
                                cx = ptCenter.X - a;
                                cy = ptCenter.Y + b;
                            }
                            else
                            {
                                a = dRadiusX;
                                b = dRadiusY;
                                cx = ptCenter.X + a;
                                cy = ptCenter.Y + b;
                            }

                            // The angle is i·2π/359, so i=0 gives (cx+a, cy) and i=359 gives
                            // exactly 2π, which returns to the same point and closes the outline
                            // with 360 samples. Subtracting the sine term draws on a screen whose
                            // Y axis grows downward.
                            for (int i = 0; i < 360; i++)
                            {
                                double angle = (Math.PI * 2) * (i) / (360 - 1);
                                point.X = cx + Math.Cos(angle) * a;
                                point.Y = cy - Math.Sin(angle) * b;
                                points.Add(point);
                                
                            }
                            // The ellipse gets its own attributes at the default pen height and
                            // width, as the other shapes do.
                            DrawingAttributes attri = new DrawingAttributes();
                            attri.Height = inkCanv_draw.DefaultDrawingAttributes.Height;
                            attri.Width = inkCanv_draw.DefaultDrawingAttributes.Width;
                            attri.Color = inkCanv_draw.DefaultDrawingAttributes.Color;
                            attri.IsHighlighter = inkCanv_draw.DefaultDrawingAttributes.IsHighlighter;
                            Stroke circles = new Stroke(points, attri);
                            inkCanv_draw.Strokes.Add(circles);
                            break;
                        case "Rectangle":
                            // Five points trace the box with opposite corners ptCenter and pt, and
                            // the first corner is repeated to close it. Example: ptCenter (10,10),
                            // pt (50,30) gives (10,10), (10,30), (50,30), (50,10), (10,10).
                            points.Add(new StylusPoint(ptCenter.X, ptCenter.Y));
                            points.Add(new StylusPoint(ptCenter.X, pt.Y));
                            points.Add(new StylusPoint(pt.X, pt.Y));
                            points.Add(new StylusPoint(pt.X, ptCenter.Y));
                            points.Add(new StylusPoint(ptCenter.X, ptCenter.Y));
                            Stroke rectangles = new Stroke(points);
                            // A Stroke built without attributes gets its own DrawingAttributes.
                            // Copying the canvas defaults onto it makes the shape match the
                            // current pen colour, size and highlighter setting.
                            rectangles.DrawingAttributes.Color = inkCanv_draw.DefaultDrawingAttributes.Color;
                            rectangles.DrawingAttributes.Height = inkCanv_draw.DefaultDrawingAttributes.Height;
                            rectangles.DrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Width;
                            rectangles.DrawingAttributes.IsHighlighter = inkCanv_draw.DefaultDrawingAttributes.IsHighlighter;
                            inkCanv_draw.Strokes.Add(rectangles);
                            break;

                        case "Triangle":
                            // Right triangle with its right angle at (ptCenter.X, pt.Y). Example:
                            // ptCenter (10,10), pt (50,30) gives (10,10), (50,30), (10,30), and
                            // back to (10,10).
                            points.Add(new StylusPoint(ptCenter.X, ptCenter.Y));
                            points.Add(new StylusPoint(pt.X, pt.Y));
                            points.Add(new StylusPoint(ptCenter.X, pt.Y));
                            points.Add(new StylusPoint(ptCenter.X, ptCenter.Y));
                            Stroke triangles = new Stroke(points);
                            triangles.DrawingAttributes.Color = inkCanv_draw.DefaultDrawingAttributes.Color;
                            triangles.DrawingAttributes.Height = inkCanv_draw.DefaultDrawingAttributes.Height;
                            triangles.DrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Width;
                            triangles.DrawingAttributes.IsHighlighter = inkCanv_draw.DefaultDrawingAttributes.IsHighlighter;
                            inkCanv_draw.Strokes.Add(triangles);
                            break;
                        case "Triangle_02":
                            // Isosceles triangle whose apex is the midpoint of the top edge of the
                            // dragged box. Example: ptCenter (10,10), pt (50,30) gives apex
                            // (30,10), then (50,30), (10,30), and back to (30,10).
                            points.Add(new StylusPoint(ptCenter.X + (pt.X - ptCenter.X) / 2, ptCenter.Y));
                            points.Add(new StylusPoint(pt.X, pt.Y));
                            points.Add(new StylusPoint(ptCenter.X, pt.Y));
                            points.Add(new StylusPoint(ptCenter.X + (pt.X - ptCenter.X) / 2, ptCenter.Y));
                            Stroke triangles_02 = new Stroke(points);
                            triangles_02.DrawingAttributes.Color = inkCanv_draw.DefaultDrawingAttributes.Color;
                            triangles_02.DrawingAttributes.Height = inkCanv_draw.DefaultDrawingAttributes.Height;
                            triangles_02.DrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Width;
                            triangles_02.DrawingAttributes.IsHighlighter = inkCanv_draw.DefaultDrawingAttributes.IsHighlighter;
                            inkCanv_draw.Strokes.Add(triangles_02);
                            break;
                        case "Line":
                            // A straight line needs only its two end points: the press point and
                            // the release point.
                            points.Add(new StylusPoint(ptCenter.X, ptCenter.Y));
                            points.Add(new StylusPoint(pt.X, pt.Y));
                            Stroke lines = new Stroke(points);
                            lines.DrawingAttributes.Color = inkCanv_draw.DefaultDrawingAttributes.Color;
                            lines.DrawingAttributes.Height = inkCanv_draw.DefaultDrawingAttributes.Height;
                            lines.DrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Width;
                            lines.DrawingAttributes.IsHighlighter = inkCanv_draw.DefaultDrawingAttributes.IsHighlighter;
                            inkCanv_draw.Strokes.Add(lines);
                            break;
                        // An unmatched ShapeStyle, such as null after DrawingToolReset, adds no
                        // stroke, but the state below is still restored.
                        default:
                            break;
                    }
                    // Ends the drawing gesture: both toolbars take mouse hits again, and releasing
                    // capture stops the window from receiving all mouse input.
                    isDrawing = false;

                    mainToolbar.IsHitTestVisible = true;//toolbar
                    popEditorBar.IsHitTestVisible = true;//extra toolbar

                    this.ReleaseMouseCapture();
                }
            }
         }

        /// <summary>
        /// After any mouse-up on the ink canvas, removes the adorner if an adorner layer exists,
        /// closes open menus and increments _editingOperationCount.
        /// </summary>
        private void inkCanv_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (null != adornerLayer)
            {
                adornerLayer.Remove(adorner);
            }
            CloseAllMenu();
            _editingOperationCount++;
        }
        #endregion
        #endregion
        #region inner methods:
        /// <summary>
        /// Acts only when ClickCount is non-zero, that is, when a shape has been started but not
        /// finished. It removes the preview elements and clears ShapeStyle, isDrawing and
        /// DropShape. It restores the canvas editing mode saved in InkCanvasStatus and unchecks
        /// both drawing-tool buttons.
        /// </summary>
        private void DrawingToolReset()
        {
            if (ClickCount != 0)
            {
                ClickCount = 0;
                this.inkCanv_shape.Children.Remove(elips);
                this.inkCanv_shape.Children.Remove(rectangle);
                this.inkCanv_shape.Children.Remove(triangle01);
                this.inkCanv_shape.Children.Remove(triangle02);
                this.inkCanv_shape.Children.Remove(line);
                this.inkCanv_shape.Children.Remove(ShapeCenter);
                this.inkCanv_shape.Children.Remove(SecondptE);
                ShapeStyle = null;
                isDrawing = false;
                DropShape = false;
                inkCanv_draw.EditingMode = InkCanvasStatus.EditingMode;
                btn_DrawingTool.IsChecked = false;
                btn_DrawingToolHor.IsChecked = false;
            }
        }
        /// <summary>
        /// Opens or closes the shape popup for whichever toolbar orientation is showing. Before
        /// that it collapses any open editor or media bars and width popups, stops TimerClock and
        /// sets the pen to a round tip at the current width.
        /// </summary>
        private void btn_DrawingTool_Click(object sender, RoutedEventArgs e)
        {
            if (IsEditorBarOpen || IsMediaEditorBarOpen || popWidth.IsOpen || popWidthHor.IsOpen)
            {
                // The chained assignment is evaluated right to left, so every listed border and
                // bar ends up Collapsed; the names repeated in the chain are simply assigned
                // again.
                popEditorBar.Visibility = popMediaEditorBar.Visibility = popEditorBarHor.Visibility 
                = EditorbarRealBorder.Visibility = MediaEditorbarRealBorder.Visibility = EditorbarRealBorderHor.Visibility
                = MediaEditorbarRealBorder.Visibility = popMediaEditorBar.Visibility = MediaEditorbarRealBorderHor.Visibility
                = MediaEditorbarFakeBorderHor.Visibility = MediaEditorbarFakeBorderHor.Visibility = EditorbarFakeBorder.Visibility
                = MediaEditorbarFakeBorder.Visibility = EditorbarFakeBorderHor.Visibility = MediaEditorbarFakeBorder.Visibility = Visibility.Collapsed;

                btn_EditorBar.IsChecked = false;
                btn_MediaPlayerBar.IsChecked = false;

                btn_EditorBarHor.IsChecked = false;
                btn_MediaPlayerBarHor.IsChecked = false;

                IsEditorBarOpen = false;
                IsMediaEditorBarOpen = false;

                popWidth.IsOpen = false;
                popWidthHor.IsOpen = false;
            }
            CurrentMode = 9;//show pencil cursor
            TimerClock.Stop();

            // Width and height both take CurrentPenWidth, so the ellipse tip draws a round line of
            // uniform thickness.
            inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = InkCanvasStatus.CurrentPenWidth;
            inkCanv_draw.DefaultDrawingAttributes.StylusTip = StylusTip.Ellipse;

            ///////Hor
            if (ToolbarRealBorderHor.IsVisible)
            {
                if (popDrawingToolHor.IsOpen == false)
                {
                    popDrawingToolHor.IsOpen = true;
                    // The horizontal popup is placed 2.5 button widths to the left and 3 button
                    // heights above its anchor. Example: a 40×40 button gives offsets of -100 and
                    // -120.
                    popDrawingToolHor.HorizontalOffset = -(btn_DrawingToolHor.Width + btn_DrawingToolHor.Width + btn_DrawingToolHor.Width * 0.5);
                    popDrawingToolHor.VerticalOffset = -(btn_DrawingToolHor.Height + btn_DrawingToolHor.Height + btn_DrawingToolHor.Height);
                }
                else
                {
                    popDrawingToolHor.IsOpen = false;
                }
            }
            else
            {
                if (popDrawingTool.IsOpen == false)
                {
                    popDrawingTool.IsOpen = true;
                    popDrawingTool.VerticalOffset = -btn_DrawingTool.ActualHeight;
                    // The popup opens on the side away from the toolbar's screen edge. The fixed
                    // 192 horizontal offset applies only when getOSLegacy does not report "XP".
                    if (ToolbarFakeBorder.HorizontalAlignment == HorizontalAlignment.Right)
                    {
                        popDrawingTool.HorizontalAlignment = HorizontalAlignment.Left;
                        popDrawingTool.VerticalAlignment = VerticalAlignment.Top;
                    }
                    else
                    {
                        popDrawingTool.HorizontalAlignment = HorizontalAlignment.Right;
                        popDrawingTool.VerticalAlignment = VerticalAlignment.Top;
                        GetOsInfo osInfo = new GetOsInfo();
                        if (osInfo.getOSLegacy() != "XP")
                        {
                            popDrawingTool.HorizontalOffset = 192;
                        }
                    }
                }
                else
                {
                    popDrawingTool.IsOpen = false;
                    popDrawingToolHor.IsOpen = false;
                }

            }

            if (!DropShape)
            {//check if drawing tool drop list has been clicked or not. If yes or current pen status is drawing shape, stay drawing tool button checked.
                btn_DrawingTool.IsChecked = false;
            }

            // When the ink canvas is disabled, the mouse button stays checked so the toolbar shows
            // mouse mode.
            if (inkCanv_draw.IsEnabled == false)
            {
                btn_Mouse.IsChecked = true;
            }

            // Both position-adjust clocks are enabled and restarted, whichever orientation was
            // handled above.
            toolPositionAdjustClock.IsEnabled = true;
            toolPositionAdjustClock.Start();

            toolHorPositionAdjustClock.IsEnabled = true;
            toolHorPositionAdjustClock.Start();
        }

        /// <summary>
        /// Closes both drawing-tool popups and refreshes the button states.
        /// </summary>
        private void txtPopDrawingToolClose_MouseDown(object sender, MouseButtonEventArgs e)
        {
            popDrawingTool.IsOpen = false;
            popDrawingToolHor.IsOpen = false;
            UpdateBtnStatus();
        }
        /// <summary>
        /// Each shape button follows the same sequence; ShapeFlag 1 selects the ellipse.
        /// Highlighter mode is switched off before DrawShape, and the colour is then reset to
        /// currColor. The width label is padded to two digits, so 5 shows as "05" and 12 shows as
        /// "12".
        /// </summary>
        private void btn_DrawCircle(object sender, RoutedEventArgs e)
        {
            ShapeFlag = 1;
            inkCanv_draw.DefaultDrawingAttributes.IsHighlighter = false;
            DrawShape(ShapeFlag);
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor;
            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            if (InkCanvasStatus.CurrentPenWidth < 10)
            {
                btn_PenWidth_text.Text = "0" + InkCanvasStatus.CurrentPenWidth;
                btn_PenWidth_textHor.Text = "0" + InkCanvasStatus.CurrentPenWidth;
            }
            else
            {
                btn_PenWidth_text.Text = InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = InkCanvasStatus.CurrentPenWidth.ToString();
            }
            UpdateBtnStatus();
        }

        /// <summary>
        /// Same sequence as the ellipse button with ShapeFlag 2, which DrawShape maps to
        /// "Rectangle".
        /// </summary>
        private void btn_DrawRectangle(object sender, RoutedEventArgs e)
        {
            ShapeFlag = 2;
            inkCanv_draw.DefaultDrawingAttributes.IsHighlighter = false;
            DrawShape(ShapeFlag);
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor;
            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            if (InkCanvasStatus.CurrentPenWidth < 10)
            {
                btn_PenWidth_text.Text = "0" + InkCanvasStatus.CurrentPenWidth;
                btn_PenWidth_textHor.Text = "0" + InkCanvasStatus.CurrentPenWidth;
            }
            else
            {
                btn_PenWidth_text.Text = InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = InkCanvasStatus.CurrentPenWidth.ToString();
            }
            UpdateBtnStatus();
        }

        /// <summary>
        /// Same sequence with ShapeFlag 3, mapped to the right-angled "Triangle".
        /// </summary>
        private void btn_DrawTriangle(object sender, RoutedEventArgs e)
        {
            ShapeFlag = 3;
            inkCanv_draw.DefaultDrawingAttributes.IsHighlighter = false;
            DrawShape(ShapeFlag);
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor;
            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            if (InkCanvasStatus.CurrentPenWidth < 10)
            {
                btn_PenWidth_text.Text = "0" + InkCanvasStatus.CurrentPenWidth;
                btn_PenWidth_textHor.Text = "0" + InkCanvasStatus.CurrentPenWidth;
            }
            else
            {
                btn_PenWidth_text.Text = InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = InkCanvasStatus.CurrentPenWidth.ToString();
            }
            UpdateBtnStatus();
        }
        /// <summary>
        /// Same sequence with ShapeFlag 5, mapped to "Triangle_02", the triangle with its apex
        /// centred.
        /// </summary>
        private void btn_DrawTriangle_02(object sender, RoutedEventArgs e)
        {
            ShapeFlag = 5;
            inkCanv_draw.DefaultDrawingAttributes.IsHighlighter = false;
            DrawShape(ShapeFlag);
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor;
            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            if (InkCanvasStatus.CurrentPenWidth < 10)
            {
                btn_PenWidth_text.Text = "0" + InkCanvasStatus.CurrentPenWidth;
                btn_PenWidth_textHor.Text = "0" + InkCanvasStatus.CurrentPenWidth;
            }
            else
            {
                btn_PenWidth_text.Text = InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = InkCanvasStatus.CurrentPenWidth.ToString();
            }
            UpdateBtnStatus();
        }

        /// <summary>
        /// Same sequence with ShapeFlag 4, mapped to "Line"; the flag numbers do not follow the
        /// button order.
        /// </summary>
        private void btn_DrawLine(object sender, RoutedEventArgs e)
        {
            ShapeFlag = 4;
            inkCanv_draw.DefaultDrawingAttributes.IsHighlighter = false;
            DrawShape(ShapeFlag);
            inkCanv_draw.DefaultDrawingAttributes.Color = currColor;
            btn_PenWidth_Icon.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            btn_PenWidth_IconHor.Background = new SolidColorBrush(inkCanv_draw.DefaultDrawingAttributes.Color);
            if (InkCanvasStatus.CurrentPenWidth < 10)
            {
                btn_PenWidth_text.Text = "0" + InkCanvasStatus.CurrentPenWidth;
                btn_PenWidth_textHor.Text = "0" + InkCanvasStatus.CurrentPenWidth;
            }
            else
            {
                btn_PenWidth_text.Text = InkCanvasStatus.CurrentPenWidth.ToString();
                btn_PenWidth_textHor.Text = InkCanvasStatus.CurrentPenWidth.ToString();
            }
            UpdateBtnStatus();
        }
        /// <summary>
        /// The parameter hides the ShapeFlag field of the same name. A value outside 1 to 5 leaves
        /// ShapeStyle as it was. Setting DropShape keeps the drawing-tool button checked in
        /// btn_DrawingTool_Click. The editing mode set to None in InkCanvasStatus is changed before
        /// UpdateInkCanvas is called at the end.
        /// </summary>
        private void DrawShape(int ShapeFlag)
        {
            if (null != adornerLayer)
            {
                adornerLayer.Remove(adorner);
            }
            inkCanv_draw.IsEnabled = true;
            borderImage.Opacity = .01;
            DropShape = true;
            InkCanvasStatus.EditingMode = InkCanvasEditingMode.None;
            switch (ShapeFlag)
            {
                case 1:
                    ShapeStyle = "Ellipse";
                    break;
                case 2:
                    ShapeStyle = "Rectangle";
                    break;
                case 3:
                    ShapeStyle = "Triangle";
                    break;
                case 4:
                    ShapeStyle = "Line";
                    break;
                case 5:
                    ShapeStyle = "Triangle_02";
                    break;
            }
            popDrawingTool.IsOpen = false;
            popDrawingToolHor.IsOpen = false;
            UpdateInkCanvas();
        }

        /// <summary>
        /// With a selection, copies it and sets PastePoint so the pasted copy is centred on the
        /// canvas. Example: an 800-wide canvas and a 200-wide selection give X 300. PasteTimes is
        /// reset to 0 so the first paste lands exactly there. The early return skips
        /// UpdateInkCanvas. With no selection, an unfinished shape is reset and the canvas is
        /// switched to Select mode.
        /// </summary>
        private void btn_Copy_Click(object sender, RoutedEventArgs e)
        {
            if (null != adornerLayer)
            {
                adornerLayer.Remove(adorner);
            }
            if (inkCanv_draw.GetSelectedStrokes().Count > 0)
            {
                InkCanvasStatus.PasteTimes = 0;
                inkCanv_draw.CopySelection();
                InkCanvasStatus.PastePoint = new Point(inkCanv_draw.ActualWidth / 2 - inkCanv_draw.GetSelectionBounds().Width / 2, inkCanv_draw.ActualHeight / 2 - inkCanv_draw.GetSelectionBounds().Height / 2);
                return;
            }
            else
            {
                if (DropShape)
                {
                    DrawingToolReset();
                }
                MessageBox.Show("Please Select Objects first.");
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Select;
                btn_MarkerPen.IsChecked = false;
            }
            UpdateInkCanvas();
        }

        /// <summary>
        /// The first paste after a copy lands at PastePoint as set by copy. Each later paste moves
        /// 10 to the right and 10 down, for example (300,250) to (310,260). The position is tested
        /// against the primary screen size, not the canvas size.
        /// </summary>
        private void btn_Paste_Click(object sender, RoutedEventArgs e)
        {
            if (null != adornerLayer)
            {
                adornerLayer.Remove(adorner);
            }
            inkCanv_draw.EditingMode = InkCanvasStatus.EditingMode;
            if (InkCanvasStatus.PasteTimes > 0)
            {
                InkCanvasStatus.PastePoint = new Point(InkCanvasStatus.PastePoint.X + 10, InkCanvasStatus.PastePoint.Y + 10);
                // Within 10 of the right screen edge, X wraps to 0 and Y moves a further 10. Near
                // the bottom edge, Y wraps to 0 and X moves a further 10.
                if (InkCanvasStatus.PastePoint.X + 10 >= SystemParameters.PrimaryScreenWidth)
                {
                    InkCanvasStatus.PastePoint = new Point(0, InkCanvasStatus.PastePoint.Y + 10);
                }
                if (InkCanvasStatus.PastePoint.Y + 10 >= SystemParameters.PrimaryScreenHeight)
                {
                    InkCanvasStatus.PastePoint = new Point(InkCanvasStatus.PastePoint.X + 10, 0);
                }
            }
            // PasteTimes counts only successful pastes, so a failed paste does not shift the next
            // position. When nothing can be pasted, the canvas switches to Select mode instead.
            if (inkCanv_draw.CanPaste())
            {
                inkCanv_draw.Paste(InkCanvasStatus.PastePoint);
                InkCanvasStatus.PasteTimes++;
            }
            else
            {
                MessageBox.Show("Please Copy Objects first.");
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Select;
                btn_MarkerPen.IsChecked = false;
            }
            UpdateInkCanvas();
        }

        /// <summary>
        /// Undo and Redo both delegate to the shared command stack _cmdStack.
        /// </summary>
        private void Undo(object sender, RoutedEventArgs e)
        {
            _cmdStack.Undo();
        }
        private void Redo(object sender, RoutedEventArgs e)
        {
            _cmdStack.Redo();
        }
        #endregion
    }
}

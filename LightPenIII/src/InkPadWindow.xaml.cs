/*
 * Code-behind for a drawing overlay window. It handles the toolbar actions (pen colour, point
 * eraser, clear-all, select, select-all, rotate, delete), launches an external spotlight program,
 * and toggles an editor bar with an animation. It also draws rubber-band shapes on the separate
 * inkCanv_shape canvas. Shape drawing is spread over two handlers that share fields.
 * inkCanv_MouseDown records the start point in ptCenter, creates the shape at its start size,
 * drops a marker dot and sets isDrawing. While isDrawing is true, OnMouseMove resizes and
 * repositions that shape between ptCenter and the pointer. Most tool handlers record CurrentMode,
 * set InkCanvasStatus.EditingMode, remove any rotation adorner and then call UpdateInkCanvas.
 */
namespace LightPenIII 
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Management;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using System.Windows.Documents;
    using Stroke = System.Windows.Ink.Stroke;

    /// <summary>
    /// Interaction logic for InkPadWindow.xaml
    /// </summary>
    public partial class InkPadWindow : Window
    {
        /// <summary>
        /// Maps the clicked button's caption to an RGB pen colour. Captions other than the five
        /// listed fall back to green. It then re-enables the ink canvas. If a shape tool is active,
        /// DrawShape is called again with the current flag so the new colour is used while shape
        /// mode stays in place.
        /// </summary>
        private void btnPenColorSelected(object sender, RoutedEventArgs e)
        {
            // Expects the routed source to be a Button whose Content text is one of the colour
            // names below. Any other source leaves btn null.
            Button btn = e.Source as Button;
            switch (btn.Content.ToString())
            {
                case "Red":
                    inkCanv_draw.DefaultDrawingAttributes.Color = Color.FromRgb(255, 0, 0);
                    break;
                case "Green":
                    inkCanv_draw.DefaultDrawingAttributes.Color = Color.FromRgb(0, 255, 0);
                    break;
                case "Blue":
                    inkCanv_draw.DefaultDrawingAttributes.Color = Color.FromRgb(0, 0, 255);
                    break;
                case "Black":
                    inkCanv_draw.DefaultDrawingAttributes.Color = Color.FromRgb(0, 0, 0);
                    break;
                case "White":
                    inkCanv_draw.DefaultDrawingAttributes.Color = Color.FromRgb(255, 255, 255);
                    break;
                default:
                    // An unrecognised caption gives the same colour as "Green".
                    inkCanv_draw.DefaultDrawingAttributes.Color = Color.FromRgb(0, 255, 0);                   
                    break;
            }

            // Ink mode is chosen only when no shape tool is pending, so a selected shape tool
            // keeps control of the canvas after a colour change.
            if (ShapeFlag == ShapeType.None)
            {
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;
            }
            inkCanv_draw.IsEnabled = true;
            // The border image is faded to 0.01 opacity while the ink canvas is in use. The eraser
            // and select handlers set the same value.
            borderImage.Opacity = 0.01;
            if (ShapeFlag != ShapeType.None)
            {
                DrawShape(ShapeFlag);
            }
            UpdateInkCanvas();
        }

        /// <summary>
        /// Switches to point erasing. The strokes are cloned into strBuffer and the canvas is
        /// emptied, so the mode changes below happen on an empty collection. The clone is added
        /// back at the end. Because Clone makes new Stroke objects, any reference held to an
        /// earlier stroke no longer matches a stroke on the canvas afterwards.
        /// </summary>
        private void btn_Eraser_Click(object sender, RoutedEventArgs e)
        {          
            strBuffer = inkCanv_draw.Strokes.Clone();
            inkCanv_draw.Strokes.Clear();
            CurrentMode = (int)ModeList.RemoveObject;
            
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);
            }

            // Sets the drawing size and eraser shape from the pen width and puts inkCanv_draw
            // itself into EditingMode None. The InkCanvasStatus mode set below is what
            // UpdateInkCanvas later receives.
            this.changeEraserSize();

            InkCanvasStatus.EditingMode = InkCanvasEditingMode.Ink;

            // for drawing shape requirement.
            InkCanvasStatus.EditingMode = InkCanvasEditingMode.EraseByPoint;
            // Leaving shape mode clears the flag, style, drag state, press counter and DropShape
            // together. This way the next press in inkCanv_MouseDown neither resumes a half-drawn
            // shape nor places a new one. It also keeps the null ShapeStyle from reaching the
            // switch there.
            if (ShapeFlag != ShapeType.None)
            {
                ShapeFlag = ShapeType.None;
                ShapeStyle = null;
                isDrawing = false;
                ClickCount = 0;
                DropShape = false;
                InkCanvasStatus.EditingMode = InkCanvasEditingMode.EraseByPoint;
                btn_Eraser.IsChecked = true;
            }

            inkCanv_draw.DefaultDrawingAttributes.StylusTip = StylusTip.Ellipse;
            // The eraser is a square four times the current pen width. For example, a pen width of
            // 3 gives a 12 × 12 eraser, the same size changeEraserSize sets.
            inkCanv_draw.EraserShape = new RectangleStylusShape(InkCanvasStatus.CurrentPenWidth * 4, InkCanvasStatus.CurrentPenWidth * 4);
            btn_Eraser.IsChecked = true;                   
            inkCanv_draw.IsEnabled = true;
            borderImage.Opacity = 0.01;
            UpdateInkCanvas();

            // Puts the cloned strokes back onto the canvas after the mode and size changes.
            inkCanv_draw.Strokes.Add(strBuffer);
            HiddenPopTool();
        }

        /// <summary>
        /// Runs only if SpotLight.exe sits in the application's startup folder; otherwise the click
        /// does nothing. It first disables the spotlight, curtain, erase and whiteboard buttons in
        /// both the normal and "Hor" layouts. This handler does not re-enable them.
        /// </summary>
        private void btn_Spotlight_Click(object sender, RoutedEventArgs e)
        {
            GetOsInfo _GetOsInfo = new GetOsInfo();
            if (File.Exists(System.Windows.Forms.Application.StartupPath + @"\SpotLight.exe"))
            {
                btn_SpotlightHor.IsEnabled = false;
                btn_CurtainHor.IsEnabled = false;
                btn_Spotlight.IsEnabled = false;
                btn_Curtain.IsEnabled = false;
                btn_Send_Erase.IsEnabled = false;
                btn_Send_EraseHor.IsEnabled = false;
                btn_Send_DisWB.IsEnabled = false;
                btn_Send_DisWBHor.IsEnabled = false;

                // Any result other than "XP" causes a 200 ms pause on the UI thread before the
                // program is launched.
                if(_GetOsInfo.getOSLegacy() !="XP")
                {
                    System.Threading.Thread.Sleep(200);
                }
                ProcessStartInfo _ProcessStartInfo = new ProcessStartInfo(System.Windows.Forms.Application.StartupPath + @"\SpotLight.exe");
                _ProcessStartInfo.CreateNoWindow = false;
                _ProcessStartInfo.UseShellExecute = true;
                Process _Process = Process.Start(_ProcessStartInfo);
                // WaitForExit(0) returns at once, and Close only releases this Process object
                // without ending the program, so the window carries on while SpotLight runs.
                _Process.WaitForExit(0);
                _Process.Close();
            }
        }
        
        /// <summary>
        /// Sizes both the ink tip and the eraser from InkCanvasStatus.CurrentPenWidth × 4, and puts
        /// inkCanv_draw into EditingMode None.
        /// </summary>
        private void changeEraserSize()
        {
            inkCanv_draw.DefaultDrawingAttributes.Width = inkCanv_draw.DefaultDrawingAttributes.Height = InkCanvasStatus.CurrentPenWidth * 4;
            inkCanv_draw.EditingMode = InkCanvasEditingMode.None;
            inkCanv_draw.EraserShape = new RectangleStylusShape(InkCanvasStatus.CurrentPenWidth * 4, InkCanvasStatus.CurrentPenWidth * 4);
        }

        /// <summary>
        /// Removes every stroke without keeping a copy, unlike the eraser handler which restores
        /// its snapshot. It then puts the canvas back into whatever editing mode InkCanvasStatus
        /// records.
        /// </summary>
        private void btn_EraserAll_Click(object sender, RoutedEventArgs e)
        {
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);
            }
            inkCanv_draw.Strokes.Clear(); 
            inkCanv_draw.EditingMode = InkCanvasStatus.EditingMode;
            UpdateInkCanvas();
            HiddenPopTool();
        }

        //<<EditorBar>>
        
        private void btn_EditorBar_Click(object sender, RoutedEventArgs e)
        {
            // Closes the width and drawing-tool popups of both layouts before the bar is toggled.
            popWidth.IsOpen = popWidthHor.IsOpen = popDrawingTool.IsOpen = popDrawingToolHor.IsOpen = false;

            // If the media editor bar is showing, all of its parts in both layouts are collapsed
            // and its toggle buttons unchecked, so it is not left open next to the editor bar.
            if (IsMediaEditorBarOpen)
            {              
                popMediaEditorBar.Visibility =
                popEditorBarHor.Visibility =
                MediaEditorbarRealBorder.Visibility =
                EditorbarRealBorderHor.Visibility =
                MediaEditorbarFakeBorder.Visibility =
                EditorbarFakeBorderHor.Visibility = System.Windows.Visibility.Collapsed;

                btn_MediaPlayerBar.IsChecked = false;
                btn_EditorBarHor.IsChecked = false;
                IsMediaEditorBarOpen = false;
                popWidth.IsOpen = false;
                popWidthHor.IsOpen = false;
            }

            CurrentMode = (int)ModeList.LargeEditBar;
            
            // A fresh NameScope is installed on each click. Registering the same names into the
            // old scope a second time would throw a duplicate-name error.
            NameScope.SetNameScope(this, new NameScope());           
            this.RegisterName(this.EditorbarFakeBorder.Name, this.EditorbarFakeBorder);
            this.RegisterName(this.EditorbarRealBorder.Name, this.EditorbarRealBorder);

            //Animation On UI.
            TranslateTransform animatedTranslateTransform = new TranslateTransform();
            this.RegisterName("AnimatedTranslateTransform", animatedTranslateTransform);
            this.EditorbarFakeBorder.RenderTransform = animatedTranslateTransform;

            // On opening, the fake border's width grows from 0 to the real border's width in 0.2 s
            // while the real border fades in over 1 s.
            DoubleAnimation growingAnimation = new DoubleAnimation();
            growingAnimation.From = 0;
            growingAnimation.To = EditorbarRealBorder.Width;
            growingAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(growingAnimation, EditorbarFakeBorder.Name);
            Storyboard.SetTargetProperty(growingAnimation,
               new PropertyPath(Border.WidthProperty));

            DoubleAnimation RealContentAnimation = new DoubleAnimation();
            RealContentAnimation.From = 0;
            RealContentAnimation.To = 1;
            RealContentAnimation.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTargetName(RealContentAnimation, EditorbarRealBorder.Name);
            Storyboard.SetTargetProperty(RealContentAnimation,
               new PropertyPath(Border.OpacityProperty));
            
            // On closing, the fake border shrinks from its current width to 0 in 0.2 s.
            DoubleAnimation shrinkingAnimation = new DoubleAnimation();
            shrinkingAnimation.From = EditorbarFakeBorder.Width;
            shrinkingAnimation.To = 0;
            shrinkingAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(shrinkingAnimation, EditorbarFakeBorder.Name);
            Storyboard.SetTargetProperty(shrinkingAnimation,
               new PropertyPath(Border.WidthProperty));

            // A new storyboard replaces myStoryboard01 on each click. Begin(this) resolves the
            // target names through the name scope registered above.
            myStoryboard01 = new Storyboard();

            if (IsEditorBarOpen == false)
            { 
                myStoryboard01.Children.Add(growingAnimation);
                myStoryboard01.Children.Add(RealContentAnimation);

                myStoryboard01.Begin(this);

                popEditorBar.Visibility =
                EditorbarRealBorder.Visibility = 
                EditorbarFakeBorder.Visibility = System.Windows.Visibility.Visible;               
          
                IsEditorBarOpen = true;
             }
             else
             {
                myStoryboard01.Children.Add(shrinkingAnimation);
                myStoryboard01.Begin(this);

                // Only the popup and the real border are collapsed on closing. The fake border
                // stays visible so its shrinking animation can be seen.
                popEditorBar.Visibility =
               EditorbarRealBorder.Visibility = System.Windows.Visibility.Collapsed;
                IsEditorBarOpen = false;
             }
         }
        
        //<<선택>>
        private void btn_Select_Click(object sender, RoutedEventArgs e)
        {
            // Puts the canvas into selection mode and clears the marker-pen toggle.
            CurrentMode = (int)ModeList.SelectObject;
            inkCanv_draw.IsEnabled = true;
            borderImage.Opacity = 0.01;
            btn_MarkerPen.IsChecked = false;
            InkCanvasStatus.EditingMode = InkCanvasEditingMode.Select;
            btn_Select.IsChecked = true;

            UpdateInkCanvas();
        }

        /// <summary>
        /// Selects every stroke on the canvas. Unlike btn_Select_Click, this handler sets neither
        /// CurrentMode nor calls UpdateInkCanvas.
        /// </summary>
        private void btn_SelectAll_Click(object sender, RoutedEventArgs e)
        {
            btn_Select.IsChecked = true;

            inkCanv_draw.Select(inkCanv_draw.Strokes); 
            InkCanvasStatus.EditingMode = InkCanvasEditingMode.Select;
        }

        /// <summary>
        /// Needs an existing selection. The selected strokes are captured first, then the canvas
        /// selection is cleared with Select(null, null) so only the Rotation adorner is shown
        /// around them. At most one Rotation adorner is kept: any earlier one is removed before the
        /// new one is added.
        /// </summary>
        private void btn_Rotation_Click(object sender, RoutedEventArgs e)
        {
            CurrentMode = (int)ModeList.RotateObject;
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);
            }

            btn_MarkerPen.IsChecked = false;
            InkCanvasStatus.EditingMode = InkCanvasEditingMode.Select;
            StrokeCollection strSelection = inkCanv_draw.GetSelectedStrokes(); 
            if (strSelection.Count != 0)
            {
                inkCanv_draw.Select(null, null); 
                // The adorner layer is looked up from inkCanv_draw on first use and reused on
                // later calls.
                if (adornerLayer == null)
                {
                    adornerLayer = AdornerLayer.GetAdornerLayer(inkCanv_draw);
                }
                else
                {
                    adornerLayer.Remove(adorner);
                }

                adorner = new Rotation(inkCanv_draw, strSelection);
                adornerLayer.Add(adorner);
              }
              else
              {
                // With nothing selected, the user is told and the tool falls back to selection
                // mode. Passing nulls works because btn_Select_Click does not read its arguments.
                System.Windows.MessageBox.Show(ObjectMsg, ObjectTitle);
                btn_Select_Click(null, null);
                btn_Select.IsChecked = true;
              }
            UpdateInkCanvas();
        }

        /// <summary>
        /// Removes only the selected strokes and leaves the canvas in selection mode. With no
        /// selection it shows a message and deletes nothing.
        /// </summary>
        private void btn_Delete_Click(object sender, RoutedEventArgs e)
        {
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);
            }

            btn_MarkerPen.IsChecked = false;
            InkCanvasStatus.EditingMode = InkCanvasEditingMode.Select;
            btn_Select.IsChecked = true;
                                
            if (inkCanv_draw.GetSelectedStrokes().Count > 0) 
            {
                foreach (Stroke stk in inkCanv_draw.GetSelectedStrokes())  
                {
                    inkCanv_draw.Strokes.Remove(stk); 
                }
            }
            else
            {
                System.Windows.MessageBox.Show("Please Select Objects first.");

                InkCanvasStatus.EditingMode = InkCanvasEditingMode.Select;
            }
            UpdateInkCanvas();
        }

        /// <summary>
        /// Closes the four width and drawing-tool popups. It runs on every mouse press through
        /// OnMouseDown and inkCanv_MouseDown.
        /// </summary>
        private void CloseAllMenu()
        {
            popWidth.IsOpen = popWidthHor.IsOpen = popDrawingTool.IsOpen = popDrawingToolHor.IsOpen = false;
        }

        //  Draw shape.
        private void inkCanv_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Right-button presses are ignored.
            if (e.RightButton == MouseButtonState.Pressed)
                return;
            
            // While a shape is being dragged, further presses return here, before the press
            // counter or shapes change.
            if (isDrawing)
                return;

            CloseAllMenu();

            //02/11/14 All Clear Before Drawing
            if (ClickCount == 1)
            {
                // On the press after the first, the shapes left on the shape canvas are removed
                // before anything new is drawn.
                inkCanv_shape.Visibility = Visibility.Visible;
                inkCanv_shape.Children.Remove(elips); inkCanv_shape.Children.Remove(rectangle);
                inkCanv_shape.Children.Remove(triangle01); inkCanv_shape.Children.Remove(triangle02);
                inkCanv_shape.Children.Remove(line);
            }
            // Without DropShape, the press only clears. No shape, marker or counter change
            // follows.
            if (DropShape == false) return;
            
            inkCanv_shape.Visibility = Visibility.Visible;
            // Hit testing on the main toolbar and editor bar is switched off while a shape is
            // being placed, so the toolbars do not take the pointer during the drag.
            mainToolbar.IsHitTestVisible = false;
            popEditorBar.IsHitTestVisible = false;

            // The first press fixes the anchor point that OnMouseMove measures from. The second
            // press only records Secondpt.
            if (ClickCount == 0)
            {
                ptCenter = e.GetPosition(inkCanv_shape);
            }

            else if (ClickCount == 1)
            {
                Secondpt = e.GetPosition(inkCanv_shape);
            }

            // The shape uses the pen's RGB at half opacity (alpha 128).
            Color color = Color.FromArgb(128, inkCanv_draw.DefaultDrawingAttributes.Color.R, inkCanv_draw.DefaultDrawingAttributes.Color.G, inkCanv_draw.DefaultDrawingAttributes.Color.B);
        
            // ShapeStyle must be non-null here. The eraser sets it to null only together with
            // DropShape = false, which returns earlier.
            switch (ShapeStyle.ToString())
            {
                case "Ellipse":

                    elips = new Ellipse();
                    SolidColorBrush brushEl = new SolidColorBrush();
                    brushEl.Color = color;
                    elips.Stroke = brushEl;
                    elips.StrokeThickness = 4;
                    elips.Width = 0;
                    elips.Height = 0;
                    // The new ellipse starts at zero size. OnMouseMove sets its real position from
                    // the bounding box on the first move.
                    Canvas.SetLeft(elips, ptCenter.X - 5);
                    Canvas.SetTop(elips, ptCenter.Y - 5);
                    inkCanv_shape.Children.Add(elips);

                    break;

                case "Rectangle":
                    rectangle = new Rectangle();
                    SolidColorBrush brushRe = new SolidColorBrush();
                    brushRe.Color = color;
                    rectangle.Stroke = brushRe;
                    rectangle.StrokeThickness = 4;
                    rectangle.Width = 0;
                    rectangle.Height = 0;
                    Canvas.SetLeft(rectangle, ptCenter.X);
                    Canvas.SetTop(rectangle, ptCenter.Y);
                    inkCanv_shape.Children.Add(rectangle);
                    break;

                case "Triangle":
                    triangle01 = new Polygon();
                    SolidColorBrush brushTr = new SolidColorBrush();
                    brushTr.Color = color;
                    triangle01.Stroke = brushTr;
                    triangle01.StrokeThickness = 4;
                    // The triangles start at 1 × 1 with no points. Their vertices are only filled
                    // in by OnMouseMove.
                    triangle01.Width = 1;
                    triangle01.Height = 1;
                    Canvas.SetLeft(triangle01, ptCenter.X);
                    Canvas.SetTop(triangle01, ptCenter.Y);
                    inkCanv_shape.Children.Add(triangle01);
                    break;

                case "Triangle_02":
                    triangle02 = new Polygon();
                    SolidColorBrush brushTr02 = new SolidColorBrush();
                    brushTr02.Color = color;
                    triangle02.Stroke = brushTr02;
                    triangle02.StrokeThickness = 4;
                    triangle02.Width = 1;
                    triangle02.Height = 1;
                    Canvas.SetLeft(triangle02, ptCenter.X);
                    Canvas.SetTop(triangle02, ptCenter.Y);
                    inkCanv_shape.Children.Add(triangle02);
                    break;

                case "Line":
                    line = new Line();
                    SolidColorBrush brushLn = new SolidColorBrush();
                    brushLn.Color = color;
                    line.Stroke = brushLn;
                    line.StrokeThickness = 4;
                    // The line is offset here, but OnMouseMove moves it back to (0, 0) and draws
                    // it with absolute X1/Y1/X2/Y2 coordinates.
                    Canvas.SetLeft(line, ptCenter.X);
                    Canvas.SetTop(line, ptCenter.Y);
                    inkCanv_shape.Children.Add(line);
                    break;

                default:
                    break;
            }

            // On the first press only, a 10 × 10 half-transparent red dot is added. The minus-5
            // offsets centre it on the press point. Setting isDrawing then lets OnMouseMove start
            // resizing.
            if (ClickCount == 0)
            {// for displaying start point and end point
                SolidColorBrush brupt = new SolidColorBrush();
                brupt.Color = Color.FromArgb(125, 255, 45, 45);
                ShapeCenter = new Ellipse();
                ShapeCenter.Stroke = brupt;
                ShapeCenter.Fill = brupt;
                ShapeCenter.StrokeThickness = 4;
                ShapeCenter.Width = 10;
                ShapeCenter.Height = 10;
                Canvas.SetLeft(ShapeCenter, ptCenter.X - 5);
                Canvas.SetTop(ShapeCenter, ptCenter.Y - 5);
                inkCanv_shape.Children.Add(ShapeCenter);
                isDrawing = true;
            }

            SolidColorBrush brushsP = new SolidColorBrush();
            brushsP.Color = Color.FromArgb(125, 255, 45, 45);
            SecondptE = new Ellipse();
            SecondptE.Stroke = brushsP;
            SecondptE.Fill = brushsP;
            SecondptE.StrokeThickness = 4;
            SecondptE.Width = 10;
            SecondptE.Height = 10;
            Canvas.SetLeft(SecondptE, Secondpt.X - 5);
            Canvas.SetTop(SecondptE, Secondpt.Y - 5);
            // Counted only for presses that got past the DropShape check. The first such press
            // moves the counter from 0 to 1, so the next press takes the ClickCount 1 branches.
            ClickCount++;
        }

        /// <summary>
        /// Any press on the window closes the popups, not only presses on the ink canvas.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs args)
        {
            base.OnMouseDown(args);
            CloseAllMenu();            
        }

        //  Draw shape.
        protected override void OnMouseMove(MouseEventArgs args)
        {
            base.OnMouseMove(args);
            // The pointer is measured against inkCanv_draw while ptCenter was measured against
            // inkCanv_shape. The shape maths below uses the two points together as they are.
            Point ptCurrent = args.GetPosition(inkCanv_draw);

            // Only the right edge is clamped. For example, on a 1920-wide primary screen, X is
            // capped at 1919.
            if (ptCurrent.X >= SystemParameters.PrimaryScreenWidth - 1)
                ptCurrent.X = SystemParameters.PrimaryScreenWidth - 1;


            if (isDrawing)
            {
                switch (ShapeStyle.ToString())
                {                    
                    case "Ellipse":

                        // The ellipse fills the box between ptCenter and the pointer. For example,
                        // with ptCenter (100,100) and the pointer at (40,160), both radii are 30.
                        // The third branch then places the box at left 40, top 100, giving a 60 ×
                        // 60 size. Equal coordinates fall to the last branch.
                        dRadiusX = Math.Abs(ptCenter.X - ptCurrent.X) / 2;
                        dRadiusY = Math.Abs(ptCenter.Y - ptCurrent.Y) / 2;
                        if (ptCenter.X > ptCurrent.X && ptCenter.Y > ptCurrent.Y)
                        {
                            Canvas.SetLeft(elips, ptCenter.X - 2 * dRadiusX);
                            Canvas.SetTop(elips, ptCenter.Y - 2 * dRadiusY);
                        }
                        else if (ptCenter.X < ptCurrent.X && ptCenter.Y > ptCurrent.Y)
                        {
                            Canvas.SetLeft(elips, ptCenter.X);
                            Canvas.SetTop(elips, ptCenter.Y - 2 * dRadiusY);
                        }
                        else if (ptCenter.X > ptCurrent.X && ptCenter.Y < ptCurrent.Y)
                        {
                            Canvas.SetLeft(elips, ptCenter.X - 2 * dRadiusX);
                            Canvas.SetTop(elips, ptCenter.Y);
                        }
                        else
                        {
                            Canvas.SetLeft(elips, ptCenter.X);
                            Canvas.SetTop(elips, ptCenter.Y);
                        }
                        elips.Width = 2 * dRadiusX;
                        elips.Height = 2 * dRadiusY;
                        break;   
                     
                    case "Rectangle":                       
                           
                        // The rectangle's corner is the smaller X and smaller Y of the two points.
                        // For example, with ptCenter (100,100) and the pointer at (70,130), left
                        // is 70, top is 100 and the size is 30 × 30.
                        double offsetx = Math.Abs(ptCenter.X - ptCurrent.X);
                        double offsety = Math.Abs(ptCenter.Y - ptCurrent.Y);          
                        if (ptCenter.X <= ptCurrent.X)
                        {
                            Canvas.SetLeft(rectangle, ptCenter.X);
                        }
                        else
                        {
                            Canvas.SetLeft(rectangle, ptCenter.X - offsetx);
                        }

                        if (ptCenter.Y <= ptCurrent.Y)
                        {
                            Canvas.SetTop(rectangle, ptCenter.Y); 
                        }
                        else
                        {
                            Canvas.SetTop(rectangle, ptCenter.Y - offsety); 
                        }
                        rectangle.Width = offsetx;
                        rectangle.Height = offsety;
                        break;

                    case "Triangle":                        

                        // This draws a right triangle. When both offsets have the same sign, the
                        // signed offsets are used relative to ptCenter. For example, with pointer
                        // offsets (60,40) the vertices are (0,0), (60,40) and (0,40). Negative
                        // offsets place the vertices up and left of the polygon's canvas position.
                        double offsetTrX = ptCurrent.X - ptCenter.X;
                        double offsetTrY = ptCurrent.Y - ptCenter.Y;
                        triangle01.Points.Clear();
                        if ((ptCenter.X <= ptCurrent.X && ptCenter.Y <= ptCurrent.Y) || (ptCenter.X >= ptCurrent.X && ptCenter.Y >= ptCurrent.Y))
                        {
                            triangle01.Points.Add(new Point(0, 0));
                            triangle01.Points.Add(new Point(offsetTrX, offsetTrY));
                            triangle01.Points.Add(new Point(0, offsetTrY));
                            Canvas.SetLeft(triangle01, ptCenter.X);
                            Canvas.SetTop(triangle01, ptCenter.Y);
                        }

                        else if (ptCenter.X >= ptCurrent.X && ptCenter.Y <= ptCurrent.Y)
                        {
                            triangle01.Points.Add(new Point(Math.Abs(offsetTrX), 0));
                            triangle01.Points.Add(new Point(Math.Abs(offsetTrX), Math.Abs(offsetTrY)));
                            triangle01.Points.Add(new Point(0, Math.Abs(offsetTrY)));
                            Canvas.SetLeft(triangle01, ptCenter.X - Math.Abs(offsetTrX));
                            Canvas.SetTop(triangle01, ptCenter.Y);
                        }

                        else if (ptCenter.X <= ptCurrent.X && ptCenter.Y >= ptCurrent.Y)
                        {
                            triangle01.Points.Add(new Point(0, 0));
                            triangle01.Points.Add(new Point(0, Math.Abs(offsetTrY)));
                            triangle01.Points.Add(new Point(Math.Abs(offsetTrX), 0));
                            Canvas.SetLeft(triangle01, ptCenter.X);
                            Canvas.SetTop(triangle01, ptCenter.Y - Math.Abs(offsetTrY));
                        }

                        triangle01.Width = Math.Abs(offsetTrX);
                        triangle01.Height = Math.Abs(offsetTrY);
                        break;

                    case "Triangle_02":                        

                        // This draws an isosceles triangle whose apex is at half the horizontal
                        // offset. For example, offsets (60,40) give the vertices (30,0), (60,40)
                        // and (0,40). When the pointer is up and to the right, the apex is at the
                        // bottom instead: (0,0), (30,40) and (60,0).
                        double offsetTrX002 = ptCurrent.X - ptCenter.X;
                        double offsetTrY002 = ptCurrent.Y - ptCenter.Y;
                        triangle02.Points.Clear();
                        if ((ptCenter.X <= ptCurrent.X && ptCenter.Y <= ptCurrent.Y) || (ptCenter.X >= ptCurrent.X && ptCenter.Y >= ptCurrent.Y))
                        {
                            triangle02.Points.Add(new Point(offsetTrX002 / 2, 0));
                            triangle02.Points.Add(new Point(offsetTrX002, offsetTrY002));
                            triangle02.Points.Add(new Point(0, offsetTrY002));
                            Canvas.SetLeft(triangle02, ptCenter.X);
                            Canvas.SetTop(triangle02, ptCenter.Y);
                        }

                        else if (ptCenter.X >= ptCurrent.X && ptCenter.Y <= ptCurrent.Y)
                        {
                            triangle02.Points.Add(new Point(Math.Abs(offsetTrX002 / 2), 0));
                            triangle02.Points.Add(new Point(Math.Abs(offsetTrX002), Math.Abs(offsetTrY002)));
                            triangle02.Points.Add(new Point(0, Math.Abs(offsetTrY002)));
                            Canvas.SetLeft(triangle02, ptCenter.X - Math.Abs(offsetTrX002));
                            Canvas.SetTop(triangle02, ptCenter.Y);
                        }

                        else if (ptCenter.X <= ptCurrent.X && ptCenter.Y >= ptCurrent.Y)
                        {
                            triangle02.Points.Add(new Point(0, 0));
                            triangle02.Points.Add(new Point(Math.Abs(offsetTrX002 / 2), Math.Abs(offsetTrY002)));
                            triangle02.Points.Add(new Point(Math.Abs(offsetTrX002), 0));
                            Canvas.SetLeft(triangle02, ptCenter.X);
                            Canvas.SetTop(triangle02, ptCenter.Y - Math.Abs(offsetTrY002));
                        }

                        triangle02.Width = Math.Abs(offsetTrX002);
                        triangle02.Height = Math.Abs(offsetTrY002);
                        break;
                      
                    case "Line":

                        // The line runs from ptCenter to the pointer in canvas coordinates, so its
                        // own offset is kept at zero.
                        line.X1 = ptCenter.X;
                        line.X2 = ptCurrent.X;
                        line.Y1 = ptCenter.Y;
                        line.Y2 = ptCurrent.Y;   
                        Canvas.SetLeft(line, 0);
                        Canvas.SetTop(line, 0);
                        break;


                    // An unrecognised style leaves the canvas unchanged.
                    default: return;
                }
            }
        }       
    }
}

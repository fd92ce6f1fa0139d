/*
 * Switches the ink pad's tools between a vertical toolbar docked at the left or right edge and a
 * horizontal toolbar, and opens and closes the horizontal editor bar. Every show or hide updates
 * three things together: the fake border (the animated backdrop), the real border and the toolbar,
 * plus the open flags such as IsEditorBarOpen, IsMediaEditorBarOpen and HorToolbarShow. Animated
 * transitions go through the shared myStoryboard01 field. That storyboard resolves its targets by
 * name in a fresh NameScope built on each call. Before one toolbar is hidden, open popups and
 * editor bars are closed and CurrentMode is derived from InkCanvasStatus. State is copied to the
 * other orientation through VToHToolbarSync or HToVToolbarSync.
 */
namespace LightPenIII
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;


    /// <summary>
    /// Interaction logic for InkPadWindow.xaml
    /// </summary>
    public partial class InkPadWindow : Window
    {
        #region 水平拖动条事件
        private void btn_EditorBarHor_Click(object sender, RoutedEventArgs e)
        {
            // Any width or drawing-tool popup is closed first, in both orientations, so none stays
            // floating beside the editor bar being toggled.
            popWidth.IsOpen = false;
            popWidthHor.IsOpen = false;
            popDrawingTool.IsOpen = false;
            popDrawingToolHor.IsOpen = false;
            // The media editor bar and the editor bar share screen space, so an open media bar is
            // fully hidden and unchecked before the editor bar toggles.
            if (IsMediaEditorBarOpen == true)
            {
                popMediaEditorBarHor.Visibility = Visibility.Hidden;
                popEditorBarHor.Visibility = Visibility.Hidden;
                MediaEditorbarRealBorderHor.Visibility = Visibility.Hidden;
                EditorbarRealBorderHor.Visibility = Visibility.Hidden;
                MediaEditorbarFakeBorderHor.Visibility = Visibility.Hidden;
                EditorbarFakeBorderHor.Visibility = Visibility.Hidden;
                btn_MediaPlayerBarHor.IsChecked = false;
                btn_EditorBarHor.IsChecked = false;
                IsMediaEditorBarOpen = false;
                popWidthHor.IsOpen = false;
            }
            // The toolbar is switched to edit mode every time, whether this click opens the bar or
            // closes it.
            CurrentMode = (int)EditingModeId.EditMode;
            // Each call replaces the window's NameScope with an empty one. RegisterName throws if
            // a name is already registered, and this handler registers the same names every time
            // it runs. As a result, only names registered in this call can be resolved through the
            // window afterwards.
            NameScope.SetNameScope(this, new NameScope());
            RegisterName(EditorbarFakeBorderHor.Name, EditorbarFakeBorderHor);
            RegisterName(EditorbarRealBorderHor.Name, EditorbarRealBorderHor);

            //为动画创建一个 TranslateTransform 类的实例，并应用于控件
            TranslateTransform animatedTranslateTransform = new TranslateTransform();
            // The name is registered so it can be found in the new scope. The name differs from
            // the one HorToolBarHide registers.
            RegisterName("AnimatedTranslateTransform2", animatedTranslateTransform);
            EditorbarFakeBorderHor.RenderTransform = animatedTranslateTransform;

            // The opening slide grows the fake border's Width from 0 to the real border's width in
            // 0.2 s. For example, if EditorbarRealBorderHor.Width is 300, the backdrop widens
            // 0→300 while the real content fades in more slowly.
            DoubleAnimation OpenEditorbarFakeBorderHorAnimation = new DoubleAnimation();
            OpenEditorbarFakeBorderHorAnimation.From = 0;
            OpenEditorbarFakeBorderHorAnimation.To = EditorbarRealBorderHor.Width;
            OpenEditorbarFakeBorderHorAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            //选择控件中需要应用动画的属性
            Storyboard.SetTargetProperty(OpenEditorbarFakeBorderHorAnimation, new PropertyPath(Grid.WidthProperty));
            // Storyboard.Begin(this) later looks up this target name in the NameScope set above,
            // so the target must have been registered first.
            Storyboard.SetTargetName(OpenEditorbarFakeBorderHorAnimation, EditorbarFakeBorderHor.Name);
            // The fade-in takes 1 s, five times the slide, so the bar's content keeps appearing
            // after the backdrop has fully extended.
            DoubleAnimation OpenEditorbarRealBorderHorAnimation = new DoubleAnimation();
            OpenEditorbarRealBorderHorAnimation.From = 0;
            OpenEditorbarRealBorderHorAnimation.To = 1;
            OpenEditorbarRealBorderHorAnimation.Duration = new Duration(TimeSpan.FromSeconds(1));
            //选择控件中需要应用动画的属性
            Storyboard.SetTargetProperty(OpenEditorbarRealBorderHorAnimation, new PropertyPath(Grid.OpacityProperty));
            Storyboard.SetTargetName(OpenEditorbarRealBorderHorAnimation, EditorbarRealBorderHor.Name);

            // The closing slide starts from the fake border's current Width rather than from 0. It
            // shrinks the backdrop from whatever size it has now down to nothing.
            DoubleAnimation CloseEditorbarFakeBorderHorAnimation = new DoubleAnimation();
            CloseEditorbarFakeBorderHorAnimation.From = EditorbarFakeBorderHor.Width;
            CloseEditorbarFakeBorderHorAnimation.To = 0;
            CloseEditorbarFakeBorderHorAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            //选择控件中需要应用动画的属性
            Storyboard.SetTargetProperty(CloseEditorbarFakeBorderHorAnimation, new PropertyPath(Grid.WidthProperty));
            Storyboard.SetTargetName(CloseEditorbarFakeBorderHorAnimation, EditorbarFakeBorderHor.Name);

            // A new storyboard replaces the shared field on every click. HorToolBarHide also
            // assigns myStoryboard01, so the field holds whichever transition started last.
            myStoryboard01 = new Storyboard();
            // The toggle direction comes from the IsEditorBarOpen flag, not from the controls'
            // Visibility. The flag and the visibility must therefore be kept in step wherever bars
            // are hidden elsewhere.
            if (IsEditorBarOpen == false)
            {
                myStoryboard01.Children.Add(OpenEditorbarFakeBorderHorAnimation);
                myStoryboard01.Children.Add(OpenEditorbarRealBorderHorAnimation);
                myStoryboard01.Begin(this);
                // The bar's parts are made visible right after the animation starts. The slide and
                // fade then play on controls that are already shown.
                popEditorBarHor.Visibility = Visibility.Visible;
                EditorbarRealBorderHor.Visibility = Visibility.Visible;
                EditorbarFakeBorderHor.Visibility = Visibility.Visible;
                btn_EditorBarHor.IsChecked = true;
                IsEditorBarOpen = true;
            }
            else
            {
                // When closing, only the fake border is animated. The popup and the real border
                // are hidden at once, and the fake border is left visible so the shrink can be
                // seen.
                myStoryboard01.Children.Add(CloseEditorbarFakeBorderHorAnimation);
                myStoryboard01.Begin(this);
                popEditorBarHor.Visibility = Visibility.Hidden;
                EditorbarRealBorderHor.Visibility = Visibility.Hidden;
                IsEditorBarOpen = false;
            }
        }

        private void btn_OSKHor_Click(object sender, RoutedEventArgs e)
        {
            // The horizontal keyboard button reuses the vertical toolbar's handler, passing the
            // same sender and event arguments.
            btn_OSK_Click(sender, e);
        }

        private void btn_VHorToolBar_Click(object sender, RoutedEventArgs e)
        {
            // Clicking flips the dock side. A left-docked toolbar is moved right and a
            // right-docked one is moved left. Any other HorizontalAlignment value, such as Center
            // or Stretch, leaves the toolbar unchanged.
            if (ToolbarFakeBorder.HorizontalAlignment == System.Windows.HorizontalAlignment.Left)
            {
                ToolBarLeftToRightSide();
            }
            else if (ToolbarFakeBorder.HorizontalAlignment == System.Windows.HorizontalAlignment.Right)
            {
                ToolBarRightToLeftSide();
            }
        }

        private void btn_HorToolBar_Click(object sender, RoutedEventArgs e)
        {
            // The vertical bar is hidden first, which also stores HorToolbarShow = true and syncs
            // its state into the horizontal bar. The horizontal bar is then animated open.
            VerToolBarHide(true);
            HorToolBarHide(false);
            // HorToolbarShow is set true again after both calls, so it is true once the switch to
            // horizontal completes.
            HorToolbarShow = true;
        }

        private void ExecuteVote() 
        {
            // The executable is looked up in the application's startup directory. If the file is
            // absent, nothing happens and TimerClock keeps running.
            if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\irs_vote.exe")) 
            {
                this.TimerClock.Stop();
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo((System.Windows.Forms.Application.StartupPath + "\\irs_vote.exe"));
                // UseShellExecute = true starts the program through the shell. The "-editor-"
                // argument is passed to it unchanged.
                startInfo.Arguments = "-editor-";
                startInfo.CreateNoWindow = false;
                startInfo.UseShellExecute = true;
                System.Diagnostics.Process myProcess = Process.Start(startInfo);
                // WaitForExit(0) returns at once rather than blocking the UI thread. Close only
                // releases this process's handle, so the launched program keeps running on its
                // own.
                myProcess.WaitForExit(0);
                myProcess.Close();
            }
        }
        /// <summary>
        /// 工具条状态改变事件
        /// </summary>
        public void ToolBarLeftToRightSide()
        {
            // Moves the vertical toolbar to the right edge, or toggles its visibility if it is
            // already there. Any half-finished shape is cancelled first, and the popups and editor
            // bars are re-anchored to the new side.
            GetOsInfo getOsInfo = new GetOsInfo();
            //画矩形窗口状态
            if (isDrawing == true)
            {
                // A shape being drawn on inkCanv_shape is cancelled. Its preview elements are
                // removed, the overlay is collapsed and ClickCount is reset to 0, so the next
                // shape starts from its first click.
                inkCanv_shape.Children.Remove(ShapeCenter);
                inkCanv_shape.Children.Remove(SecondptE);
                inkCanv_shape.Children.Remove(elips);
                inkCanv_shape.Children.Remove(rectangle);
                inkCanv_shape.Children.Remove(triangle01);
                inkCanv_shape.Children.Remove(triangle02);
                inkCanv_shape.Children.Remove(line);
                inkCanv_shape.Visibility = Visibility.Collapsed;
                ClickCount = 0;
                isDrawing = false;
                //允许工具栏接受输入
                mainToolbar.IsHitTestVisible = true;
                popEditorBar.IsHitTestVisible = true;
            }
            // The fake borders are reset to half opacity to serve as translucent backdrops in the
            // new position.
            ToolbarFakeBorder.Opacity = 0.5;
            EditorbarFakeBorder.Opacity = 0.5;
            MediaEditorbarFakeBorder.Opacity = 0.5;
            if (getOsInfo.getOSLegacy() == "XP" || getOsInfo.getOSArchitectureLegacy() == 64)
            {
                // Popup widths are measured in button units: six buttons for the drawing tools and
                // five for widths. A negative HorizontalOffset equal to the width places each
                // popup to the left of its anchor, toward the screen centre when the toolbar is on
                // the right.
                popDrawingTool.Width = InkCanvasStatus.btnWidth * 6;
                popDrawingTool.HorizontalOffset = -popDrawingTool.Width;
                popWidth.Width = InkCanvasStatus.btnWidth * 5;
                popWidth.HorizontalOffset = -popWidth.Width;
            }
            else
            {
                popDrawingTool.Width = InkCanvasStatus.btnWidth * 6;
                popDrawingTool.HorizontalOffset = -popDrawingTool.Width;
                popWidth.Width = InkCanvasStatus.btnWidth * 5;
                popWidth.HorizontalOffset = -popWidth.Width;
            }
            EditorbarRealBorder.HorizontalAlignment = HorizontalAlignment.Right;
            EditorbarFakeBorder.HorizontalAlignment = HorizontalAlignment.Right;
            // The right margin leaves room for the toolbar plus two scrollbar widths, and the
            // bottom margin clears the menu bar and two button heights. For example, with
            // ScrollWidth 17 and a toolbar width of 60, the editor bar sits 94 px from the right
            // edge.
            EditorbarFakeBorder.Margin = EditorbarRealBorder.Margin = new Thickness(0, 0, (SystemParameters.ScrollWidth * 2) + ToolbarFakeBorder.Width, SystemParameters.MenuBarHeight + InkCanvasStatus.btnHeight * 2);
            MediaEditorbarRealBorder.HorizontalAlignment = HorizontalAlignment.Right;
            MediaEditorbarFakeBorder.HorizontalAlignment = HorizontalAlignment.Right;
            // The media editor bar uses the same side and bottom margins as the editor bar. It is
            // also pushed down by eight button heights so it does not overlap the editor bar.
            MediaEditorbarFakeBorder.Margin = MediaEditorbarRealBorder.Margin = new Thickness(0, InkCanvasStatus.btnHeight * 8, (SystemParameters.ScrollWidth * 2) + ToolbarFakeBorder.Width, SystemParameters.MenuBarHeight + InkCanvasStatus.btnHeight * 2);
            CloseAllMenu();
            // Open editor or media bars are closed instead of moved, and their flags and toggle
            // buttons are cleared. The user must reopen them at the new position.
            if ((IsEditorBarOpen == true) || (IsMediaEditorBarOpen == true))
            {
                popEditorBar.Visibility = Visibility.Hidden;
                EditorbarRealBorder.Visibility = Visibility.Hidden;
                EditorbarFakeBorder.Visibility = Visibility.Hidden;
                popMediaEditorBar.Visibility = Visibility.Hidden;
                MediaEditorbarRealBorder.Visibility = Visibility.Hidden;
                MediaEditorbarFakeBorder.Visibility = Visibility.Hidden;
                btn_EditorBar.IsChecked = false;
                IsEditorBarOpen = false;
                btn_MediaPlayerBar.IsChecked = false;
                IsMediaEditorBarOpen = false;
            }
            // If the toolbar is already on the right, the click only toggles it. IsVisible is
            // false whenever the toolbar or an ancestor is not shown, and in that case all three
            // parts are made visible.
            if (ToolbarFakeBorder.HorizontalAlignment == HorizontalAlignment.Right)
            {
                if (mainToolbar.IsVisible)
                {
                    ToolbarFakeBorder.Visibility = Visibility.Hidden;
                    ToolbarRealBorder.Visibility = Visibility.Hidden;
                    mainToolbar.Visibility = Visibility.Hidden;
                }
                else
                {
                    ToolbarFakeBorder.Visibility = Visibility.Visible;
                    ToolbarRealBorder.Visibility = Visibility.Visible;
                    mainToolbar.Visibility = Visibility.Visible;
                }
            }
            else
            {
                // Otherwise the toolbar's fake border and real border move to the right and are
                // shown together with the toolbar.
                ToolbarFakeBorder.HorizontalAlignment = HorizontalAlignment.Right;
                ToolbarRealBorder.HorizontalAlignment = HorizontalAlignment.Right;
                ToolbarFakeBorder.Visibility = Visibility.Visible;
                ToolbarRealBorder.Visibility = Visibility.Visible;
                mainToolbar.Visibility = Visibility.Visible;
            }
        }

        public void ToolBarRightToLeftSide()
        {
            // Mirror of ToolBarLeftToRightSide for the left edge: it moves the toolbar left or
            // toggles it when already there. This path also re-enables hit testing on the media
            // editor bar after cancelling a shape.
            GetOsInfo getOsInfo = new GetOsInfo();
            //画矩形窗口状态
            if (isDrawing == true)
            {
                inkCanv_shape.Children.Remove(ShapeCenter);
                inkCanv_shape.Children.Remove(SecondptE);
                inkCanv_shape.Children.Remove(elips);
                inkCanv_shape.Children.Remove(rectangle);
                inkCanv_shape.Children.Remove(triangle01);
                inkCanv_shape.Children.Remove(triangle02);
                inkCanv_shape.Children.Remove(line);
                inkCanv_shape.Visibility = Visibility.Collapsed;
                ClickCount = 0;
                isDrawing = false;
                //允许工具栏接受输入
                mainToolbar.IsHitTestVisible = true;
                popEditorBar.IsHitTestVisible = true;
                popMediaEditorBar.IsHitTestVisible = true;
            }
            ToolbarFakeBorder.Opacity = 0.5;
            EditorbarFakeBorder.Opacity = 0.5;
            MediaEditorbarFakeBorder.Opacity = 0.5;
            if (getOsInfo.getOSLegacy() == "XP" || getOsInfo.getOSArchitectureLegacy() == 64)
            {
                popDrawingTool.Width = InkCanvasStatus.btnWidth * 6;
                popWidth.Width = InkCanvasStatus.btnWidth * 5;
                // Docked on the left, the popups open to the right of the toolbar, so their
                // offsets are positive. On XP or when the architecture check returns 64, they are
                // shifted by the toolbar's width. Otherwise they are shifted by one button width
                // plus 10 px.
                popDrawingTool.HorizontalOffset = mainToolbar.Width;
                popWidth.HorizontalOffset = mainToolbar.Width;
            }
            else
            {
                popDrawingTool.Width = InkCanvasStatus.btnWidth * 6;
                popWidth.Width = InkCanvasStatus.btnWidth * 5;
                popDrawingTool.HorizontalOffset = InkCanvasStatus.btnWidth + 10;
                popWidth.HorizontalOffset = InkCanvasStatus.btnWidth + 10;
            }
            EditorbarRealBorder.HorizontalAlignment = HorizontalAlignment.Left;
            EditorbarFakeBorder.HorizontalAlignment = HorizontalAlignment.Left;

            // The left margin normally includes two scrollbar widths of padding beside the
            // toolbar. On Vista it is the toolbar width alone. For example, with toolbar width 60
            // and ScrollWidth 17, the margin is 94 px on other systems and 60 px on Vista.
            if (getOsInfo.getOSLegacy() != "Vista")
            {
                EditorbarFakeBorder.Margin = EditorbarRealBorder.Margin = new Thickness(ToolbarFakeBorder.Width + (SystemParameters.ScrollWidth * 2), 0, 0, SystemParameters.MenuBarHeight + InkCanvasStatus.btnHeight * 2);
            }
            else
            {
                EditorbarFakeBorder.Margin = EditorbarRealBorder.Margin = new Thickness(ToolbarFakeBorder.Width, 0, 0, SystemParameters.MenuBarHeight + InkCanvasStatus.btnHeight * 2);
            }
            MediaEditorbarRealBorder.HorizontalAlignment = HorizontalAlignment.Left;
            MediaEditorbarFakeBorder.HorizontalAlignment = HorizontalAlignment.Left;
            // The media editor bar follows the same Vista rule and keeps its eight-button-height
            // top offset below the editor bar.
            if (getOsInfo.getOSLegacy() != "Vista")
            {
                MediaEditorbarFakeBorder.Margin = MediaEditorbarRealBorder.Margin = new Thickness(ToolbarFakeBorder.Width + (SystemParameters.ScrollWidth * 2), InkCanvasStatus.btnHeight * 8, 0, SystemParameters.MenuBarHeight + InkCanvasStatus.btnHeight * 2);
            }
            else
            {
                MediaEditorbarFakeBorder.Margin = MediaEditorbarRealBorder.Margin = new Thickness(ToolbarFakeBorder.Width, InkCanvasStatus.btnHeight * 8, 0, SystemParameters.MenuBarHeight + InkCanvasStatus.btnHeight * 2);
            }
            CloseAllMenu();
            if ((IsEditorBarOpen == true) || (IsMediaEditorBarOpen == true))
            {
                popEditorBar.Visibility = Visibility.Hidden;
                EditorbarRealBorder.Visibility = Visibility.Hidden;
                EditorbarFakeBorder.Visibility = Visibility.Hidden;
                popMediaEditorBar.Visibility = Visibility.Hidden;
                MediaEditorbarRealBorder.Visibility = Visibility.Hidden;
                MediaEditorbarFakeBorder.Visibility = Visibility.Hidden;
                btn_EditorBar.IsChecked = false;
                IsEditorBarOpen = false;
                btn_MediaPlayerBar.IsChecked = false;
                IsMediaEditorBarOpen = false;
            }
            // If the toolbar is already on the left, the click only toggles its visibility. If it
            // is on the right, it is moved left and shown.
            if (ToolbarFakeBorder.HorizontalAlignment == HorizontalAlignment.Left)
            {
                if (mainToolbar.IsVisible)
                {
                    ToolbarFakeBorder.Visibility = Visibility.Hidden;
                    ToolbarRealBorder.Visibility = Visibility.Hidden;
                    mainToolbar.Visibility = Visibility.Hidden;
                }
                else
                {
                    ToolbarFakeBorder.Visibility = Visibility.Visible;
                    ToolbarRealBorder.Visibility = Visibility.Visible;
                    mainToolbar.Visibility = Visibility.Visible;
                }
            }
            else
            {
                ToolbarFakeBorder.HorizontalAlignment = HorizontalAlignment.Left;
                ToolbarRealBorder.HorizontalAlignment = HorizontalAlignment.Left;
                ToolbarFakeBorder.Visibility = Visibility.Visible;
                ToolbarRealBorder.Visibility = Visibility.Visible;
                mainToolbar.Visibility = Visibility.Visible;
            }
        }

        //水平工具条关闭
        public void HorToolBarHide(bool hide)
        {
            // The NameScope is replaced here for the same reason as in btn_EditorBarHor_Click.
            // Names registered in that handler are dropped, and this method's own names are
            // registered again on each call.
            NameScope.SetNameScope(this, new NameScope());
            RegisterName(ToolbarFakeBorderHor.Name, ToolbarFakeBorderHor);
            RegisterName(ToolbarRealBorderHor.Name, ToolbarRealBorderHor);

            //为动画创建一个 TranslateTransform 类的实例，并应用于控件
            TranslateTransform animatedTranslateTransform = new TranslateTransform();
            RegisterName("AnimatedTranslateTransform3", animatedTranslateTransform);
            ToolbarFakeBorderHor.RenderTransform = animatedTranslateTransform;

            DoubleAnimation OpenToolbarFakeBorderHorAnimation = new DoubleAnimation();
            OpenToolbarFakeBorderHorAnimation.From = 0;
            OpenToolbarFakeBorderHorAnimation.To = ToolbarRealBorderHor.Width;
            // Opening the horizontal toolbar slides the backdrop over 0.4 s, twice as long as the
            // editor bar's slide. The content fades in over 1 s.
            OpenToolbarFakeBorderHorAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.4));
            //选择控件中需要应用动画的属性
            Storyboard.SetTargetProperty(OpenToolbarFakeBorderHorAnimation, new PropertyPath(Grid.WidthProperty));
            Storyboard.SetTargetName(OpenToolbarFakeBorderHorAnimation, ToolbarFakeBorderHor.Name);

            DoubleAnimation OpenToolbarRealBorderHorAnimation = new DoubleAnimation();
            OpenToolbarRealBorderHorAnimation.From = 0;
            OpenToolbarRealBorderHorAnimation.To = 1;
            OpenToolbarRealBorderHorAnimation.Duration = new Duration(TimeSpan.FromSeconds(1));
            //选择控件中需要应用动画的属性
            Storyboard.SetTargetProperty(OpenToolbarRealBorderHorAnimation, new PropertyPath(Grid.OpacityProperty));
            Storyboard.SetTargetName(OpenToolbarRealBorderHorAnimation, ToolbarRealBorderHor.Name);

            DoubleAnimation CloseToolbarFakeBorderHorAnimation = new DoubleAnimation();
            CloseToolbarFakeBorderHorAnimation.From = ToolbarFakeBorderHor.Width;
            CloseToolbarFakeBorderHorAnimation.To = 0;
            CloseToolbarFakeBorderHorAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            //选择控件中需要应用动画的属性
            Storyboard.SetTargetProperty(CloseToolbarFakeBorderHorAnimation, new PropertyPath(Grid.WidthProperty));
            Storyboard.SetTargetName(CloseToolbarFakeBorderHorAnimation, ToolbarFakeBorderHor.Name);

            myStoryboard01 = new Storyboard();
            if (hide == true)
            {
                // In ink mode, the current pen colour string is matched against the names of the
                // pen ids (RedPen, GreenPen, BluePen, MarkerPen) and CurrentMode is set to the
                // match. If no name matches, or in any editing mode other than Ink or
                // EraseByPoint, CurrentMode keeps its previous value.
                if (InkCanvasStatus.EditingMode == InkCanvasEditingMode.Ink)
                {
                    if (InkCanvasStatus.CurrentPenColor == EditingModeId.RedPen.ToString())
                    {
                        CurrentMode = (int)EditingModeId.RedPen;
                    }
                    else if (InkCanvasStatus.CurrentPenColor == EditingModeId.GreenPen.ToString())
                    {
                        CurrentMode = (int)EditingModeId.GreenPen;
                    }
                    else if (InkCanvasStatus.CurrentPenColor == EditingModeId.BluePen.ToString())
                    {
                        CurrentMode = (int)EditingModeId.BluePen;
                    }
                    else if (InkCanvasStatus.CurrentPenColor == EditingModeId.MarkerPen.ToString())
                    {
                        CurrentMode = (int)EditingModeId.MarkerPen;
                    }
                }
                else if (InkCanvasStatus.EditingMode == InkCanvasEditingMode.EraseByPoint)
                {
                    CurrentMode = (int)EditingModeId.EraseByPoint;
                }
                // If any editor bar, media bar or popup is open in either orientation, all of them
                // are hidden and unchecked together. This stops them from staying on screen
                // without a toolbar.
                if ((IsEditorBarOpen == true) || (IsMediaEditorBarOpen == true) || popDrawingTool.IsOpen == true || popDrawingToolHor.IsOpen == true || popWidth.IsOpen == true || popWidthHor.IsOpen == true)
                {
                    popEditorBar.Visibility = Visibility.Hidden;
                    popMediaEditorBar.Visibility = Visibility.Hidden;
                    EditorbarRealBorder.Visibility = Visibility.Hidden;
                    EditorbarFakeBorder.Visibility = Visibility.Hidden;
                    MediaEditorbarRealBorder.Visibility = Visibility.Hidden;
                    MediaEditorbarFakeBorder.Visibility = Visibility.Hidden;
                    popEditorBarHor.Visibility = Visibility.Hidden;
                    EditorbarRealBorderHor.Visibility = Visibility.Hidden;
                    EditorbarFakeBorderHor.Visibility = Visibility.Hidden;
                    popMediaEditorBarHor.Visibility = Visibility.Hidden;
                    MediaEditorbarRealBorderHor.Visibility = Visibility.Hidden;
                    MediaEditorbarFakeBorderHor.Visibility = Visibility.Hidden;
                    btn_EditorBar.IsChecked = false;
                    btn_MediaPlayerBar.IsChecked = false;
                    btn_EditorBarHor.IsChecked = false;
                    btn_MediaPlayerBarHor.IsChecked = false;
                    IsEditorBarOpen = false;
                    IsMediaEditorBarOpen = false;
                    popDrawingTool.IsOpen = false;
                    popWidth.IsOpen = false;
                    popDrawingToolHor.IsOpen = false;
                    popWidthHor.IsOpen = false;

                }
                // The shrink animation starts first, then the toolbar's parts are hidden straight
                // away.
                myStoryboard01.Children.Add(CloseToolbarFakeBorderHorAnimation);
                myStoryboard01.Begin(this);

                ToolbarFakeBorderHor.Visibility = Visibility.Hidden;
                ToolbarRealBorderHor.Visibility = Visibility.Hidden;
                mainToolbarHor.Visibility = Visibility.Hidden;
            }
            else
            {
                myStoryboard01.Children.Add(OpenToolbarFakeBorderHorAnimation);
                myStoryboard01.Children.Add(OpenToolbarRealBorderHorAnimation);
                myStoryboard01.Begin(this);
                // State is copied from the vertical toolbar before the horizontal one is shown, so
                // it appears with matching selections.
                VToHToolbarSync();
                ToolbarFakeBorderHor.Visibility = Visibility.Visible;
                ToolbarRealBorderHor.Visibility = Visibility.Visible;
                mainToolbarHor.Visibility = Visibility.Visible;
            }

        }

        //垂直工具条关闭
        public void VerToolBarHide(bool hide)
        {
            HorToolbarShow = hide;
            if (hide == true)
            {
                // CurrentMode is captured from InkCanvasStatus by the same rule as in
                // HorToolBarHide. An unmatched pen colour leaves it unchanged.
                if (InkCanvasStatus.EditingMode == InkCanvasEditingMode.Ink)
                {
                    if (InkCanvasStatus.CurrentPenColor == EditingModeId.RedPen.ToString())
                    {
                        CurrentMode = (int)EditingModeId.RedPen;
                    }
                    else if (InkCanvasStatus.CurrentPenColor == EditingModeId.GreenPen.ToString())
                    {
                        CurrentMode = (int)EditingModeId.GreenPen;
                    }
                    else if (InkCanvasStatus.CurrentPenColor == EditingModeId.BluePen.ToString())
                    {
                        CurrentMode = (int)EditingModeId.BluePen;
                    }
                    else if (InkCanvasStatus.CurrentPenColor == EditingModeId.MarkerPen.ToString())
                    {
                        CurrentMode = (int)EditingModeId.MarkerPen;
                    }
                }
                else if (InkCanvasStatus.EditingMode == InkCanvasEditingMode.EraseByPoint)
                {
                    CurrentMode = (int)EditingModeId.EraseByPoint;
                }
                // Open bars and popups are closed before the vertical toolbar disappears. This
                // covers the vertical editor and media bars, the horizontal editor bar and all
                // four popups.
                if ((IsEditorBarOpen == true) || (IsMediaEditorBarOpen == true) || popDrawingTool.IsOpen == true || popDrawingToolHor.IsOpen == true || popWidth.IsOpen == true || popWidthHor.IsOpen == true)
                {
                    popEditorBar.Visibility = Visibility.Hidden;
                    EditorbarRealBorder.Visibility = Visibility.Hidden;
                    EditorbarFakeBorder.Visibility = Visibility.Hidden;
                    popMediaEditorBar.Visibility = Visibility.Hidden;
                    MediaEditorbarRealBorder.Visibility = Visibility.Hidden;
                    MediaEditorbarFakeBorder.Visibility = Visibility.Hidden;
                    popEditorBarHor.Visibility = Visibility.Hidden;
                    EditorbarRealBorderHor.Visibility = Visibility.Hidden;
                    EditorbarFakeBorderHor.Visibility = Visibility.Hidden;
                    btn_EditorBar.IsChecked = false;
                    btn_MediaPlayerBar.IsChecked = false;
                    btn_EditorBarHor.IsChecked = false;
                    IsEditorBarOpen = false;
                    IsMediaEditorBarOpen = false;
                    popDrawingTool.IsOpen = false;
                    popWidth.IsOpen = false;
                    popDrawingToolHor.IsOpen = false;
                    popWidthHor.IsOpen = false;

                }
                // The vertical toolbar's state is pushed to the horizontal one before hiding,
                // because the horizontal toolbar is expected to take over.
                VToHToolbarSync();
                ToolbarFakeBorder.Visibility = Visibility.Hidden;
                ToolbarRealBorder.Visibility = Visibility.Hidden;
                mainToolbar.Visibility = Visibility.Hidden;
            }
            else
            {
                // The horizontal toolbar's state is copied back into the vertical one before it is
                // shown again.
                HToVToolbarSync();
                ToolbarFakeBorder.Visibility = Visibility.Visible;
                ToolbarRealBorder.Visibility = Visibility.Visible;
                mainToolbar.Visibility = Visibility.Visible;
            }

        }

        private void btn_HorToolBarHor_Click(object sender, RoutedEventArgs e)
        {
            // The horizontal toolbar is closed first, saving CurrentMode and closing its bars.
            // Then the vertical one is shown, which sets HorToolbarShow to false and syncs state
            // from the horizontal bar.
            HorToolBarHide(true);
            VerToolBarHide(false);
            // HorToolbarShow is set false again after both calls, so it is false once the switch
            // back to vertical completes.
            HorToolbarShow = false;
        }
        #endregion
    }
}

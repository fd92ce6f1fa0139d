/*
 * Handles mouse and click events for the ink pad window's paired toolbars, where each vertical
 * button has a "Hor" counterpart with the same logic. The send buttons find a top-level window by
 * its title and send it a redraw message, or show a localized error if no such window exists. Most
 * tool buttons disable themselves and then call StartStop. The drawing-tool and pen-width handlers
 * share the preMouseDownCount and preMouseUpCount fields, so their action runs only when the
 * number of releases equals the number of presses.
 */
using System;
using System.Threading;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Annotations;


namespace LightPenIII
{
    /// <summary>
    /// InkPadWIndow.xaml 的互動邏輯
    /// </summary>
    public partial class InkPadWindow : Window
    {
        private void btn_Send_DisWB_Click(object sender, RoutedEventArgs e)
        {
            // FindWindow is given a null class name, so it matches on the exact window title
            // alone; IntPtr.Zero means no window with that title is open.
            IntPtr writeAnyWhere = FindWindow(null, "LightPenIII EXT");
            if (writeAnyWhere != IntPtr.Zero)
            {
                // SendMessage is synchronous: this handler waits until the target window's
                // procedure has processed WM_ReDraw. Both message parameters are zero, so the
                // message itself is the whole request.
                SendMessage(writeAnyWhere, (int)SideMessages.WM_ReDraw, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                // The caption and text are looked up as resources, so they follow whichever
                // resource dictionary is loaded. FindResource throws if a key is missing, and the
                // "as string" cast yields null if the resource is not a string.
                string caption = this.FindResource("Menu_About") as string;
                string msgBoxDisText = this.FindResource("Msg_Send_Error") as string;
                MessageBox.Show(msgBoxDisText, caption);
            }
        }

        /// <summary>
        /// Horizontal-toolbar version of the send handler; it sends the same message to the same
        /// window title.
        /// </summary>
        private void btn_Send_DisWBHor_Click(object sender, RoutedEventArgs e)
        {
            IntPtr writeAnyWhere = FindWindow(null, "LightPenIII EXT");
            if (writeAnyWhere != IntPtr.Zero)
            {
                SendMessage(writeAnyWhere, (int)SideMessages.WM_ReDraw, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                string caption = this.FindResource("Menu_About") as string;
                string msgBoxDisText = this.FindResource("Msg_Send_Error") as string;
                MessageBox.Show(msgBoxDisText, caption);
            }
        }

        private void btn_DualPen_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_DualPenHor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_WhiteBoard_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // The button is disabled before StartStop runs, and WPF delivers no mouse events to a
            // disabled element, so further presses cannot reach this handler until the button is
            // enabled again.
            btn_WhiteBoard.IsEnabled = false;
            StartStop();
        }

        private void btn_WhiteBoardHor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            btn_WhiteBoardHor.IsEnabled = false;
            StartStop();
        }

        private void btn_Play_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_Stop_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_StopHor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_PlayHor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_Play_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_Stop_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_PlayHor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void btn_StopHor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Finishing a stroke closes whichever editor bar is showing. The fake border's visibility
        /// is the test for whether that bar is open, and IsEditorBarOpen is cleared so the flag
        /// matches what is on screen.
        /// </summary>
        private void inkCanv_draw_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            if (EditorbarFakeBorder.Visibility == Visibility.Visible)
            {
                popEditorBarHor.Visibility = EditorbarRealBorder.Visibility = EditorbarFakeBorder.Visibility = Visibility.Hidden;
                btn_EditorBar.IsChecked = false;
                this.IsEditorBarOpen = false;
            }
            if (EditorbarFakeBorderHor.Visibility == Visibility.Visible)
            {
                popEditorBarHor.Visibility = EditorbarRealBorderHor.Visibility = EditorbarFakeBorderHor.Visibility = Visibility.Hidden;
                btn_EditorBarHor.IsChecked = false;
                this.IsEditorBarOpen = false;
            }
        }

        private void btn_EditorBar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            btn_EditorBar.IsEnabled = false;
            StartStop();
        }

        private void btn_EditorBarHor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            btn_EditorBarHor.IsEnabled = false;
            StartStop();
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {

        }


        private void btn_DrawingTool_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Counts presses. All four drawing-tool and pen-width buttons share this counter with
            // the release counter, so a press on one button and a release on another still count
            // as a matching pair.
            preMouseDownCount++;
        }

        private void btn_DrawingTool_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            preMouseUpCount++;
            // The action fires only when the counts are equal. For example, after one press (down
            // = 1), the matching release makes up = 1 and the action runs. A release with no
            // counted press leaves up ahead of down, and later press-release pairs keep them
            // unequal.
            if (preMouseUpCount == preMouseDownCount) 
            {
                btn_DrawingTool.IsEnabled = false;
                StartStop();
                // btn_UPAndDownClock is enabled and started only after StartStop has been called.
                btn_UPAndDownClock.IsEnabled = true;
                btn_UPAndDownClock.Start();
            }
        }

        private void btn_PenWidth_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            preMouseDownCount++;
        }

        private void btn_PenWidth_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            preMouseUpCount++;
            if (preMouseUpCount == preMouseDownCount) 
            {
                btn_PenWidth.IsEnabled = false;
                StartStop();
                btn_UPAndDownClock.IsEnabled = true;
                btn_UPAndDownClock.Start();
            }
        }

        private void btn_DrawingToolHor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            preMouseDownCount++;
        }

        private void btn_DrawingToolHor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            preMouseUpCount++;
            if (preMouseUpCount == preMouseDownCount) 
            {
                btn_DrawingToolHor.IsEnabled = false;
                StartStop();
                btn_UPAndDownClock.IsEnabled = true;
                btn_UPAndDownClock.Start();
            }
        }

        private void btn_PenWidthHor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            preMouseDownCount++;
        }

        private void btn_PenWidthHor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            preMouseUpCount++;
            if (preMouseUpCount == preMouseDownCount)
            {
                btn_PenWidthHor.IsEnabled = false;
                StartStop();
                btn_UPAndDownClock.IsEnabled = true;
                btn_UPAndDownClock.Start();
            }
        }

        private void btn_Save_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // On every OS except the one that getOSLegacy reports as "Vista", the virtual keyboard
            // is closed before the save proceeds. The 500 ms sleep blocks the UI thread for that
            // time.
            GetOsInfo osInfo = new GetOsInfo();
            if (osInfo.getOSLegacy() != "Vista")
            {
                virKeyboard.Close_Click(null, null);
                Thread.Sleep(500);
            }
        }

        private void btn_SaveHor_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            GetOsInfo osInfo = new GetOsInfo();
            if (osInfo.getOSLegacy() != "Vista")
            {
                virKeyboard.Close_Click(null, null);
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Closes the width and drawing-tool popups on both toolbars. It closes an editor bar only
        /// if that bar's fake border is visible, but it hides the media editor bars every time.
        /// </summary>
        private void HiddenPopTool()
        {
            popWidth.IsOpen = popWidthHor.IsOpen = false;
            popDrawingTool.IsOpen = popDrawingToolHor.IsOpen = false;
            if (EditorbarFakeBorder.Visibility == Visibility.Visible)
            {
                popEditorBarHor.Visibility = EditorbarRealBorder.Visibility = EditorbarFakeBorder.Visibility = Visibility.Hidden;
                btn_EditorBar.IsChecked = false;
                this.IsEditorBarOpen = false;
            }
            if (EditorbarFakeBorderHor.Visibility == Visibility.Visible)
            {
                popEditorBarHor.Visibility = EditorbarRealBorderHor.Visibility = EditorbarFakeBorderHor.Visibility = Visibility.Hidden;
                btn_EditorBarHor.IsChecked = false;
                this.IsEditorBarOpen = false;
            }
            // The chained assignment sets all six media editor bar elements to Hidden, and
            // IsMediaEditorBarOpen is cleared to match.
            popMediaEditorBar.Visibility = MediaEditorbarRealBorder.Visibility = MediaEditorbarFakeBorder.Visibility = popMediaEditorBarHor.Visibility = MediaEditorbarRealBorderHor.Visibility = MediaEditorbarFakeBorderHor.Visibility = Visibility.Hidden;
            this.IsMediaEditorBarOpen = false;
        }
    }
}

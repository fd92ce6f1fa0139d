/*
 * Finishes multi-touch strokes, records ink changes as undo items, and reacts to custom window
 * messages sent by companion processes. When a finger lifts, its touch slot is freed. For slots 2
 * to 5 the preview strokes drawn for that finger are replaced by one stroke built from its
 * buffered points. Strokes_StrokesChanged then checks the slot flags, the buffers and idTouchCount
 * to decide which collection changes become StrokesAddedOrRemovedCI items on _cmdStack. The
 * window-procedure hook switches on the message id to dock or toggle toolbars, show or hide the
 * window, load or clear ink, save and restart, or shut down. Slot ids, flags, buffers and
 * idTouchCount are shared with Window1_StylusDown, so the order in which this code resets them
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Diagnostics;
using System.Windows.Ink;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Windows.Resources;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Threading;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Security.Permissions;

using System.Security.Cryptography;
using System.Drawing.Printing;
using System.Windows.Automation;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Speech.Synthesis;

namespace LightPenIII
{
    public partial class InkPadWindow : Window
    {
        /// <summary>
        /// Compares the lifted device id with the five slot ids in order, and only the first match
        /// is handled. The slot id is zeroed in every editing mode, but flags, buffers and
        /// idTouchCount change only in Ink mode. Slot 1 builds no stroke here. Slots 2 to 5 each
        /// rebuild and add a final stroke.
        /// </summary>
        private void Window1_StylusUp(object sender, StylusEventArgs e)
        {
            if (e.StylusDevice.Id == Touch1ID)
            {
                // Zeroing the id stops a later lift with the same device id from matching this
                // branch again.
                Touch1ID = 0;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)            
                {
                    isT1Use = false;
                    // idTouchCount drops by one per lifted slot. For example, with fingers in
                    // slots 1 and 2 it goes from 2 to 1 here.
                    idTouchCount--;
                    lab_Debug.Content = idTouchCount.ToString();
                    // When another slot is still drawing, the slot-1 change is not queued by
                    // Strokes_StrokesChanged (its count is above 1), so the most recent saved
                    // change arguments are queued here instead.
                    if ( (isT2Use || isT3Use || isT4Use || isT5Use))
                    {
                        // New collections are built from eBuffer so the undo item keeps its own
                        // Added and Removed lists, even after eBuffer is replaced by a later
                        // change.
                        StrokeCollection added = new StrokeCollection(eBuffer.Added);
                        StrokeCollection removed = new StrokeCollection(eBuffer.Removed);
                        CommandItem cmdItem = new StrokesAddedOrRemovedCI(_cmdStack, inkCanv_draw.EditingMode, added, removed, _editingOperationCount);
                        _cmdStack.Enqueue(cmdItem);     
                    }

                }
            }
            else if (e.StylusDevice.Id == Touch2ID)
            {
                Touch2ID = 0;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    // srcBuffer2 holds the preview strokes drawn for this finger. Removing them
                    // while isT2Use is still true leaves the removal out of the undo queue.
                    inkCanv_draw.Strokes.Remove(srcBuffer2);
                    // The final stroke is built from the points gathered in ePBuffer2 for this
                    // finger. Window1_StylusDown put the down point there first, so the buffer
                    // is never empty here.
                    StylusPointCollection strokeStylusPoints = new StylusPointCollection(ePBuffer2);
                    // The final stroke is made from all buffered points at once, so this finger
                    // yields one stroke instead of the many preview pieces.
                    Stroke stroke = new Stroke(strokeStylusPoints);
                   
                    // setStroke returns the instance it was given, so stroke still refers to the
                    // Stroke just created.
                    stroke =setStroke(stroke);
                    // The finished stroke takes the canvas's current default drawing attributes,
                    // whatever attributes the preview strokes had.
                    stroke.DrawingAttributes = inkCanv_draw.DefaultDrawingAttributes;
                    // The flag is cleared before the Add on purpose. If this line moved after the
                    // Add, Strokes_StrokesChanged would not match slot 2 and the finished stroke
                    // would not be queued for undo.
                    isT2Use = false;
                    inkCanv_draw.Strokes.Add(stroke);
                    // The buffers are cleared only after the Add. Clearing srcBuffer2 earlier
                    // would make its Count zero and skip the slot-2 undo case.
                    eP2.Clear();
                    ePBuffer2.Clear();
                    srcBuffer2.Clear();
                    // Decremented after the Add, so during that StrokesChanged call the count
                    // still includes this finger.
                    idTouchCount--;                      
                }
            }
            else if (e.StylusDevice.Id == Touch3ID)
            {
                // Slot 3 repeats the slot-2 sequence with its own buffers: remove previews, build
                // the stroke, clear the flag, add the stroke, then clear the buffers.
                Touch3ID = 0;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    inkCanv_draw.Strokes.Remove(srcBuffer3);
                    StylusPointCollection strokeStylusPoints = new StylusPointCollection(ePBuffer3);
                    Stroke stroke = new Stroke(strokeStylusPoints);                      
                    stroke =setStroke(stroke);
                    stroke.DrawingAttributes = inkCanv_draw.DefaultDrawingAttributes;
                    // As with slot 2, clearing isT3Use before the Add is what lets the slot-3 case
                    // in Strokes_StrokesChanged queue the new stroke.
                    isT3Use = false;
                    inkCanv_draw.Strokes.Add(stroke);
                    eP3.Clear();
                    ePBuffer3.Clear();
                    srcBuffer3.Clear();
                    idTouchCount--;                      
                }
            }
            else if (e.StylusDevice.Id == Touch4ID)
            {
                // Slot 4 follows the same remove, build, flag-clear, add and clear order as slots
                // 2 and 3.
                Touch4ID = 0;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    inkCanv_draw.Strokes.Remove(srcBuffer4);
                    StylusPointCollection strokeStylusPoints = new StylusPointCollection(ePBuffer4);
                    Stroke stroke = new Stroke(strokeStylusPoints);
                    
                    stroke =setStroke(stroke);
                    stroke.DrawingAttributes = inkCanv_draw.DefaultDrawingAttributes;
                    // Must stay before the Add below so the finished stroke is queued for undo.
                    isT4Use = false;
                    inkCanv_draw.Strokes.Add(stroke);
                    eP4.Clear();
                    ePBuffer4.Clear();
                    srcBuffer4.Clear();
                    idTouchCount--;                      
                }
            }
            else if (e.StylusDevice.Id == Touch5ID)
            {
                // Slot 5 follows the same order as the other point-buffered slots.
                Touch5ID = 0;
                if (inkCanv_draw.EditingMode == InkCanvasEditingMode.Ink)
                {
                    inkCanv_draw.Strokes.Remove(srcBuffer5);
                    StylusPointCollection strokeStylusPoints = new StylusPointCollection(ePBuffer5);
                    Stroke stroke = new Stroke(strokeStylusPoints);
                    
                    stroke =setStroke(stroke);
                    stroke.DrawingAttributes = inkCanv_draw.DefaultDrawingAttributes;
                    // Must stay before the Add below so the finished stroke is queued for undo.
                    isT5Use = false;
                    inkCanv_draw.Strokes.Add(stroke);
                    eP5.Clear();
                    ePBuffer5.Clear();
                    srcBuffer5.Clear();
                    idTouchCount--;                      
                }
            }
            // Shows the remaining count and every slot flag. For example, after lifting slot 2
            // while slot 1 stays down it reads "1,T1:True,T2:False,T3:False,T4:False,T5:False".
            lab_Debug.Content = idTouchCount.ToString()+",T1:"+ isT1Use.ToString() + ",T2:" + isT2Use.ToString() + ",T3:" + isT3Use.ToString() + ",T4:" + isT4Use.ToString() + ",T5:" + isT5Use.ToString();
            return;
        }

        /// <summary>
        /// Runs for every add or remove on the canvas strokes and queues at most one undo item,
        /// chosen by the first matching case in order. Changes that match no case are not queued.
        /// For example, previews removed while slot 2 is still active and two fingers are down fail
        /// every test. In every case the arguments are kept in eBuffer afterwards.
        /// </summary>
        private void Strokes_StrokesChanged(object sender, StrokeCollectionChangedEventArgs e)
        {
            // Any adorner on the layer is removed whenever the strokes change, before the undo
            // decision is made.
            if (adornerLayer != null)
            {
                adornerLayer.Remove(adorner);
            }

            // This matches only while StylusUp for slot 2 adds the final stroke, because isT2Use
            // is already false and srcBuffer2 is not yet cleared. The Remove of the previews comes
            // before isT2Use is cleared, so it does not match and only the final stroke is queued.
            if ( !isT2Use  && srcBuffer2.Count>0)//Case: One Hand, T12
            {
                // Fresh collections are copied from e so the queued item does not share the
                // event's lists.
                StrokeCollection added = new StrokeCollection(e.Added);
                StrokeCollection removed = new StrokeCollection(e.Removed);
                CommandItem cmdItem = new StrokesAddedOrRemovedCI(_cmdStack, inkCanv_draw.EditingMode, added, removed, _editingOperationCount);
                _cmdStack.Enqueue(cmdItem);
            }
            else if (!isT3Use  && srcBuffer3.Count>0)//Case: One Hand, T13
            {
                StrokeCollection added = new StrokeCollection(e.Added);
                StrokeCollection removed = new StrokeCollection(e.Removed);
                CommandItem cmdItem = new StrokesAddedOrRemovedCI(_cmdStack, inkCanv_draw.EditingMode, added, removed, _editingOperationCount);
                _cmdStack.Enqueue(cmdItem);
            }
            else if (!isT4Use  && srcBuffer4.Count>0)//Case: One Hand, T14
            {
                StrokeCollection added = new StrokeCollection(e.Added);
                StrokeCollection removed = new StrokeCollection(e.Removed);
                CommandItem cmdItem = new StrokesAddedOrRemovedCI(_cmdStack, inkCanv_draw.EditingMode, added, removed, _editingOperationCount);
                _cmdStack.Enqueue(cmdItem);
            }
            else if (!isT5Use  && srcBuffer5.Count>0) //Case: One Hand, T15
            {
                StrokeCollection added = new StrokeCollection(e.Added);
                StrokeCollection removed = new StrokeCollection(e.Removed);
                CommandItem cmdItem = new StrokesAddedOrRemovedCI(_cmdStack, inkCanv_draw.EditingMode, added, removed, _editingOperationCount);
                _cmdStack.Enqueue(cmdItem);
            }
            else if (idTouchCount == 0) // last touch up
            {
                StrokeCollection added = new StrokeCollection(e.Added);
                StrokeCollection removed = new StrokeCollection(e.Removed);
                CommandItem cmdItem = new StrokesAddedOrRemovedCI(_cmdStack, inkCanv_draw.EditingMode, added, removed, _editingOperationCount);
                _cmdStack.Enqueue(cmdItem);
            }
            else if (isT1Use && idTouchCount == 1)//Case: One Hand, draw isT1Use only
            {
                StrokeCollection added = new StrokeCollection(e.Added);
                StrokeCollection removed = new StrokeCollection(e.Removed);
                CommandItem cmdItem = new StrokesAddedOrRemovedCI(_cmdStack, inkCanv_draw.EditingMode, added, removed, _editingOperationCount);
                _cmdStack.Enqueue(cmdItem);
            }
            // eBuffer is updated even when nothing was queued, so Window1_StylusUp can queue the
            // latest change later.
            eBuffer = e;
        }

        /// <summary>
        /// Renders the stroke into a local DrawingVisual through a DrawingContext that is closed
        /// before returning. The same Stroke instance comes back with its points and attributes
        /// unchanged.
        /// </summary>
        private Stroke setStroke(Stroke s)
        {
            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext drawingContext = drawingVisual.RenderOpen();
            s.Draw(drawingContext);
            drawingContext.Close();
            return s;
        }

        /// <summary>
        /// Stops timer1 on its first tick and re-enables btn_DualPen and btn_DualPenHor, so the
        /// timer acts as a one-shot delay.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            timer1.Enabled = false;
            btn_DualPen.IsEnabled = true;
            btn_DualPenHor.IsEnabled = true;

        }

        /// <summary>
        /// Window-procedure hook that runs one case per recognised message id. It returns
        /// IntPtr.Zero and never sets handled, so default processing still follows. Unlisted ids
        /// fall through untouched.
        /// </summary>
        private IntPtr HwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // OSInfo is read only by the left- and right-side cases to choose popup widths and
            // offsets.
            GetOsInfo OSInfo = new GetOsInfo();

            switch (msg)
            {
          
                // For this message, lParam is read as a COPYDATASTRUCT whose lpData carries a text
                // command line from the sending process. An empty payload (cbData 0) is ignored.
                case 74:

                    {
                        COPYDATASTRUCT copyData = (COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(COPYDATASTRUCT));
                        if (copyData.cbData > 0)
                        {
                            // The payload is read as cbData bytes of ANSI text and cut at its
                            // first NUL, so a terminating NUL counted in cbData is dropped.
                            strCmdLine = Marshal.PtrToStringAnsi(copyData.lpData, copyData.cbData).Split('\0')[0];

                            // Both flags are set before RedrawWhiteBoard or the white-board click
                            // handler runs, so they are already true when that code executes.
                            b_WhiteBoardBackgroundFlag = true;
                            b_ScreenCaptureBackgroundFlag = true;
                            // If the white board is already shown it is only redrawn. Otherwise it
                            // is opened through the click handler for the toolbar currently in
                            // use.
                            if (b_WhiteBoardFlag == true)
                            {
                                RedrawWhiteBoard();
                            }
                            else
                            {
                                if (HorToolbarShow == false)
                                {
                                    // The handler is called directly with null arguments, so it
                                    // must not depend on sender or event args.
                                    btn_WhiteBoard_Click(null, null);
                                    // Both toggle buttons are checked in either branch, keeping
                                    // the vertical and horizontal toolbars in the same state.
                                    btn_WhiteBoard.IsChecked = true;
                                    btn_WhiteBoardHor.IsChecked = true;
                                }
                                else
                                {
                                    btn_WhiteBoardHor_Click(null, null);
                                    btn_WhiteBoard.IsChecked = true;
                                    btn_WhiteBoardHor.IsChecked = true;

                                }

                            }
                        }
                    }
                    break;

                // Docks the vertical toolbar on the right edge, or toggles it if it is already
                // there. Nothing happens while the window is hidden (Showflag false) or while a
                // window titled MultiPage exists.
                case (int)SideMessages.WM_RIGHTSIDE:  //vertical V
                    {
                        IntPtr pptWindow = NaWin32.FindWindow(null, "MultiPage");
                        if (Showflag && pptWindow == IntPtr.Zero)
                        {
                            // The horizontal toolbar is hidden first because only one toolbar
                            // orientation is shown after this case.
                            HorToolBarHide(true);
                            // An unfinished shape is abandoned. Its preview elements leave
                            // inkCanv_shape, the click count resets, and both toolbars take hit
                            // tests again.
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
                                mainToolbar.IsHitTestVisible = true;
                                popEditorBar.IsHitTestVisible = true;
                            }
                            ToolbarFakeBorder.Opacity = EditorbarFakeBorder.Opacity = 0.5;

                            if (OSInfo.getOSLegacy() == "XP" || OSInfo.getOSArchitectureLegacy() == 64)
                            {
                                // Popups open to the left of a right-docked toolbar, using a
                                // negative offset equal to their width. For example, with btnWidth
                                // 40 the drawing-tool popup is 240 wide at offset -240, and the
                                // width popup is 200 wide at -200.
                                popDrawingTool.Width = InkCanvasStatus.btnWidth * 6;
                                popDrawingTool.HorizontalOffset = -popDrawingTool.Width;
                                popWidth.Width = InkCanvasStatus.btnWidth * 5;
                                popWidth.HorizontalOffset = -popWidth.Width;
                            }
                            else
                            {
                                popDrawingTool.Width = InkCanvasStatus.btnWidth * 6;
                                popDrawingTool.HorizontalOffset = -popDrawingTool.Width ;
                                popWidth.Width = InkCanvasStatus.btnWidth * 5;
                                popWidth.HorizontalOffset = -popWidth.Width;
                            }

                            EditorbarRealBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            EditorbarFakeBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            // The right margin is two scrollbar widths plus the toolbar width, so
                            // the editor bar sits just inside the docked toolbar. The bottom
                            // margin clears the menu bar height plus two button heights.
                            EditorbarFakeBorder.Margin = EditorbarRealBorder.Margin = new Thickness(0.0, 0.0, SystemParameters.ScrollWidth * 2 + ToolbarFakeBorder.Width, SystemParameters.MenuBarHeight + InkCanvasStatus.btnHeight * 2);

                            
                            MediaEditorbarRealBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            MediaEditorbarFakeBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                            // The media editor bar uses the same side and bottom margins but
                            // starts eight button heights from the top.
                            MediaEditorbarFakeBorder.Margin = MediaEditorbarRealBorder.Margin = new Thickness(0.0, InkCanvasStatus.btnHeight * 8, SystemParameters.ScrollWidth * 2 + ToolbarFakeBorder.Width, SystemParameters.MenuBarHeight + InkCanvasStatus.btnHeight * 2);

                            // Every dock closes open menus and the editor bar, and unchecks
                            // btn_EditorBar so the button matches the hidden bar.
                            CloseAllMenu();
                            if (IsEditorBarOpen == true)
                            {
                                popEditorBar.Visibility = EditorbarRealBorder.Visibility = EditorbarFakeBorder.Visibility = Visibility.Hidden;
                                btn_EditorBar.IsChecked = false;
                                IsEditorBarOpen = false;
                            }

                            // Already docked right means a repeated right-side message toggles the
                            // toolbar, hiding it if visible.
                            if (ToolbarFakeBorder.HorizontalAlignment == System.Windows.HorizontalAlignment.Right)
                            {

                                if (mainToolbar.IsVisible == true)                                
                                {
                                    ToolbarFakeBorder.Visibility = Visibility.Hidden;
                                    ToolbarRealBorder.Visibility = Visibility.Hidden;
                                    mainToolbar.Visibility = Visibility.Hidden;
                                }
                                else
                                {
                                    // When showing it again, the horizontal toolbar is hidden, the
                                    // vertical one shown, and HorToolbarShow cleared so later
                                    // white-board opens use the vertical handler.
                                    HorToolBarHide(true);
                                    VerToolBarHide(false);
                                    HorToolbarShow = false;
                                    ToolbarFakeBorder.Visibility = Visibility.Visible;
                                    ToolbarRealBorder.Visibility = Visibility.Visible;
                                    mainToolbar.Visibility = Visibility.Visible;                                   
                                }

                            }
                            else
                            {
                                // Coming from the left side, the toolbar is moved right and shown
                                // without toggling.
                                ToolbarFakeBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                ToolbarRealBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                                ToolbarFakeBorder.Visibility = Visibility.Visible;
                                ToolbarRealBorder.Visibility = Visibility.Visible;
                                mainToolbar.Visibility = Visibility.Visible;                                
                            }
                        }
                    }
                    break;

                // Mirror of the right-side case. It docks or toggles the toolbar on the left edge
                // under the same Showflag and MultiPage window conditions.
                case (int)SideMessages.WM_LEFTSIDE:  //horizontal F
                    {
                        IntPtr pptWindow = NaWin32.FindWindow(null, "MultiPage");
                        if (Showflag && pptWindow == IntPtr.Zero)
                        {
                            HorToolBarHide(true);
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
                                mainToolbar.IsHitTestVisible = true;
                                popEditorBar.IsHitTestVisible = true;
                            }
                            ToolbarFakeBorder.Opacity = EditorbarFakeBorder.Opacity = 0.5;
                            if (OSInfo.getOSLegacy() == "XP" || OSInfo.getOSArchitectureLegacy() == 64)
                            {
                                popDrawingTool.Width = InkCanvasStatus.btnWidth * 6;
                                popWidth.Width = InkCanvasStatus.btnWidth * 5;

                                // Popups open to the right of a left-docked toolbar. The offset is
                                // mainToolbar.Width on XP or a reported 64-bit architecture,
                                // otherwise btnWidth + 10 (50 for a 40-wide button).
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
                            EditorbarRealBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            EditorbarFakeBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            // Mirror of the right-side margins: the left margin clears the toolbar
                            // plus two scrollbar widths.
                            EditorbarFakeBorder.Margin = EditorbarRealBorder.Margin = new Thickness(ToolbarFakeBorder.Width + SystemParameters.ScrollWidth * 2, 0.0, 0.0, SystemParameters.MenuBarHeight + InkCanvasStatus.btnHeight * 2);

                            MediaEditorbarRealBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            MediaEditorbarFakeBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                            MediaEditorbarFakeBorder.Margin = MediaEditorbarRealBorder.Margin = new Thickness(ToolbarFakeBorder.Width + SystemParameters.ScrollWidth * 2, InkCanvasStatus.btnHeight * 8, 0.0, SystemParameters.MenuBarHeight + InkCanvasStatus.btnHeight * 2);

                            CloseAllMenu();
                            if (IsEditorBarOpen == true)
                            {
                                popEditorBar.Visibility = EditorbarRealBorder.Visibility = EditorbarFakeBorder.Visibility = Visibility.Hidden;

                                btn_EditorBar.IsChecked = false;
                                IsEditorBarOpen = false;
                            }

                            // Already docked left means a repeated left-side message toggles the
                            // toolbar instead of moving it.
                            if (ToolbarFakeBorder.HorizontalAlignment == System.Windows.HorizontalAlignment.Left)
                            {
                                if (mainToolbar.IsVisible == true)                                
                                {
                                    ToolbarFakeBorder.Visibility = Visibility.Hidden;
                                    ToolbarRealBorder.Visibility = Visibility.Hidden;
                                    mainToolbar.Visibility = Visibility.Hidden;
                                }
                                else
                                {
                                    HorToolBarHide(true);
                                    VerToolBarHide(false);
                                    HorToolbarShow = false;
                                    ToolbarFakeBorder.Visibility = Visibility.Visible;
                                    ToolbarRealBorder.Visibility = Visibility.Visible;
                                    mainToolbar.Visibility = Visibility.Visible;                                  
                                }

                            }
                            else
                            {
                                // Coming from the right side, the toolbar is moved left and shown
                                // without toggling.
                                ToolbarFakeBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                ToolbarRealBorder.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                                ToolbarFakeBorder.Visibility = Visibility.Visible;
                                ToolbarRealBorder.Visibility = Visibility.Visible;
                               mainToolbar.Visibility = Visibility.Visible;                                  
                            }
                        }

                    }

                    break;

                // Top and bottom messages both call TopBottomOutSideFunction, and only while the
                // window is shown.
                case (int)SideMessages.WM_TOPSIDE:  //top-outside
                    {
                        if (Showflag == true)
                        TopBottomOutSideFunction();

                    }
                    break;

                case (int)SideMessages.WM_BOTTOMSIDE:  //bottom-outside
                    {
                        if (Showflag == true)
                        TopBottomOutSideFunction();

                    }
                    break;

                case (int)SideMessages.WM_LP3CLOSE: //TalletorBoard結束時的動作
                    {

                        // Deletes the temporary screen.BMP, disposes ni, removes the mouse hook
                        // and the adorner, hides the window and shuts down. Environment.Exit ends
                        // the process at once, so the break below is never reached.
                        if (File.Exists(Docfile + "\\screen.BMP"))
                        {
                            File.Delete(Docfile + "\\screen.BMP");
                        }
                        ni.Dispose();
                        MouseHook.UnhookWindowsHookEx(MouseHook._hookID);
                        if (adornerLayer != null) 
                        { 
                            adornerLayer.Remove(adorner);
                        }
                        if (popEditorBar.IsVisible)
                        {
                            popEditorBar.Visibility = Visibility.Hidden;
                        }
                        this.Hide();
                        Application.Current.Shutdown();
                        // Kill itself process
                        Environment.Exit(0);
                    }
                    break;

                // Toggles the window. Hiding first calls SaveBackGround. Showing re-enables the
                // spotlight, curtain, erase and white-board send buttons on both toolbars before
                // making the window visible.
                case (int)SideMessages.WM_SPOTLIGHT:   //Application_CMD 收到的訊息，切換在前景前景與背景

                    if (Showflag == true)
                    {

                        SaveBackGround();
                        this.Visibility = Visibility.Hidden;
                        Showflag = false;
                    }
                    else
                    {
                        btn_Spotlight.IsEnabled = true;
                        btn_Curtain.IsEnabled = true;
                        btn_SpotlightHor.IsEnabled = true;
                        btn_CurtainHor.IsEnabled = true;
                        btn_Send_Erase.IsEnabled = true;
                        btn_Send_EraseHor.IsEnabled = true;
                        btn_Send_DisWB.IsEnabled = true;
                        btn_Send_DisWBHor.IsEnabled = true;

                        this.Visibility = Visibility.Visible;
                        Showflag = true;
                    }
                    break;

 
                case (int)SideMessages.WM_TRANSFER: //ScreenShot 截取局部螢幕的訊息
                    {
                        // Imports strokes another process saved to inkbufferEXT.isf. FileMode.Open
                        // throws if the file is missing.
                        using (Stream strokeExt = new FileStream(Docfile + "\\inkbufferEXT.isf", FileMode.Open, FileAccess.Read))
                        {
                            StrokeCollection strokesExt = new StrokeCollection(strokeExt);
                            inkCanv_draw.Strokes.Add(strokesExt);
                            // The stream is closed before Delete because the file cannot be
                            // deleted while this stream still holds it open. Deleting it keeps the
                            // same strokes from being imported twice.
                            strokeExt.Close();
                            if (File.Exists(Docfile + "\\inkbufferEXT.isf"))
                            {
                                File.Delete(Docfile + "\\inkbufferEXT.isf");
                            }

                        }
                    }
                    break;

                case (int)SideMessages.WM_CLEAR:
                    // Clearing raises Strokes_StrokesChanged. With idTouchCount at 0, the removal
                    // is queued as an undo item.
                    inkCanv_draw.Strokes.Clear();
                    break;

              
                case (int)SideMessages.WM_Capture://放映簡報時切換螢幕比例
                    break;

                case (int)SideMessages.WM_ReDraw://關閉放映簡報的視窗
                    // Closes an open white board by calling its click handler again, then unchecks
                    // both toggle buttons.
                    if (b_WhiteBoardFlag == true)
                    {
                        btn_WhiteBoard_Click(null, null);
                        btn_WhiteBoard.IsChecked = false;
                        btn_WhiteBoardHor.IsChecked = false;
                    }                     
                    break;

                // Marks the window shown, starts TimerClock and refreshes the dual-pen state. If
                // PenActive is set, the cursor returns to oldPos, truncated to whole pixels.
                case (int)SideMessages.WM_ShowToolBar: //Windows Desktop ,關掉PPT，打開Dual pen時
                    Showflag = true;
                    TimerClock.Start();
                    ReflashDualPen();
                    if (PenActive)
                    {
                        PenActive = false;
                        SetCursorPos((int)oldPos.X, (int)oldPos.Y);
                    }

                    break;

                // Hides the window and clears Showflag, so side and top or bottom messages are
                // ignored until it is shown again.
                case (int)SideMessages.WM_HideToolBar:
                    this.Visibility = Visibility.Hidden;
                    Showflag = false;
                    break;

                // Asks companion windows to close, saves the current ink, then starts a new
                // instance and ends this one.
                case (int)SideMessages.WM_ReStart: //儲存檔案並關閉程式，StartWindow 呼叫 DualPen_Down時，abnormal shutdown
                    //存檔
                    {
                      
                        {
                           
                                // Companion windows are looked up by class name and by title.
                                // PostMessage queues WM_LP3CLOSE without waiting for them to
                                // finish.
                                IntPtr target = FindWindow("Dual Pen White Board",null);
                                if (target != IntPtr.Zero)
                                {
                                    PostMessage(target, (int)SideMessages.WM_LP3CLOSE, IntPtr.Zero, IntPtr.Zero);
                                }
                                target = FindWindow("WinScreenShotClass", null);

                                if (target != IntPtr.Zero)
                                {
                                    PostMessage(target, (int)SideMessages.WM_LP3CLOSE, IntPtr.Zero, IntPtr.Zero);
                                }
                                target = FindWindow(null, "Dual Pen White Board");
                                if (target != IntPtr.Zero)
                                {
                                    PostMessage(target, (int)SideMessages.WM_LP3CLOSE, IntPtr.Zero, IntPtr.Zero);
                                }
                                // FileMode.Create overwrites any earlier inkbuffer.isf, so only
                                // the current strokes are saved.
                                using (System.IO.Stream stream = new System.IO.FileStream(Docfile + "\\inkbuffer.isf", System.IO.FileMode.Create, System.IO.FileAccess.Write))
                                {
                                    inkCanv_draw.Strokes.Save(stream);
                                    stream.Close();
                                }
                        
                        }
                        {
                            // ni is disposed before the process ends. Disposing it after Kill
                            // would never run.
                            ni.Dispose();
                            Close();
                            
                            // Restart starts a new copy of the application, and Kill then ends
                            // this process immediately, so the break below is never reached.
                            System.Windows.Forms.Application.Restart();
                            Process myProc = Process.GetCurrentProcess();
                            myProc.Kill();
                        }

                    }
                    break;

                case (int)SideMessages.WM_Show://DualPen 的 Monitor Thread 收到訊息（PPT開新的視窗單一視窗，看不到在那一台電腦開PPT,用在LB1的dual pen開新一樣的PPT檔，USB變回正常狀態）       
                    // With no window of class screenClass, the window is maximised, pptButtonLock
                    // starts and every process named POWERPNT is killed. Otherwise the
                    // pptScreenClassCheck timer is started.
                    IntPtr ppt = NaWin32.FindWindow("screenClass", null);
                    if (ppt == IntPtr.Zero)
                    {
                        this.Visibility = Visibility.Visible;
                        this.WindowState = WindowState.Maximized;
                        pptButtonLock.IsEnabled = true;
                        pptButtonLock.Start();

                        Process[] myproc = Process.GetProcessesByName("POWERPNT");
                        foreach (Process proc in myproc)
                        {
                            proc.Kill();
                        }

                    }
                    else
                    {
                        pptScreenClassCheck.IsEnabled = true;
                        pptScreenClassCheck.Start();
                    }
                    // Strokes parked in strBufferCopy are returned to the canvas, and the buffer
                    // is emptied so they are added only once.
                    if (strBufferCopy.Count > 0)
                    {
                        inkCanv_draw.Strokes.Add(strBufferCopy);
                        strBufferCopy.Clear();

                    }
                    // Both select buttons are unchecked and any shape tool in progress is reset,
                    // so no half-finished mode survives the switch.
                    btn_Select.IsChecked= btn_SelectHor.IsChecked = false;
                    if (ShapeFlag != ShapeType.None)
                    {
                        ShapeFlag= ShapeType.None;
                        ShapeStyle = null;
                        isDrawing = false;
                        ClickCount = 0;
                        DropShape = false;

                    }
                    // The white-board buttons on both toolbars are disabled after this message.
                    btn_WhiteBoard.IsEnabled = btn_WhiteBoardHor.IsEnabled = false;
                    break;

                // Hides the window but leaves Showflag unchanged, unlike WM_HideToolBar.
                case (int)SideMessages.WM_Hide:
                    this.Visibility = Visibility.Hidden;
                    break;
            }
            return IntPtr.Zero;
        }
        /// <summary>
        /// Toggles the horizontal toolbar; when it is shown, its borders are animated in.
        /// </summary>
        public  void TopBottomHorOutSideFunction()
        {
            // A new NameScope is set on every call because RegisterName throws if a name is
            // already registered in the same scope.
            NameScope.SetNameScope(this, new NameScope());
            this.RegisterName(this.ToolbarFakeBorderHor.Name, this.ToolbarFakeBorderHor);
            this.RegisterName(this.ToolbarRealBorderHor.Name, this.ToolbarRealBorderHor);

            TranslateTransform animatedTranslateTransform = new TranslateTransform();
            this.RegisterName("AnimatedTranslateTransform3", animatedTranslateTransform);
  
            ToolbarFakeBorderHor.RenderTransform = animatedTranslateTransform;

            DoubleAnimation myDoubleAnimation = new DoubleAnimation();
            myDoubleAnimation.From = 0;
            // The fake border's width grows from 0 to the real border's width over 0.4 seconds
            // while the real border fades in over 1 second.
            myDoubleAnimation.To = ToolbarRealBorderHor.Width;
            myDoubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(0.4));
            Storyboard.SetTargetName(myDoubleAnimation, ToolbarFakeBorderHor.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation, new PropertyPath(Border.WidthProperty));

            DoubleAnimation myDoubleAnimation2 = new DoubleAnimation();  //opacity
            myDoubleAnimation2.From = 0;
            myDoubleAnimation2.To = 1.0;
            myDoubleAnimation2.Duration = new Duration(TimeSpan.FromSeconds(1));
            Storyboard.SetTargetName(myDoubleAnimation2, ToolbarRealBorderHor.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation2, new PropertyPath(Border.OpacityProperty));


            DoubleAnimation myDoubleAnimation3 = new DoubleAnimation();
            myDoubleAnimation3.From = ToolbarFakeBorderHor.Width;
            myDoubleAnimation3.To = 0;
            myDoubleAnimation3.Duration = new Duration(TimeSpan.FromSeconds(0.2));
            Storyboard.SetTargetName(myDoubleAnimation3, ToolbarFakeBorderHor.Name);
            Storyboard.SetTargetProperty(myDoubleAnimation3, new PropertyPath(Border.WidthProperty));

            // A new storyboard is created on each call. Begin(this) resolves the target names in
            // the scope set above. Nothing happens while Showflag is false.
            myStoryboard01 = new Storyboard();
            if (Showflag == true)
            {

                // If the horizontal toolbar is visible it is hidden, along with the editor bar and
                // all four popups, and IsEditorBarOpen is cleared.
                if (mainToolbarHor.IsVisible == true)
                {

                    popEditorBarHor.Visibility = EditorbarRealBorderHor.Visibility = EditorbarFakeBorderHor.Visibility = Visibility.Hidden;

                    IsEditorBarOpen = false;

                    popDrawingTool.IsOpen = false;
                    popWidth.IsOpen = false;
               

                    popDrawingToolHor.IsOpen = false;
                    popWidthHor.IsOpen = false;

                    ToolbarFakeBorderHor.Visibility = Visibility.Hidden;
                    ToolbarRealBorderHor.Visibility = Visibility.Hidden;
                    mainToolbarHor.Visibility = Visibility.Hidden; 
                    
                }
                else
                {
                    // Otherwise the show animations start, the vertical toolbar is hidden, and
                    // VToHToolbarSync runs before the horizontal toolbar is made visible.
                    myStoryboard01.Children.Add(myDoubleAnimation);
                    myStoryboard01.Children.Add(myDoubleAnimation2);
                    myStoryboard01.Begin(this);

                    VerToolBarHide(true);
                    VToHToolbarSync();

                    ToolbarFakeBorderHor.Visibility = Visibility.Visible;
                    ToolbarRealBorderHor.Visibility = Visibility.Visible;
                    mainToolbarHor.Visibility = Visibility.Visible;

                }
            }
        }



    }




}

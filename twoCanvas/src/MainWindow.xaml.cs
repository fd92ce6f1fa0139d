/*
 * Matches an integer screen point against the screen areas of a set of controls and runs the
 * handler of the first control that contains it, passing null sender and arguments. For three of
 * the buttons it also sends message 0x8011 to the top-level window titled spName and starts a
 * Windows Forms timer that ticks every 500 ms. setStroke draws a stroke into a temporary visual
 * and returns that same stroke.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.ServiceModel.PeerResolvers;
using System.Net.Sockets;
using System.Drawing.Drawing2D;
using System.Windows.Interop;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace twoCanvas
{    
    public partial class MainWindow : Window
    {
        /// <summary>
        /// The areas are tested in a fixed order and the first hit wins, so a point inside both the
        /// red and blue areas only triggers the red handler; a point outside every area does
        /// nothing.
        /// </summary>
        public void CheckArea2(int x, int y)
        {
            // System.Drawing.Point is spelled out because System.Windows also defines Point and
            // both namespaces are imported; IsVisible is given the System.Drawing type.
            System.Drawing.Point formPoint = new System.Drawing.Point(x, y);
            if (ScreenArea(ink2ColorRed).IsVisible(formPoint))
            {
                // Handlers called from here receive null for both sender and event arguments, so
                // they must work without reading either.
                ink2ColorRed_Click(null, null);
                return;
            }
            else if (ScreenArea(ink2ColorBlue).IsVisible(formPoint))
            {
                ink2ColorBlue_Click(null, null);
                return;
            }
            else if (ScreenArea(ink2ColorGreen).IsVisible(formPoint))
            {
                ink2ColorGreen_Click(null, null);
                return;
            }
            else if (ScreenArea(ink2Erase).IsVisible(formPoint))
            {
                ink2Erase_Click(null, null);
                return;
            }
            else if (ScreenArea(ink2EraseAll).IsVisible(formPoint))
            {
                ink2EraseAll_Click(null, null);
                return;
            }
            else if (ScreenArea(ink2ColorWhite).IsVisible(formPoint))
            {
                ink2ColorWhite_Click(null, null);
                return;
            }
            else if (ScreenArea(ink2ThinPen).IsVisible(formPoint))
            {
                ink2ThinPen_Click(null, null);
                return;
            }
            else if (ScreenArea(ink2WidePen).IsVisible(formPoint))
            {
                ink2WidePen_Click(null, null);
                return;
            }
            else if (ScreenArea(ink2Wide2Pen).IsVisible(formPoint))
            {
                ink2Wide2Pen_Click(null, null);
                return;
            }
            else if (ScreenArea(ink1Exit).IsVisible(formPoint))
            {
                ink1Exit_Click(null, null);
                return;
            }
            else if (ScreenArea(btn_StrokesAdd).IsVisible(formPoint))
            {
                // FindWindow with a null class name matches on the window title alone; if no such
                // window exists the message is skipped, but the timer below still starts.
                IntPtr WindowToFind = FindWindow(null, spName);
                if (WindowToFind != IntPtr.Zero)
                {
                    SendMessage(WindowToFind, 0x8011, 0, 0);
                }

                // Each hit replaces the field with a newly created timer ticking every 500 ms into
                // poolingTimer3_Tick.
                poolingTimer3 = new System.Windows.Forms.Timer();
                poolingTimer3.Tick += new EventHandler(poolingTimer3_Tick);
                poolingTimer3.Interval = 500;
                poolingTimer3.Enabled = true;
                poolingTimer3.Start();
                return;
            }
            else if (ScreenArea(btn_ImgBackgroung).IsVisible(formPoint))
            {
                IntPtr WindowToFind = FindWindow(null, spName);
                if (WindowToFind != IntPtr.Zero)
                {
                    SendMessage(WindowToFind, 0x8011, 0, 0);
                }

                // Removing the handler before adding it keeps exactly one subscription, however
                // often this branch runs.
                btn_ImgBackgroung.PreviewMouseDown -= new MouseButtonEventHandler(btn_ImgBackgroung_PreviewMouseDown);
                btn_ImgBackgroung.PreviewMouseDown += new MouseButtonEventHandler(btn_ImgBackgroung_PreviewMouseDown);

                poolingTimer = new System.Windows.Forms.Timer();
                poolingTimer.Tick += new EventHandler(poolingTimer_Tick);
                poolingTimer.Interval = 500;
                poolingTimer.Enabled = true;
                poolingTimer.Start();
                return;
            }
            else if (ScreenArea(btn_allInkSave).IsVisible(formPoint))// pdf
            {
                // The save handler runs first, with null arguments, before the message is sent and
                // poolingTimer2 starts.
                btn_allInkSave_PreviewMouseDown(null, null);

                IntPtr WindowToFind = FindWindow(null, spName);
                if (WindowToFind != IntPtr.Zero)
                {
                    SendMessage(WindowToFind, 0x8011, 0, 0);
                }

                poolingTimer2 = new System.Windows.Forms.Timer();
                poolingTimer2.Tick += new EventHandler(poolingTimer2_Tick);
                poolingTimer2.Interval = 500;
                poolingTimer2.Enabled = true;
                poolingTimer2.Start();
            }
        }
        /// <summary>
        /// Opens a drawing context on a temporary DrawingVisual, draws the stroke into it and
        /// closes the context, then returns the same stroke instance it was given.
        /// </summary>
        private System.Windows.Ink.Stroke setStroke(System.Windows.Ink.Stroke s)
        {
            DrawingVisual dv = new DrawingVisual();
            DrawingContext dc = dv.RenderOpen();
            s.Draw(dc);
            dc.Close();
            return s;
        }
    }
}

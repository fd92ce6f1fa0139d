/*
 * Maps a screen point onto MainWindow's menu buttons and runs the click handler of the first
 * button it hits. It also builds the drawing canvases' backgrounds from a captured screen image,
 * restores pen modes, toggles canvas opacity and sets red ink. CheckArea5 picks which buttons to
 * test from modeChoice and modeNow, or, when modeChoice is clear, from whether all four menu
 * panels are shown. On a hit it stops ink input on ink1_Draw, keeps the previous editing mode in
 * oldInkMode and starts inkTimerClock; on a miss in the modeChoice path it hides that mode's
 * buttons and sets VirtualDraw to true. setInitialBackGround and setTwoInitialBackGround both read
 * and then delete screen.BMP under Docfile, falling back to ini_bms, and differ in whether
 * ink1_Draw gets the whole image or ink1_Draw and ink2_Draw each get one half. SetoldPenMode and
 * inkColorRed set editing modes and drawing attributes on the ink canvases, the latter chosen by a
 * numeric flag.
 */
namespace twoCanvas
{
    using System;
    using System.CodeDom.Compiler;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Media;
    using System.Management;
    using System.Runtime.ConstrainedExecution;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Shapes;
    using System.Windows.Threading;

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Hit-tests (x, y) against menu button areas and acts on the first match only, so where
        /// areas overlap, the earlier test in each chain wins. With modeChoice set, modeNow from 1
        /// to 4 picks the button set, and any other modeNow does nothing. With modeChoice clear,
        /// the four main buttons are tested only while wrap_erase, wrap_function, wrap_pencolor and
        /// wrap_penwidth are all visible; otherwise the call changes nothing. A button counts only
        /// while its Visibility is Visible, even when the point lies inside its area.
        /// </summary>
        public void CheckArea5(int x, int y)
        {
            // The coordinates are wrapped once in a System.Drawing.Point, the type passed to every
            // IsVisible test below.
            System.Drawing.Point point = new System.Drawing.Point(x, y);
            // Only this path hides buttons on a hit or a miss; the path for a clear modeChoice
            // runs handlers but hides nothing.
            if (this.modeChoice)
            {
                // Mode 1 tests PenColor, then TwoZero and TwoTwo, then the colour buttons in the
                // order written; a point that hits none of them closes the whole set.
                if (this.modeNow == 1)
                {
                    // Each hit runs the same sequence: call the button's handler, clear
                    // VirtualDraw, save ink1_Draw's editing mode in oldInkMode, set it to None so
                    // the canvas collects no ink, enable and start inkTimerClock, hide the mode's
                    // top button and call NotEffect.
                    if (this.ScreenArea(this.btn_PenColor_Function).IsVisible(point) && (this.btn_PenColor_Function.Visibility == Visibility.Visible))
                    {
                        // Handlers are called directly with a null sender and null event
                        // arguments, so they must not read either; the colour buttons below are
                        // the exception and receive the button as sender.
                        this.btn_PenColor_Function_Click(null, null);
                        this.VirtualDraw = false;
                        // The save must come before the mode is set to None; in the reverse order
                        // oldInkMode would always hold None.
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        // Only btn_PenColor_Function is hidden on a hit; the buttons inside
                        // wrap_pencolor, wrap_TwoZero_function and wrap_TwoTwo_function keep their
                        // state unless the handler changes them.
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_TwoZero_Function).IsVisible(point) && (this.btn_TwoZero_Function.Visibility == Visibility.Visible))
                    {
                        // Same steps as the PenColor hit, with TwoZero's handler in place of
                        // PenColor's.
                        this.btn_TwoZero_Function_Click(null, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        // Even for a TwoZero, TwoTwo or colour hit, the top button hidden in mode
                        // 1 is btn_PenColor_Function.
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_TwoTwo_Function).IsVisible(point) && (this.btn_TwoTwo_Function.Visibility == Visibility.Visible))
                    {
                        this.btn_TwoTwo_Function_Click(null, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color2_Function).IsVisible(point) && (this.btn_Color2_Function.Visibility == Visibility.Visible))
                    {
                        // The colour buttons' areas count only while the button is visible, like
                        // the areas above.
                        this.ColorSet_Click(this.btn_Color2_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color3_Function).IsVisible(point) && (this.btn_Color3_Function.Visibility == Visibility.Visible))
                    {
                        // The button itself is passed as sender, the only argument that tells one
                        // colour button from another in these calls.
                        this.ColorSet_Click(this.btn_Color3_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color4_Function).IsVisible(point) && (this.btn_Color4_Function.Visibility == Visibility.Visible))
                    {
                        this.ColorSet_Click(this.btn_Color4_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color5_Function).IsVisible(point) && (this.btn_Color5_Function.Visibility == Visibility.Visible))
                    {
                        this.ColorSet_Click(this.btn_Color5_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color6_Function).IsVisible(point) && (this.btn_Color6_Function.Visibility == Visibility.Visible))
                    {
                        this.ColorSet_Click(this.btn_Color6_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color8_Function).IsVisible(point) && (this.btn_Color8_Function.Visibility == Visibility.Visible))
                    {
                        this.ColorSet_Click(this.btn_Color8_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color9_Function).IsVisible(point) && (this.btn_Color9_Function.Visibility == Visibility.Visible))
                    {
                        this.ColorSet_Click(this.btn_Color9_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color10_Function).IsVisible(point) && (this.btn_Color10_Function.Visibility == Visibility.Visible))
                    {
                        this.ColorSet_Click(this.btn_Color10_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color11_Function).IsVisible(point) && (this.btn_Color11_Function.Visibility == Visibility.Visible))
                    {
                        this.ColorSet_Click(this.btn_Color11_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color12_Function).IsVisible(point) && (this.btn_Color12_Function.Visibility == Visibility.Visible))
                    {
                        this.ColorSet_Click(this.btn_Color12_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color14_Function).IsVisible(point) && (this.btn_Color14_Function.Visibility == Visibility.Visible))
                    {
                        this.ColorSet_Click(this.btn_Color14_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color15_Function).IsVisible(point) && (this.btn_Color15_Function.Visibility == Visibility.Visible))
                    {
                        this.ColorSet_Click(this.btn_Color15_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color16_Function).IsVisible(point) && (this.btn_Color16_Function.Visibility == Visibility.Visible))
                    {
                        this.ColorSet_Click(this.btn_Color16_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color17_Function).IsVisible(point) && (this.btn_Color17_Function.Visibility == Visibility.Visible))
                    {
                        this.ColorSet_Click(this.btn_Color17_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_Color18_Function).IsVisible(point) && (this.btn_Color18_Function.Visibility == Visibility.Visible))
                    {
                        this.ColorSet_Click(this.btn_Color18_Function, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else
                    {
                        // A miss closes mode 1: the top button and every button in its three
                        // panels are hidden, and VirtualDraw is set back to true. The panels keep
                        // their own Visibility; only their children are hidden.
                        this.btn_PenColor_Function.Visibility = Visibility.Hidden;
                        // The foreach casts each child to Button, so these panels must hold only
                        // Button children, or the loop throws InvalidCastException at the first
                        // other element.
                        foreach (Button button in this.wrap_pencolor.Children)
                        {
                            button.Visibility = Visibility.Hidden;
                        }
                        foreach (Button button in this.wrap_TwoZero_function.Children)
                        {
                            button.Visibility = Visibility.Hidden;
                        }
                        foreach (Button button in this.wrap_TwoTwo_function.Children)
                        {
                            button.Visibility = Visibility.Hidden;
                        }
                        // VirtualDraw becomes true only on a miss; every hit in this method sets
                        // it to false.
                        this.VirtualDraw = true;
                    }
                }
                else if (this.modeNow == 2)
                {
                    // Mode 2 is the pen-width submenu. It shares the ZeroZero and ZeroTwo areas
                    // with other modes, so those buttons are reached from more than one menu.
                    if (this.ScreenArea(this.btn_PenWidth_Function).IsVisible(point) && (this.btn_PenWidth_Function.Visibility == Visibility.Visible))
                    {
                        // Mode 2 follows the mode 1 pattern, with btn_PenWidth_Function as the top
                        // button that every hit hides.
                        this.btn_PenWidth_Function_Click(null, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenWidth_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_ZeroZero_Function).IsVisible(point) && (this.btn_ZeroZero_Function.Visibility == Visibility.Visible))
                    {
                        this.btn_ZeroZero_Function_Click(null, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenWidth_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_ZeroTwo_Function).IsVisible(point) && (this.btn_ZeroTwo_Function.Visibility == Visibility.Visible))
                    {
                        this.btn_ZeroTwo_Function_Click(null, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_PenWidth_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else
                    {
                        // A miss hides the children of wrap_penwidth, wrap_ZeroZero_function and
                        // wrap_ZeroTwo_function; panels that belong only to other modes are left
                        // as they are.
                        this.btn_PenWidth_Function.Visibility = Visibility.Hidden;
                        foreach (Button button in this.wrap_penwidth.Children)
                        {
                            button.Visibility = Visibility.Hidden;
                        }
                        foreach (Button button in this.wrap_ZeroZero_function.Children)
                        {
                            button.Visibility = Visibility.Hidden;
                        }
                        foreach (Button button in this.wrap_ZeroTwo_function.Children)
                        {
                            button.Visibility = Visibility.Hidden;
                        }
                        this.VirtualDraw = true;
                    }
                }
                else if (this.modeNow == 3)
                {
                    // Mode 3 is the eraser submenu. The ZeroZero and TwoZero areas here trigger
                    // the same handlers as in modes 2 and 1.
                    if (this.ScreenArea(this.btn_Eraser_Function).IsVisible(point) && (this.btn_Eraser_Function.Visibility == Visibility.Visible))
                    {
                        // Mode 3 uses btn_Eraser_Function as the top button hidden on every hit,
                        // including ZeroZero and TwoZero hits.
                        this.btn_Eraser_Function_Click(null, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_Eraser_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_ZeroZero_Function).IsVisible(point) && (this.btn_ZeroZero_Function.Visibility == Visibility.Visible))
                    {
                        this.btn_ZeroZero_Function_Click(null, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_Eraser_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_TwoZero_Function).IsVisible(point) && (this.btn_TwoZero_Function.Visibility == Visibility.Visible))
                    {
                        this.btn_TwoZero_Function_Click(null, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_Eraser_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else
                    {
                        // A miss here also hides the children of wrap_TwoZero_function, a panel
                        // that mode 1 hides on its own misses as well.
                        this.btn_Eraser_Function.Visibility = Visibility.Hidden;
                        foreach (Button button in this.wrap_erase.Children)
                        {
                            button.Visibility = Visibility.Hidden;
                        }
                        foreach (Button button in this.wrap_ZeroZero_function.Children)
                        {
                            button.Visibility = Visibility.Hidden;
                        }
                        foreach (Button button in this.wrap_TwoZero_function.Children)
                        {
                            button.Visibility = Visibility.Hidden;
                        }
                        this.VirtualDraw = true;
                    }
                }
                else if (this.modeNow == 4)
                {
                    // Mode 4 tests btn_Function, then ZeroTwo (also tested in mode 2) and TwoTwo
                    // (also tested in mode 1), and hides btn_Function on any hit.
                    if (this.ScreenArea(this.btn_Function).IsVisible(point) && (this.btn_Function.Visibility == Visibility.Visible))
                    {
                        this.btn_Function_Click(null, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_ZeroTwo_Function).IsVisible(point) && (this.btn_ZeroTwo_Function.Visibility == Visibility.Visible))
                    {
                        this.btn_ZeroTwo_Function_Click(null, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else if (this.ScreenArea(this.btn_TwoTwo_Function).IsVisible(point) && (this.btn_TwoTwo_Function.Visibility == Visibility.Visible))
                    {
                        this.btn_TwoTwo_Function_Click(null, null);
                        this.VirtualDraw = false;
                        this.oldInkMode = this.ink1_Draw.EditingMode;
                        this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                        this.inkTimerClock.IsEnabled = true;
                        this.inkTimerClock.Start();
                        this.btn_Function.Visibility = Visibility.Hidden;
                        this.NotEffect();
                    }
                    else
                    {
                        // On a miss, wrap_function, wrap_ZeroTwo_function and wrap_TwoTwo_function
                        // lose their visible buttons and VirtualDraw becomes true.
                        this.btn_Function.Visibility = Visibility.Hidden;
                        foreach (Button button in this.wrap_function.Children)
                        {
                            button.Visibility = Visibility.Hidden;
                        }
                        foreach (Button button in this.wrap_ZeroTwo_function.Children)
                        {
                            button.Visibility = Visibility.Hidden;
                        }
                        foreach (Button button in this.wrap_TwoTwo_function.Children)
                        {
                            button.Visibility = Visibility.Hidden;
                        }
                        this.VirtualDraw = true;
                    }
                }
            }
            else if (((this.wrap_erase.Visibility == Visibility.Visible) && (this.wrap_function.Visibility == Visibility.Visible)) && ((this.wrap_pencolor.Visibility == Visibility.Visible) && (this.wrap_penwidth.Visibility == Visibility.Visible)))
            {
                // Outside modeChoice the order is Eraser, PenWidth, Function, PenColor. Hits here
                // run the same handler, input and timer steps as above but hide no button
                // themselves.
                if (this.ScreenArea(this.btn_Eraser_Function).IsVisible(point) && (this.btn_Eraser_Function.Visibility == Visibility.Visible))
                {
                    this.btn_Eraser_Function_Click(null, null);
                    this.VirtualDraw = false;
                    this.oldInkMode = this.ink1_Draw.EditingMode;
                    this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                    this.inkTimerClock.IsEnabled = true;
                    this.inkTimerClock.Start();
                    this.NotEffect();
                }
                else if (this.ScreenArea(this.btn_PenWidth_Function).IsVisible(point) && (this.btn_PenWidth_Function.Visibility == Visibility.Visible))
                {
                    this.btn_PenWidth_Function_Click(null, null);
                    this.VirtualDraw = false;
                    this.oldInkMode = this.ink1_Draw.EditingMode;
                    this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                    this.inkTimerClock.IsEnabled = true;
                    this.inkTimerClock.Start();
                    this.NotEffect();
                }
                else if (this.ScreenArea(this.btn_Function).IsVisible(point) && (this.btn_Function.Visibility == Visibility.Visible))
                {
                    this.btn_Function_Click(null, null);
                    this.VirtualDraw = false;
                    this.oldInkMode = this.ink1_Draw.EditingMode;
                    this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                    this.inkTimerClock.IsEnabled = true;
                    this.inkTimerClock.Start();
                    this.NotEffect();
                }
                else if (this.ScreenArea(this.btn_PenColor_Function).IsVisible(point) && (this.btn_PenColor_Function.Visibility == Visibility.Visible))
                {
                    this.btn_PenColor_Function_Click(null, null);
                    this.VirtualDraw = false;
                    this.oldInkMode = this.ink1_Draw.EditingMode;
                    this.ink1_Draw.EditingMode = InkCanvasEditingMode.None;
                    this.inkTimerClock.IsEnabled = true;
                    this.inkTimerClock.Start();
                    this.NotEffect();
                }
                else
                {
                    // Only a miss while all four panels are visible sets VirtualDraw here; no
                    // panel or button is hidden on this path.
                    this.VirtualDraw = true;
                }
            }
        }

        /// <summary>
        /// Loads the captured screen as the background of ink1_Draw and also shows it in
        /// img_Background.
        /// If no capture file exists, ini_bms is used instead.
        /// </summary>
        private void setInitialBackGround()
        {
            // FileInfo caches its state on the first Exists read, so the delete check at the end
            // sees the same answer as the load check.
            System.IO.FileInfo info = new System.IO.FileInfo(Docfile + "\\screen.BMP");
            string filename = Docfile + "\\screen.BMP";
            // A 1024 by 768 placeholder. It is disposed when a capture replaces it, and whichever
            // Bitmap is held at the end is disposed there, so each path frees the Bitmaps it
            // creates.
            Bitmap screenBitmap = new Bitmap(0x400, 0x300);

            BitmapSource bitmapImageSource;
            if (info.Exists)
            {
                // The whole file is copied into a MemoryStream and both file handles are closed
                // before decoding, so screen.BMP is not held open and can be deleted once the
                // background is set.
                System.IO.FileStream inFile = new System.IO.FileStream(filename, System.IO.FileMode.Open);
                System.IO.BinaryReader br = new System.IO.BinaryReader(inFile);
                byte[] imgdata = br.ReadBytes((int)inFile.Length);
                System.IO.MemoryStream memStream = new System.IO.MemoryStream(imgdata);
                br.Close();
                inFile.Close();
                BitmapImage source = new BitmapImage();
                source.BeginInit();
                source.StreamSource = memStream;
                // OnLoad decodes the image fully at EndInit. Setting both decode sizes scales it
                // to exactly the primary screen's width and height, whatever the file's own size
                // or aspect ratio.
                source.CacheOption = BitmapCacheOption.OnLoad;
                source.DecodePixelWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                source.DecodePixelHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                source.EndInit();
                // The decoded image goes into an Image control only to be passed to GetBitmap; its
                // Bitmap result is then turned back into a BitmapSource by GetBitmapSource.
                System.Windows.Controls.Image image = new System.Windows.Controls.Image();
                image.Source = source;
                screenBitmap.Dispose();
                screenBitmap = GetBitmap(image);
                bitmapImageSource = GetBitmapSource(screenBitmap);
            }
            else
            {
                // Without a capture, ini_bms is used as it is, with no scaling to the screen.
                bitmapImageSource = this.ini_bms;
            }

            // With Stretch None and top-left alignment, the image is drawn at its own size from
            // the canvas's top-left corner. A smaller image leaves the rest of the canvas
            // uncovered, and a larger one is clipped.
            ImageBrush brush1 = new ImageBrush();
            brush1.ImageSource = bitmapImageSource;
            brush1.Stretch = Stretch.None;
            brush1.AlignmentX = AlignmentX.Left;
            brush1.AlignmentY = AlignmentY.Top;
            this.ink1_Draw.Background = brush1;
            // The same brush object is kept in screenIMGBrush, so code that reads that field gets
            // this exact background.
            this.screenIMGBrush = brush1;
            this.img_Background.Source = bitmapImageSource;

            // The capture is deleted only after it has been decoded, so a later call with no new
            // capture falls back to ini_bms.
            if (info.Exists)
            {
                info.Delete();
            }
            // In the capture path this disposes the Bitmap returned by GetBitmap after its
            // BitmapSource has been made and assigned.
            screenBitmap.Dispose();
        }

        /// <summary>
        /// Splits one screen image into left and right halves and sets them as the backgrounds of
        /// ink1_Draw and ink2_Draw. The halves pass through two temporary files in the user's
        /// Personal folder; those files and screen.BMP are deleted before the method returns.
        /// </summary>
        private void setTwoInitialBackGround()
        {
            System.IO.FileInfo info = new System.IO.FileInfo(Docfile + "\\screen.BMP");
            string filename = Docfile + "\\screen.BMP";
            Bitmap screenBitmap = new Bitmap(0x400, 0x300);

            BitmapSource bitmapImageSource;
            if (info.Exists)
            {
                // Loading matches setInitialBackGround: the file is read into memory, closed, and
                // decoded to the primary screen's size.
                System.IO.FileStream inFile = new System.IO.FileStream(filename, System.IO.FileMode.Open);
                System.IO.BinaryReader br = new System.IO.BinaryReader(inFile);
                byte[] imgdata = br.ReadBytes((int)inFile.Length);
                System.IO.MemoryStream memStream = new System.IO.MemoryStream(imgdata);
                br.Close();
                inFile.Close();
                BitmapImage source = new BitmapImage();
                source.BeginInit();
                source.StreamSource = memStream;
                source.CacheOption = BitmapCacheOption.OnLoad;
                source.DecodePixelWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
                source.DecodePixelHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
                source.EndInit();
                System.Windows.Controls.Image image = new System.Windows.Controls.Image();
                image.Source = source;
                screenBitmap.Dispose();
                // Here screenBitmap becomes the GetBitmap result, and its width and height set the
                // crop and decode sizes below.
                screenBitmap = GetBitmap(image);
                bitmapImageSource = GetBitmapSource(screenBitmap);
            }
            else
            {
                // Without a capture, screenBitmap is sized to the primary screen, and ini_bms is
                // cropped with those bounds. ini_bms must therefore be at least as large as the
                // primary screen, or CroppedBitmap rejects the rectangle.
                System.Drawing.Rectangle bounds = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                // The placeholder is replaced with a Bitmap of the primary screen's size, used
                // below only for its width and height.
                screenBitmap.Dispose();
                screenBitmap = new Bitmap(bounds.Width, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height);
                bitmapImageSource = this.ini_bms;
            }

            // Environment.SpecialFolder.Personal is the user's Documents folder on Windows; both
            // halves are written there and removed at the end.
            string tempFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            string leftFileName = tempFolder + "\\ink1B.png";
            string rightFileName = tempFolder + "\\ink2B.png";
            BmpBitmapEncoder encoder = new BmpBitmapEncoder();
            // The left crop starts at x 0 and the right crop at x equal to half the width; each is
            // half as wide and full height. For a 1920 by 1080 size both crops are 960 by 1080,
            // starting at 0 and 960. For an odd width such as 1921 both are 960 wide, so the
            // rightmost column is not used.
            encoder.Frames.Add(BitmapFrame.Create(new CroppedBitmap(bitmapImageSource, new Int32Rect(0, 0, screenBitmap.Width / 2, screenBitmap.Height))));
            System.IO.FileStream outputFile = new System.IO.FileStream(leftFileName, System.IO.FileMode.Create);
            // Each half is written through a BmpBitmapEncoder to its file, and the stream is
            // closed before the file is reopened for reading.
            encoder.Save(outputFile);
            outputFile.Close();
            BmpBitmapEncoder encoder2 = new BmpBitmapEncoder();
            encoder2.Frames.Add(BitmapFrame.Create(new CroppedBitmap(bitmapImageSource, new Int32Rect(screenBitmap.Width / 2, 0, screenBitmap.Width / 2, screenBitmap.Height))));
            System.IO.FileStream stream2 = new System.IO.FileStream(rightFileName, System.IO.FileMode.Create);
            encoder2.Save(stream2);
            stream2.Close();
            // OnLoad reads each file completely at EndInit, which lets both files be deleted at
            // the end while the brushes still show them. The decode sizes match the crop sizes, so
            // no scaling happens.
            BitmapImage leftImage = new BitmapImage();
            leftImage.BeginInit();
            leftImage.UriSource = new Uri(leftFileName);
            leftImage.CacheOption = BitmapCacheOption.OnLoad;
            leftImage.DecodePixelWidth = screenBitmap.Width / 2;
            leftImage.DecodePixelHeight = screenBitmap.Height;
            leftImage.EndInit();
            BitmapImage rightImage = new BitmapImage();
            rightImage.BeginInit();
            rightImage.UriSource = new Uri(rightFileName);
            rightImage.CacheOption = BitmapCacheOption.OnLoad;
            rightImage.DecodePixelWidth = screenBitmap.Width / 2;
            rightImage.DecodePixelHeight = screenBitmap.Height;
            rightImage.EndInit();
            // Both brushes use Stretch None and top-left alignment, so each half sits at its own
            // size in its canvas's top-left corner.
            ImageBrush brush1 = new ImageBrush();
            brush1.ImageSource = leftImage;
            brush1.Stretch = Stretch.None;
            brush1.AlignmentX = AlignmentX.Left;
            brush1.AlignmentY = AlignmentY.Top;
            ImageBrush brush2 = new ImageBrush();
            brush2.ImageSource = rightImage;
            brush2.Stretch = Stretch.None;
            brush2.AlignmentX = AlignmentX.Left;
            brush2.AlignmentY = AlignmentY.Top;
            // ink1_Draw receives the left half and ink2_Draw the right half; screenIMGBrush and
            // img_Background are not touched here.
            this.ink1_Draw.Background = brush1;
            this.ink2_Draw.Background = brush2;

            // The capture and both temporary halves are deleted, each only if it exists, so a
            // missing file is skipped.
            if (info.Exists)
            {
                info.Delete();
            }
            // A new FileInfo is made for each temporary file, so its Exists reflects the file just
            // written rather than a cached state.
            FileInfo info2 = new FileInfo(leftFileName);
            if (info2.Exists)
            {
                info2.Delete();
            }
            info2 = new FileInfo(rightFileName);
            if (info2.Exists)
            {
                info2.Delete();
            }
            screenBitmap.Dispose();
        }

        /// <summary>
        /// Sets both canvases' editing modes from their pen mode values: a value of 1 gives
        /// EraseByPoint, and any other value, such as 0 or 2, gives Ink. penModeNow controls
        /// ink1_Draw and penModeNow2 controls ink2_Draw, each on its own.
        /// </summary>
        public void SetoldPenMode()
        {
            if (this.penModeNow != 1)
            {
                this.ink1_Draw.EditingMode = InkCanvasEditingMode.Ink;
            }
            else
            {
                this.ink1_Draw.EditingMode = InkCanvasEditingMode.EraseByPoint;
            }
            if (this.penModeNow2 != 1)
            {
                this.ink2_Draw.EditingMode = InkCanvasEditingMode.Ink;
            }
            else
            {
                this.ink2_Draw.EditingMode = InkCanvasEditingMode.EraseByPoint;
            }
        }

        /// <summary>
        /// Toggles both ink canvases between fully transparent and fully opaque, and
        /// checkPointsFlag records the state: false means shown. At opacity 0 the strokes cannot be
        /// seen, but the canvases still take input in WPF, unlike with Visibility set to Hidden.
        /// </summary>
        private void btn_Check_Click(object sender, RoutedEventArgs e)
        {
            if (!this.checkPointsFlag)
            {
                this.ink1_Draw.Opacity = this.ink2_Draw.Opacity = 0.0;
                this.checkPointsFlag = true;
            }
            else
            {
                this.ink1_Draw.Opacity = this.ink2_Draw.Opacity = 1.0;
                this.checkPointsFlag = false;
            }
        }

        /// <summary>
        /// Sets red, curve-fitted ink on the canvas chosen by flag: 1 to 5 select ink1_Draw to
        /// ink5_Draw with da1 to da5. Any other flag changes no canvas, but the window message,
        /// cursor move and pen effect still happen.
        /// </summary>
        private void inkColorRed(int flag)
        {
            // FindWindow with a null class looks up a top-level window by its title, spName. Only
            // when one is found is message 0x8012 sent to it and ink1_Draw's cursor hidden,
            // whatever the flag.
            IntPtr ptr = FindWindow(null, spName);
            if (ptr != IntPtr.Zero)
            {
                SendMessage(ptr, 0x8012, 0, 0);
                this.ink1_Draw.Cursor = Cursors.None;
            }

            if (flag == 1)
            {
                // The DrawingAttributes object is changed in place and then assigned as the canvas
                // default, so strokes drawn after this use red with FitToCurve on.
                this.da1.Color = System.Windows.Media.Color.FromRgb(0xff, 0, 0);
                this.da1.FitToCurve = true;
                this.ink1_Draw.EditingMode = InkCanvasEditingMode.Ink;
                this.ink1_Draw.DefaultDrawingAttributes = this.da1;
            }
            if (flag == 2)
            {
                this.da2.Color = System.Windows.Media.Color.FromRgb(0xff, 0, 0);
                this.da2.FitToCurve = true;
                this.ink2_Draw.EditingMode = InkCanvasEditingMode.Ink;
                this.ink2_Draw.DefaultDrawingAttributes = this.da2;
            }
            if (flag == 3)
            {
                this.da3.Color = System.Windows.Media.Color.FromRgb(0xff, 0, 0);
                this.da3.FitToCurve = true;
                this.ink3_Draw.EditingMode = InkCanvasEditingMode.Ink;
                this.ink3_Draw.DefaultDrawingAttributes = this.da3;
            }
            if (flag == 4)
            {
                this.da4.Color = System.Windows.Media.Color.FromRgb(0xff, 0, 0);
                this.da4.FitToCurve = true;
                this.ink4_Draw.EditingMode = InkCanvasEditingMode.Ink;
                this.ink4_Draw.DefaultDrawingAttributes = this.da4;
            }
            if (flag == 5)
            {
                this.da5.Color = System.Windows.Media.Color.FromRgb(0xff, 0, 0);
                this.da5.FitToCurve = true;
                this.ink5_Draw.EditingMode = InkCanvasEditingMode.Ink;
                this.ink5_Draw.DefaultDrawingAttributes = this.da5;
            }
            // The cursor goes to (20, 20) or (40, 40) by the parity of mouseMoveCount, so
            // consecutive calls always land on different points. Negative odd values give a
            // remainder of -1, not 0, so the alternation still holds after the counter wraps past
            // int.MaxValue in an unchecked context.
            if ((this.mouseMoveCount % 2) == 0)
            {
                SetCursorPos(20, 20);
                this.mouseMoveCount++;
            }
            else
            {
                SetCursorPos(40, 40);
                this.mouseMoveCount++;
            }
            // btn_PenEffectShowTime always receives ink1ColorRed, whichever flag was passed.
            this.btn_PenEffectShowTime(this.ink1ColorRed);
        }
    }
}

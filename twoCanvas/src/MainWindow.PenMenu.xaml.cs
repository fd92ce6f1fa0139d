/*
 * Drives the pen toolbar for five InkCanvas controls. Pen setters take a flag from 1 to 5 that
 * picks inkN_Draw and its daN drawing attributes, change colour or tip, then pass a toolbar button
 * to btn_PenEffectShowTime, which gives it a yellow glow and, unless the OS string is "Windows
 * XP-", starts btnShowTime so btnShowTime_Tick clears all glows. The mode buttons share
 * modeChoice: a click while it is false opens that mode's sub-menu and sets it; the next click
 * clears it, hides sub-menus with HiddenTool(5) and applies the mode. Pressing the main tool
 * button resets modeChoice, and releasing it shows the mode buttons.
 */
namespace twoCanvas {
    using System;
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Ink;
    using System.Windows.Input;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Imaging;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public partial class MainWindow : System.Windows.Window {
        /// <summary>
        /// 切換特效的色彩為藍色
        /// 色彩的說明值為0:0:255
        /// </summary>
        private void inkColorBlue(int flag) { //藍色
            // Looks up a top-level window titled spName; when one is found, it is sent message
            // 0x8012 and the cursor over ink1_Draw is hidden. Only ink1_Draw's cursor changes
            // here, whatever flag is.
            IntPtr intptr = FindWindow(null, spName);
            if (intptr != IntPtr.Zero) {
                SendMessage(intptr, 0x8012, 0, 0);
                ink1_Draw.Cursor = Cursors.None;
            }
            // flag picks the canvas: 1 to 5 map to ink1_Draw/da1 through ink5_Draw/da5. Any other
            // value changes no canvas, yet the window message, cursor step and button highlight
            // still run.
            if (flag == 1){
                da1.Color = System.Windows.Media.Color.FromRgb(0, 0, 255);
                da1.FitToCurve = true;
                // Setting EditingMode to Ink leaves any erase or select mode, so the next stroke
                // on this canvas draws with the attributes just set.
                ink1_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink1_Draw.DefaultDrawingAttributes = da1;
            }    
            if (flag == 2){
                da2.Color = System.Windows.Media.Color.FromRgb(0, 0, 255);
                da2.FitToCurve = true;
                ink2_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink2_Draw.DefaultDrawingAttributes = da2;
            }    
            if (flag == 3){
                da3.Color = System.Windows.Media.Color.FromRgb(0, 0, 255);
                da3.FitToCurve = true;
                ink3_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink3_Draw.DefaultDrawingAttributes = da3;
            }
            if (flag == 4){
                da4.Color = System.Windows.Media.Color.FromRgb(0, 0, 255);
                da4.FitToCurve = true;
                ink4_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink4_Draw.DefaultDrawingAttributes = da4;
            }
            if (flag == 5){
                da5.Color = System.Windows.Media.Color.FromRgb(0, 0, 255);
                da5.FitToCurve = true;
                ink5_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink5_Draw.DefaultDrawingAttributes = da5;
            }
            // The parity of mouseMoveCount alternates the SetCursorPos target between (20,20) and
            // (40,40), so two successive calls never send the cursor to the same point. The shown
            // pen setters other than inkWide2Pen all step this counter.
            if (mouseMoveCount % 2 == 0) {
                SetCursorPos(20, 20);
                mouseMoveCount++;
            } else {
                SetCursorPos(40, 40);
                mouseMoveCount++;
            }
            // The ink1ColorBlue button is highlighted for every flag value, not the button of the
            // chosen canvas.
            btn_PenEffectShowTime(ink1ColorBlue); 
       }
        /// <summary>
        /// 切換特效的色彩為綠色
        /// 色彩的說明值為0:255:0
        /// </summary>
          private void inkColorGreen(int flag) { //綠色
            // Same window lookup, message 0x8012 and ink1_Draw cursor hiding as in inkColorBlue.
            IntPtr intptr = FindWindow(null, spName);
            if (intptr != IntPtr.Zero) {
                SendMessage(intptr, 0x8012, 0, 0);
                ink1_Draw.Cursor = Cursors.None;
            }
            // Colour (0,255,0) with curve fitting goes into the chosen daN; flag values outside 1
            // to 5 leave every canvas unchanged.
            if (flag == 1){
                //畫筆顏色為(0:255:0)
                da1.Color = System.Windows.Media.Color.FromRgb(0, 255, 0);
                da1.FitToCurve = true;
                ink1_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink1_Draw.DefaultDrawingAttributes = da1;
            }    
            if (flag == 2){
                da2.Color = System.Windows.Media.Color.FromRgb(0, 255, 0);
                da2.FitToCurve = true;
                ink2_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink2_Draw.DefaultDrawingAttributes = da2;
            }    
            if (flag == 3){
                da3.Color = System.Windows.Media.Color.FromRgb(0, 255, 0);
                da3.FitToCurve = true;
                ink3_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink3_Draw.DefaultDrawingAttributes = da3;
            }
            if (flag == 4){
                da4.Color = System.Windows.Media.Color.FromRgb(0, 255, 0);
                da4.FitToCurve = true;
                ink4_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink4_Draw.DefaultDrawingAttributes = da4;
            }
            if (flag == 5){
                da5.Color = System.Windows.Media.Color.FromRgb(0, 255, 0);
                da5.FitToCurve = true;
                ink5_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink5_Draw.DefaultDrawingAttributes = da5;
            }
            // Same alternating cursor step as the other setters; mouseMoveCount grows by one per
            // call.
            if (mouseMoveCount % 2 == 0) {
                SetCursorPos(20, 20);
                mouseMoveCount++;
            } else {
                SetCursorPos(40, 40);
                mouseMoveCount++;
            }
            // Highlights ink1ColorGreen regardless of flag.
            btn_PenEffectShowTime(ink1ColorGreen); 
        }
        /// <summary>
        /// 切換特效的色彩為白色
        /// 色彩的說明值為255:255:255
        /// </summary>
        private void inkColorWhite(int flag) { //白色
            IntPtr intptr = FindWindow(null, spName);
            if (intptr != IntPtr.Zero) {
                SendMessage(intptr, 0x8012, 0, 0);
                ink1_Draw.Cursor = Cursors.None;
            }
            // Pure white (255,255,255) is applied to whichever daN the flag selects.
            if (flag == 1){
                //畫筆顏色為(255:255:255)
                da1.Color = System.Windows.Media.Color.FromRgb(255, 255, 255);
                da1.FitToCurve = true;
                ink1_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink1_Draw.DefaultDrawingAttributes = da1;
            }    
            if (flag == 2){
                da2.Color = System.Windows.Media.Color.FromRgb(255, 255, 255);
                da2.FitToCurve = true;
                ink2_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink2_Draw.DefaultDrawingAttributes = da2;
            }   
            if (flag == 3){
                da3.Color = System.Windows.Media.Color.FromRgb(255, 255, 255);
                da3.FitToCurve = true;
                ink3_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink3_Draw.DefaultDrawingAttributes = da3;
            }
            if (flag == 4){
                da4.Color = System.Windows.Media.Color.FromRgb(255, 255, 255);
                da4.FitToCurve = true;
                ink4_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink4_Draw.DefaultDrawingAttributes = da4;
            }
            if (flag == 5){
                da5.Color = System.Windows.Media.Color.FromRgb(255, 255, 255);
                da5.FitToCurve = true;
                ink5_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink5_Draw.DefaultDrawingAttributes = da5;
            }
            if (mouseMoveCount % 2 == 0) {
                SetCursorPos(20, 20);
                mouseMoveCount++;
            } else {
                SetCursorPos(40, 40);
                mouseMoveCount++;
            }
            // Highlights ink1ColorWhite; the glow and its timed removal are handled in
            // btn_PenEffectShowTime.
            btn_PenEffectShowTime(ink1ColorWhite); 
        }
        /// <summary>
        /// 切換為比較細細的筆
        /// </summary>
        private void inkThinPen(int flag) { //一般細線
            IntPtr intptr = FindWindow(null, spName);
            if (intptr != IntPtr.Zero) {
                SendMessage(intptr, 0x8012, 0, 0);
                ink1_Draw.Cursor = Cursors.None;
            }
            // Width and Height both take MinPenWidth, giving a round tip; the colour and
            // FitToCurve already in daN are kept.
            if (flag == 1){
                //畫筆的寬度與高度設為MinPenWidth
                da1.Width = da1.Height = MinPenWidth;
                ink1_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink1_Draw.DefaultDrawingAttributes = da1;
            }   
            if (flag == 2){
                da2.Width = da2.Height = MinPenWidth;
                ink2_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink2_Draw.DefaultDrawingAttributes = da2;
            }   
            if (flag == 3){
                da3.Width = da3.Height = MinPenWidth;
                ink3_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink3_Draw.DefaultDrawingAttributes = da3;
            }
            if (flag == 4){
                da4.Width = da4.Height = MinPenWidth;
                ink4_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink4_Draw.DefaultDrawingAttributes = da4;
            }
            if (flag == 5){
                da5.Width = da5.Height = MinPenWidth;
                ink5_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink5_Draw.DefaultDrawingAttributes = da5;
            }
            if (mouseMoveCount % 2 == 0) {
                SetCursorPos(20, 20);
                mouseMoveCount++;
            } else {
                SetCursorPos(40, 40);
                mouseMoveCount++;
            }
            // Highlights ink1ThinPen for every flag value.
            btn_PenEffectShowTime(ink1ThinPen); 
        }
        /// <summary>
        /// 切換為寬的筆,關閉WidePen2Mode
        /// 筆尖的寬度為8,高度為2
        /// </summary>
        private void inkWidePen(int flag) { //寬的筆
            IntPtr intptr = FindWindow(null, spName);
            if (intptr != IntPtr.Zero) {
                SendMessage(intptr, 0x8012, 0, 0);
                ink1_Draw.Cursor = Cursors.None;
            }
            // The flat 8-by-2 tip makes strokes wider horizontally than vertically. Each canvas
            // has its own flag (WidePen2Mode for canvas 1, WidePen2Mode2 to WidePen2Mode5 for the
            // rest), and only the selected one is cleared.
            if (flag == 1){
                WidePen2Mode = false;
                da1.Width = 8;
                da1.Height = 2;
                ink1_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink1_Draw.DefaultDrawingAttributes = da1;
            }   
            if (flag == 2){
                WidePen2Mode2 = false;
                da2.Width = 8;
                da2.Height = 2;
                ink2_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink2_Draw.DefaultDrawingAttributes = da2;
            }   
            if (flag == 3){
                WidePen2Mode3 = false;
                da3.Width = 8;
                da3.Height = 2;
                ink3_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink3_Draw.DefaultDrawingAttributes = da3;
            }
            if (flag == 4){
                WidePen2Mode4 = false;
                da4.Width = 8;
                da4.Height = 2;
                ink4_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink4_Draw.DefaultDrawingAttributes = da4;
            }
            if (flag == 5){
                WidePen2Mode5 = false;
                da5.Width = 8;
                da5.Height = 2;
                ink5_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink5_Draw.DefaultDrawingAttributes = da5;
            }
            if (mouseMoveCount % 2 == 0) {
                SetCursorPos(20, 20);
                mouseMoveCount++;
            } else {
                SetCursorPos(40, 40);
                mouseMoveCount++;
            }
            // Highlights ink1WidePen for every flag value.
            btn_PenEffectShowTime(ink1WidePen); 
        }
        /// <summary>
        /// 切換為大原子筆,開啟WidePen2Mode
        /// 筆尖的寬度與高度皆為8
        /// </summary>
     private void inkWide2Pen(int flag) { //大原子筆
            // Unlike the other pen setters, this one has no cursor step, so mouseMoveCount is left
            // unchanged.
            IntPtr  intptr = FindWindow(null, spName); 
            if (intptr != IntPtr.Zero) {
                SendMessage(intptr, 0x8012, 0, 0);
                ink1_Draw.Cursor = Cursors.None;
            }
            // Sets the selected canvas's WidePen2Mode flag and an 8-by-8 tip; inkWidePen clears
            // the same flag with an 8-by-2 tip, so the flag records which of the two wide pens was
            // chosen last.
            if (flag == 1){
                //WidePen2Mode設為true
                //筆尖的寬度與高度皆為8
                WidePen2Mode = true;
                da1.Width = da1.Height =8;
                ink1_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink1_Draw.DefaultDrawingAttributes = da1;
            }   
            if (flag == 2){
                WidePen2Mode2 = true;
                da2.Width = da2.Height =8;
                ink2_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink2_Draw.DefaultDrawingAttributes = da2;
            }   
            if (flag == 3){
                WidePen2Mode3 = true;
                da3.Width = da3.Height =8;
                ink3_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink3_Draw.DefaultDrawingAttributes = da3;
            }
            if (flag == 4){
                WidePen2Mode4 = true;
                da4.Width = da4.Height =8;
                ink4_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink4_Draw.DefaultDrawingAttributes = da4;
            }
            if (flag == 5){
                WidePen2Mode5 = true;
                da5.Width = da5.Height =8;
                ink5_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.Ink;
                ink5_Draw.DefaultDrawingAttributes = da5;
            }
            // Highlights ink1Wide2Pen for every flag value.
            btn_PenEffectShowTime(ink1Wide2Pen);
        }
        /// <summary>
        /// 當使用者切換任何工具列 button 或按鈕時,會有特效產生
        /// </summary>
        private void btn_PenEffectShowTime(object sender) {
            // sender must be a Button: any other object throws InvalidCastException, and a null
            // sender fails when b.Effect is set.
            Button b = (Button)sender;//取得被按下的按鈕
            //取得作業系統版本
            GetOs getOsObj = new GetOs(); //建立取得作業系統版本的型別
            string os = getOsObj.getOs(); //取得作業系統版本
            // A zero ShadowDepth centres the yellow shadow under the button, so with BlurRadius 20
            // and full opacity it shows as an even glow on all sides.
            DropShadowEffect ds = new DropShadowEffect();//使此按鈕出現特效
            ds.ShadowDepth = 0;
            ds.Color = System.Windows.Media.Colors.Yellow;
            ds.Opacity = 1;
            ds.BlurRadius = 20;
            b.Effect = ds;//按下此按鈕時會有的特效
            // btnShowTime is started only when the OS string differs from "Windows XP-"; otherwise
            // the glow stays until btnShowTime_Tick runs after some later start.
            if (os != "Windows XP-") {
                btnShowTime.IsEnabled = true;
                btnShowTime.Start();
            }
        }
        /// <summary>
        /// 特效顯示時間到時,清除所有工具按鈕的特效
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnShowTime_Tick(object sender, EventArgs e) {
            //清除button的特效
            ink1ColorRed.Effect = null;
            ink1ColorGreen.Effect = null;
            ink1ColorBlue.Effect = null;
            ink1ColorWhite.Effect = null;
            ink1Erase.Effect = null;
            ink1EraseAll.Effect = null;
            ink1ThinPen.Effect = null;
            ink1WidePen.Effect = null;
            ink1Wide2Pen.Effect = null;
            // Stopping and disabling the timer makes each start in btn_PenEffectShowTime give a
            // single tick, so all nine highlights clear together after one interval, whichever
            // button was lit.
            btnShowTime.Stop(); //讓時間停下來
            btnShowTime.IsEnabled = false;
        }
        /// <summary>
        /// 更換工具列模式
        /// </summary>
        private void btn_Eraser_Function_Click(object sender, RoutedEventArgs e){//切換模式-橡皮擦
            // modeChoice false means no sub-menu is open: this click opens the eraser sub-menu and
            // sets modeChoice, so the next mode click takes the closing branch.
            if (modeChoice == false)
            {
                HiddenTool(3);//隱藏剩餘工具列
                // img_eraseANDwidth and img_eraseANDcolor are image slots shared with the width
                // and colour modes, so each mode sets its own icons when it opens.
                img_eraseANDwidth.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_Eraser.png"));//更換橡皮擦按鈕背景圖片
                img_Eraser_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_Eraser2.png"));//更換工具列中橡皮擦按鈕背景圖片
                img_eraseANDcolor.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_EraserAll.png"));//更換橡皮擦按鈕背景圖片
                btn_ZeroZero_Function.Visibility = btn_Eraser_Function.Visibility = btn_TwoZero_Function.Visibility = System.Windows.Visibility.Visible;
                modeChoice = true;//切換工具列
            }
            else
            {
                modeChoice = false;//關閉工具列
                // Closing hides the sub-menus and switches ink1_Draw straight to point erasing.
                // EditingModeInverted is set too, so an inverted stylus also erases.
                HiddenTool(5);//隱藏剩餘工具列
                img_Eraser_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_Eraser2.png"));//更換橡皮擦按鈕背景圖片
                eraserModeNow = 2;//更換為逐筆刪除模式
                ink1_Draw.EditingModeInverted = System.Windows.Controls.InkCanvasEditingMode.EraseByPoint;//按右鍵可以立即使用橡皮擦
                // The 60-by-60 ellipse eraser and the 60-by-60 img_Ink1 cursor image are kept
                // equal in size.
                ink1_Draw.EraserShape = new EllipseStylusShape(60, 60);//更換橡皮擦的外型
                ink1_Draw.EditingMode = System.Windows.Controls.InkCanvasEditingMode.EraseByPoint;//立即使用橡皮擦
                img_Ink1.Width = img_Ink1.Height = 60;//更換橡皮擦游標時的寬和高
                img_Ink1.Source = GetBitmapSource(twoCanvas.Properties.Resources.EraseRect2);//更換橡皮擦游標時的靜態圖
                // Any existing adorner is removed from adornerlayer before a new MyAdorner wraps
                // img_Ink1 with mode 6, the same value stored in penModeNow.
                if (adornerlayer!= null)
                {adornerlayer.Remove(adorner);}
                adorner = new MyAdorner(img_Ink1,6);
                penModeNow = 6;//游標模式為橡皮擦
                btn_PenEffectShow(ink1Erase);//開啟橡皮擦的特效
                //當遊標在工具列時的橡皮擦游標
                ControlTemplate myTemplate = (ControlTemplate)btn_ink1Tool.FindResource("ButtonControlTemplateEraser");//取得橡皮擦游標的樣板
                btn_ink1Tool.Template = myTemplate;//設定游標的外型
            }
        }
        /// <summary>
        /// 更換工具列模式
        /// </summary>
        private void btn_PenWidth_Function_Click(object sender, RoutedEventArgs e){//切換模式-筆寬模式
            // Opening shows the width sub-menu through HiddenTool(2) and three buttons; the
            // closing branch applies the large ballpoint pen.
            if (modeChoice == false)
            {
                HiddenTool(2);//隱藏剩餘工具列
                img_eraseANDwidth.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_Thin.png"));//更換筆畫比較細細的按鈕背景圖
                img_PenWidth_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_Wide2.png"));//更換工具列中筆寬按鈕背景圖片
                img_widthANDfunction.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_Wide.png"));//更換使筆畫變粗特效的按鈕背景圖片
                btn_ZeroZero_Function.Visibility = btn_PenWidth_Function.Visibility = btn_ZeroTwo_Function.Visibility = System.Windows.Visibility.Visible;//顯示工具列
                modeChoice = true;//切換工具列
            }
            else
            {
                modeChoice = false;//關閉工具列
                HiddenTool(5);//隱藏剩餘工具列
                // This check runs after HiddenTool(5), so the large ballpoint pen is applied only
                // if that call left btn_PenWidth_Function visible.
                if (btn_PenWidth_Function.Visibility == System.Windows.Visibility.Visible) //若筆寬模式的按鈕出現
                { 
                    ink1Wide2Pen_Click(null, null);//切換為大原子筆
                }
                img_PenWidth_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/btn_PenTool.png"));//更換工具列中筆寬按鈕背景圖片
                colorChange(colorNow);//將畫筆切換為顏色模式
            }
        }
        /// <summary>
        /// 更換工具列模式
        /// </summary>
        private void btn_PenColor_Function_Click(object sender, RoutedEventArgs e){//切換模式-顏色模式
            if (modeChoice == false)
            {
                // Keeps the expanded colour bar on screen by capping the left margin at the
                // primary screen width minus 8.5 button widths. With a 1920-wide screen and a
                // 60-wide button the cap is 1920 - 510 = 1410, so a Left of 1500 becomes 1410
                // while a Left of 1200 is untouched. The new Thickness also zeroes Right and
                // Bottom.
                if (grid_BTN_Tool.Margin.Left > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - btn_PenColor_Function.ActualWidth * 8.5){
                    grid_BTN_Tool.Margin = new System.Windows.Thickness(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - btn_PenColor_Function.ActualWidth * 8.5, grid_BTN_Tool.Margin.Top, 0, 0);//工具列距離螢幕左側距離
                }
                HiddenTool(1);//隱藏剩餘工具列
                // Clears the shared image slots that the eraser and function modes fill with
                // icons.
                img_eraseANDcolor.Source = img_PenColor_Function.Source = null;//更換背景圖片
                img_functionANDcolor.Source = null;//更換背景圖片

                // The first five swatches form a grey ramp: white (255), then 192, 128 and 64,
                // down to black (0).
                btn_TwoZero_Function.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White);//白色按鈕
                btn_Color2_Function.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(192, 192, 192));//銀色按鈕
                btn_Color3_Function.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(128, 128, 128));//灰色按鈕
                btn_Color4_Function.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(64, 64, 64));//墨色按鈕
                btn_Color5_Function.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));//黑色按鈕

                // Thirteen hues are spread evenly from 0 to 0.9 in steps of 0.075. HsvToColor maps
                // hue 1.0 back to red, so stopping at 0.9 keeps the last swatch distinct from the
                // first. For i = 4, h = 0.3, which gives sector 1 with f = 0.8, so R = 0.2, G = 1,
                // B = 0, becoming (51, 255, 0).
                int counts = 13;//彩虹色13色
                for (int i = 0; i < counts; i++)
                {
                    double h = 0.9 * i / (counts - 1);//彩虹色色域分佈0~0.9
                    System.Windows.Media.Color color = HsvToColor(h, 1.0f, 1.0f);//取得彩虹色碼
                    System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush(color);//套用彩虹色碼
                    // Index 1 goes to btn_PenColor_Function itself and index 7 to
                    // btn_TwoTwo_Function, so those toolbar buttons double as swatches in this
                    // mode.
                    if (i==0)
                        btn_Color6_Function.Background = brush;//紅色按鈕
                    else if (i == 1)
                        btn_PenColor_Function.Background = brush;//橘色按鈕
                    else if (i == 2)
                        btn_Color8_Function.Background = brush;//黃色按鈕
                    else if (i == 3)
                        btn_Color9_Function.Background = brush;//黃綠按鈕
                    else if (i == 4)
                        btn_Color10_Function.Background = brush;//綠色按鈕
                    else if (i == 5)
                        btn_Color11_Function.Background = brush;//翠綠按鈕
                    else if(i==6)
                        btn_Color12_Function.Background = brush;//青綠按鈕
                    else if (i == 7)
                        btn_TwoTwo_Function.Background = brush;//青色按鈕
                    else if (i == 8)
                        btn_Color14_Function.Background = brush;//天藍按鈕
                    else if (i == 9)
                        btn_Color15_Function.Background = brush;//藍色按鈕
                    else if (i == 10)
                        btn_Color16_Function.Background = brush;//紫色按鈕
                    else if (i == 11)
                        btn_Color17_Function.Background = brush;//品紅按鈕
                    else if (i == 12)
                        btn_Color18_Function.Background = brush;//桃紅按鈕
                 }

                btn_TwoZero_Function.Visibility = btn_Color2_Function.Visibility = btn_Color3_Function.Visibility = btn_Color4_Function.Visibility = btn_Color5_Function.Visibility
                    = btn_Color6_Function.Visibility = btn_PenColor_Function.Visibility = btn_Color8_Function.Visibility = btn_Color9_Function.Visibility = btn_Color10_Function.Visibility
                    = btn_Color11_Function.Visibility = btn_Color12_Function.Visibility = btn_TwoTwo_Function.Visibility = btn_Color14_Function.Visibility = btn_Color15_Function.Visibility
                    = btn_Color16_Function.Visibility = btn_Color17_Function.Visibility = btn_Color18_Function.Visibility = System.Windows.Visibility.Visible;//顯示工具列
                modeChoice = true;//切換為顯示工具列
                // ink1ColorRed_Click is called with a null sender and null args, so that handler
                // must not depend on them; colorChange then runs with colorNow.
                ink1ColorRed_Click(null, null);//設定畫筆的顏色為紅色
                colorChange(colorNow);//將畫筆切換為顏色模式
            }
            else
            {
                modeChoice = false;//關閉工具列
                HiddenTool(5);//隱藏剩餘工具列
                // As in the width mode, this check sees visibility after HiddenTool(5); here
                // colorChange gets the fixed value 6 rather than colorNow.
                if (btn_PenColor_Function.Visibility == System.Windows.Visibility.Visible)
                { 
                    colorChange(6); //切換畫筆的顏色
                }
                img_PenColor_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/btn_ColorTool.png"));
             }
        }
        /// <summary>
        /// 更換工具列模式
        /// </summary>
        private void btn_Function_Click(object sender, RoutedEventArgs e){//切換模式-功能模式
            // Opening shows the function sub-menu with three buttons. Closing, if btn_Function is
            // still visible after HiddenTool(5), messages the spName window and starts polling.
            if (modeChoice == false)
            {
                HiddenTool(4);//隱藏剩餘工具列
                img_widthANDfunction.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/BTN_BG_Import.png"));//更換匯入背景外框的按鈕背景圖片
                img_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/PDFSave.png"));//更換工具列中功能按鈕背景圖片
                img_functionANDcolor.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/btn_back.png"));//更換回至原本界面的按鈕背景圖片
                btn_ZeroTwo_Function.Visibility = btn_Function.Visibility = btn_TwoTwo_Function.Visibility = System.Windows.Visibility.Visible;//顯示工具列
                modeChoice = true;//切換為顯示工具列
            }
            else
            {
                modeChoice = false;//關閉工具列
                HiddenTool(5);//隱藏剩餘工具列
                if (btn_Function.Visibility == System.Windows.Visibility.Visible)//若需要回復的按鈕沒有隱藏
                {
                    // Message 0x8011 goes to the spName window only when FindWindow returns a
                    // handle; the polling below starts either way.
                    IntPtr intptr = FindWindow(null, spName); //取得速寫筆發送訊息時所需的視窗
                    if (intptr != IntPtr.Zero) {
                        SendMessage(intptr, 0x8011, 0, 0);//若取得的視窗不是空值,發送訊息給該視窗
                    }
                    // btn_StrokesAdd is disabled before polling starts. A new WinForms Timer is
                    // created on each such close, stored in poolingTimer4, and calls
                    // poolingTimer4_Tick every 500 ms.
                    btn_StrokesAdd.IsEnabled = false;
                    poolingTimer4 = new System.Windows.Forms.Timer();//建立polling功能的Timer
                    poolingTimer4.Tick += new System.EventHandler(poolingTimer4_Tick); //poolingTimer定義的功能
                    poolingTimer4.Interval = 500;//頻率設定為500毫秒
                    poolingTimer4.Enabled = true;
                    poolingTimer4.Start();
                }
                img_Function.Source = new BitmapImage(new Uri("pack://application:,,,/Resources/btn_FunctionTool.png"));//更換工具列中功能按鈕背景圖片
             }
        }
        /// <summary>
        /// HSV 色域 
        /// </summary>
        public static System.Windows.Media.Color HsvToColor(double hue, double sat, double val)
        {
            // Converts HSV, with all three inputs expected in 0 to 1, into an opaque RGB colour.
            // The channels start at 0, so a hue below 0 or above 1 lands outside sectors 0 to 5,
            // matches no case, and yields black.
            double R = 0, G = 0, B = 0;

            // Zero saturation has no hue, so every channel equals val: HsvToColor(0.3, 0, 0.5)
            // gives (127, 127, 127), because 127.5 is truncated by the byte cast.
            if (sat == 0)
            {
                R = val; G = val; B = val;
            }
            else
            {
                // A hue of exactly 1 is the same angle as 0; without this wrap, hue*6 = 6 would
                // match no case and return black.
                if (hue == 1) hue = 0;
                hue *= 6;

                // i is the sixth of the colour wheel and f the position inside it; p, q and t are
                // the lowest, falling and rising channel values used by that sector.
                int i = (int)Math.Floor(hue);
                double f = hue - i;

                double p = val * (1 - sat);
                double q = val * (1 - sat * f);
                double t = val * (1 - sat * (1 - f));

                switch (i)
                {
                    // Case 0 with hue 0 and full saturation and value gives f = 0, t = 0, p = 0,
                    // so the result is (255, 0, 0).
                    case 0:
                        R = val;
                        G = t;
                        B = p;
                        break;
                    case 1:
                        R = q;
                        G = val;
                        B = p;
                        break;
                    case 2:
                        R = p;
                        G = val;
                        B = t;
                        break;
                    case 3:
                        R = p;
                        G = q;
                        B = val;
                        break;
                    case 4:
                        R = t;
                        G = p;
                        B = val;
                        break;
                    case 5:
                        R = val;
                        G = p;
                        B = q;
                        break;
                }
            }
            // Each channel is scaled to 0 to 255 and truncated, not rounded.
            return System.Windows.Media.Color.FromRgb((byte)(R * 255), (byte)(G * 255), (byte)(B * 255));
        }
        /// <summary>
        /// 放開工具列按鈕時,顯示工具列的各模式按鈕
        /// </summary>
        private void btn_ink1Tool_PreviewMouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e){
            // Pairs with PreviewMouseDown: the press resets modeChoice and calls HiddenTool(5),
            // and the release shows the four mode buttons and all eight wrap panels.
            btn_PenWidth_Function.Visibility = btn_PenColor_Function.Visibility = btn_Eraser_Function.Visibility = btn_Function.Visibility = System.Windows.Visibility.Visible;//工具列模式按鈕顯示
            wrap_erase.Visibility = wrap_function.Visibility = wrap_pencolor.Visibility = wrap_penwidth.Visibility = wrap_TwoTwo_function.Visibility = wrap_TwoZero_function.Visibility = wrap_ZeroTwo_function.Visibility = wrap_ZeroZero_function.Visibility = System.Windows.Visibility.Visible;//工具列顯示
        }
        private void btn_ink1Tool_PreviewMouseDown(object sender, MouseButtonEventArgs e){
            // Resetting modeChoice means the next mode-button click opens that mode's sub-menu
            // rather than closing one.
            modeChoice = false;
            HiddenTool(5);
        }
    }
}

using System.Windows;
using System.Windows.Controls;

namespace LightPenIII
{
    /// <summary>
    /// The overlay's current pen state, shared by the toolbars of the window.
    /// </summary>
    public static class InkCanvasStatus
    {
        /// <summary>The editing mode the canvas goes back to (UpdateInkCanvas, DrawingToolReset).</summary>
        public static InkCanvasEditingMode EditingMode = InkCanvasEditingMode.None;

        /// <summary>The pen in use, as the name of its EditingModeId (e.g. "RedPen").</summary>
        public static string CurrentPenColor = EditingModeId.RedPen.ToString();

        public static double CurrentPenWidth = 2;

        /// <summary>How many times the copied strokes were pasted; each paste moves 10 further.</summary>
        public static int PasteTimes;

        public static Point PastePoint;

        /// <summary>Size of one toolbar button, used to size and place the popups and bars.</summary>
        public static double btnWidth = 40;
        public static double btnHeight = 40;
    }
}

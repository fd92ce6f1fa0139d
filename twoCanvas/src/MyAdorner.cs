using System.Windows;
using System.Windows.Documents;

namespace twoCanvas
{
    /// <summary>
    /// Adorner made for the eraser cursor image with the pen mode it stands for (6 = eraser).
    /// </summary>
    public class MyAdorner : Adorner
    {
        public int PenMode { get; }

        public MyAdorner(UIElement adornedElement, int penMode) : base(adornedElement)
        {
            PenMode = penMode;
        }
    }
}

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;

namespace LightPenIII
{
    /// <summary>
    /// Frames the given strokes and shows a handle above the frame's top centre. Dragging the
    /// handle rotates the strokes about the centre of their bounds.
    /// </summary>
    public class Rotation : Adorner
    {
        private const double HandleSize = 16;
        private const double HandleDistance = 30;

        private readonly StrokeCollection _strokes;
        private readonly Thumb _handle;
        private readonly VisualCollection _visuals;
        private readonly Pen _framePen = new Pen(Brushes.DodgerBlue, 1);

        /// <summary>The strokes' bounds before any rotation; the frame turns with them.</summary>
        private readonly Rect _bounds;
        private readonly Point _center;

        /// <summary>Angle (degrees) the strokes have been turned by so far.</summary>
        private double _angle;

        public Rotation(InkCanvas adornedElement, StrokeCollection strokes)
            : base(adornedElement)
        {
            _strokes = strokes;
            _bounds = strokes.GetBounds();
            _center = new Point(_bounds.X + _bounds.Width / 2, _bounds.Y + _bounds.Height / 2);

            _handle = new Thumb();
            _handle.Width = HandleSize;
            _handle.Height = HandleSize;
            _handle.Cursor = Cursors.Hand;
            _handle.DragDelta += Handle_DragDelta;

            _visuals = new VisualCollection(this);
            _visuals.Add(_handle);
        }

        private void Handle_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // The angle between "straight up" from the centre and the pointer is the total turn.
            Vector toPointer = Mouse.GetPosition(AdornedElement) - _center;
            if (toPointer.Length == 0)
            {
                return;
            }
            double angle = Vector.AngleBetween(new Vector(0, -1), toPointer);

            Matrix m = new Matrix();
            m.RotateAt(angle - _angle, _center.X, _center.Y);
            _strokes.Transform(m, false);
            _angle = angle;

            InvalidateArrange();
            InvalidateVisual();
        }

        /// <summary>The handle's centre: above the top centre of the frame, turned with it.</summary>
        private Point HandleCenter()
        {
            Point p = new Point(_center.X, _bounds.Top - HandleDistance);
            return new RotateTransform(_angle, _center.X, _center.Y).Transform(p);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            Point c = HandleCenter();
            _handle.Arrange(new Rect(c.X - HandleSize / 2, c.Y - HandleSize / 2, HandleSize, HandleSize));
            return finalSize;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.PushTransform(new RotateTransform(_angle, _center.X, _center.Y));
            drawingContext.DrawRectangle(null, _framePen, _bounds);
            drawingContext.DrawLine(_framePen, new Point(_center.X, _bounds.Top), new Point(_center.X, _bounds.Top - HandleDistance + HandleSize / 2));
            drawingContext.Pop();
        }

        protected override int VisualChildrenCount
        {
            get { return _visuals.Count; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visuals[index];
        }
    }
}

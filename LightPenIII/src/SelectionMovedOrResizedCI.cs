using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
using LightPenIII.LightPenUtil.UI.Controller.CommandPattern;

namespace LightPenIII
{
    /// <summary>
    /// A move or resize of the selected strokes from one rectangle to another.
    /// </summary>
    public class SelectionMovedOrResizedCI : CommandItem
    {
        private readonly StrokeCollection _selection;
        private Rect _newRect;
        private readonly Rect _oldRect;

        public SelectionMovedOrResizedCI(CommandStack commandStack, StrokeCollection selection, Rect newRect, Rect oldRect, int editingOperationCount)
            : base(commandStack, editingOperationCount)
        {
            _selection = selection;
            _newRect = newRect;
            _oldRect = oldRect;
        }

        public override void Undo()
        {
            _selection.Transform(MapRect(_newRect, _oldRect), false);
        }

        public override void Redo()
        {
            _selection.Transform(MapRect(_oldRect, _newRect), false);
        }

        /// <summary>
        /// Same operation and the same strokes: the step ends at the later item's rectangle.
        /// </summary>
        public override bool MergeWith(CommandItem newItem)
        {
            SelectionMovedOrResizedCI other = newItem as SelectionMovedOrResizedCI;
            if (other == null || other.EditingOperationCount != EditingOperationCount || other._selection.Count != _selection.Count)
            {
                return false;
            }
            foreach (Stroke stroke in other._selection)
            {
                if (!_selection.Contains(stroke))
                {
                    return false;
                }
            }
            _newRect = other._newRect;
            return true;
        }

        /// <summary>The matrix that maps rectangle from onto rectangle to.</summary>
        private static Matrix MapRect(Rect from, Rect to)
        {
            Matrix m = new Matrix();
            m.Translate(-from.X, -from.Y);
            m.Scale(to.Width / from.Width, to.Height / from.Height);
            m.Translate(to.X, to.Y);
            return m;
        }
    }
}

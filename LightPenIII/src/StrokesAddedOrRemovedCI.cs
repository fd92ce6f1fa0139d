using System.Windows.Controls;
using System.Windows.Ink;
using LightPenIII.LightPenUtil.UI.Controller.CommandPattern;

namespace LightPenIII
{
    /// <summary>
    /// Strokes added to and removed from the canvas in one editing operation.
    /// </summary>
    public class StrokesAddedOrRemovedCI : CommandItem
    {
        private readonly StrokeCollection _added;
        private readonly StrokeCollection _removed;

        public StrokesAddedOrRemovedCI(CommandStack commandStack, InkCanvasEditingMode editingMode, StrokeCollection added, StrokeCollection removed, int editingOperationCount)
            : base(commandStack, editingOperationCount)
        {
            _added = added;
            _removed = removed;
        }

        public override void Undo()
        {
            Replace(_added, _removed);
        }

        public override void Redo()
        {
            Replace(_removed, _added);
        }

        /// <summary>
        /// Same editing operation: the later changes are folded in, whatever the editing mode (a
        /// pen switch clears and re-adds the strokes in another mode within one operation). A
        /// stroke this item added and the later one removed drops out of both lists.
        /// </summary>
        public override bool MergeWith(CommandItem newItem)
        {
            StrokesAddedOrRemovedCI other = newItem as StrokesAddedOrRemovedCI;
            if (other == null || other.EditingOperationCount != EditingOperationCount)
            {
                return false;
            }
            foreach (Stroke stroke in other._removed)
            {
                if (_added.Contains(stroke))
                {
                    _added.Remove(stroke);
                }
                else
                {
                    _removed.Add(stroke);
                }
            }
            foreach (Stroke stroke in other._added)
            {
                if (_removed.Contains(stroke))
                {
                    _removed.Remove(stroke);
                }
                else
                {
                    _added.Add(stroke);
                }
            }
            return true;
        }

        /// <summary>
        /// Takes strokesOut off the canvas and puts strokesIn back. Not every stroke change is
        /// recorded (Strokes_StrokesChanged skips some while several touches are down), so only
        /// the strokes that are (or are not) on the canvas are moved.
        /// </summary>
        private void Replace(StrokeCollection strokesOut, StrokeCollection strokesIn)
        {
            StrokeCollection strokes = CommandStack.StrokeCollection;
            StrokeCollection toRemove = new StrokeCollection();
            foreach (Stroke stroke in strokesOut)
            {
                if (strokes.Contains(stroke))
                {
                    toRemove.Add(stroke);
                }
            }
            StrokeCollection toAdd = new StrokeCollection();
            foreach (Stroke stroke in strokesIn)
            {
                if (!strokes.Contains(stroke))
                {
                    toAdd.Add(stroke);
                }
            }
            if (toRemove.Count > 0)
            {
                strokes.Remove(toRemove);
            }
            if (toAdd.Count > 0)
            {
                strokes.Add(toAdd);
            }
        }
    }
}

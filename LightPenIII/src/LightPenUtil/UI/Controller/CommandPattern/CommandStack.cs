using System.Collections.Generic;
using System.Windows.Ink;

namespace LightPenIII.LightPenUtil.UI.Controller.CommandPattern
{
    /// <summary>
    /// Undo and redo lists of the canvas's strokes. Items made in the same editing operation
    /// are merged into one step.
    /// </summary>
    public class CommandStack
    {
        private readonly Stack<CommandItem> _undoStack = new Stack<CommandItem>();
        private readonly Stack<CommandItem> _redoStack = new Stack<CommandItem>();

        /// <summary>True while an item is being undone or redone; the stroke changes this causes
        /// are not recorded.</summary>
        private bool _isReplaying;

        public CommandStack(StrokeCollection strokes)
        {
            StrokeCollection = strokes;
        }

        /// <summary>The strokes the items act on.</summary>
        public StrokeCollection StrokeCollection { get; private set; }

        public bool CanUndo
        {
            get { return _undoStack.Count > 0; }
        }

        public bool CanRedo
        {
            get { return _redoStack.Count > 0; }
        }

        public void Undo()
        {
            if (!CanUndo)
            {
                return;
            }
            CommandItem item = _undoStack.Pop();
            _isReplaying = true;
            try
            {
                item.Undo();
            }
            finally
            {
                _isReplaying = false;
            }
            _redoStack.Push(item);
        }

        public void Redo()
        {
            if (!CanRedo)
            {
                return;
            }
            CommandItem item = _redoStack.Pop();
            _isReplaying = true;
            try
            {
                item.Redo();
            }
            finally
            {
                _isReplaying = false;
            }
            _undoStack.Push(item);
        }

        /// <summary>
        /// Records a change: merged into the last step when that step was made in the same
        /// editing operation, otherwise pushed as a new step. Either way the redo list is cleared.
        /// </summary>
        public void Enqueue(CommandItem item)
        {
            if (_isReplaying)
            {
                return;
            }
            if (_undoStack.Count == 0 || !_undoStack.Peek().MergeWith(item))
            {
                _undoStack.Push(item);
            }
            _redoStack.Clear();
        }
    }
}

using LightPenIII.LightPenUtil.UI.Controller.CommandPattern;

namespace LightPenIII
{
    /// <summary>
    /// One undoable change on the CommandStack.
    /// </summary>
    public abstract class CommandItem
    {
        protected CommandItem(CommandStack commandStack, int editingOperationCount)
        {
            CommandStack = commandStack;
            EditingOperationCount = editingOperationCount;
        }

        public CommandStack CommandStack { get; private set; }

        /// <summary>The window's editing-operation count when the item was made.</summary>
        public int EditingOperationCount { get; private set; }

        public abstract void Undo();

        public abstract void Redo();

        /// <summary>
        /// Takes a later item of the same editing operation into this one. Returns false (and
        /// changes nothing) when the two cannot form one step.
        /// </summary>
        public abstract bool MergeWith(CommandItem newItem);
    }
}

using System;
using System.Collections.Generic;

namespace GalbeLor.Models.UndoRedo
{
    /// <summary>
    /// Undo and redo stacks of mementos over one subject. Do records a change that has already
    /// been made; Undo and Redo restore a memento and keep its inverse on the other stack.
    /// </summary>
    public class UndoRedoHistory<T>
    {
        private readonly T subject;
        private readonly Stack<IMemento<T>> undoStack = new Stack<IMemento<T>>();
        private readonly Stack<IMemento<T>> redoStack = new Stack<IMemento<T>>();
        private CompoundMemento<T> tempMemento;

        public UndoRedoHistory(T subject)
        {
            this.subject = subject;
        }

        public bool CanUndo
        {
            get { return undoStack.Count > 0; }
        }

        public bool CanRedo
        {
            get { return redoStack.Count > 0; }
        }

        /// <summary>
        /// Inside a compound the memento joins it; otherwise it goes on the undo stack and the redo
        /// stack is cleared.
        /// </summary>
        public void Do(IMemento<T> m)
        {
            if (tempMemento != null)
            {
                tempMemento.Add(m);
            }
            else
            {
                undoStack.Push(m);
                redoStack.Clear();
            }
        }

        public void Undo()
        {
            redoStack.Push(undoStack.Pop().Restore(subject));
        }

        public void Redo()
        {
            undoStack.Push(redoStack.Pop().Restore(subject));
        }

        public void BeginCompoundDo()
        {
            if (tempMemento != null)
                throw new InvalidOperationException("Previous compound memento wasn't committed.");
            tempMemento = new CompoundMemento<T>();
        }

        /// <summary>
        /// Records the group as one step, or nothing when it is empty.
        /// </summary>
        public void EndCompoundDo()
        {
            CompoundMemento<T> compound = tempMemento;
            tempMemento = null;
            if (compound != null && compound.Size > 0)
                Do(compound);
        }
    }
}

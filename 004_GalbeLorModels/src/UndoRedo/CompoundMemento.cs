/*
 * Groups mementos so they restore as one step, and returns a compound of the mementos their
 * restores produce.
 */
using System.Collections.Generic;

namespace GalbeLor.Models.UndoRedo
{
    public class CompoundMemento<T> : IMemento<T>
    {
        public void Add(IMemento<T> m)
        {
            mementos.Add(m);
        }

        public int Size
        {
            get { return mementos.Count; }
        }

        public CompoundMemento<T> Restore(T target)
        {
            CompoundMemento<T> restore = new CompoundMemento<T>();
            // Children restore last-to-first. With A, B, C added, C runs first and the result
            // holds C', B', A', so restoring that result runs A', B', C' in the original order.
            for(int i = mementos.Count - 1; i >= 0; i--)
                restore.Add(mementos[i].Restore(target));
            return restore;
        }

        IMemento<T> IMemento<T>.Restore(T target)
        {
            return Restore(target);
        }

        private List<IMemento<T>> mementos = new List<IMemento<T>>();

    }
}

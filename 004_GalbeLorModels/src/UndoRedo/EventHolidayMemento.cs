/*
 * Undo/redo mementos for an EventHolidayPool, where each Restore applies the inverse of one
 * recorded edit and returns a memento that reverses that restore. Insert-type mementos remove at
 * their index and hand back a Remove memento holding the entry. Remove reinserts its entry and
 * hands back an Insert memento. Update writes its stored entry back and returns an Update holding
 * the one it replaced. Indexes are used as given, so the pool must be in the state the memento was
 * made for.
 */
namespace GalbeLor.Models.UndoRedo
{
    //memento objects to save the history
    public abstract class EventHolidayMemento : IMemento<EventHolidayPool>
    {
        public abstract IMemento<EventHolidayPool> Restore(EventHolidayPool target);
    }

    public class InsertEventHolidayMemento : EventHolidayMemento
    {
        private int index;

        /// <summary>
        /// Stores only the position; the entry itself is read from the pool when Restore runs.
        /// </summary>
        public InsertEventHolidayMemento(int index)
        {
            this.index = index;
        }

        public override IMemento<EventHolidayPool> Restore(EventHolidayPool target)
        {
            IMemento<EventHolidayPool> restore = new RemoveEventHolidayMemento(index, target[index]);
            target.RemoveAt(index);
            return restore;
        }
    }

    public class InsertAtEventHolidayMemento : EventHolidayMemento
    {
        private TelnoniaEventHoliday inserted;
        private int index;

        public InsertAtEventHolidayMemento(int index ,TelnoniaEventHoliday inserted)
        {
            this.index = index;
            this.inserted = inserted;
        }

        /// <summary>
        /// The returned memento reinserts the entry captured at construction, not the one the list
        /// holds at index.
        /// </summary>
        public override IMemento<EventHolidayPool> Restore(EventHolidayPool target)
        {
            IMemento<EventHolidayPool> restore = new RemoveEventHolidayMemento(index, inserted);
            target.RemoveAt(index);
            return restore;
        }
    }

    public class RemoveEventHolidayMemento : EventHolidayMemento
    {
        private TelnoniaEventHoliday removed;
        private int index;

        public RemoveEventHolidayMemento(int index, TelnoniaEventHoliday removed)
        {
            this.index = index;
            this.removed = removed;
        }

        public override IMemento<EventHolidayPool> Restore(EventHolidayPool target)
        {
            IMemento<EventHolidayPool> restore = new InsertEventHolidayMemento(index);
            target.Insert(index, removed);
            return restore;
        }
    }

    public class AddEventHolidayMemento : EventHolidayMemento
    {
        public AddEventHolidayMemento()
        {

        }

        /// <summary>
        /// Assumes the add appended at the end. With 5 entries it captures index 4 before removing
        /// it, so the returned memento reinserts that entry at 4.
        /// </summary>
        public override IMemento<EventHolidayPool> Restore(EventHolidayPool target)
        {
            int i = target.Count - 1;
            IMemento<EventHolidayPool> restore = new RemoveEventHolidayMemento(i, target[i]);
            target.RemoveAt(target.Count - 1);
            return restore;
        }
    }

    public class UpdateEventHolidayMemento : EventHolidayMemento
    {
        private TelnoniaEventHoliday updated;
        private TelnoniaEventHoliday toUpdate;
        private int index;

        public UpdateEventHolidayMemento(int index, TelnoniaEventHoliday toUpdate)
        {
            this.index = index;
            this.toUpdate = toUpdate;
        }

        public void UpdatedEventHolidayMemento(TelnoniaEventHoliday updated)
        {
            this.updated = updated;
        }

        public override IMemento<EventHolidayPool> Restore(EventHolidayPool target)
        {
            // Captures the current entry before overwriting it, so the returned memento puts that
            // entry back at the same index.
            IMemento<EventHolidayPool> restore = new UpdateEventHolidayMemento(index, target[index]);
            target.UpdateAt(index, toUpdate);
            return restore;
        }
    }
}

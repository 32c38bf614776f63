using System.Collections.Generic;

namespace GalbeLor.Models
{
    /// <summary>
    /// The live event and holiday list of a switch as the undo mementos see it. It wraps the list
    /// it is given, so every change made through it reaches the switch.
    /// </summary>
    public class EventHolidayPool
    {
        private readonly List<TelnoniaEventHoliday> list;

        public EventHolidayPool(ref List<TelnoniaEventHoliday> list)
        {
            this.list = list;
        }

        public TelnoniaEventHoliday this[int index]
        {
            get { return list[index]; }
        }

        public int Count
        {
            get { return list.Count; }
        }

        public void Insert(int index, TelnoniaEventHoliday item)
        {
            list.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            list.RemoveAt(index);
        }

        /// <summary>
        /// Puts item into the slot; the object that was there is left unchanged.
        /// </summary>
        public void UpdateAt(int index, TelnoniaEventHoliday item)
        {
            list[index] = item;
        }
    }
}

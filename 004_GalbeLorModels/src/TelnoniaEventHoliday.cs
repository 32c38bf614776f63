/*
 * Base type for events and holidays that sorts items by the first entry of StartTime and makes
 * copies of them. The comparison operators and CompareTo rank on StartTime[0] and treat an empty
 * list as later than any dated item. Clone copies a TelnoniaEvent field by field and gives it
 * fresh copies of its two TelnoniaTime values. It then calls InitializeResetDateTime with the year
 * of the source's first start time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalbeLor.Basics;
using System.Diagnostics;
using System.Xml.Serialization;

namespace GalbeLor.Models
{
    [Serializable]
    public class TelnoniaEventHoliday : ICloneable, IComparable
    {
        [XmlIgnore]
        [Obsolete]
        public virtual List<DateTime> StartTime { get; set; }

        [XmlIgnore]
        [Obsolete]
        public virtual List<DateTime> EndTime { get; set; }

        [XmlIgnore]
        public virtual string Name { get; set; }

        /// <summary>
        /// An empty StartTime list yields DateTime.MaxValue, which agrees with the operators: they
        /// also rank an item with no start time as the latest.
        /// </summary>
        [XmlIgnore]
        public virtual DateTime StartDate { get { return StartTime.Count > 0 ? StartTime[0] : DateTime.MaxValue; } }

        public static bool operator >(TelnoniaEventHoliday obj1, TelnoniaEventHoliday obj2)
        {
            bool ret = false;
            // The empty checks come before indexing. An empty right side makes the left greater
            // even when both are empty, so a > b and b > a are then both true.
            if (obj2.StartTime.Count < 1) return true;
            else if (obj1.StartTime.Count < 1) return false;

            if (obj1.StartTime[0] > obj2.StartTime[0])
                ret = true;
            else
                ret = false;

            return ret;
        }

        public static bool operator <(TelnoniaEventHoliday obj1, TelnoniaEventHoliday obj2)
        {
            bool ret = false;
            // Because obj1 is checked first, two empty lists give false here. A dated left side
            // against an empty right side gives true.
            if (obj1.StartTime.Count < 1) return false;
            else if (obj2.StartTime.Count < 1) return true;

            if (obj1.StartTime[0] < obj2.StartTime[0])
                ret = true;
            else
                ret = false;

            return ret;
        }

        public override bool Equals(object obj)
        {
            bool ret;
            // Equality is decided only by comparing the GetHashCode results of the two objects,
            // not by comparing their fields one by one.
            if (obj != null && this.GetHashCode() == obj.GetHashCode())
                ret = true;
            else
                ret = false;

            return ret;
        }

        public object Clone()
        {
            TelnoniaEventHoliday clonedObj = new TelnoniaEventHoliday();
            if (this is TelnoniaEvent)
            {
                TelnoniaEvent obj = (TelnoniaEvent)this;
                TelnoniaEvent newObj = new TelnoniaEvent();
                // The year passed to InitializeResetDateTime comes from the source's first start
                // time. When the list is empty, the current year is used instead.
                int year = obj.StartTime.Count > 0 ? obj.StartTime[0].Year : DateTime.Now.Year;
                newObj.CircuitBehavior = obj.CircuitBehavior;
                // Only Time and CircuitBehaviorTime are cloned. Circuits, Holidays and Zones are
                // assigned directly, so the copy shares whatever objects they refer to with the
                // source.
                newObj.CircuitBehaviorTime = obj.CircuitBehaviorTime.Clone() as TelnoniaTime;
                newObj.Circuits = obj.Circuits;
                newObj.Date = obj.Date;
                newObj.DateType = obj.DateType;
                newObj.DuringHoliday = obj.DuringHoliday;
                newObj.EventState = obj.EventState;
                newObj.Holidays = obj.Holidays;
                newObj.IsAllHolidayEvent = obj.IsAllHolidayEvent;
                newObj.Name = obj.Name;
                newObj.Pulse = obj.Pulse;
                newObj.Time = obj.Time.Clone() as TelnoniaTime;
                newObj.TimeType = obj.TimeType;
                newObj.Zones = obj.Zones;
                // The copy keeps the event's memory slot and its sun data, so an undo that puts it
                // back restores the same event with the same astro times.
                newObj.SRecord_NumId_ = obj.SRecord_NumId_;
                newObj.SolarInfo = obj.SolarInfo;
                // Called last, once every field has been copied, with the year worked out above.
                newObj.InitializeResetDateTime(year);
                clonedObj = newObj;
            }
            else
            {
                TelnoniaHoliday newHoliday = new TelnoniaHoliday();
                Debug.Assert(false, "Clone-of-Holiday Object is not a clone");
                clonedObj = newHoliday;
            }

            return clonedObj;
        }

        /// <summary>
        /// Orders by the first StartTime entry, and an item with no start time is placed after
        /// everything else. Returns 1 when this has none, even if the other has none too. Anything
        /// that is not a TelnoniaEventHoliday is placed before this.
        /// </summary>
        public int CompareTo(object obj)
        {
            //We are comparing a DateTime object within this list
            if (StartTime.Count < 1) return 1;
            if (!(obj is TelnoniaEventHoliday)) return -1;

            TelnoniaEventHoliday a = obj as TelnoniaEventHoliday;
            if (a == null || a.StartTime.Count < 1) return -1;

            return this.StartTime[0].CompareTo(a.StartTime[0]);
        }

        /// <summary>
        /// Does nothing in this class. Clone calls it on the new TelnoniaEvent.
        /// </summary>
        public virtual void InitializeResetDateTime(int year) { }
    }
}

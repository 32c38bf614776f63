/*
 * Keyed collections of events, holidays, zones, circuits and external overrides, where each entry
 * carries a small integer id in SRecord_NumId_. Each typed list keeps ids in a fixed range: events
 * 0..3999, holidays 0..98, zones and circuits 0..15. In those lists Find, Peek and FindNext look
 * up an id, test it and return the lowest free one, and Add either writes a free id onto an
 * out-of-range entry or lets it take the place of the entry holding its in-range id. The mixed
 * event/holiday list splits itself by exact runtime type into fresh typed lists and routes lookups
 * and adds through them, so events and holidays have separate id spaces. ReplaceByKey rebuilds
 * each owner's sublist from a source list by matching ids, and VerifyList counts entries that
 * share an id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Collections.ObjectModel;

namespace GalbeLor.Models
{
    /// <summary>
    /// Holds one item to be drawn, as public fields: a circuit flag with its circuits, a zone, an
    /// event, the filter applied, the day and its index within the period. The class itself does no
    /// checks and no work.
    /// </summary>
    public class TelnoniaEventRenderingInfo
    {
        public bool mIsCircuit;
        public List<TelnoniaCircuit> mCircuits;
        public TelnoniaZone mZone;
        public TelnoniaEvent mEvent;
        public Enums.enmEventFilter mFilterApplied;
        public DateTime mDay;
        public int dayOfPeriod;
    }

    internal class TelnoniaList
    {
    }

    /// <summary>
    /// Mixed list of events and holidays. It stores the entries itself but builds a fresh typed
    /// list on each lookup, so every Find, Peek, FindNext and Add costs a full filtering pass plus
    /// the typed list's own id search.
    /// </summary>
    [Serializable()]
    public class CEventHolidayList : List<TelnoniaEventHoliday>
    {
        private const int key_Event_End = 4000;
        private const int key_Holiday_End = 99;
        private const int key_End = 4099;

        /// <summary>
        /// Searches only the filtered copy of the requested kind, so an event and a holiday may
        /// both hold id 5 and each is found through its own type. Any other type fails the debug
        /// assert and returns null.
        /// </summary>
        public TelnoniaEventHoliday Find(uint key, Type theType)
        {
            if (typeof(TelnoniaEvent) == theType)
            {
                return FindAllTelnoniaEvents().Find(key);
            }
            else if (typeof(TelnoniaHoliday) == theType)
            {
                return FindAllTelnoniaHolidays().Find(key);
            }
            else
            {
                Debug.Assert(false, "FIND request for neither E nor H");
                return null;
            }
        }

        /// <summary>
        /// Returns the lowest id not used by entries of that kind. For example, events holding 0, 1
        /// and 3 give 2. The result is -1 when the kind's range is full, or when the type is
        /// neither kind.
        /// </summary>
        public int FindNext(Type theType)
        {
            if (typeof(TelnoniaEvent) == theType)
            {
                CEventList tempCEventList = FindAllTelnoniaEvents();
                if (tempCEventList == null)
                    return 0;
                else
                    return tempCEventList.FindNext();
            }
            else if (typeof(TelnoniaHoliday) == theType)
            {
                CHolidayList tempCHolidayList = FindAllTelnoniaHolidays();
                if (tempCHolidayList == null)
                    return 0;
                return tempCHolidayList.FindNext();
            }

            Debug.Assert(false, "Attempt to Peek on the EH List that was neither E nor H");
            return -1;
        }

        /// <summary>
        /// A key at or past that kind's range (4000 for events, 99 for holidays) is always false,
        /// because the typed Find rejects it before searching.
        /// </summary>
        public bool Peek(uint key, Type theType)
        {
            if (typeof(TelnoniaEvent) == theType)
            {
                CEventList tempCEventList = FindAllTelnoniaEvents();
                if (tempCEventList == null)
                    return false;
                else
                    return tempCEventList.Peek(key);
            }
            else if (typeof(TelnoniaHoliday) == theType)
            {
                CHolidayList tempCHolidayList = FindAllTelnoniaHolidays();
                if (tempCHolidayList == null)
                    return false;
                return tempCHolidayList.Peek(key);
            }

            Debug.Assert(false, "Attempt to Peek on the EH List that was neither E nor H");
            return false;
        }

        /// <summary>
        /// Dispatch is on the exact runtime type, so a subclass of TelnoniaEvent or TelnoniaHoliday
        /// falls through to the assert and is not stored. The entry first goes through a filtered
        /// copy of its own kind, so that copy's Add can give it a free id before it is stored here.
        /// </summary>
        public new void Add(TelnoniaEventHoliday obj)
        {
            if (typeof(TelnoniaEvent) == obj.GetType())
            {
                CEventList tempCEventList = FindAllTelnoniaEvents();

                if (tempCEventList == null)
                    base.Add(obj);
                else
                {
                    tempCEventList.Add(obj as TelnoniaEvent);
                    base.Add(obj);
                }
            }
            else if (typeof(TelnoniaHoliday) == obj.GetType())
            {
                CHolidayList tempCHolidayList = FindAllTelnoniaHolidays();

                if (tempCHolidayList == null)
                    base.Add(obj);
                else
                {
                    tempCHolidayList.Add(obj as TelnoniaHoliday);
                    base.Add(obj);
                }
            }
            else
                Debug.Assert(false, "Attempt to add entry in the EH List that was neither E nor H: ");
        }

        /// <summary>
        /// For each event, the event's circuits are replaced by those source circuits whose id the
        /// event already held, in source order, and ids the source lacks are dropped. For example,
        /// an event holding 2 and 5 with a source of 1, 2 and 5 ends with the source's 2 and 5 and
        /// adds 2 to the returned total of matches over all events.
        /// </summary>
        public int ReplaceByKey(CCircuitList theSourceList)
        {
            int forCount = 0;
            CCircuitList newList;
            TelnoniaCircuit matchingTarget;

            // The filtered copy holds the same event objects as this list, so the assignment below
            // changes the events stored here.
            foreach (TelnoniaEvent ev in FindAllTelnoniaEvents ())
            {
                newList = new CCircuitList();
                foreach (TelnoniaCircuit sourceCircuit in theSourceList)
                {
                    // A negative source id becomes a large uint in this cast, and a source id of
                    // 16 or more is outside the circuit range, so either way Find returns null and
                    // that source circuit is never kept.
                    matchingTarget = ev.Circuits.Find((uint) sourceCircuit.SRecord_NumId_);
                    if (matchingTarget != null)
                    {
                        newList.Add(sourceCircuit);
                        forCount++;
                    }
                }
                ev.Circuits = newList;
            }

            return forCount;
        }
        /// <summary>
        /// The same rebuild as the circuit version, applied to each event's Zones. Only source
        /// zones with ids 0..15 can match.
        /// </summary>
        public int ReplaceByKey(CZoneList theSourceList)
        {
            int forCount = 0;
            CZoneList newList;
            TelnoniaZone matchingTarget;

            foreach (TelnoniaEvent ev in FindAllTelnoniaEvents())
            {
                newList = new CZoneList();
                foreach (TelnoniaZone sourceZone in theSourceList)
                {
                    matchingTarget = ev.Zones.Find((uint) sourceZone.SRecord_NumId_);
                    if (matchingTarget != null)
                    {
                        newList.Add(sourceZone);
                        forCount++;
                    }
                }
                ev.Zones = newList;
            }

            return forCount;
        }
        /// <summary>
        /// The same rebuild, applied to each event's Holidays. Only source holidays with ids 0..98
        /// can match.
        /// </summary>
        public int ReplaceByKey(CHolidayList theSourceList)
        {
            int forCount = 0;
            CHolidayList newList;
            TelnoniaHoliday matchingTarget;

            foreach (TelnoniaEvent ev in FindAllTelnoniaEvents())
            {
                newList = new CHolidayList();
                foreach (TelnoniaHoliday sourceHoliday in theSourceList)
                {
                    matchingTarget = ev.Holidays.Find((uint) sourceHoliday.SRecord_NumId_);
                    if (matchingTarget != null)
                    {
                        newList.Add(sourceHoliday);
                        forCount++;
                    }
                }
                ev.Holidays = newList;
            }

            return forCount;
        }

        /// <summary>
        /// Returns the number of duplicate-id entries across the event and holiday sublists. Each
        /// sublist is checked on its own, so the same number in both kinds is not counted. The
        /// sublists are plain copies, so no entry is dropped or renumbered on the way.
        /// </summary>
        public int VerifyList()
        {
            int returnVal = Count;
            int innerEInstances = 0, innerHInstances = 0;

            returnVal = Count;

            CEventList tempCEventList = new CEventList(FindAll(x => x.GetType() == typeof(TelnoniaEvent)).ConvertAll(x => (TelnoniaEvent)x));
            if (tempCEventList != null)
                innerEInstances = tempCEventList.VerifyList();

            CHolidayList tempCHolidayList = new CHolidayList(FindAll(x => x.GetType() == typeof(TelnoniaHoliday)).ConvertAll(x => (TelnoniaHoliday)x));
            if (tempCHolidayList != null)
                innerHInstances = tempCHolidayList.VerifyList();

            // Debug-only check that the two exact-type subsets together make up the whole list. An
            // entry of any other type, including a subclass, makes the sum fall short.
            Debug.Assert(returnVal == (tempCEventList.Count + tempCHolidayList.Count), "An entry in the EH List that was neither E nor H: " + returnVal.ToString() + ", " + innerEInstances.ToString() + ", " + innerHInstances.ToString());

            return (innerEInstances + innerHInstances);
        }

        /// <summary>
        /// Returns a new list holding the entries whose type is exactly TelnoniaEvent. Adding to or
        /// removing from that list does not change this one.
        /// </summary>
        public CEventList FindAllTelnoniaEvents()
        {
            List<TelnoniaEventHoliday> tempList;
            CEventList returnVal;

            //  Return value - List<TelnoniaEvent> - cannot be implicitly coerced or cast from above.
            //  Also, need to test for null return, per Microsoft, and a null argument exception.
            //
            try
            {
                // In debug builds, each visited entry's type name is written to the debug output
                // on every call.
                tempList = this.FindAll(delegate(TelnoniaEventHoliday x) { Debug.WriteLine("TelnoniaEvent == [" + x.GetType().Name + "]"); return x.GetType() == typeof(TelnoniaEvent); });
            }
            catch (ArgumentNullException ane)
            {
                return returnVal = null;
            }

            // This constructor sends each entry through CEventList.Add. The copy shares the entry
            // objects with this list, so an id written onto an out-of-range entry during the copy
            // is also seen here.
            returnVal = new CEventList(tempList);

            Debug.Assert(returnVal.Count == tempList.Count, "CEList Count != EHList Filtered Count" + returnVal.Count.ToString() + ", " + tempList.Count.ToString());

            return returnVal;
        }

    
        /// <summary>
        /// Returns a new list holding the entries whose type is exactly TelnoniaHoliday. Changes to
        /// it do not reach this list.
        /// </summary>
        public CHolidayList FindAllTelnoniaHolidays()
        {
            List<TelnoniaEventHoliday> tempList;
            CHolidayList returnVal;

            //  Return value - List<TelnoniaHoliday> - cannot be implicitly coerced or cast from above.
            //  Also, need to test for null return, per Microsoft, and a null argument exception.
            //
            try
            {
                // The same exact-type filter as for events, without the debug output.
                tempList = this.FindAll(delegate(TelnoniaEventHoliday x) { return x.GetType() == typeof(TelnoniaHoliday); });
            }
            catch (ArgumentNullException ane)
            {
                return returnVal = null;
            }

            // As with events, entries pass through Add. Here out-of-range ids are assigned from
            // 0..98, and the objects are shared with this list.
            returnVal = new CHolidayList(tempList);

            Debug.Assert(returnVal.Count == tempList.Count, "CHList Count != EHList Filtered Count" + returnVal.Count.ToString() + ", " + tempList.Count.ToString());

            return returnVal;
        }
    }

    /// <summary>
    /// Events keyed by id, with valid ids 0..3999 (key_End).
    /// </summary>
    [Serializable()]
    public class CEventList : List<TelnoniaEvent>
    {
        private const int key_End = 4000;

        public CEventList() : base() { }

        /// <summary>
        /// Plain copy of the given events: no entry passes through Add, so out-of-range or repeated
        /// ids stay as they are.
        /// </summary>
        public CEventList(List<TelnoniaEvent> x) : base(x) { }
        /// <summary>
        /// Each entry is cast, so anything that is not a TelnoniaEvent throws InvalidCastException.
        /// Because entries go through Add, out-of-range ids get assigned and a repeated id keeps
        /// only the last entry.
        /// </summary>
        public CEventList(List<TelnoniaEventHoliday> x)
        {
            foreach (TelnoniaEventHoliday i in x)
            {
                Add((TelnoniaEvent)i);
            }
        }

        /// <summary>
        /// Returns the first event whose id equals key. A key of 4000 or more, or a key that no
        /// event holds, gives null.
        /// </summary>
        public TelnoniaEvent Find(uint key)
        {
            TelnoniaEvent x;

            if (key >= key_End)
                return null;

            try
            {
               x = this.Find(delegate(TelnoniaEvent ev) { return (int)key == ev.SRecord_NumId_; });
            }
            catch (ArgumentNullException ane)
            {
                return null;
            }

            return x;
        }

        /// <summary>
        /// Each Peek is a linear scan, so a nearly full list costs up to 4000 scans. For example,
        /// ids 0, 1 and 2 in use give 3, and -1 means every id is taken.
        /// </summary>
        public int FindNext()
        {
            for (uint i = 0; i < key_End; ++i)
            {
                if (false == Peek(i))
                {
                    return (int)i;
                }
            }

            return -1;
        }

        public bool Peek(uint key)
        {
            return (Find(key) != null);
        }

        /// <summary>
        /// For an in-range id, any event already holding that id is removed and the new one is
        /// appended, so a replacement moves to the end of the list. For an out-of-range id, for
        /// example -1 with 0, 1 and 2 in use, the event is given 3 and appended. If all 4000 ids
        /// are taken, the event is not added.
        /// </summary>
        public new void Add(TelnoniaEvent obj)
        {
            Debug.Assert(obj != null, "NULL Pointer - Invalid TelnoniaEvent object.");

            if ((obj.SRecord_NumId_ < 0 || obj.SRecord_NumId_ >= key_End))
            {
                for (uint i = 0; i < key_End; ++i)
                {
                    if (false == Peek(i))
                    {
                        obj.SRecord_NumId_ = (int)i;
                        base.Add(obj);
                        return;
                    }
                }
            }
            else
            {
                TelnoniaEvent existing = Find((uint)obj.SRecord_NumId_);
                if (existing != null)
                    this.Remove(existing);
                base.Add(obj);
            }
        }

        /// <summary>
        /// The same id-matching rebuild as in the mixed list, run directly on the events in this
        /// list.
        /// </summary>
        public int ReplaceByKey(CCircuitList theSourceList)
        {
            int forCount = 0;
            CCircuitList newList;
            TelnoniaCircuit matchingTarget;

            foreach (TelnoniaEvent ev in this)
            {
                newList = new CCircuitList();
                foreach (TelnoniaCircuit sourceCircuit in theSourceList)
                {
                    matchingTarget = ev.Circuits.Find((uint)sourceCircuit.SRecord_NumId_);
                    if (matchingTarget != null)
                    {
                        newList.Add(sourceCircuit);
                        forCount++;
                    }
                }
                ev.Circuits = newList;
            }

            return forCount;
        }
        public int ReplaceByKey(CZoneList theSourceList)
        {
            int forCount = 0;
            CZoneList newList;
            TelnoniaZone matchingTarget;

            foreach (TelnoniaEvent ev in this)
            {
                newList = new CZoneList();
                foreach (TelnoniaZone sourceZone in theSourceList)
                {
                    matchingTarget = ev.Zones.Find((uint) sourceZone.SRecord_NumId_);
                    if (matchingTarget != null)
                    {
                        newList.Add(sourceZone);
                        forCount++;
                    }
                }
                ev.Zones = newList;
            }

            return forCount;
        }
        public int ReplaceByKey(CHolidayList theSourceList)
        {
            int forCount = 0;
            CHolidayList newList;
            TelnoniaHoliday matchingTarget;

            foreach (TelnoniaEvent ev in this)
            {
                newList = new CHolidayList();
                foreach (TelnoniaHoliday sourceHoliday in theSourceList)
                {
                    matchingTarget = ev.Holidays.Find((uint)sourceHoliday.SRecord_NumId_);
                    if (matchingTarget != null)
                    {
                        newList.Add(sourceHoliday);
                        forCount++;
                    }
                }
                ev.Holidays = newList;
            }

            return forCount;
        }

        /// <summary>
        /// Every entry whose id also appears elsewhere counts once, so a pair sharing id 7 adds 2
        /// and a triple adds 3. Zero means all ids are distinct. The cost grows with the square of
        /// the count.
        /// </summary>
        public int VerifyList()
        {
            int testInstances = 0;
            int firstInList, lastInList;

            foreach (TelnoniaEvent x in this)
            {
                firstInList = this.FindIndex(delegate(TelnoniaEvent ev) { return x.SRecord_NumId_ == ev.SRecord_NumId_; });
                lastInList = this.FindLastIndex(delegate(TelnoniaEvent ev) { return x.SRecord_NumId_ == ev.SRecord_NumId_; });
                if (firstInList != lastInList)
                    testInstances++;
            }

            return testInstances;
        }
    }

    /// <summary>
    /// Holidays keyed by id, with valid ids 0..98 (key_End).
    /// </summary>
    [Serializable()]
    public class CHolidayList : List<TelnoniaHoliday>
    {
        private const int key_End = 99;

        public CHolidayList() : base() { }

        public CHolidayList(List<TelnoniaHoliday> x) : base(x) { }
        /// <summary>
        /// Entries are converted with as rather than a cast, and each goes through Add. Ids outside
        /// 0..98 are therefore reassigned, and a repeated id keeps only the last entry.
        /// </summary>
        public CHolidayList(List<TelnoniaEventHoliday> x)
        {
            foreach (TelnoniaEventHoliday i in x)
            {
                Add(i as TelnoniaHoliday);
            }
        }

        public TelnoniaHoliday Find(uint key)
        {
            TelnoniaHoliday xArgument;
            TelnoniaHoliday x;

            if (key >= key_End)
                return null;

            // A throwaway holiday carries the key only so the predicate can compare ids against
            // it. It is never added to the list.
            xArgument = new TelnoniaHoliday();
            xArgument.SRecord_NumId_ = (int)key;

            try
            {
                x = this.Find(delegate(TelnoniaHoliday holiday) { return xArgument.SRecord_NumId_ == holiday.SRecord_NumId_; });
            }
            catch (ArgumentNullException ane)
            {
                return null;
            }

            return x;
        }

        /// <summary>
        /// Lowest free holiday id in 0..98, or -1 when all 99 are used.
        /// </summary>
        public int FindNext()
        {
            for (uint i = 0; i < key_End; ++i)
            {
                if (false == Peek(i))
                {
                    return (int)i;
                }
            }

            return -1;
        }

        public bool Peek(uint key)
        {
            return (Find(key) != null);
        }

        /// <summary>
        /// The same rules as the event Add, with the range 0..98. A replacement is appended at the
        /// end, and a full list leaves the holiday out.
        /// </summary>
        public new void Add(TelnoniaHoliday obj)
        {
            Debug.Assert(obj != null, "NULL Pointer - Invalid TelnoniaHoliday object.");

            if ((obj.SRecord_NumId_ < 0 || obj.SRecord_NumId_ >= key_End))
            {
                for (uint i = 0; i < key_End; ++i)
                {
                    if (false == Peek(i))
                    {
                        obj.SRecord_NumId_ = (int)i;
                        base.Add(obj);
                        return;
                    }
                }
            }
            else
            {
                TelnoniaHoliday existing = Find((uint)obj.SRecord_NumId_);
                if (existing != null)
                    this.Remove(existing);
                base.Add(obj);
            }
        }

        /// <summary>
        /// Counts entries sharing an id, the same way as the event list. For example, a pair
        /// holding id 3 gives 2.
        /// </summary>
        public int VerifyList()
        {
            int testInstances = 0;
            int firstInList, lastInList;

            foreach (TelnoniaHoliday x in this)
            {
                firstInList = this.FindIndex(delegate(TelnoniaHoliday holiday) { return x.SRecord_NumId_ == holiday.SRecord_NumId_; });
                lastInList = this.FindLastIndex(delegate(TelnoniaHoliday holiday) { return x.SRecord_NumId_ == holiday.SRecord_NumId_; });
                if (firstInList != lastInList)
                    testInstances++;
            }

            return testInstances;
        }
    }

    /// <summary>
    /// Zones keyed by id, with valid ids 0..15. key_End is a uint, so comparing it with the int ids
    /// is done in long, and a negative id is still caught by the &lt; 0 test.
    /// </summary>
    [Serializable()]
    public class CZoneList : List<TelnoniaZone>
    {
        private const uint key_End = 16;

        public CZoneList(List<TelnoniaZone> x)
            : base(x)
        {
        }

        public CZoneList()
            : base()
        {
        }

        public TelnoniaZone Find(uint key)
        {
            TelnoniaZone z;

            if (key >= key_End)
                return null;

            try
            {
                z = this.Find (delegate (TelnoniaZone x) { return (int) key == x.SRecord_NumId_; } );
            }
            catch (ArgumentNullException ane)
            {
                return null;
            }

            return z;
        }

        public int FindNext()
        {
            for (uint i = 0; i < key_End; ++i)
            {
                if (false == Peek(i))
                {
                    return (int)i;
                }
            }

            return -1;
        }

        public bool Peek(uint key)
        {
            bool returnVal = true;

            TelnoniaZone x = Find(key);

            if (x == null)
                returnVal = false;

            return returnVal;
        }

        /// <summary>
        /// The same allocation as the other lists. The break leaves the loop and the method then
        /// ends, so a zone arriving when all 16 ids are used is not added. An in-range replacement
        /// goes to the end of the list.
        /// </summary>
        public new void Add(TelnoniaZone obj)
        {
            if ((obj.SRecord_NumId_ < 0 || obj.SRecord_NumId_ >= key_End))
            {
                for (uint i = 0; i < key_End; ++i)
                {
                    if (false == Peek(i))
                    {
                        obj.SRecord_NumId_ = (int)i;
                        base.Add(obj);
                        break;
                    }
                }
            }
            else
            {
                TelnoniaZone existing = Find((uint)obj.SRecord_NumId_);
                if (existing != null)
                    Remove(existing);
                base.Add(obj);
            }
        }

        /// <summary>
        /// For each zone, the zone's circuits are replaced by the source circuits whose ids it
        /// already held, in source order. The return value counts matches over all zones.
        /// </summary>
        public int ReplaceByKey(CCircuitList theSourceList)
        {
            int forCount = 0;
            CCircuitList newList;
            TelnoniaCircuit matchingTarget;

            foreach (TelnoniaZone zone in this)
            {
                newList = new CCircuitList ();
                foreach (TelnoniaCircuit sourceCircuit in theSourceList)
                {
                    matchingTarget = zone.Circuits.Find ((uint) sourceCircuit.SRecord_NumId_);
                    if (matchingTarget != null)
                    {
                        newList.Add(sourceCircuit);
                        forCount++;
                    }
                }
                zone.Circuits = newList;
            }
            
            return forCount;
        }

        /// <summary>
        /// Counts entries sharing an id, the same way as the other lists.
        /// </summary>
        public int VerifyList()
        {
            int testInstances = 0;
            int firstInList, lastInList;

            foreach (TelnoniaZone z in this)
            {
                firstInList = this.FindIndex(delegate(TelnoniaZone x) { return z.SRecord_NumId_ == x.SRecord_NumId_; });
                lastInList = this.FindLastIndex(delegate(TelnoniaZone x) { return z.SRecord_NumId_ == x.SRecord_NumId_; });
                if (firstInList != lastInList)
                    testInstances++;
            }

            return testInstances;
        }
   }

    /// <summary>
    /// Circuits keyed by id 0..15, held in an ObservableCollection, so appends and in-place
    /// replacements raise collection-change notifications. Here key_End is an instance field rather
    /// than a constant.
    /// </summary>
    [Serializable()]
    public class CCircuitList : System.Collections.ObjectModel.ObservableCollection<TelnoniaCircuit>, IList<TelnoniaCircuit>
    {
        private UInt32 key_End = 16;

        public CCircuitList(List<TelnoniaCircuit> x)
            : base(x)
        {
        }

        public CCircuitList()
            : base()
        {
        }

        /// <summary>
        /// Returns a new List copy on each call, and changes to that copy do not reach this
        /// collection.
        /// </summary>
        public List<TelnoniaCircuit> List
        {
            get
            {
                return this.ToList<TelnoniaCircuit>();
            }
        }

        /// <summary>
        /// The input is copied first, so passing this collection itself does not change it while it
        /// is being enumerated. Each circuit then goes through this class's Add and its id rules.
        /// </summary>
        public void AddRange(IEnumerable<TelnoniaCircuit> collection)
        {
            collection.ToList<TelnoniaCircuit>().ForEach(Add);
        }

        /// <summary>
        /// ObservableCollection has no predicate Find, so each lookup copies the collection to a
        /// List and searches the copy, matching ids against a throwaway circuit.
        /// </summary>
        public TelnoniaCircuit Find(uint key)
        {
            TelnoniaCircuit xArgument, x;

            if (key >= key_End)
                return null;

            xArgument = new TelnoniaCircuit();
            xArgument.SRecord_NumId_ = (int)key;

            try
            {
                x = this.ToList<TelnoniaCircuit>().Find(delegate(TelnoniaCircuit circuit) { return xArgument.SRecord_NumId_ == circuit.SRecord_NumId_; });
            }
            catch (ArgumentNullException ane)
            {
                return null;
            }

            return x;
        }

        /// <summary>
        /// Lowest free circuit id in 0..15, or -1 when all 16 are used.
        /// </summary>
        public int FindNext()
        {
            for (uint i = 0; i < key_End; ++i)
            {
                if (false == Peek(i))
                {
                    return (int)i;
                }
            }

            return -1;
        }

        public bool Peek(uint key)
        {
            return (Find(key) != null);
        }

        /// <summary>
        /// Same allocation rules as the other lists, with the range 0..15. An in-range id replaces
        /// the circuit holding it in its place, so the list keeps its slot order (the memory image
        /// and the in-use masks go by position).
        /// </summary>
        public new void Add(TelnoniaCircuit obj)
        {
            if ((obj.SRecord_NumId_ < 0 || obj.SRecord_NumId_ >= key_End))
            {
                for (uint i = 0; i < key_End; ++i)
                {
                    if (false == Peek(i))
                    {
                        obj.SRecord_NumId_ = (int)i;
                        base.Add(obj);
                        return;
                    }
                }
            }
            else
            {
                TelnoniaCircuit existing = Find((uint)obj.SRecord_NumId_);
                if (existing != null)
                    this[IndexOf(existing)] = obj;
                else
                    base.Add(obj);
            }
        }

        /// <summary>
        /// Counts entries sharing an id, as the other lists do. Each entry makes two full copies of
        /// the collection for its index searches.
        /// </summary>
        public int VerifyList()
        {
            int testInstances = 0;
            int firstInList, lastInList;

            foreach (TelnoniaCircuit x in this)
            {
                firstInList = this.ToList<TelnoniaCircuit>().FindIndex(delegate(TelnoniaCircuit circuit) { return x.SRecord_NumId_ == circuit.SRecord_NumId_; });
                lastInList = this.ToList<TelnoniaCircuit>().FindLastIndex(delegate(TelnoniaCircuit circuit) { return x.SRecord_NumId_ == circuit.SRecord_NumId_; });
                if (firstInList != lastInList)
                    testInstances++;
            }

            return testInstances;
        }
    }

    /// <summary>
    /// External overrides, each holding its own Zones and Circuits lists. This list only provides
    /// the id-matching rebuild of those sublists.
    /// </summary>
    [Serializable()]
    public class CExternalOverrideList : List<TelnoniaExternalOverride>
    {
        /// <summary>
        /// For each override, the override's zones are replaced by the source zones whose ids it
        /// already held, in source order. The return value is the total number of matches.
        /// </summary>
        public int ReplaceByKey(CZoneList theSourceList)
        {
            int forCount = 0;
            CZoneList newList;
            TelnoniaZone matchingTarget;

            foreach (TelnoniaExternalOverride externalOverride in this)
            {
                newList = new CZoneList();
                foreach (TelnoniaZone sourceZone in theSourceList)
                {
                    matchingTarget = externalOverride.Zones.Find((uint)sourceZone.SRecord_NumId_);
                    if (matchingTarget != null)
                    {
                        newList.Add(sourceZone);
                        forCount++;
                    }
                }
                externalOverride.Zones = newList;
            }

            return forCount;
        }
        /// <summary>
        /// The same rebuild for each override's Circuits. Source circuits with ids outside 0..15
        /// never match.
        /// </summary>
        public int ReplaceByKey(CCircuitList theSourceList)
        {
            int forCount = 0;
            CCircuitList newList;
            TelnoniaCircuit matchingTarget;

            foreach (TelnoniaExternalOverride externalOverride in this)
            {
                newList = new CCircuitList();
                foreach (TelnoniaCircuit sourceCircuit in theSourceList)
                {
                    matchingTarget = externalOverride.Circuits.Find((uint)sourceCircuit.SRecord_NumId_);
                    if (matchingTarget != null)
                    {
                        newList.Add(sourceCircuit);
                        forCount++;
                    }
                }
                externalOverride.Circuits = newList;
            }

            return forCount;
        }
    }
}

using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using GalbeLor.Basics;
using GalbeLor.Basics.Enums;
using GalbeLor.Models.Enums;

namespace GalbeLor.Models
{
    /// <summary>
    /// A scheduled switching of circuits and zones, at a clock time or at sunrise/sunset, on a
    /// specific or relative date. InitializeResetDateTime expands it into one start (and end) per
    /// occurrence in a year; a pulse runs from its start for the pulse length and may run past
    /// midnight into the next day.
    /// </summary>
    [Serializable]
    public class TelnoniaEvent : TelnoniaEventHoliday
    {
        private readonly List<DateTime> startTime = new List<DateTime>();
        private readonly List<DateTime> endTime = new List<DateTime>();
        private readonly List<DateTime> astroBaseTime = new List<DateTime>();
        private int expandedYear;

        public TelnoniaEvent()
        {
            SRecord_NumId_ = -1;
            Name = string.Empty;
            Time = new TelnoniaTime();
            CircuitBehaviorTime = new TelnoniaTime();
            Date = new TelnoniaDate();
            DuringHoliday = enmYesNo.No;
            Circuits = new CCircuitList();
            Zones = new CZoneList();
            Holidays = new CHolidayList();
        }

        public int SRecord_NumId_ { get; set; }
        public override string Name { get; set; }
        public enmEnableDisable EventState { get; set; }
        public enmOnOff CircuitBehavior { get; set; }
        /// <summary>
        /// The pulse length (hour, minute, second).
        /// </summary>
        public TelnoniaTime CircuitBehaviorTime { get; set; }
        public enmPulse Pulse { get; set; }
        public enmTimeType TimeType { get; set; }
        /// <summary>
        /// The clock time, or for an astro event the sun event, Before/After and the offset in
        /// minutes (Minute).
        /// </summary>
        public TelnoniaTime Time { get; set; }
        public enmDateType DateType { get; set; }
        public TelnoniaDate Date { get; set; }
        /// <summary>
        /// Yes: the event runs only on its holidays; No: it runs on days that are no enabled
        /// holiday.
        /// </summary>
        public enmYesNo DuringHoliday { get; set; }
        public bool IsAllHolidayEvent { get; set; }
        public CCircuitList Circuits { get; set; }
        public CZoneList Zones { get; set; }
        public CHolidayList Holidays { get; set; }

        [XmlIgnore]
        public enmEventFilter EventFilter { get; set; }
        [XmlIgnore]
        public TelnoniaSolarZone SolarInfo { get; set; }
        /// <summary>
        /// The index into StartTime/EndTime of the occurrence shown for the day last asked about.
        /// </summary>
        [XmlIgnore]
        public int RenderIndex { get; set; }

        [XmlIgnore]
        public override List<DateTime> StartTime
        {
            get { return startTime; }
        }

        [XmlIgnore]
        public override List<DateTime> EndTime
        {
            get { return endTime; }
        }

        public bool IsPulseON
        {
            get { return Pulse == enmPulse.PulseOn; }
        }

        /// <summary>
        /// True when the astro lockout has suppressed the event for the day shown.
        /// </summary>
        public bool AstroState
        {
            get { return EventFilter == enmEventFilter.AstroLockout; }
        }

        /// <summary>
        /// The day's sunrise or sunset the shown occurrence of an astro event is based on.
        /// </summary>
        public DateTime AstroBaseTime
        {
            get { return RenderIndex < astroBaseTime.Count ? astroBaseTime[RenderIndex] : DateTime.MinValue; }
        }

        /// <summary>
        /// The event's own offset from the sun event: Minute minutes, negative Before.
        /// </summary>
        public TimeSpan AstroOffset
        {
            get
            {
                int minutes = Digits(Time.Minute);
                if (Time.Adjustment == enmAstroAdjustment.Before) return TimeSpan.FromMinutes(-minutes);
                if (Time.Adjustment == enmAstroAdjustment.After) return TimeSpan.FromMinutes(minutes);
                return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// The switch's correction of the sun event this event follows.
        /// </summary>
        public TimeSpan GlobalAstroOffset
        {
            get
            {
                if (SolarInfo == null || SolarInfo.AstroAdjustment == null) return TimeSpan.Zero;
                TelnoniaAstroAdjustment adjustment = SolarInfo.AstroAdjustment;
                return Time.TimeType == enmAstroTimeType.Sunrise
                    ? CorrectionOffset(adjustment.CorrectionSunRise, adjustment.AdjustSunRise)
                    : CorrectionOffset(adjustment.CorrectionSunSet, adjustment.AdjustSunSet);
            }
        }

        public TimeSpan GetPulseDuration()
        {
            return new TimeSpan(Digits(CircuitBehaviorTime.Hour), Digits(CircuitBehaviorTime.Minute), Digits(CircuitBehaviorTime.Second));
        }

        /// <summary>
        /// Expands the date rule into the occurrences of the year, the way holidays expand theirs,
        /// each at the event's clock time or at the day's adjusted sunrise/sunset.
        /// </summary>
        public override void InitializeResetDateTime(int year)
        {
            startTime.Clear();
            endTime.Clear();
            astroBaseTime.Clear();
            RenderIndex = 0;
            expandedYear = year;
            // An event whose date is not set yet has no occurrence.
            if (string.IsNullOrEmpty(Date.Month))
                return;

            TelnoniaHoliday days = DateType == enmDateType.SpecificDate
                ? new TelnoniaHoliday(Name, DateIn(year), DateIn(year))
                : new TelnoniaHoliday(Name, DateIn(year), string.Empty);
            days.InitializeResetDateTime(year);

            TelnoniaSolarZone sun = null;
            SolarEventsCalculation calculation = null;
            if (TimeType == enmTimeType.AstronomicTime && SolarInfo != null)
            {
                sun = new TelnoniaSolarZone
                {
                    CustomLocation = SolarInfo.CustomLocation,
                    AutoDST = SolarInfo.AutoDST,
                    CurrentTimeZone = SolarInfo.CurrentTimeZone,
                    DSTStartDate = SolarInfo.DSTStartDate,
                    DSTEndDate = SolarInfo.DSTEndDate,
                    TimeFormat = SolarInfo.TimeFormat
                };
                calculation = new SolarEventsCalculation(sun, new DateTime(year, 1, 1));
            }

            foreach (DateTime day in days.StartTime)
            {
                DateTime start;
                if (TimeType == enmTimeType.AstronomicTime)
                {
                    DateTime baseTime = day.Date;
                    if (calculation != null)
                    {
                        calculation.UpdateDawnDusk(day.Date);
                        baseTime = Time.TimeType == enmAstroTimeType.Sunrise ? sun.Sunrise : sun.Sunset;
                    }
                    astroBaseTime.Add(baseTime);
                    start = day.Date + AdjustAstroTimeWithClipping(this, true, baseTime.TimeOfDay);
                }
                else
                {
                    start = day.Date + ClockTime();
                }
                startTime.Add(start);
                endTime.Add(IsPulseON ? start + GetPulseDuration() : start);
            }
        }

        /// <summary>
        /// Adds the event's own offset (and with addGlobalOffset the switch's correction) to a sun
        /// time, kept within 00:00-23:59.
        /// </summary>
        public static TimeSpan AdjustAstroTimeWithClipping(TelnoniaEvent ev, bool addGlobalOffset, TimeSpan baseTime)
        {
            TimeSpan adjusted = baseTime + ev.AstroOffset;
            if (addGlobalOffset)
                adjusted += ev.GlobalAstroOffset;
            if (adjusted < TimeSpan.Zero) return TimeSpan.Zero;
            TimeSpan lastMinute = new TimeSpan(23, 59, 0);
            return adjusted > lastMinute ? lastMinute : adjusted;
        }

        /// <summary>
        /// Whether the event runs on the day and which colour filter applies: true when an
        /// occurrence starts on the day or a pulse runs into it from the day before. Counts the
        /// event in numEvent and points RenderIndex at that occurrence.
        /// </summary>
        public bool GetEventIntervalsForDOI(DateTime dayOfInterest, ref int numEvent, List<TelnoniaHoliday> holidays)
        {
            if (expandedYear != dayOfInterest.Year)
                InitializeResetDateTime(dayOfInterest.Year);

            int index = startTime.FindIndex(s => s.Date == dayOfInterest.Date);
            if (index < 0)
                index = CarryOverIndex(dayOfInterest);
            if (index < 0)
                return false;

            RenderIndex = index;
            numEvent++;

            enmDayHolidayStatus status = TelnoniaHoliday.HolidayPriorityStatusOnDayOfInterest(dayOfInterest,
                DuringHoliday == enmYesNo.Yes ? Holidays : holidays);
            if (EventState == enmEnableDisable.Disable)
                EventFilter = enmEventFilter.EventDisabled;
            else if (DuringHoliday == enmYesNo.Yes && status == enmDayHolidayStatus.HolidayEnabled)
                EventFilter = enmEventFilter.EventActiveDuringHoliday;
            else if (DuringHoliday == enmYesNo.Yes && status == enmDayHolidayStatus.HolidayDisabled)
                EventFilter = enmEventFilter.EventDuringHolidayDisabled;
            else
                EventFilter = enmEventFilter.EventRegular;
            return true;
        }

        /// <summary>
        /// Holiday events run only on an enabled holiday, the others only on other days.
        /// </summary>
        public bool IsHolidayORNonHolidayEventForGivenDate(enmDayHolidayStatus holidayStatus)
        {
            return DuringHoliday == enmYesNo.Yes
                ? holidayStatus == enmDayHolidayStatus.HolidayEnabled
                : holidayStatus != enmDayHolidayStatus.HolidayEnabled;
        }

        /// <summary>
        /// An occurrence starts on the day (the "a" interval).
        /// </summary>
        public bool HasPrimaryIntervalForDay(DateTime day)
        {
            return startTime.Exists(s => s.Date == day.Date);
        }

        /// <summary>
        /// A pulse started on an earlier day runs past midnight into this one (the "b" interval).
        /// </summary>
        public bool HasCarryOverIntervalForDay(DateTime day)
        {
            return CarryOverIndex(day) >= 0;
        }

        public bool HasBothIntervals(DateTime day)
        {
            return HasPrimaryIntervalForDay(day) && HasCarryOverIntervalForDay(day);
        }

        /// <summary>
        /// Only one interval touches the day: an occurrence that starts and ends within it.
        /// </summary>
        public bool HasSingleIntervalForDay(DateTime day)
        {
            for (int i = 0; i < startTime.Count; i++)
            {
                if (startTime[i].Date == day.Date && endTime[i] <= day.Date.AddDays(1))
                    return !HasCarryOverIntervalForDay(day);
            }
            return false;
        }

        /// <summary>
        /// "(+)" is after, "(-)" before the sun event; any other correction ("---") is none.
        /// </summary>
        internal static TimeSpan CorrectionOffset(string correction, string minutes)
        {
            if (correction == null) return TimeSpan.Zero;
            if (correction.Contains("(+)")) return TimeSpan.FromMinutes(Digits(minutes));
            if (correction.Contains("(-)")) return TimeSpan.FromMinutes(-Digits(minutes));
            return TimeSpan.Zero;
        }

        private int CarryOverIndex(DateTime day)
        {
            for (int i = 0; i < startTime.Count; i++)
            {
                if (startTime[i].Date < day.Date && endTime[i] > day.Date)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// The clock time of day; Hour is 12-hour when AM holds "AM"/"PM".
        /// </summary>
        private TimeSpan ClockTime()
        {
            int hour = Digits(Time.Hour);
            if (Time.AM == "PM" && hour != 12) hour += 12;
            else if (Time.AM == "AM" && hour == 12) hour = 0;
            return new TimeSpan(hour, Digits(Time.Minute), Digits(Time.Second));
        }

        private TelnoniaDate DateIn(int year)
        {
            return new TelnoniaDate(Date.Day, Date.Week, Date.Month, year.ToString());
        }

        /// <summary>
        /// The number in a time field as the time combos store it (" 7", ":05"); 0 when empty.
        /// </summary>
        private static int Digits(string text)
        {
            string digits = Regex.Replace(text ?? string.Empty, @"\D", string.Empty);
            return digits.Length == 0 ? 0 : Convert.ToInt32(digits);
        }
    }
}

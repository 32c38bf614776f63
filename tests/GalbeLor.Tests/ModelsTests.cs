/*
 * Checks the scheduling models. It covers how events and holidays expand their date rules into
 * concrete times for a year, how a pulse that crosses midnight splits into intervals, how holiday
 * status sets an event's filter, and how astro events combine the sun time with two offsets. It
 * also covers id assignment in the event and holiday list, the state location grid, and undo/redo
 * over a switch's live list. Most tests first call InitializeResetDateTime(year), which fills the
 * StartTime, EndTime or HolidayDates lists that the later queries read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalbeLor.Basics;
using GalbeLor.Basics.Enums;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.UndoRedo;
using Xunit;

namespace GalbeLor.Tests
{
    public class ModelsTests
    {
        /// <summary>
        /// The time parts are display strings such as " 7", ":05" and "PM"; the year stays empty
        /// because InitializeResetDateTime supplies it.
        /// </summary>
        private static TelnoniaEvent Event(string name, enmDateType dateType, string day, string week, string month, string hour, string minute, string am)
        {
            var ev = new TelnoniaEvent { Name = name, DateType = dateType, Date = new TelnoniaDate(day, week, month, "") };
            ev.Time = new TelnoniaTime { Hour = hour, Minute = minute, AM = am };
            return ev;
        }

        [Fact]
        public void EventsExpandSpecificAndRelativeDatesForAYear()
        {
            // The hour " 7" with a leading space, the minute ":05" with its colon, and "PM"
            // together give 19:05.
            var specific = Event("Open", enmDateType.SpecificDate, "9", "", "February", " 7", ":05", "PM");
            specific.InitializeResetDateTime(2024);
            Assert.Equal(new[] { new DateTime(2024, 2, 9, 19, 5, 0) }, specific.StartTime);

            // The "2nd" Tuesday of March 2024: 1 March is a Friday, so the Tuesdays fall on the
            // 5th and the 12th. Hour 18 with an empty AM is read as 24-hour time.
            var secondTuesday = Event("Meeting", enmDateType.RelativeDate, "2nd", "Tuesday", "March", "18", ":30", "");
            secondTuesday.InitializeResetDateTime(2024);
            Assert.Equal(new[] { new DateTime(2024, 3, 12, 18, 30, 0) }, secondTuesday.StartTime);

            // "Month" as the month means every month, giving twelve starts; 12 AM is midnight, as
            // on Friday 31 May 2024 at 00:00.
            var lastFriday = Event("Payday", enmDateType.RelativeDate, "Last", "Friday", "Month", "12", ":00", "AM");
            lastFriday.InitializeResetDateTime(2024);
            Assert.Equal(12, lastFriday.StartTime.Count);
            Assert.Contains(new DateTime(2024, 5, 31), lastFriday.StartTime);

            // "Each Day" gives one start for every day of leap year 2024, 366 in all; with no
            // pulse, EndTime equals StartTime.
            var daily = Event("Lights", enmDateType.RelativeDate, "Each", "Day", "Month", "6", ":00", "");
            daily.InitializeResetDateTime(2024);
            Assert.Equal(366, daily.StartTime.Count);
            Assert.Equal(daily.StartTime, daily.EndTime);
        }

        [Fact]
        public void APulseThatCrossesMidnightHasAPrimaryAndACarryOverInterval()
        {
            // A pulse starting at 11:30 PM with a length of 1:00:00 ends at 00:30 on 11 June.
            var pump = Event("Pump", enmDateType.SpecificDate, "10", "", "June", "11", ":30", "PM");
            pump.Pulse = enmPulse.PulseOn;
            pump.CircuitBehaviorTime = new TelnoniaTime { Hour = "1", Minute = ":00", Second = ":00" };
            pump.InitializeResetDateTime(2024);
            Assert.Equal(new DateTime(2024, 6, 11, 0, 30, 0), pump.EndTime[0]);

            var june10 = new DateTime(2024, 6, 10);
            var june11 = new DateTime(2024, 6, 11);
            // The interval is primary on 10 June, where it starts, but not single, because it ends
            // the next day; 11 June holds only its carry-over part.
            Assert.True(pump.HasPrimaryIntervalForDay(june10));
            Assert.False(pump.HasSingleIntervalForDay(june10));
            Assert.False(pump.HasCarryOverIntervalForDay(june10));
            Assert.True(pump.HasCarryOverIntervalForDay(june11));
            Assert.False(pump.HasPrimaryIntervalForDay(june11));

            int shown = 0;
            // The call returns true for 11 June (the carry-over) and false for 12 June; the
            // counter rises by one only for the day that has an interval.
            Assert.True(pump.GetEventIntervalsForDOI(june11, ref shown, new List<TelnoniaHoliday>()));
            Assert.False(pump.GetEventIntervalsForDOI(new DateTime(2024, 6, 12), ref shown, new List<TelnoniaHoliday>()));
            Assert.Equal(1, shown);

            // A daily 11:30 PM pulse gives 11 June both the carry-over from 10 June and its own
            // primary interval.
            var daily = Event("Pump", enmDateType.RelativeDate, "Each", "Day", "Month", "11", ":30", "PM");
            daily.Pulse = enmPulse.PulseOn;
            daily.CircuitBehaviorTime = pump.CircuitBehaviorTime;
            daily.InitializeResetDateTime(2024);
            Assert.True(daily.HasBothIntervals(june11));
            Assert.False(daily.HasSingleIntervalForDay(june11));

            var shortPulse = Event("Bell", enmDateType.SpecificDate, "10", "", "June", "8", ":00", "AM");
            shortPulse.Pulse = enmPulse.PulseOn;
            // A 10-minute pulse at 8:00 AM ends within the same day, so it counts as a single
            // interval; the hour is left unset.
            shortPulse.CircuitBehaviorTime = new TelnoniaTime { Minute = ":10" };
            shortPulse.InitializeResetDateTime(2024);
            Assert.True(shortPulse.HasSingleIntervalForDay(june10));
        }

        [Fact]
        public void HolidayEventsRunOnlyOnTheirEnabledHolidays()
        {
            var holiday = new TelnoniaHoliday("Fair", new TelnoniaDate("10", "", "June", "2024"), new TelnoniaDate("11", "", "June", "2024"));
            // Initializing fills HolidayDates with 10 and 11 June, which the status lookups below
            // read.
            holiday.InitializeResetDateTime(2024);
            var onHoliday = Event("Show", enmDateType.RelativeDate, "Each", "Day", "Month", "9", ":00", "");
            onHoliday.DuringHoliday = enmYesNo.Yes;
            onHoliday.Holidays.Add(holiday);
            var regular = Event("Work", enmDateType.RelativeDate, "Each", "Day", "Month", "9", ":00", "");
            var holidays = new List<TelnoniaHoliday> { holiday };
            int count = 0;

            // On an enabled holiday day, the event marked DuringHoliday gets the
            // EventActiveDuringHoliday filter; the regular event is rejected for the same status.
            Assert.True(onHoliday.GetEventIntervalsForDOI(new DateTime(2024, 6, 10), ref count, holidays));
            Assert.Equal(enmEventFilter.EventActiveDuringHoliday, onHoliday.EventFilter);
            var status = TelnoniaHoliday.HolidayPriorityStatusOnDayOfInterest(new DateTime(2024, 6, 10), holidays);
            Assert.True(onHoliday.IsHolidayORNonHolidayEventForGivenDate(status));
            Assert.False(regular.IsHolidayORNonHolidayEventForGivenDate(status));

            // GetEventIntervalsForDOI writes EventFilter: a disabled linked holiday gives
            // EventDuringHolidayDisabled, and a disabled event gives EventDisabled. The return
            // values are ignored here.
            holiday.HolidayState = enmEnableDisable.Disable;
            onHoliday.GetEventIntervalsForDOI(new DateTime(2024, 6, 11), ref count, holidays);
            Assert.Equal(enmEventFilter.EventDuringHolidayDisabled, onHoliday.EventFilter);
            regular.EventState = enmEnableDisable.Disable;
            regular.GetEventIntervalsForDOI(new DateTime(2024, 6, 11), ref count, holidays);
            Assert.Equal(enmEventFilter.EventDisabled, regular.EventFilter);
        }

        [Fact]
        public void AstroEventsFollowTheDaysSunTimeWithBothOffsets()
        {
            var ts = new TelnoniaTimeSwitch();
            ts.CustomLocation.Latitude = "40.71";
            ts.CustomLocation.Longitude = "74.01";
            ts.AstroAdjustment.CorrectionSunSet = "Before (-)";
            ts.AstroAdjustment.AdjustSunSet = "10";
            // Minute "15" with Sunset and After means 15 minutes after sunset; the switch's sunset
            // correction of "Before (-)" 10 gives -10 minutes, so the net start is sunset + 5.
            var dusk = Event("Dusk", enmDateType.SpecificDate, "20", "", "March", "0", "15", "");
            dusk.TimeType = enmTimeType.AstronomicTime;
            dusk.Time.TimeType = enmAstroTimeType.Sunset;
            dusk.Time.Adjustment = enmAstroAdjustment.After;
            dusk.SolarInfo = ts.SolarInfo;
            dusk.InitializeResetDateTime(2024);

            // The sun times are calculated after InitializeResetDateTime, yet both AstroBaseTime
            // and StartTime[0] reflect them, because the event reads the switch's shared
            // SolarInfo.
            ts.SolarInfo.CalculateSunriseSunset(new DateTime(2024, 3, 20));
            Assert.Equal(ts.SolarInfo.Sunset, dusk.AstroBaseTime);
            Assert.Equal(TimeSpan.FromMinutes(-10), ts.GlobalAstroOffsetSunset);
            Assert.Equal(ts.SolarInfo.Sunset.AddMinutes(5), dusk.StartTime[0]);

            // Offsets never move an astro time out of its day.
            dusk.Time.Minute = "600";
            // A 600-minute offset would carry the time past midnight, so the result is clipped to
            // 23:59 on the same day.
            Assert.Equal(new TimeSpan(23, 59, 0), TelnoniaEvent.AdjustAstroTimeWithClipping(dusk, false, dusk.AstroBaseTime.TimeOfDay));
        }

        [Fact]
        public void HolidaysExpandSpecificRangesAndRelativeRules()
        {
            // The end date (January) comes before the start (December), so the range wraps into
            // January 2025, giving four dates.
            var winter = new TelnoniaHoliday("Winter", new TelnoniaDate("30", "", "December", "2024"), new TelnoniaDate("2", "", "January", "2024"));
            winter.InitializeResetDateTime(2024);
            Assert.Equal(new[] { new DateTime(2024, 12, 30), new DateTime(2024, 12, 31), new DateTime(2025, 1, 1), new DateTime(2025, 1, 2) }, winter.HolidayDates);

            // The 4th Thursday of November 2024 is the 28th, since 1 November is a Friday; the "2
            // days" duration adds the 29th.
            var thanksgiving = new TelnoniaHoliday("Thanksgiving", new TelnoniaDate("4th", "Thursday", "November", ""), "2 days");
            thanksgiving.InitializeResetDateTime(2024);
            Assert.Equal(new[] { new DateTime(2024, 11, 28), new DateTime(2024, 11, 29) }, thanksgiving.HolidayDates);

            // The nth weekday of the Year may fall after January.
            var sixthSunday = new TelnoniaHoliday("Sixth", new TelnoniaDate("6th", "Sunday", "Year", ""), "1 day");
            // 1 January 2024 is a Monday, so the first Sunday is 7 January and the sixth is 35
            // days later, 11 February.
            sixthSunday.InitializeResetDateTime(2024);
            Assert.Equal(new[] { new DateTime(2024, 2, 11) }, sixthSunday.HolidayDates);
            var tenthFriday = new TelnoniaHoliday("Tenth", new TelnoniaDate("10th", "Friday", "Year", ""), "1 day");
            tenthFriday.InitializeResetDateTime(2024);
            // The first Friday of 2024 is 5 January, and 63 days later gives the tenth Friday, 8
            // March.
            Assert.Equal(new[] { new DateTime(2024, 3, 8) }, tenthFriday.HolidayDates);

            var list = new List<TelnoniaHoliday> { winter, thanksgiving };
            // With Thanksgiving disabled, 29 November reports HolidayDisabled, 31 December (within
            // the enabled winter range) reports HolidayEnabled, and 4 July is not a holiday.
            thanksgiving.HolidayState = enmEnableDisable.Disable;
            Assert.Equal(enmDayHolidayStatus.HolidayDisabled, TelnoniaHoliday.HolidayPriorityStatusOnDayOfInterest(new DateTime(2024, 11, 29), list));
            Assert.Equal(enmDayHolidayStatus.HolidayEnabled, TelnoniaHoliday.HolidayPriorityStatusOnDayOfInterest(new DateTime(2024, 12, 31), list));
            Assert.Equal(enmDayHolidayStatus.NonHoliday, TelnoniaHoliday.HolidayPriorityStatusOnDayOfInterest(new DateTime(2024, 7, 4), list));
        }

        [Fact]
        public void WeekendAndWeekRulesGiveTheirOwnDays()
        {
            // Builds a one-day holiday from the rule for the given year and returns its expanded
            // dates.
            List<DateTime> days(string day, string week, string month, int year)
            {
                var holiday = new TelnoniaHoliday("Rule", new TelnoniaDate(day, week, month, ""), "1 day");
                holiday.InitializeResetDateTime(year);
                return holiday.HolidayDates;
            }
            // 2015: the 5th weekend is Saturday 31 January and Sunday 1 February.
            Assert.Equal(new[] { new DateTime(2015, 1, 31), new DateTime(2015, 2, 1) }, days("5th", "Weekend", "Year", 2015));
            // 2023 starts on a Sunday: its first weekend began on 31 December 2022.
            Assert.Equal(new[] { new DateTime(2023, 1, 7), new DateTime(2023, 1, 8) }, days("2nd", "Weekend", "Year", 2023));
            // The "2nd Week" rule starts on Sunday 8 January, one week after Sunday 1 January.
            Assert.Equal(new DateTime(2023, 1, 8), days("2nd", "Week", "Year", 2023)[0]);
            // February 2023 has four weekends.
            Assert.Empty(days("5th", "Weekend", "February", 2023));
        }

        [Fact]
        public void EventsAndHolidaysGetTheFirstFreeIdOfTheirOwnKind()
        {
            // Events and holidays are numbered separately, each counting from 0, giving ids 0, 1
            // and 0.
            var list = new CEventHolidayList();
            var first = new TelnoniaEvent();
            var second = new TelnoniaEvent();
            var holiday = new TelnoniaHoliday();
            list.Add(first);
            list.Add(second);
            list.Add(holiday);
            Assert.Equal(new[] { 0, 1, 0 }, new[] { first.SRecord_NumId_, second.SRecord_NumId_, holiday.SRecord_NumId_ });

            // Removing the first event frees id 0, which the next event takes; the next free
            // holiday id is then 1.
            list.Remove(first);
            var third = new TelnoniaEvent();
            list.Add(third);
            Assert.Equal(0, third.SRecord_NumId_);
            Assert.Equal(1, list.FindNext(typeof(TelnoniaHoliday)));

            // The loop adds 98 holidays, giving 99 with ids 0 to 98; FindNext then returns -1 and
            // the following Add is refused, so the count stays 99 with no duplicate ids.
            for (int i = 1; i < 99; i++)
                list.Add(new TelnoniaHoliday());
            Assert.Equal(-1, list.FindNext(typeof(TelnoniaHoliday)));
            list.Add(new TelnoniaHoliday());
            Assert.Equal(99, list.FindAllTelnoniaHolidays().Count);
            Assert.Equal(0, list.VerifyList());

            // A circuit with a number in use takes that circuit's slot, so the slots stay in order.
            CCircuitList circuits = new TelnoniaTimeSwitch().Circuits;
            // Circuit number 3 lands at index 2, one less than its number.
            var circuit3 = new TelnoniaCircuit("CIRCUIT 3", 3);
            circuits.Add(circuit3);
            Assert.Same(circuit3, circuits[2]);
        }

        [Fact]
        public void StatePointsLieInsideTheirStatesGrid()
        {
            // The grid numbers give latitude (n + 70) / 5 and west longitude (n + 100) / 2.
            foreach (string state in new[] { "Georgia", "Delaware" })
            {
                TelnoniaLocation location = Models.Constants.GeographyLocation.Location.Single(l => l.State == state);
                foreach (var point in location.stateLongLat)
                {
                    // Dividing by 5.0 and 2.0 avoids integer division: for example, S = 80 gives
                    // (80 + 70) / 5.0 = 30.0 degrees.
                    Assert.InRange(point.Latitude, (location.S + 70) / 5.0, (location.N + 70) / 5.0);
                    Assert.InRange(point.Longitude, (location.E + 100) / 2.0, (location.W + 100) / 2.0);
                }
                // The west point lies west of the east point (a larger west longitude).
                if (location.QuadrantList != 0)
                    Assert.True(location.stateLongLat.Single(l => l.stateSection == enmStateSection.W).Longitude > location.stateLongLat.Single(l => l.stateSection == enmStateSection.E).Longitude);
            }
        }

        [Fact]
        public void VerifyListCountsEntriesThatShareAnId()
        {
            var list = new CEventHolidayList();
            list.Add(new TelnoniaEvent { SRecord_NumId_ = 5 });
            list.Add(new TelnoniaEvent { SRecord_NumId_ = 5 });
            list.Add(new TelnoniaHoliday { SRecord_NumId_ = 3 });
            list.Add(new TelnoniaHoliday { SRecord_NumId_ = 3 });
            list.Add(new TelnoniaHoliday { SRecord_NumId_ = 4 });
            // The ids set before Add are kept: the two events sharing 5 and the two holidays
            // sharing 3 make four entries, while the lone holiday with id 4 is not counted.
            Assert.Equal(4, list.VerifyList());
        }

        [Fact]
        public void UndoAndRedoRestoreTheLiveList()
        {
            var ts = new TelnoniaTimeSwitch();
            List<TelnoniaEventHoliday> live = ts.EventHolidayList;
            // The pool holds the switch's live list through a ref, so Undo and Redo change
            // ts.EventHolidayList itself.
            var history = new UndoRedoHistory<EventHolidayPool>(new EventHolidayPool(ref live));
            var a = new TelnoniaEvent { Name = "A" };
            var b = new TelnoniaEvent { Name = "B" };

            // Each change is made first and then recorded; Undo removes the last added entry and
            // Redo appends it again.
            ts.EventHolidayList.Add(a);
            history.Do(new AddEventHolidayMemento());
            ts.EventHolidayList.Add(b);
            history.Do(new AddEventHolidayMemento());
            history.Undo();
            Assert.Equal(new[] { "A" }, ts.EventHolidayList.Select(e => e.Name));
            history.Redo();
            Assert.Equal(new[] { "A", "B" }, ts.EventHolidayList.Select(e => e.Name));

            // An edit made in place is recorded with the state from before it.
            var update = new UpdateEventHolidayMemento(0, a.Clone() as TelnoniaEventHoliday);
            a.Name = "A2";
            history.Do(update);
            history.Undo();
            Assert.Equal("A", ts.EventHolidayList[0].Name);
            Assert.Equal(a.SRecord_NumId_, ((TelnoniaEvent)ts.EventHolidayList[0]).SRecord_NumId_);
            history.Redo();
            Assert.Same(a, ts.EventHolidayList[0]);

            // Removing both entries in one compound step comes back as one step.
            history.BeginCompoundDo();
            ts.EventHolidayList.RemoveAt(1);
            // Index 1 is removed before index 0, so each memento's index matches the list at the
            // moment of removal; Undo re-inserts them in reverse order.
            history.Do(new RemoveEventHolidayMemento(1, b));
            ts.EventHolidayList.RemoveAt(0);
            history.Do(new RemoveEventHolidayMemento(0, a));
            history.EndCompoundDo();
            Assert.Empty(ts.EventHolidayList);
            history.Undo();
            Assert.Equal(new[] { "A2", "B" }, ts.EventHolidayList.Select(e => e.Name));
            history.Redo();
            Assert.Empty(ts.EventHolidayList);
            history.Undo();
            Assert.Equal(new[] { "A2", "B" }, ts.EventHolidayList.Select(e => e.Name));

            // A delete is one step: undo puts the entry back at its index, redo removes it again.
            ts.EventHolidayList.Add(new TelnoniaEvent { Name = "C" });
            history.Do(new AddEventHolidayMemento());
            ts.EventHolidayList.RemoveAt(1);
            // Undoing the delete re-inserts B at index 1, between A2 and C.
            history.Do(new RemoveEventHolidayMemento(1, b));
            history.Undo();
            Assert.Equal(new[] { "A2", "B", "C" }, ts.EventHolidayList.Select(e => e.Name));
            // Undoing every step, including the first two adds, empties the list; redoing every
            // step replays up to the state after B's delete.
            while (history.CanUndo)
                history.Undo();
            Assert.Empty(ts.EventHolidayList);
            while (history.CanRedo)
                history.Redo();
            Assert.Equal(new[] { "A2", "C" }, ts.EventHolidayList.Select(e => e.Name));
            history.Undo();
            Assert.Equal(new[] { "A2", "B", "C" }, ts.EventHolidayList.Select(e => e.Name));
        }
    }
}

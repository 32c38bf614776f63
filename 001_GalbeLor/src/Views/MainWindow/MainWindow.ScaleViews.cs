/*
 * Switches the main window's scale area between the day, week, month and year views, and keeps the
 * header, the navigation tooltips, the "return to current" button image and the circuit checkbox
 * grid in step with the chosen scale and the settings' CurrentDate. Most methods here read
 * CurrentDate, and the month rendering loop changes it for a while and then restores it. For the
 * month scale, each day's rendering list is built by matching events to the selected circuits,
 * either directly or through an enabled zone. When astro lockout is on, chrono and astro events
 * that fall in a window around the adjusted sunrise or sunset are marked. Zone and circuit edits
 * open popups in ccPopUp, and time shifts are recorded as undo mementos, so the shift-start
 * handler has to run before the shift-end handler.
 */
using GalbeLor.BL;
using GalbeLor.Basics.Enums;
using GalbeLor.CustomControls;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.OverrideMode;
using GalbeLor.Models.Settings.State;
using GalbeLor.Models.UndoRedo;
using GalbeLor.PopUps;
using GalbeLor.Views.MainWindow.Scale.DayView;
using GalbeLor.Views.MainWindow.Scale.DefaultView;
using GalbeLor.Views.MainWindow.Scale.MonthView;
using GalbeLor.Views.MainWindow.Scale.WeekView;
using GalbeLor.Views.MainWindow.Scale.YearView;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GalbeLor.Views.MainWindow
{
    public partial class MainWindow
    {

        /// <summary>
        /// Shared click handler for the scale images. It returns early when no time switch is
        /// loaded. It hides every scale background and shows the element named after the clicked
        /// image plus "Bg", so the sender must be an Image with such a sibling. Whatever the
        /// sender, it always places dayView in ccScale. Only vmDay can end up checked, and only
        /// when the sender's name contains "Day".
        /// </summary>
        protected internal void imgDayScale_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (AllTimeSwitches.Count == 0)
                return;

            // e is null when this is called from code, as DeleteZone does, so Handled is set only
            // for real mouse events.
            if (e != null)
                e.Handled = true;

            Debug.WriteLine("imgDayScale_MouseLeftButtonDown -> " + (sender as Image).Name);

            imgDayScaleBg.Visibility = Visibility.Hidden;
            imgWeekScaleBg.Visibility = Visibility.Hidden;
            imgMonthScaleBg.Visibility = Visibility.Hidden;
            imgYearScaleBg.Visibility = Visibility.Hidden;
            
            (FindName((sender as Image).Name + "Bg") as Image).Visibility = Visibility.Visible;

            lblHeader.Content = TelnoniaState.CurrentSettings.CurrentDate.ToLongDateString();

            grdCircuitsToShow.Visibility = Visibility.Hidden;
            vmDay.IsChecked = (sender as Image).Name.Contains("Day");
            vmWeek.IsChecked = false;
            vmMonth.IsChecked = false;
            vmYear.IsChecked = false;
            vmTools.IsChecked = false;
            vmOverrides.IsChecked = false;

            dayView.mW = this;
            btnNewZone.Visibility = Visibility.Visible;
            // The day view's sunlight control reads CurrentTimeSwitch.SolarInfo, so sunrise and
            // sunset must be recalculated for CurrentDate before they are copied across by tick
            // count.
            CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
            dayView.dayTimeSunLightControl1.Sunrise = new DateTime( CurrentTimeSwitch.SolarInfo.Sunrise.Ticks);
            dayView.dayTimeSunLightControl1.Sunset = new DateTime(CurrentTimeSwitch.SolarInfo.Sunset.Ticks);

            // When the day view is already shown, Content is set to an empty string and then back
            // to dayView, because assigning the same object again would not count as a change.
            // Otherwise UserControl_is_Loaded is reset to false before the view is placed.
            if (ccScale.Content is DayView)
            {
                ccScale.Content = "";
                ccScale.Content = dayView;
            }
            else
            {
                dayView.UserControl_is_Loaded = false;
                ccScale.Content = dayView;
            }
        }

        /// <summary>
        /// Refreshes the day scale's holidays, events and holiday state in that order, then sets
        /// the navigation tooltips. Any exception on the way replaces the scale with the default
        /// view and clears the events through SetScaleContent.
        /// </summary>
        protected internal void ShowDayScale_View()
        {
            try
            {
                ShowDayHolidays();

                ShowDayEvents();

                IsHoliday();

                // Long date strings are compared, so only the calendar day counts. The plain
                // button image means the view is already on today, and the active image means
                // Reverse has somewhere to return to.
                if (DateTime.Now.ToLongDateString() == TelnoniaState.CurrentSettings.CurrentDate.ToLongDateString())
                {
                    Reverse.Source = btnbigBitMap;
                }
                else
                {
                    Reverse.Source = btnbigactiveBitMap;
                }

                Previous.ToolTip = "Previous Day";
                Next.ToolTip = "Next Day";
                Reverse.ToolTip = "Return to Current Day";

                grdCircuitsToShow.Visibility = Visibility.Hidden;
            }
            catch (Exception)
            {
                SetScaleContent();
            }
        }


        /// <summary>
        /// Prepares the week scale. The week view raises the same edit, delete and confirmation
        /// events as the day view, so it is wired to the day view's handlers and shares their
        /// popups. Exceptions fall back to the default view.
        /// </summary>
        protected internal void ShowWeekScale_MouseLeftButtonDown()
        {
            try
            {
                btnNewZone.Visibility = Visibility.Visible;
                // Each handler is removed before it is added, so calling this again leaves it
                // attached once.
                weekView.OnCircuitEdit -= dayView_OnCircuitEdit;
                weekView.OnCircuitEdit += dayView_OnCircuitEdit;
                weekView.ShowConfirmation -= dayView_ShowConfirmation;
                weekView.ShowConfirmation += dayView_ShowConfirmation;
                weekView.OnZoneEdit -= dayView_OnZoneEdit;
                weekView.OnZoneEdit += dayView_OnZoneEdit;
                weekView.OnZoneDelete -= dayView_OnZoneDelete;
                weekView.OnZoneDelete += dayView_OnZoneDelete;
                weekView.OnEventEdit -= eventHolidayContainerControl1_EditItem;
                weekView.OnEventEdit += eventHolidayContainerControl1_EditItem;
                ShowWeekEvents();
                Previous.ToolTip = "Previous Week";
                Next.ToolTip = "Next Week";
                Reverse.ToolTip = "Return to Current Week";

                grdCircuitsToShow.Visibility = Visibility.Hidden;

                // Year and DayOfYear together identify the exact day, so the plain image is shown
                // only when CurrentDate is today itself. Another day of the current week still
                // gets the active image.
                if (DateTime.Now.Year == TelnoniaState.CurrentSettings.CurrentDate.Year && DateTime.Now.DayOfYear == TelnoniaState.CurrentSettings.CurrentDate.DayOfYear)
                {
                    Reverse.Source = btnbigBitMap;
                }
                else
                {
                    Reverse.Source = btnbigactiveBitMap;
                }
            }
            catch (Exception)
            {
                SetScaleContent();
            }
        }


        /// <summary>
        /// Prepares the month scale. The Reverse image compares month and year only, so any day of
        /// the current month counts as current. Unlike the other scales, exceptions here are logged
        /// before falling back to the default view.
        /// </summary>
        protected internal void ShowMonthScale_MouseLeftButtonDown()
        {
            try
            {
                btnNewZone.Visibility = Visibility.Visible;

                if (DateTime.Now.Month == TelnoniaState.CurrentSettings.CurrentDate.Month && DateTime.Now.Year==TelnoniaState.CurrentSettings.CurrentDate.Year)
                {
                    Reverse.Source = btnbigBitMap;

                }
                else
                {
                    Reverse.Source = btnbigactiveBitMap;

                }
                
                // The month view is cleared and handed the current switch before ShowMonthEvents
                // draws into it. Reversing these two calls would wipe the freshly drawn events.
                PrepareMonthScaleForFreshView(TelnoniaState.CurrentSettings.CurrentDate);
              

                ShowMonthEvents();
               
                Previous.ToolTip = "Previous Month";
                Next.ToolTip = "Next Month";
                Reverse.ToolTip = "Return to Current Month";

                // The month scale is the only one that shows grdCircuitsToShow. Its checkboxes are
                // refreshed after the events have been drawn.
                grdCircuitsToShow.Visibility = Visibility.Visible;
                UpdateCircuitsCheckBoxes();
            }
            catch (Exception ex)
            {
                _log.Error("ShowMonthScale_MouseLeftButtonDown: " + ex.GetBaseException());
                SetScaleContent();
            }
        }

        /// <summary>
        /// Prepares the year scale. Here the Reverse image depends only on the year, and the
        /// circuit grid is hidden as on the day and week scales.
        /// </summary>
        protected internal void ShowYearScale_MouseLeftButtonDown()
        {
            try
            {
                btnNewZone.Visibility = Visibility.Visible;

                ShowYearEvents();

                if (DateTime.Now.Year == TelnoniaState.CurrentSettings.CurrentDate.Year)
                {
                    Reverse.Source = btnbigBitMap;
                }
                else
                {
                    Reverse.Source = btnbigactiveBitMap;
                }

                Previous.ToolTip = "Previous Year";
                Next.ToolTip = "Next Year";
                Reverse.ToolTip = "Return to Current Year";

                grdCircuitsToShow.Visibility = Visibility.Hidden;
            }
            catch (Exception)
            {
                SetScaleContent();
            }
        }
        /// <summary>
        /// Fallback used by the catch blocks of the scale methods above. It shows the default view
        /// and empties the event and holiday container.
        /// </summary>
        public void SetScaleContent()
        {
            ccScale.Content = defaultView;
            eventHolidayContainerControl1.ClearEvents();
        }

 
        /// <summary>
        /// Completes the memento that dayView_OnTimeShiftStart created, using the event's state
        /// after the shift, and passes it to UndoRedoManager. update is then cleared, so each shift
        /// needs its own start call first.
        /// </summary>
        public void dayView_OnTimeShiftEnd(object sender, EventArgs e)
        {
            update.UpdatedEventHolidayMemento(sender as TelnoniaEventHoliday);
            UndoRedoManager.Do(update);
            update = null;
        }
        /// <summary>
        /// Runs when a shift begins. It records the event's index in the list and a Clone() of the
        /// event as it is before the shift, so the undo manager has the before-state. A
        /// SystemException is logged with its stack trace and then thrown again.
        /// </summary>
        public void dayView_OnTimeShiftStart(object sender, EventArgs e)
        {
            try
            {
                update = new UpdateEventHolidayMemento(
                    GetEventHolidayIndex(sender as TelnoniaEventHoliday),
                    (sender as TelnoniaEventHoliday).Clone() as TelnoniaEventHoliday);
            }
            catch (SystemException ex)
            {
                _log.Error("dayView_OnTimeShiftStart:Exception in EventHolidayIndex: " + ex.GetBaseException());
                _log.Error("Stack Trace: " + ex.StackTrace);
                throw ex;
            }
        }

        /// <summary>
        /// Explains why a shift was refused. Astronomic time is checked before relative date, so an
        /// event with both shows only the astronomic warning, and an event with neither shows
        /// nothing. The sender must be a TelnoniaEvent.
        /// </summary>
        public void dayView_OnError(object sender, EventArgs e)
        {
            if ((sender as TelnoniaEvent).TimeType == enmTimeType.AstronomicTime)
                ShowWarningPopup("You can't shift event with astronomic time selected!");
            else if ((sender as TelnoniaEvent).DateType == enmDateType.RelativeDate)
                ShowWarningPopup("You can't shift event with relative date selected!");
        }

        public void dayView_OnTimeShiftConfirm(object sender, EventArgs e)
        {
            // The confirmation opens only while no popup is visible. A second request while one is
            // open is ignored rather than replacing it.
            if (grdPopUp.Visibility == Visibility.Collapsed)
            {
                grdPopUp.Visibility = Visibility.Visible;
                ccPopUp.Content = new ConfirmTimeShift(sender as EventControl);
            }
        }

        /// <summary>
        /// Renders one month for the given circuits. Events are filtered out of EventHolidayList,
        /// holidays are left aside, and each day from monthStart to monthEnd inclusive is drawn in
        /// turn.
        /// </summary>
        private void ShowEventsforSpecificPeriodAndCircuitList(DateTime monthStart, DateTime monthEnd,
            List<TelnoniaCircuit> selectedCircuits)
        {
            // CurrentDate is changed on each pass of the day loop because the per-day calculations
            // read it; it is put back afterwards, also when the loop throws, and sunrise and sunset
            // are recalculated so later views use the restored date.
            DateTime dCurrentDateBackup = TelnoniaState.CurrentSettings.CurrentDate;

            //Create a list of what zones each circuit belongs to (NOTE: Zones CANNOT be on more than one circuit at the same time)
            var EventsList = new List<TelnoniaEvent>();
            var ZoneOfCircuits = new List<ZonesOfCircuit_T>();
            foreach (var item in CurrentTimeSwitch.EventHolidayList)
            {
                if (item is TelnoniaEvent)
                    EventsList.Add(item as TelnoniaEvent);
            }
            foreach (TelnoniaCircuit crct in selectedCircuits)
            {
                ZonesOfCircuit_T zonesOfCircuit = new ZonesOfCircuit_T(crct);
                foreach (TelnoniaZone zn in CurrentTimeSwitch.Zones)
                {
                    if (zn.Mode == enmEnableDisable.Enable)
                    {
                        TelnoniaCircuit found = zn.Circuits.ToList().Find(cir => cir.CircuitNumber == crct.CircuitNumber);
                        if (found != null)
                        {
                            zonesOfCircuit.zoneNumbers.Add(zn.ZoneNumber);
                        }
                    }
                }
                ZoneOfCircuits.Add(zonesOfCircuit);
            }

            // i is the zero-based offset of the day from monthStart and tells RenderEventsForDay
            // which cell to use. For example, the fifth day of the month is index 4.
            int i = 0;
            try
            {
                for (DateTime dt = monthStart; dt <= monthEnd; dt = dt.AddDays(1), i++)
                {
                    TelnoniaState.CurrentSettings.CurrentDate = dt;
                    {
                        monthView.RenderEventsForDay(GetEventsforSpecificDayAndCircuitList(dt, EventsList, selectedCircuits), i);
                    }
                }
            }
            finally
            {
                TelnoniaState.CurrentSettings.CurrentDate = dCurrentDateBackup;
                CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
            }
        }

        /// <summary>
        /// Builds the rendering list for one day. For each selected circuit and each event that has
        /// intervals on the day and passes the holiday check, it adds one entry when the event
        /// names the circuit directly or through an enabled zone. eventrender is reset to null on
        /// every pass, so each entry carries exactly one circuit. An event tied to two selected
        /// circuits yields two entries. dayOfPeriod is always 0 here.
        /// </summary>
        private List<TelnoniaEventRenderingInfo> GetEventsforSpecificDayAndCircuitList(
        DateTime dtweekDay, List<TelnoniaEvent> eventList, List<TelnoniaCircuit> selectedCircuits)
        {
            int numEvent = 0;
            int dayOfPeriod = 0;
            List<TelnoniaEventRenderingInfo> CircuitEvents = new List<TelnoniaEventRenderingInfo>();
            List<TelnoniaEvent> EventsForAllCircuits = new List<TelnoniaEvent>();
            foreach (TelnoniaCircuit crct in selectedCircuits)
            {
                foreach (TelnoniaEvent ntmEvent in eventList)
                {

                    if (ntmEvent.GetEventIntervalsForDOI(dtweekDay, ref numEvent, CurrentTimeSwitch.GetAllHolidays()))
                    {
                        // With DuringHoliday set to Yes, the day's holiday status is judged
                        // against the event's own holiday list; otherwise it is judged against
                        // every holiday of the switch.
                        enmDayHolidayStatus hp = ntmEvent.DuringHoliday == Basics.Enums.enmYesNo.Yes ?
                            TelnoniaHoliday.HolidayPriorityStatusOnDayOfInterest(dtweekDay, ntmEvent.Holidays) :
                            TelnoniaHoliday.HolidayPriorityStatusOnDayOfInterest(dtweekDay, CurrentTimeSwitch.GetAllHolidays());

                        if (ntmEvent.IsHolidayORNonHolidayEventForGivenDate(hp))
                        {
                            TelnoniaEventRenderingInfo eventrender = null;
                            TelnoniaCircuit circuitFound = null;
                            TelnoniaCircuit zoneCircuitFound = null;
                            TelnoniaZone zoneFound = null;
                            circuitFound = ntmEvent.Circuits.ToList().Find(c => c.CircuitNumber == crct.CircuitNumber);
                            // When the event does not name this circuit directly, its enabled
                            // zones are searched until one holds the circuit.
                            if (circuitFound == null)
                            {
                                // Disabled zones are skipped. zoneFound follows each enabled zone
                                // visited, so after the break it is the zone that holds the
                                // circuit.
                                foreach (TelnoniaZone zn in ntmEvent.Zones)
                                {
                                    if (zn.Mode == enmEnableDisable.Disable)
                                        continue;
                                    else
                                    {
                                        zoneCircuitFound = zn.Circuits.ToList().Find(c => c.CircuitNumber == crct.CircuitNumber);
                                        zoneFound = zn;
                                        if (zoneCircuitFound != null)
                                            break;
                                    }
                                }
                            }

                            // Check (if not a circuit) whether the circuit is part of a zone
                            // If neither, then this event has NO relationship with the selected circuits
                            if (circuitFound == null && zoneCircuitFound == null)
                            {
                                continue;
                            }
                            // An event matching several selected circuits is added here once per
                            // circuit.
                            EventsForAllCircuits.Add(ntmEvent);
                            if (eventrender == null)
                            {
                                eventrender = new TelnoniaEventRenderingInfo();
                                // mIsCircuit records whether the match was direct. mZone is set
                                // only for zone matches and stays unset for direct ones.
                                if (circuitFound == null)
                                    eventrender.mIsCircuit = false;
                                else
                                    eventrender.mIsCircuit = true;
                                eventrender.mDay = dtweekDay;
                                if (circuitFound == null)
                                    eventrender.mZone = zoneFound;
                                eventrender.mCircuits = new List<TelnoniaCircuit>();
                                eventrender.mEvent = ntmEvent;
                                eventrender.mFilterApplied = ntmEvent.EventFilter;
                                eventrender.dayOfPeriod = dayOfPeriod;
                                CircuitEvents.Add(eventrender);
                            }
                            eventrender.mCircuits.Add((circuitFound != null) ? circuitFound : zoneCircuitFound);
                        }
                    }
                }
            }

            // The lockout pass runs only when something matched and the switch has AstroLockout
            // set to Yes. SolarInfo is recalculated for this day first, so all the adjusted times
            // below belong to dtweekDay.
            if (EventsForAllCircuits.Count > 0 && CurrentTimeSwitch.AstroLockout == Basics.Enums.enmYesNo.Yes)
            {

                GetSunRiseSunSetforDayOfInterest(dtweekDay);

                // transform all the times with any adjustments
                TimeSpan timeSwitchGlobalAdjustedSunRise = 
                    CurrentTimeSwitch.SolarInfo.Sunrise.TimeOfDay.Add(
                        CurrentTimeSwitch.GetGlobalAstroOffsetSunrise()
                        );
                TimeSpan timeSwitchGlobalAdjustedSunSet = 
                    CurrentTimeSwitch.SolarInfo.Sunset.TimeOfDay.Add(
                        CurrentTimeSwitch.GetGlobalAstroOffsetSunset()
                        );

                TimeSpan timeSwitchGlobalAdjustedLatestSunriseTime = 
                    CurrentTimeSwitch.SolarInfo.LatestSunrise.TimeOfDay.Add(
                        CurrentTimeSwitch.GlobalAstroOffsetSunrise
                        );
                
                TimeSpan timeSwitchGlobalAdjustedEarliestSunriseTime = 
                    CurrentTimeSwitch.SolarInfo.EarliestSunrise.TimeOfDay.Add(
                        CurrentTimeSwitch.GlobalAstroOffsetSunrise
                        );

                TimeSpan timeSwitchGlobalAdjustedEarliestSunsetTime = 
                    CurrentTimeSwitch.SolarInfo.EarliestSunset.TimeOfDay.Add(
                        CurrentTimeSwitch.GlobalAstroOffsetSunset
                        );
                TimeSpan timeSwitchGlobalAdjustedLatestSunsetTime =
                    CurrentTimeSwitch.SolarInfo.LatestSunset.TimeOfDay.Add(
                        CurrentTimeSwitch.GlobalAstroOffsetSunset
                        );


                //get the astro events first
                var AstroList = EventsForAllCircuits.FindAll(e =>
                    (
                        (e.EventFilter == enmEventFilter.EventActiveDuringHoliday) ||
                        (e.EventFilter == enmEventFilter.EventRegular)
                    ) && (
                            (e.CircuitBehavior == enmOnOff.On)
                                ||
                            (e.Pulse == enmPulse.PulseOn)
                            ) &&
                    e.TimeType == enmTimeType.AstronomicTime);

                //get the chrono events now
                var ChronoList = EventsForAllCircuits.FindAll(e =>
                
                    (
                        (e.EventFilter == enmEventFilter.EventActiveDuringHoliday) ||
                        (e.EventFilter == enmEventFilter.EventRegular)
                    ) && (
                            (e.CircuitBehavior == enmOnOff.On)
                                ||
                            (e.Pulse == enmPulse.PulseOn)
                        ) &&
                    e.TimeType == enmTimeType.ChronoTime);


                // Each astro event is compared with every chrono event, so the cost is astro count
                // times chrono count for each rendered day. Setting EventFilter marks the shared
                // event objects for this day only: GetEventIntervalsForDOI above sets each event's
                // filter afresh for every day before this step reads it.
                AstroList.ForEach(a =>
                {
                    // Only events with a Regular or ActiveDuringHoliday filter that switch on or
                    // pulse on are compared. Each astro event gets three clipped times: its own
                    // adjusted time and its earliest and latest bounds. Sunrise events use the
                    // sunrise values, and every other astro type uses the sunset values.
                    TimeSpan FullyAdjustedAstroEventTime, FullyAdjustedAstroEarliestTime, FullyAdjustedAstroLatestTime;
                    if (a.Time.TimeType == enmAstroTimeType.Sunrise)
                    {
                        FullyAdjustedAstroEventTime = TelnoniaEvent.AdjustAstroTimeWithClipping(a,false, timeSwitchGlobalAdjustedSunRise);
                        FullyAdjustedAstroEarliestTime = TelnoniaEvent.AdjustAstroTimeWithClipping(a, false, timeSwitchGlobalAdjustedEarliestSunriseTime);
                        FullyAdjustedAstroLatestTime = TelnoniaEvent.AdjustAstroTimeWithClipping(a, false, timeSwitchGlobalAdjustedLatestSunriseTime);
                    }
                    else
                    {
                        FullyAdjustedAstroEventTime = TelnoniaEvent.AdjustAstroTimeWithClipping(a, false, timeSwitchGlobalAdjustedSunSet);
                        FullyAdjustedAstroEarliestTime = TelnoniaEvent.AdjustAstroTimeWithClipping(a, false, timeSwitchGlobalAdjustedEarliestSunsetTime);
                        FullyAdjustedAstroLatestTime = TelnoniaEvent.AdjustAstroTimeWithClipping(a, false, timeSwitchGlobalAdjustedLatestSunsetTime);
                    }

                    ChronoList.ForEach(s =>
                    {
                        int num = Convert.ToInt32(s.Time.Hour);
                        // Only PM hours below 12 gain 12, so "12" PM stays 12:00, and "12" AM
                        // becomes 0; Convert.ToInt32 throws on a non-numeric hour or minute.
                        if (s.Time.AM.ToUpper() == "PM") if (num < 12) num += 12;
                        if (s.Time.AM.ToUpper() == "AM" && num == 12) num = 0;

                        // Colons are stripped from the minute text before conversion, so ":30"
                        // becomes 30, and seconds are always 0. With the hour rules above, "7" PM
                        // gives 19:30 and "12" AM gives 0:30.
                        TimeSpan timeOfEvent = new TimeSpan(num,
                            Convert.ToInt32(s.Time.Minute.Replace(":", "")), 0);

                        // FOR AM or PM Astro type, NEED to take into acount the dead-zone
                        // AM type requires daytime chrono events 15 min PRIOR to be converted to PM
                        // PM type requires nighttime chrono events 15 min AFTER ASTRO EVENT to prolong the ON/OFF period
                        if (a.Time.TimeType == enmAstroTimeType.Sunset)
                        {
                            // A chrono On against an astro Off marks the astro event when the
                            // chrono time lies between the earliest bound and 15 minutes after the
                            // adjusted event time. For example, with an earliest bound of 18:00
                            // and an event at 19:10, a chrono On at 19:20 falls inside 18:00–19:25
                            // and locks the astro event out.
                            if (s.CircuitBehavior == enmOnOff.On && a.CircuitBehavior == enmOnOff.Off)
                            {
                                if (FullyAdjustedAstroEarliestTime <= timeOfEvent
                                    && timeOfEvent <= FullyAdjustedAstroEventTime+TimeSpan.FromMinutes(15))
                                    a.EventFilter = enmEventFilter.AstroLockout;

                            }

                            // A chrono Off against an astro On marks the chrono event when its
                            // time lies between 15 minutes before the adjusted event time and the
                            // latest bound. With an event at 19:10 and a latest bound of 20:30,
                            // the window is 18:55–20:30.
                            if (s.CircuitBehavior == enmOnOff.Off && a.CircuitBehavior == enmOnOff.On)
                            {
                                if (FullyAdjustedAstroEventTime - TimeSpan.FromMinutes(15) <= timeOfEvent
                                    && timeOfEvent <= FullyAdjustedAstroLatestTime)
                                    s.EventFilter = enmEventFilter.AstroLockout;

                            }
                        }
                        else //sunrise
                        {
                            // The sunrise branch applies the same two window rules as the sunset
                            // branch; only the solar times fed into them differ.
                            if (s.CircuitBehavior == enmOnOff.Off && a.CircuitBehavior == enmOnOff.On)
                            {
                                if (FullyAdjustedAstroEventTime - TimeSpan.FromMinutes(15) <= timeOfEvent
                                    && timeOfEvent <= FullyAdjustedAstroLatestTime)
                                    s.EventFilter = enmEventFilter.AstroLockout;

                            }

                            if (s.CircuitBehavior == enmOnOff.On && a.CircuitBehavior == enmOnOff.Off)
                            {
                                if (FullyAdjustedAstroEarliestTime <= timeOfEvent
                                    && timeOfEvent <= FullyAdjustedAstroEventTime +TimeSpan.FromMinutes(15))
                                    a.EventFilter = enmEventFilter.AstroLockout;

                            }
                        }
                        //deduce the chrono 15 mins in advance to OR 15 mins later behind the astro event

                    });

                });
            }


            // mFilterApplied was copied as an enum value before the lockout pass. Lockout marks
            // are therefore seen only through mEvent.EventFilter, not in mFilterApplied.
            return CircuitEvents;
        }
        /// <summary>
        /// i is a month number from 1 to 12, and the year comes from CurrentDate. For month 2 in a
        /// leap year the range is the 1st to the 29th. A month outside 1–12 makes the DateTime
        /// constructor throw ArgumentOutOfRangeException.
        /// </summary>
        private void GetMonthDateRange( int i, out DateTime monthStart, out DateTime monthEnd)
        { 
            // get the 1st date of the given month in the current year
            monthStart = new DateTime(TelnoniaState.CurrentSettings.CurrentDate.Year, i, 1);

            // get the 1st date of the next month, followed by subtracting 1 day to get the final day of the specified month range
            monthEnd = monthStart.AddMonths(1);
            monthEnd = monthEnd.AddDays(-1);
        }
        private void PrepareMonthScaleForFreshView(DateTime dMonth)
        {
           
            // The view is cleared before the switch is passed in, so no events from the previously
            // shown month remain.
            monthView.ClearContent();

            monthView.senddata(CurrentTimeSwitch);
         }
        /// <summary>
        /// Fills the month view. It does nothing unless the month view is displayed and a switch is
        /// loaded. The view's holiday, event-name and colour lists are emptied first, so repeated
        /// calls do not pile up entries. When the container has no event list, only the holidays
        /// are drawn.
        /// </summary>
        private void ShowMonthEvents()
        {
            if (!(ccScale.Content is MonthView)) return;
            if (AllTimeSwitches.Count == 0)
                return;
            UpdateEventHolidayList();
            DateTime monthStart, monthEnd;


            List<string> circuitList = CurrentTimeSwitch.SelectedCircuits;
           
            monthView.HolidayList.Clear();
            monthView.EventNamesList.Clear();
            monthView.eventnamecolor.Clear();
            PrepareHolidaysForYearInterest();
            GetMonthDateRange(TelnoniaState.CurrentSettings.CurrentDate.Month, out monthStart, out monthEnd);
            if (eventHolidayContainerControl1.EventList == null)
            {
                monthView.GetHolidays(CurrentTimeSwitch.GetAllHolidays(), monthStart);
            }
            else
            {
                {
                    // With no circuit selected, no events are rendered and only the holidays are
                    // drawn.
                    if (circuitList.Count > 0)
                    {
                        // monthView is pointed at the displayed instance, so rendering goes into
                        // the control on screen.
                        monthView = (ccScale.Content as MonthView);

                        // prepare the events that reside in the given month and sort it by the DayOfInterest
                        var events = CurrentTimeSwitch.GetEventsByMonth(ToWeekMonthString(TelnoniaState.CurrentSettings.CurrentDate.Month));
                        List<TelnoniaCircuit> selectedCircuits = new List<TelnoniaCircuit>();
                        // SelectedCircuits holds circuit names. They are matched with string
                        // Equals, which is case-sensitive, and the selected list keeps the order
                        // of CurrentTimeSwitch.Circuits.
                        foreach (TelnoniaCircuit ckt in CurrentTimeSwitch.Circuits)
                        {
                            var found = circuitList.Find(c => c.Equals(ckt.Name));
                            if (found != null)
                                selectedCircuits.Add(ckt);
                        }
                        ShowEventsforSpecificPeriodAndCircuitList(monthStart, monthEnd, selectedCircuits);

                    }

                    monthView.GetHolidays(CurrentTimeSwitch.GetAllHolidays(), monthStart);

                    
                }

            }
        }


        /// <summary>
        /// Repaints the year view. The event and holiday list is refreshed, every calendar is
        /// cleared, and then the calendars are drawn again from currentTimeSwitch, so nothing from
        /// an earlier draw remains.
        /// </summary>
        private  void ShowYearEvents() 

        {

            if (AllTimeSwitches.Count == 0)

                return;

            UpdateEventHolidayList();



            // For each event, highlight the days on which they occur
            yearView.ClearAllCalendars();

            yearView.UpdateAllCalendars(currentTimeSwitch);
        }


        /// <summary>
        /// Only asks for confirmation. The actual removal happens through DeleteSelection, which
        /// gets the sender and the arguments unchanged.
        /// </summary>
        public void dayView_OnZoneDelete(object sender, EventArgs e)
        {
            grdPopUp.Visibility = Visibility.Visible;
            ccPopUp.Content = new DeleteSelection(sender, e);
        }

        /// <summary>
        /// Removes the zone shown by a ZoneControl; any other sender is ignored. The zone is first
        /// taken out of every event that lists it by name, then out of the switch. The remaining
        /// zones are renumbered and the current scale is redrawn.
        /// </summary>
        public void DeleteZone(object toDel, EventArgs e)
        {
            if (toDel == null || !(toDel is ZoneControl)) return;

            var ctl = toDel as ZoneControl;
            
            //remove the zones from ALL events that include this zone, so that the event will not include them
            foreach (var evnt in CurrentTimeSwitch.GetAllEvents())
            {
                foreach (var zn in evnt.Zones)
                {
                    if (ctl.ControlContent.Name == zn.Name)
                    {
                        evnt.Zones.Remove(zn);
                        // break ends the loop right after the Remove, so the zone collection is
                        // not enumerated again after it has changed. Only the first zone with that
                        // name is removed from each event.
                        break;
                    }
                }
            }
            
            // The scale is read once before anything changes, so clearing the control and the
            // redraw branch both follow the same view.
            bool IsWeek = ccScale.Content is WeekView;
            ctl.ClearEvents(IsWeek);
            CurrentTimeSwitch.Zones.Remove((toDel as ZoneControl).ControlContent);
            RenumberZones();

            if (IsWeek)
            {
                if (ccScale.Content is WeekView)
                    (ccScale.Content as WeekView).grdScroller.Children.Remove(ctl);
                // The week scale is redrawn by calling the image click handler with a null e,
                // which skips setting Handled. The day branch sets DayView_DirtyBit before
                // re-running the day handler the same way.
                imgWeekScale_MouseLeftButtonDown(imgWeekScale, null);
            }
            else
            {
                DayView_DirtyBit = true; imgDayScale_MouseLeftButtonDown(imgDayScale, null);
            }
            updateExternalOverrideControl();
        }

        /// <summary>
        /// Sets each zone's ZoneNumber to its list position. After deleting the middle zone of
        /// three numbered 0, 1 and 2, the remaining zones are numbered 0 and 1.
        /// </summary>
        public void RenumberZones()
        {
            for (int i = 0; i < CurrentTimeSwitch.Zones.Count; i++)
            {
                CurrentTimeSwitch.Zones[i].ZoneNumber = i;
            }
        }

        /// <summary>
        /// Opens the naming popup for an existing zone. NewZone below opens the same popup without
        /// a zone control.
        /// </summary>
        public void dayView_OnZoneEdit(object sender, EventArgs e)
        {
            grdPopUp.Visibility = Visibility.Visible;
            ccPopUp.Content = new NameOfZone(sender as ZoneControl, this);
        }

        private void NewZone()
        {
            grdPopUp.Visibility = Visibility.Visible;
            ccPopUp.Content = new NameOfZone(this);
        }

        /// <summary>
        /// The sender must be a TelnoniaCircuit; it is passed directly to the circuit naming popup.
        /// </summary>
        public void dayView_OnCircuitEdit(object sender, EventArgs e)
        {
            grdPopUp.Visibility = Visibility.Visible;
            ccPopUp.Content = new NameOfCircuit(sender as TelnoniaCircuit);
        }

        public void dayView_ShowConfirmation(object sender, EventArgs e)
        {
            grdPopUp.Visibility = Visibility.Visible;
            ccPopUp.Content = new DeleteSelection(sender, e);
        }
        /// <summary>
        /// Appends the zone at the end of the switch's zone list.
        /// </summary>
        public void AddNewZone(TelnoniaZone zoneToAdd)
        {
            CurrentTimeSwitch.Zones.Add(zoneToAdd);
        }

        /// <summary>
        /// i ends at the index of the first zone that Equals the sending zone. The circuit to
        /// remove is taken from the routed event's OriginalSource.
        /// </summary>
        public void znCtrl_OnCircuitDelete(object sender, EventArgs e)
        {
            int i = -1;
            foreach (TelnoniaZone zz in CurrentTimeSwitch.Zones)
            {
                i++;
                if ((sender as TelnoniaZone).Equals(zz))
                {
                    break;
                }
            }
            CurrentTimeSwitch.Zones[i].Circuits.Remove((e as RoutedEventArgs).OriginalSource as TelnoniaCircuit);
        }

    }
}

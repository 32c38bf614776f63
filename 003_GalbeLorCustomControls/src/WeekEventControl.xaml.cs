/*
 * Places up to two event names into each weekday cell of a week view, deciding per date whether
 * holiday rules hide an event and choosing the label text and color. AddWeekEvent works out
 * whether the date falls on a holiday and passes the grid for that weekday to ShowLabelsData.
 * ShowLabelsData fills the grid's first free label and colors it through
 * SetForegroundColorForEventLabel. Labels fill in the order AddWeekEvent is called, so once both
 * of a day's labels hold text, later events for that day are dropped. Double-clicking a label
 * raises OnEventEdit with the stored event name or, for an empty label, OnDoubleClick.
 */
using GalbeLor.Basics.Enums;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.Settings.State;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace GalbeLor.CustomControls
{
    /// <summary>
    /// Interaction logic for WeekEventControl.xaml
    /// </summary>
    public partial class WeekEventControl : UserControl
    {
        #region "constructor"
        /// <summary>
        /// Brushes are read from the application settings once, when the control is built, so later
        /// changes to those settings do not recolor an existing control.
        /// </summary>
        private Brush evntEnabledDuringHld = TelnoniaState.AppSettings.EventActiveDuringHolidayForeColor;
        private Brush evntDisabledDuringHld = TelnoniaState.AppSettings.EventDuringHolidayDisabledForeColor;
        private Brush evntDisabled = TelnoniaState.AppSettings.EventDisabledForeColor;
        private Brush evntDefault = TelnoniaState.AppSettings.EventInFutureForeColor;
        private Brush evntAstroLockout = TelnoniaState.AppSettings.AstroLockoutBackColor;

        public WeekEventControl()
        {
            InitializeComponent();
        }
        #endregion "constructor"

        /// <summary>
        /// Holiday matching compares only day and month, so a holiday date from any year counts.
        /// isHoliday becomes true for any matching holiday, and isHolidayEnabled is true only if
        /// some matching holiday is enabled.
        /// </summary>
        public void AddWeekEvent(TelnoniaEvent evnt, DateTime dt, int events = 1)
        {
            bool isHoliday = false;
            bool isHolidayEnabled = false;
            foreach (TelnoniaHoliday hld in TelnoniaState.CurrentSettings.HolidayList)
            {
                if (hld.HolidayDates.Any(hdt => hdt.Day == dt.Day && hdt.Month == dt.Month))
                {
                    isHoliday = true;
                    isHolidayEnabled = hld.HolidayState == enmEnableDisable.Enable;
                }

                // Stopping at the first enabled match keeps a later disabled holiday on the same
                // date from resetting isHolidayEnabled to false.
                if(isHoliday && isHolidayEnabled)
                {
                    break;
                }
            }
            // Only the date's weekday picks the cell, so dates from different weeks that share a
            // weekday land in the same grid.
            switch (dt.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    ShowLabelsData(grdSun, evnt, dt, isHoliday, isHolidayEnabled, events);
                    break;
                case DayOfWeek.Monday:
                    ShowLabelsData(grdMon, evnt, dt, isHoliday, isHolidayEnabled, events);
                    break;
                case DayOfWeek.Tuesday:
                    ShowLabelsData(grdTue, evnt, dt, isHoliday, isHolidayEnabled, events);
                    break;
                case DayOfWeek.Wednesday:
                    ShowLabelsData(grdWed, evnt, dt, isHoliday, isHolidayEnabled, events);
                    break;
                case DayOfWeek.Thursday:
                    ShowLabelsData(grdThu, evnt, dt, isHoliday, isHolidayEnabled, events);
                    break;
                case DayOfWeek.Friday:
                    ShowLabelsData(grdFri, evnt, dt, isHoliday, isHolidayEnabled, events);
                    break;
                case DayOfWeek.Saturday:
                    ShowLabelsData(grdSat, evnt, dt, isHoliday, isHolidayEnabled, events);
                    break;
                default:
                    break;

            }
        }
        /// <summary>
        /// Expects the grid's first two children to be Labels, since they are cast directly. For
        /// example, on an enabled holiday an event tied to that holiday is shown and an untied one
        /// is hidden, and on an ordinary day the reverse holds, unless a pulse event has a
        /// carry-over interval that day.
        /// </summary>
        private void ShowLabelsData(Grid grd, TelnoniaEvent evnt, DateTime dt, bool isHoliday, bool isHolidayEnabled, int events)
        {
            Label lbl1 = ((Label)grd.Children[0]);
            Label lbl2 = ((Label)grd.Children[1]);
            //Check if the date is given as holiday
            //Assumption new update, apply only one holiday during the week .. first come first served
            //Because of the logic the lbl1 is always filled first than the lbl2.
            bool isHolidayEventForDate = CheckIfItIsHolidayEventForGivenDate(evnt, dt);
            bool HasCarryOverInterval = evnt.IsPulseON && evnt.HasCarryOverIntervalForDay(dt);
            // The event is hidden when the day's enabled-holiday status and the event's link to a
            // holiday on this date disagree, and no carry-over interval forces it on.
            if (((isHoliday && isHolidayEnabled) && !isHolidayEventForDate && !HasCarryOverInterval)
                || (!(isHoliday && isHolidayEnabled) && isHolidayEventForDate && !HasCarryOverInterval)
                )
            {
                //Do not show Holiday Events.
            }
            else
            {
                // With both labels taken, no further events are shown for this day.
                if (lbl1.Content.ToString().Length > 0 && lbl2.Content.ToString().Length > 0)
                    return;
                // Keeps the same event from appearing twice on one day.
                // Tag holds the event's own Name object, since Content may carry an interval suffix.
                if (lbl1.Tag == (object)evnt.Name || lbl2.Tag == (object)evnt.Name)
                    return;
                if (lbl1.Content == "")
                {
                    // The hand cursor is set even when the display condition below fails and the
                    // label stays empty.
                    lbl1.Cursor = Cursors.Hand;
                    // A carry-over interval shows the event even when the holiday rules would hide
                    // it.
                    if (((isHoliday && isHolidayEnabled && evnt.DuringHoliday == enmYesNo.Yes) ||
                        ((!isHoliday || !isHolidayEnabled || evnt.IsPulseON) &&
                        (evnt.DuringHoliday == enmYesNo.No)))  || HasCarryOverInterval)
                    {
                        // A pulse event gets a suffix naming the interval that falls on this date.
                        // A single interval shows the bare name, both intervals give "(a,b)", only
                        // the carry-over gives "(b)", and only the primary gives "(a)". For
                        // example, an event named Pump with both intervals on dt shows "Pump
                        // (a,b)". If none of these apply, the method returns without setting the
                        // text, tag or color.
                        if (evnt.IsPulseON)
                        {
                            var cont = "";
                            if (evnt.HasSingleIntervalForDay(dt))
                                cont = evnt.Name;
                            else if (evnt.HasBothIntervals(dt))
                                cont = evnt.Name + " (a,b)";
                            else if (evnt.HasCarryOverIntervalForDay(dt))
                                cont = evnt.Name + " (b)";
                            else if (evnt.HasPrimaryIntervalForDay(dt))
                                cont = evnt.Name + " (a)";
                            else
                                return;
                            lbl1.Content = cont;
                            lbl1.FontStyle = FontStyles.Italic;
                        }
                        else
                        {
                            lbl1.Content = evnt.Name;
                        }
                        // Tag keeps the bare name, which the duplicate check above and OnEventEdit
                        // both rely on.
                        lbl1.Tag = evnt.Name;
                    }
                    // The color is applied whenever lbl1 was free, even if the display condition
                    // left it empty.
                    SetForegroundColorForEventLabel(lbl1, isHoliday, evnt);
                }
                else if (lbl2.Content == "" && (lbl1.Content != evnt.Name))
                {
                    // lbl2 is used only when lbl1 is taken and does not already show exactly this
                    // event's bare name. The steps here mirror those for lbl1.
                    lbl2.Cursor = Cursors.Hand;
                    if (((isHoliday && isHolidayEnabled && evnt.DuringHoliday == enmYesNo.Yes) ||
                        ((!isHoliday || !isHolidayEnabled || evnt.IsPulseON) &&
                        (evnt.DuringHoliday == enmYesNo.No))) || HasCarryOverInterval)
                    {
                        if (evnt.IsPulseON)
                        {
                            var cont = "";
                            if (evnt.HasSingleIntervalForDay(dt))
                                cont = evnt.Name;
                            else if (evnt.HasBothIntervals(dt))
                                cont = evnt.Name + " (a,b)";
                            else if (evnt.HasCarryOverIntervalForDay(dt))
                                cont = evnt.Name + " (b)";
                            else if (evnt.HasPrimaryIntervalForDay(dt))
                                cont = evnt.Name + " (a)";
                            else
                                return;

                            lbl2.Content = cont;
                            lbl2.FontStyle = FontStyles.Italic;
                        }
                        else
                        {
                            lbl2.Content = evnt.Name;
                        }
                        lbl2.Tag = evnt.Name;

                    }
                    SetForegroundColorForEventLabel(lbl2, isHoliday, evnt);
                }
            }
        }
        /// <summary>
        /// Holiday colors depend on isHoliday alone, not on whether the holiday is enabled, and
        /// then on the event's own enabled state. An event with AstroState set gets the astro
        /// lockout brush, which overrides the others.
        /// </summary>
        private void SetForegroundColorForEventLabel(Label label, bool isHoliday, TelnoniaEvent evt)
        {
            var evntState = evt.EventState;

            if (isHoliday && evt.DuringHoliday == enmYesNo.Yes)
            {
                label.Foreground = evntState == enmEnableDisable.Enable ? evntEnabledDuringHld : evntDisabledDuringHld;
            }
            else
            {
                label.Foreground = evntState == enmEnableDisable.Enable ? evntDefault : evntDisabled;
            }

            if (evt.AstroState)
            {
                label.Foreground = evntAstroLockout;
            }

        }
        /// <summary>
        /// Returns true at the first enabled holiday that covers dt and whose name appears in the
        /// event's own holiday list. Disabled holidays never count, and an empty holiday list gives
        /// false.
        /// </summary>
        private bool CheckIfItIsHolidayEventForGivenDate(TelnoniaEvent evnt, DateTime dt)
        {
            bool retVal = false;

            foreach (var hld in TelnoniaState.CurrentSettings.HolidayList)
            {
                if (hld.IsDayHoliday(dt))
                {
                    if (hld.HolidayState == enmEnableDisable.Enable && evnt.Holidays.Any(ihld => hld.Name == ihld.Name))
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }

        public event EventHandler OnEventEdit;
        /// <summary>
        /// Only double-clicks act. An empty label raises OnDoubleClick with the label as sender,
        /// and a filled one raises OnEventEdit with the label's Tag, the event name, as sender.
        /// Both events are invoked directly, so handlers must be attached before the user can
        /// double-click.
        /// </summary>
        private void label_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                if ((sender as Label).Content == "")
                    ShowDayView(sender as Label);
                else
                {
                    OnEventEdit((sender as Label).Tag, null);
                }
            }
        }
        public event EventHandler OnDoubleClick;

        /// <summary>
        /// Raises OnDoubleClick with a whole day grid as the sender instead of a single label.
        /// </summary>
        private void ShowDayView(Grid grd)
        {
            OnDoubleClick(grd, null);
        }

        private void ShowDayView(Label label)
        {
            OnDoubleClick(label, null);
        }
    }
}

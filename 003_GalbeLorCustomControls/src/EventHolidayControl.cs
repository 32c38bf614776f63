/*
 * Shows one schedule entry, either a holiday or an event, as a row with a name, start text, stop
 * text, a pulse label and a background colour. The constructor that takes the entry reads its date
 * type, time type and pulse setting to build the Start and Stop strings and the pulse label. It
 * then sets IsHoliday, whose setter picks the background from TelnoniaState.AppSettings by enable
 * state and holiday coverage. The EventName, Start and Stop setters each write the value to a
 * named element and keep a copy in a field. A double-click on the grid raises EditEvent with the
 * stored entry as sender.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GalbeLor.Basics.Enums;
using GalbeLor.Models;
using GalbeLor.Models.Enums;

namespace GalbeLor.CustomControls
{
    /// <summary>
    /// Interaction logic for EventHolidayControl.xaml
    /// </summary>
    public partial class EventHolidayControl : UserControl
    {
        /// <summary>
        /// The entry this row shows. It is assigned only by the constructor that takes an entry,
        /// and it becomes the sender of EditEvent.
        /// </summary>
        private TelnoniaEventHoliday eventHoliday;
        /// <summary>
        /// Backing value for IsHoliday. It is written only after the setter has recoloured the row.
        /// </summary>
        private bool isHoliday;
        private string name;
        private string start;
        private string stop;

        /// <summary>
        /// Leaves eventHoliday null. Setting IsHoliday on such a control throws, and a double-click passes
        /// a null sender.
        /// </summary>
        public EventHolidayControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chooses a layout from the entry's runtime type and its DateType, then fills the display
        /// through the property setters so that the fields and the elements stay in step.
        /// </summary>
        public EventHolidayControl(TelnoniaEventHoliday obj)
            : this()
        {
            eventHoliday = obj;
            // Anything that is not a TelnoniaHoliday is treated as a TelnoniaEvent, so obj must be
            // one of the two.
            if (obj as TelnoniaHoliday != null)
            {
                EventName = (obj as TelnoniaHoliday).Name;
                if ((obj as TelnoniaHoliday).DateType == enmDateType.SpecificDate)
                {
                    // A holiday on a specific date shows a date range, so the pulse label is
                    // hidden and Start and Stop carry the day and month.
                    lblPulse.Visibility = System.Windows.Visibility.Hidden;
                    // Formats as day, " / ", month; for example, day 25 and month 12 give "25 /
                    // 12".
                    Start = (obj as TelnoniaHoliday).StartDate.Day + " / " + (obj as TelnoniaHoliday).StartDate.Month;
                    // Stop is shown only when the end differs from the start in day or month. A
                    // holiday that starts and ends on the same day and month gets an empty Stop.
                    if ((obj as TelnoniaHoliday).StartDate.Day != (obj as TelnoniaHoliday).EndDate.Day || (obj as TelnoniaHoliday).StartDate.Month != (obj as TelnoniaHoliday).EndDate.Month)
                        Stop = (obj as TelnoniaHoliday).EndDate.Day + " / " + (obj as TelnoniaHoliday).EndDate.Month;
                    else
                        Stop = String.Empty;
                }
                else
                {
                    // A holiday with any other date type hides the stop label. Start is built from
                    // day, week and month as "Day Week of Month", and the pulse label shows the
                    // holiday's Length.
                    lblStop.Visibility = System.Windows.Visibility.Hidden;
                    Start = (obj as TelnoniaHoliday).StartDate.Day + " " + (obj as TelnoniaHoliday).StartDate.Week + " of " + (obj as TelnoniaHoliday).StartDate.Month;
                    lblPulse.Content = (obj as TelnoniaHoliday).Length;
                }
            }
            else
            {
                EventName = (obj as TelnoniaEvent).Name;
                if ((obj as TelnoniaEvent).DateType == enmDateType.SpecificDate)
                {
                    // An event whose Pulse is FixedOn hides the pulse label. Any other pulse value
                    // fills the label from the parts of CircuitBehaviorTime.
                    if ((obj as TelnoniaEvent).Pulse == enmPulse.FixedOn)
                        lblPulse.Visibility = System.Windows.Visibility.Hidden;
                    else
                    {
                        lblPulse.Content = (obj as TelnoniaEvent).CircuitBehaviorTime.Hour + (obj as TelnoniaEvent).CircuitBehaviorTime.Minute + (obj as TelnoniaEvent).CircuitBehaviorTime.Second;
                    }
                    Start = (obj as TelnoniaEvent).Date.Day + " / " + (obj as TelnoniaEvent).Date.Month;
                    // ChronoTime events show a clock time in Stop. When the current settings use
                    // Hour12, a space and the Time.AM value are added after it.
                    if ((obj as TelnoniaEvent).TimeType == enmTimeType.ChronoTime)
                    {
                        if (Models.Settings.State.TelnoniaState.CurrentSettings.TimeFormat == enmTimeFormat.Hour12)
                            Stop = (obj as TelnoniaEvent).Time.Hour + (obj as TelnoniaEvent).Time.Minute + " " + (obj as TelnoniaEvent).Time.AM;
                        else
                            Stop = (obj as TelnoniaEvent).Time.Hour + (obj as TelnoniaEvent).Time.Minute;
                    }
                    else
                    {
                        // Before gives a minus sign, and every other adjustment value gives a plus
                        // sign.
                        String add = "";
                        if ((obj as TelnoniaEvent).Time.Adjustment == enmAstroAdjustment.Before)
                            add = " -";
                        else
                            add = " +";
                        // Stop reads as the Time.TimeType value, the sign, a space, then the
                        // minute offset.
                        Stop = (obj as TelnoniaEvent).Time.TimeType + add + " " + (obj as TelnoniaEvent).Time.Minute;
                    }
                }
                else
                {
                    // Events that are not on a specific date use the same "Day Week of Month" form
                    // as holidays.
                    Start = (obj as TelnoniaEvent).Date.Day + " " + (obj as TelnoniaEvent).Date.Week + " of " + (obj as TelnoniaEvent).Date.Month;
                    if ((obj as TelnoniaEvent).TimeType == enmTimeType.ChronoTime)
                    {
                        if (Models.Settings.State.TelnoniaState.CurrentSettings.TimeFormat == enmTimeFormat.Hour12)
                            Stop = (obj as TelnoniaEvent).Time.Hour + (obj as TelnoniaEvent).Time.Minute + " " + (obj as TelnoniaEvent).Time.AM;
                        else
                            Stop = (obj as TelnoniaEvent).Time.Hour + (obj as TelnoniaEvent).Time.Minute;
                    }
                    else
                    {
                        String add = "";
                        if ((obj as TelnoniaEvent).Time.Adjustment == enmAstroAdjustment.Before)
                            add = " -";
                        else
                            add = " +";
                        // Unlike the specific-date branch, no space is put between the sign and
                        // the minute offset.
                        Stop = (obj as TelnoniaEvent).Time.TimeType + add + (obj as TelnoniaEvent).Time.Minute;
                    }
                    // Same pulse rule as the specific-date branch, applied here after Start and
                    // Stop are set.
                    if ((obj as TelnoniaEvent).Pulse == enmPulse.FixedOn)
                        lblPulse.Visibility = System.Windows.Visibility.Hidden;
                    else
                    {
                        lblPulse.Content = (obj as TelnoniaEvent).CircuitBehaviorTime.Hour + (obj as TelnoniaEvent).CircuitBehaviorTime.Minute + (obj as TelnoniaEvent).CircuitBehaviorTime.Second;
                    }
                }
            }
            // Must stay after eventHoliday is assigned, because the IsHoliday setter casts eventHoliday to pick
            // the background colour.
            IsHoliday = obj as TelnoniaHoliday != null;
        }

        public bool IsHoliday
        {
            get { return isHoliday; }
            // Reads eventHoliday, so the value must match eventHoliday's actual type: true needs a TelnoniaHoliday
            // and false a TelnoniaEvent. With eventHoliday null the cast throws.
            set
            {
                if (value)
                {
                    // Enabled holidays use HolidayBackColor; any other HolidayState uses
                    // HolidayDisabledBackColor.
                    if ((eventHoliday as TelnoniaHoliday).HolidayState == enmEnableDisable.Enable)
                        grdMain.Background = Models.Settings.State.TelnoniaState.AppSettings.HolidayBackColor;
                    else
                        grdMain.Background = Models.Settings.State.TelnoniaState.AppSettings.HolidayDisabledBackColor;
                    // Both branches set all four labels to black, so the text colour never depends
                    // on the entry type.
                    lblContent.Foreground = Brushes.Black;
                    lblPulse.Foreground = Brushes.Black;
                    lblStart.Foreground = Brushes.Black;
                    lblStop.Foreground = Brushes.Black;
                }
                else
                {
                    if ((eventHoliday as TelnoniaEvent).EventState == enmEnableDisable.Enable)
                    {
                        // An event gets the plain event colour when it runs during holidays or has
                        // no holidays linked. Otherwise it gets the during-holiday colour. The
                        // same test repeats for disabled events with their disabled colours.
                        if ((eventHoliday as TelnoniaEvent).DuringHoliday == enmYesNo.Yes || (eventHoliday as TelnoniaEvent).Holidays.Count == 0)
                            grdMain.Background = Models.Settings.State.TelnoniaState.AppSettings.EventBackColor;
                        else
                            grdMain.Background = Models.Settings.State.TelnoniaState.AppSettings.EventDuringHolidayBackColor;
                    }
                    else
                    {
                        if ((eventHoliday as TelnoniaEvent).DuringHoliday == enmYesNo.Yes || (eventHoliday as TelnoniaEvent).Holidays.Count == 0)
                            grdMain.Background = Models.Settings.State.TelnoniaState.AppSettings.DisabledEventBackColor;
                        else
                            grdMain.Background = Models.Settings.State.TelnoniaState.AppSettings.EventDuringHolidayDisabledBackColor;
                    }
                    lblContent.Foreground = Brushes.Black;
                    lblPulse.Foreground = Brushes.Black;
                    lblStart.Foreground = Brushes.Black;
                    lblStop.Foreground = Brushes.Black;
                }
                // Stored last, so a failed cast above leaves the previous value in place.
                isHoliday = value;
            }
        }

        /// <summary>
        /// The setter writes the name into lblContent as well as the field.
        /// </summary>
        public string EventName
        {
            get { return name; }
            set
            {
                lblContent.Content = value;
                name = value;
            }
        }

        /// <summary>
        /// The setter writes to startText and not to lblStart.
        /// </summary>
        public string Start
        {
            get { return start; }
            set
            {
                startText.Text = value;
                start = value;
            }
        }

        /// <summary>
        /// The setter writes to endText. The recurring-holiday branch hides lblStop but still sets
        /// this text.
        /// </summary>
        public string Stop
        {
            get { return stop; }
            set
            {
                endText.Text = value;
                stop = value;
            }
        }

        /// <summary>
        /// Raised with eventHoliday as the sender and null event arguments, so handlers must cast
        /// the sender to find which entry was chosen.
        /// </summary>
        public event EventHandler EditEvent;

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a click count of exactly 2 raises EditEvent. Single clicks do nothing, and so
            // does a third rapid click, which has a count of 3.
            if (e.ClickCount == 2)
            {
                if (EditEvent != null)
                    EditEvent.Invoke(eventHoliday, null);
            }
        }
    }
}

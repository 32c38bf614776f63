using GalbeLor.BL;
using GalbeLor.Basics;
using GalbeLor.Basics.Constants;
using GalbeLor.Basics.Enums;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.Settings.State;
using GalbeLor.Models.UndoRedo;
using GalbeLor.Views.MainWindow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GalbeLor.PopUps
{
    /// <summary>
    /// Interaction logic for EventSetup.xaml
    /// </summary>
    public partial class EventSetup : UserControl
    {
        /// <summary>
        /// The event being edited, the list's own entry; a new event when none was given.
        /// </summary>
        public TelnoniaEvent editedEvent;
        public event EventHandler NewHoliday;
        public event EventHandler DeleteEvent;

        private MainWindow main;
        private int index;
        private bool editMode;
        private List<TelnoniaHoliday> holidays;
        private bool is12Hour;
        private string defaultName;

        /// <summary>
        /// A new event of the current time switch, on the shown date at noon.
        /// </summary>
        public EventSetup(MainWindow main, List<TelnoniaHoliday> holidays)
        {
            InitializeComponent();
            // The fields are named in this file's XAML scope, so they are moved into the frame here.
            grdRoot.Children.Remove(grdMain);
            ppContainer.PpContent = grdMain;

            this.main = main;
            this.holidays = new List<TelnoniaHoliday>(holidays);
            is12Hour = main.CurrentTimeSwitch.TimeFormat == enmTimeFormat.Hour12;
            FillLists();

            editedEvent = new TelnoniaEvent();
            CEventList events = main.CurrentTimeSwitch.GetAllEvents();
            defaultName = "EVENT" + Enumerable.Range(1, events.Count + 1).First(n => !events.Exists(ev => ev.Name == "EVENT" + n));
            tbxEventName.Text = defaultName;
            DateTime date = TelnoniaState.CurrentSettings.CurrentDate;
            cmbMonth.SelectedItem = SpecificDate.Month[date.Month - 1];
            cmbDay.SelectedItem = date.Day.ToString();
            ShowClockTime(12, 0);
            ShowCircuitsAndHolidays(editedEvent);
        }

        /// <summary>
        /// With edit, the event at index of the switch's list is edited; without, a new event is
        /// filled in from the one given.
        /// </summary>
        public EventSetup(MainWindow main, int index, bool edit, TelnoniaEvent ev, List<TelnoniaHoliday> holidays)
            : this(main, holidays)
        {
            this.index = index;
            editMode = edit;
            if (edit)
            {
                editedEvent = ev;
                ppContainer.Header = ev.Name;
                ppContainer.BtnDeleteVisible = Visibility.Visible;
            }

            tbxEventName.Text = defaultName = ev.Name;
            if (ev.EventState == enmEnableDisable.Disable) rbDisable.IsChecked = true;

            if (ev.DateType == enmDateType.RelativeDate)
            {
                rbRelativeDate.IsChecked = true;
                PopUpHelper.Select(cmbRelDay, ev.Date.Day);
                PopUpHelper.Select(cmbRelWeek, ev.Date.Week);
                PopUpHelper.Select(cmbRelMonth, ev.Date.Month);
            }
            else
            {
                PopUpHelper.Select(cmbMonth, ev.Date.Month);
                PopUpHelper.Select(cmbDay, ev.Date.Day);
            }

            if (ev.TimeType == enmTimeType.AstronomicTime)
            {
                rbAstroTime.IsChecked = true;
                cmbAstroEvent.SelectedIndex = (int)ev.Time.TimeType;
                cmbAstroAdjustment.SelectedIndex = (int)ev.Time.Adjustment;
                PopUpHelper.Select(cmbAstroMinutes, Number(ev.Time.Minute).ToString());
            }
            else
            {
                // The hour is read in whichever format it was stored and shown in the switch's.
                int hour = Number(ev.Time.Hour);
                if (ev.Time.AM == "PM" && hour != 12) hour += 12;
                else if (ev.Time.AM == "AM" && hour == 12) hour = 0;
                ShowClockTime(hour, Number(ev.Time.Minute));
            }

            if (ev.CircuitBehavior == enmOnOff.Off) rbOff.IsChecked = true;
            ckbPulse.IsChecked = ev.Pulse == enmPulse.PulseOn;
            PopUpHelper.Select(cmbPulseHour, Number(ev.CircuitBehaviorTime.Hour).ToString());
            PopUpHelper.Select(cmbPulseMinute, Number(ev.CircuitBehaviorTime.Minute).ToString(":00"));
            PopUpHelper.Select(cmbPulseSecond, Number(ev.CircuitBehaviorTime.Second).ToString(":00"));

            ShowCircuitsAndHolidays(ev);
        }

        /// <summary>
        /// The number in a time field, which may carry the ':' of the time combos or a space.
        /// </summary>
        private static int Number(string text)
        {
            int value;
            int.TryParse((text ?? "").Replace(":", "").Trim(), out value);
            return value;
        }

        /// <summary>
        /// Clock hours follow the switch's 12 or 24 hour format. Minutes and seconds are listed as
        /// ":MM", the form the event keeps them in.
        /// </summary>
        private void FillLists()
        {
            PopUpHelper.Fill(cmbMonth, SpecificDate.Month);
            cmbMonth.SelectionChanged += (s, e) => PopUpHelper.FillMonthDays(cmbDay, cmbMonth);

            PopUpHelper.FillRelativeDays(cmbRelDay);
            PopUpHelper.Fill(cmbRelWeek, PopUpHelper.RelativeWeeks);
            PopUpHelper.Fill(cmbRelMonth, SpecificDate.Month);
            cmbRelMonth.Items.Add("Month");
            cmbRelMonth.Items.Add("Year");
            cmbRelDay.SelectedItem = "1st";
            cmbRelWeek.SelectedItem = "Monday";
            cmbRelMonth.SelectedItem = "Month";

            if (is12Hour)
            {
                PopUpHelper.Fill(cmbHour, 1, 12, "0");
                cmbAMPM.Items.Add("AM");
                cmbAMPM.Items.Add("PM");
            }
            else
            {
                PopUpHelper.Fill(cmbHour, 0, 23, "00");
                cmbAMPM.Visibility = Visibility.Collapsed;
            }
            PopUpHelper.Fill(cmbMinute, 0, 59, ":00");

            // Listed in the order of enmAstroTimeType and enmAstroAdjustment.
            cmbAstroEvent.Items.Add("Sunrise");
            cmbAstroEvent.Items.Add("Sunset");
            cmbAstroAdjustment.Items.Add("---");
            cmbAstroAdjustment.Items.Add("Before (-)");
            cmbAstroAdjustment.Items.Add("After (+)");
            PopUpHelper.Fill(cmbAstroMinutes, 0, 120, "0");
            cmbAstroEvent.SelectedIndex = (int)enmAstroTimeType.Sunset;
            cmbAstroAdjustment.SelectedIndex = (int)enmAstroAdjustment.None;
            cmbAstroMinutes.SelectedIndex = 0;

            PopUpHelper.Fill(cmbPulseHour, 0, 23, "0");
            PopUpHelper.Fill(cmbPulseMinute, 0, 59, ":00");
            PopUpHelper.Fill(cmbPulseSecond, 0, 59, ":00");
            cmbPulseHour.SelectedItem = "0";
            cmbPulseMinute.SelectedItem = ":01";
            cmbPulseSecond.SelectedItem = ":00";
        }

        private void ShowClockTime(int hour, int minute)
        {
            if (is12Hour)
            {
                cmbHour.SelectedItem = ((hour + 11) % 12 + 1).ToString();
                cmbAMPM.SelectedItem = hour < 12 ? "AM" : "PM";
            }
            else
            {
                cmbHour.SelectedItem = hour.ToString("00");
            }
            cmbMinute.SelectedItem = minute.ToString(":00");
        }

        /// <summary>
        /// One box for each circuit in use and each zone of the switch, and the holiday list,
        /// ticked as the event has them.
        /// </summary>
        private void ShowCircuitsAndHolidays(TelnoniaEvent ev)
        {
            spCircuits.Children.Clear();
            foreach (TelnoniaCircuit c in main.CurrentTimeSwitch.Circuits)
            {
                if (!c.IsInUse) continue;
                spCircuits.Children.Add(new CheckBox { Content = c.Name, Tag = c, IsChecked = ev.Circuits.Any(x => x.CircuitNumber == c.CircuitNumber) });
            }

            spZones.Children.Clear();
            foreach (TelnoniaZone z in main.CurrentTimeSwitch.Zones)
            {
                spZones.Children.Add(new CheckBox { Content = z.Name, Tag = z, IsChecked = ev.Zones.Any(x => x.Name == z.Name) });
            }

            List<CheckBox> boxes = new List<CheckBox>();
            foreach (TelnoniaHoliday h in holidays)
            {
                boxes.Add(new CheckBox { Content = h.Name, IsChecked = ev.Holidays.Any(x => x.Name == h.Name) });
            }
            holidayListControl.HolidayList = boxes;
            if (ev.IsAllHolidayEvent && holidays.Count > 0)
                holidayListControl.AllHolidays = true;

            Option_Changed(null, null);
        }

        /// <summary>
        /// A holiday made with the NEW HOLIDAY button joins the list.
        /// </summary>
        public void AddHoliday(TelnoniaHoliday holiday)
        {
            holidays.Add(holiday);
            holidayListControl.UpdateHolidayList(new CheckBox { Content = holiday.Name });
        }

        /// <summary>
        /// Shows the fields of the chosen date and time kind. A pulse is only offered for On.
        /// </summary>
        private void Option_Changed(object sender, RoutedEventArgs e)
        {
            // Checked is raised while the XAML is still being read, before the last boxes exist.
            if (cmbPulseSecond == null) return;

            spSpecificDate.Visibility = rbSpecificDate.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            spRelativeDate.Visibility = rbRelativeDate.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            spClockTime.Visibility = rbClockTime.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            spAstroTime.Visibility = rbAstroTime.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            ckbPulse.IsEnabled = rbOn.IsChecked == true;
            cmbPulseHour.IsEnabled = cmbPulseMinute.IsEnabled = cmbPulseSecond.IsEnabled = ckbPulse.IsEnabled && ckbPulse.IsChecked == true;
        }

        /// <summary>
        /// Minutes before or after the astronomic time are chosen only with an adjustment.
        /// </summary>
        private void cmbAstroAdjustment_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            cmbAstroMinutes.IsEnabled = cmbAstroAdjustment.SelectedIndex > 0;
        }

        private void Label_MouseEnter(object sender, MouseEventArgs e)
        {
            PopUpHelper.Hover(sender, true);
        }

        private void Label_MouseLeave(object sender, MouseEventArgs e)
        {
            PopUpHelper.Hover(sender, false);
        }

        private void tbxEventName_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            tbxEventName.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }

        private void tbxEventName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (tbxEventName.Text == "")
            {
                tbxEventName.Text = defaultName;
            }
            tbxEventName.Background = new SolidColorBrush(Color.FromRgb(230, 231, 232));
        }

        private void tbxEventName_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeyboardInputManager.TextBoxTextChanged(sender, e);
        }

        private void lblNewHoliday_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            NewHoliday?.Invoke(this, EventArgs.Empty);
        }

        private void ppContainer_DeleteClick(object sender, EventArgs e)
        {
            DeleteEvent?.Invoke(this, EventArgs.Empty);
        }

        private void ppContainer_CancelClick(object sender, EventArgs e)
        {
            PopUpHelper.Close();
        }

        /// <summary>
        /// Builds the event from the fields. An edited event replaces the list entry and keeps its
        /// record id; a new one is added. Each save is one undo step.
        /// </summary>
        private void ppContainer_SaveClick(object sender, EventArgs e)
        {
            TelnoniaTimeSwitch ts = main.CurrentTimeSwitch;
            TelnoniaEvent ev = new TelnoniaEvent();
            ev.Name = tbxEventName.Text;
            ev.EventState = rbEnable.IsChecked == true ? enmEnableDisable.Enable : enmEnableDisable.Disable;

            if (rbRelativeDate.IsChecked == true)
            {
                ev.DateType = enmDateType.RelativeDate;
                ev.Date = new TelnoniaDate((string)cmbRelDay.SelectedItem, (string)cmbRelWeek.SelectedItem, (string)cmbRelMonth.SelectedItem, "");
            }
            else
            {
                ev.DateType = enmDateType.SpecificDate;
                ev.Date = new TelnoniaDate((string)cmbDay.SelectedItem, "", (string)cmbMonth.SelectedItem, TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
            }

            // Astronomic offsets are plain minutes; clock minutes keep the combo's ":MM".
            TelnoniaTime time = new TelnoniaTime();
            if (rbAstroTime.IsChecked == true)
            {
                ev.TimeType = enmTimeType.AstronomicTime;
                time.TimeType = (enmAstroTimeType)cmbAstroEvent.SelectedIndex;
                time.Adjustment = (enmAstroAdjustment)cmbAstroAdjustment.SelectedIndex;
                time.Minute = time.Adjustment == enmAstroAdjustment.None ? "0" : (string)cmbAstroMinutes.SelectedItem;
            }
            else
            {
                ev.TimeType = enmTimeType.ChronoTime;
                time.Hour = (string)cmbHour.SelectedItem;
                time.Minute = (string)cmbMinute.SelectedItem;
                time.AM = is12Hour ? (string)cmbAMPM.SelectedItem : "";
            }
            ev.Time = time;

            ev.CircuitBehavior = rbOn.IsChecked == true ? enmOnOff.On : enmOnOff.Off;
            ev.Pulse = rbOn.IsChecked == true && ckbPulse.IsChecked == true ? enmPulse.PulseOn : enmPulse.FixedOn;
            TelnoniaTime pulse = new TelnoniaTime();
            pulse.Hour = (string)cmbPulseHour.SelectedItem;
            pulse.Minute = (string)cmbPulseMinute.SelectedItem;
            pulse.Second = (string)cmbPulseSecond.SelectedItem;
            ev.CircuitBehaviorTime = pulse;

            ev.Circuits = new CCircuitList(spCircuits.Children.OfType<CheckBox>().Where(b => b.IsChecked == true).Select(b => (TelnoniaCircuit)b.Tag).ToList());
            ev.Zones = new CZoneList(spZones.Children.OfType<CheckBox>().Where(b => b.IsChecked == true).Select(b => (TelnoniaZone)b.Tag).ToList());

            // An event with holidays runs on those holidays only; without, it runs on the other days.
            List<string> checkedHolidays = holidayListControl.CheckedHolidays;
            ev.Holidays = new CHolidayList(holidays.FindAll(h => checkedHolidays.Contains(h.Name)));
            ev.DuringHoliday = ev.Holidays.Count > 0 ? enmYesNo.Yes : enmYesNo.No;
            ev.IsAllHolidayEvent = ev.Holidays.Count > 0 && holidayListControl.AllHolidays;
            ev.SolarInfo = ts.SolarInfo;

            if (editMode)
            {
                ev.SRecord_NumId_ = editedEvent.SRecord_NumId_;
                UpdateEventHolidayMemento update = new UpdateEventHolidayMemento(index, editedEvent);
                ts.EventHolidayList[index] = ev;
                update.UpdatedEventHolidayMemento(ev);
                UndoRedoManager.Do(update);
            }
            else
            {
                ts.EventHolidayList.Add(ev);
                UndoRedoManager.Do(new AddEventHolidayMemento());
            }
            ev.InitializeResetDateTime(TelnoniaState.CurrentSettings.CurrentDate.Year);

            PopUpHelper.Close();
            main.DayView_DirtyBit = true;
            main.UpdateEventHolidayList();
            main.RefreshScales();
        }
    }
}

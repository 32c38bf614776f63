using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using GalbeLor.Basics;
using GalbeLor.Basics.Enums;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.Settings.State;

namespace GalbeLor.CustomControls
{
    /// <summary>
    /// Interaction logic for CircuitControl.xaml. One circuit row: the name and the manual toggle
    /// on the left; on the right the day's events over 24 hours (day mode) or the week grid (week
    /// mode).
    /// </summary>
    public partial class CircuitControl : UserControl
    {
        #region Fields

        private const double MinutesPerDay = 1440;
        /// <summary>
        /// Pixels given to each character of a non-pulse event's label.
        /// </summary>
        private const double CharWidth = 7;

        private TelnoniaCircuit controlContent;
        private bool isWeekMode;
        private ZoneControl zone;
        private WeekEventControl weekEventControl;
        /// <summary>
        /// Where the left button went down on the name; null when no drag can start.
        /// </summary>
        private Point? dragStart;
        /// <summary>
        /// The shifted event's times and bar as they were when the shift started, for a cancel.
        /// </summary>
        private TelnoniaTime timeBeforeShift;
        private TelnoniaTime pulseBeforeShift;
        private Thickness marginBeforeShift;

        #endregion

        #region Ctor

        /// <summary>
        /// A day row.
        /// </summary>
        public CircuitControl()
            : this(false)
        {
        }

        /// <summary>
        /// A week row when isWeekMode is true, else a day row.
        /// </summary>
        public CircuitControl(bool isWeekMode)
        {
            InitializeComponent();

            this.isWeekMode = isWeekMode;
            if (isWeekMode)
            {
                grdEvents.Margin = new Thickness(0);
                ClearEvents();
            }
        }

        #endregion

        #region Events

        public event EventHandler OnItemEdit;
        public event EventHandler OnSizeChanged;
        public event EventHandler OnTimeShiftConfirm;
        public event EventHandler OnEventEdit;
        public event EventHandler OnError;
        public event EventHandler OnTimeShiftStart;
        public event EventHandler OnTimeShiftEnd;
        public event EventHandler OnDoubleClick;
        public event EventHandler ShowConfirmation;

        #endregion

        #region Properties

        /// <summary>
        /// The circuit shown; it is also the DataContext the name and the toggle bind to.
        /// </summary>
        public TelnoniaCircuit ControlContent
        {
            get { return controlContent; }
            set
            {
                controlContent = value;
                DataContext = controlContent;
                _set_status();
            }
        }

        /// <summary>
        /// Set by the ZoneControl holding this row: the row takes the in-zone colours and cannot be
        /// dragged.
        /// </summary>
        internal ZoneControl Zone
        {
            get { return zone; }
            set
            {
                zone = value;
                _set_status();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads the circuit again: the name, the toggle and the row colour for its state.
        /// </summary>
        public void _set_status()
        {
            if (controlContent == null)
                return;

            UpdateBinding(lblName, TextBlock.TextProperty);
            UpdateBinding(btnToggle, QuadaDorButtonToggle.StateProperty);
            UpdateBinding(btnToggle, QuadaDorButtonToggle.CircuitStateProperty);
            UpdateBinding(btnToggle, QuadaDorButtonToggle.IsInUseProperty);

            bool enabled = controlContent.State == enmEnableDisable.Enable;
            if (zone != null)
                brdName.Background = enabled ? TelnoniaState.AppSettings.CircuitInZoneBackColor : TelnoniaState.AppSettings.CircuitInZoneDisabledBackColor;
            else
                brdName.Background = enabled ? TelnoniaState.AppSettings.CircuitBackColor : TelnoniaState.AppSettings.CircuitDisabledBackColor;
        }

        /// <summary>
        /// Day mode: adds a bar for the event on the displayed day (CurrentSettings.CurrentDate),
        /// placed from its StartTime/EndTime at RenderIndex. Dragging the bar shifts the event's
        /// time, dragging a pulse's edge changes its length.
        /// </summary>
        public void AddEvent(TelnoniaEvent evnt)
        {
            EventControl eventControl = new EventControl();
            eventControl.ControlContent = evnt;
            eventControl.OnTimeShiftStart += (sender, e) => EventControl_OnTimeShiftStart(eventControl, e);
            eventControl.OnTimeShift += new EventHandler(EventControl_OnTimeShift);
            eventControl.OnTimeShiftEnd += (sender, e) => EventControl_OnTimeShiftEnd(eventControl);
            eventControl.OnTimeShiftConfirm += new EventHandler(EventControl_OnTimeShiftConfirm);
            eventControl.OnEventEdit += new EventHandler(Child_OnEventEdit);
            eventControl.OnError += new EventHandler(EventControl_OnError);

            // The bars sit directly in grdEvents: EventControl measures its drags in its parent Grid.
            grdEvents.Children.Add(eventControl);
            PlaceEvent(eventControl);
        }

        /// <summary>
        /// Week mode: shows the event in the column of date's weekday (see WeekEventControl).
        /// </summary>
        public void AddWeekEvent(TelnoniaEvent evnt, DateTime date, int events = 1)
        {
            weekEventControl.AddWeekEvent(evnt, date, events);
        }

        /// <summary>
        /// Takes the circuit out of the zone holding this row (the zone raises OnCircuitDelete). The
        /// host calls it once the user has confirmed (ShowConfirmation).
        /// </summary>
        public void RemoveFromZone()
        {
            zone.RemoveCircuit(controlContent);
        }

        /// <summary>
        /// Removes the event bars (day mode) or starts an empty week grid (week mode).
        /// </summary>
        public void ClearEvents()
        {
            grdEvents.Children.Clear();
            if (isWeekMode)
            {
                weekEventControl = new WeekEventControl();
                weekEventControl.OnEventEdit += new EventHandler(Child_OnEventEdit);
                weekEventControl.OnDoubleClick += new EventHandler(WeekEventControl_OnDoubleClick);
                grdEvents.Children.Add(weekEventControl);
            }
        }

        #endregion

        #region Private Methods

        private static void UpdateBinding(DependencyObject target, DependencyProperty property)
        {
            BindingExpression binding = BindingOperations.GetBindingExpression(target, property);
            if (binding != null)
                binding.UpdateTarget();
        }

        /// <summary>
        /// Sets the bar's margins from its times: minute m of the day lies at m / 1440 of the width.
        /// A pulse spans its length; other events are as wide as their label.
        /// </summary>
        private void PlaceEvent(EventControl eventControl)
        {
            double width = grdEvents.ActualWidth;
            TelnoniaEventHoliday evnt = eventControl.ControlContent;
            int index = eventControl.ControlContent.RenderIndex;
            DateTime day = TelnoniaState.CurrentSettings.CurrentDate.Date;
            DateTime startTime = evnt.StartTime[index];
            DateTime endTime = eventControl.IsPulseEvent ? evnt.EndTime[index] : startTime;

            // An interval that does not touch the displayed day is drawn at its own time of day.
            if (endTime < day || startTime >= day.AddDays(1))
                day = startTime.Date;

            double start = Math.Max(0, (startTime - day).TotalMinutes);
            double end = Math.Min(MinutesPerDay, (endTime - day).TotalMinutes);
            double left = start * width / MinutesPerDay;
            double barWidth = eventControl.IsPulseEvent ? (end - start) * width / MinutesPerDay : eventControl.EventNameLength * CharWidth;

            eventControl.Margin = new Thickness(left, 3, Math.Max(0, width - left - barWidth), 3);
        }

        /// <summary>
        /// Writes a time of day into a stored time, in its own 12/24-hour form; a minute stored as
        /// ":MM" keeps its colon.
        /// </summary>
        private static void SetTimeOfDay(TelnoniaTime time, double minutes)
        {
            TelnoniaTime shifted = new TelnoniaTime(DateTime.Today.AddMinutes(minutes),
                string.IsNullOrEmpty(time.AM) ? enmTimeFormat.Hour24 : enmTimeFormat.Hour12);
            time.Hour = shifted.Hour;
            time.Minute = KeepColon(time.Minute, shifted.Minute);
            time.AM = shifted.AM;
        }

        /// <summary>
        /// Writes a pulse length in whole minutes into hours, minutes and seconds.
        /// </summary>
        private static void SetPulseLength(TelnoniaTime pulse, double minutes)
        {
            TimeSpan length = TimeSpan.FromMinutes(minutes);
            pulse.Hour = ((int)length.TotalHours).ToString();
            pulse.Minute = KeepColon(pulse.Minute, length.Minutes.ToString("00"));
            pulse.Second = KeepColon(pulse.Second, "00");
        }

        private static string KeepColon(string stored, string value)
        {
            return (stored != null && stored.StartsWith(":")) ? ":" + value : value;
        }

        private static void CopyTime(TelnoniaTime from, TelnoniaTime to)
        {
            to.Hour = from.Hour;
            to.Minute = from.Minute;
            to.Second = from.Second;
            to.AM = from.AM;
        }

        private static bool SameTime(TelnoniaTime a, TelnoniaTime b)
        {
            return a.Hour == b.Hour && a.Minute == b.Minute && a.Second == b.Second && a.AM == b.AM;
        }

        #endregion

        #region Event Handlers

        private void EventControl_OnTimeShiftStart(EventControl eventControl, EventArgs e)
        {
            TelnoniaEvent evnt = eventControl.ControlContent;
            timeBeforeShift = evnt.Time.Clone() as TelnoniaTime;
            pulseBeforeShift = evnt.CircuitBehaviorTime.Clone() as TelnoniaTime;
            marginBeforeShift = eventControl.Margin;

            OnTimeShiftStart?.Invoke(evnt, e);
        }

        /// <summary>
        /// The bar was moved (DragWidth 0) or a pulse edge dragged (DragWidth > 0): the event gets
        /// the time and pulse length the bar now shows. With no args the shift was cancelled and
        /// the bar put back, so the times go back as well.
        /// </summary>
        private void EventControl_OnTimeShift(object sender, EventArgs e)
        {
            EventControl eventControl = sender as EventControl;
            TelnoniaEvent evnt = eventControl.ControlContent;

            if (e == null)
            {
                CopyTime(timeBeforeShift, evnt.Time);
                CopyTime(pulseBeforeShift, evnt.CircuitBehaviorTime);
                return;
            }

            // A relative date cannot be shifted: the bar stays where it was.
            if (evnt.DateType == enmDateType.RelativeDate)
            {
                eventControl.Margin = marginBeforeShift;
                OnError?.Invoke(evnt, null);
                return;
            }

            double width = grdEvents.ActualWidth;
            double start = Math.Min(MinutesPerDay - 1, Math.Round(eventControl.Margin.Left * MinutesPerDay / width));
            if ((e as EventConfigParam).DragWidth > 0)
            {
                double end = Math.Round((width - eventControl.Margin.Right) * MinutesPerDay / width);
                SetPulseLength(evnt.CircuitBehaviorTime, Math.Max(1, end - start));
            }
            SetTimeOfDay(evnt.Time, start);
        }

        /// <summary>
        /// The shift is over (at once, or after the host confirmed it): the event's dates are rebuilt
        /// from its new time, then the hosts record it and redraw. Args are null when time and pulse
        /// are as before the drag, so a plain click records no step.
        /// </summary>
        private void EventControl_OnTimeShiftEnd(EventControl eventControl)
        {
            TelnoniaEvent evnt = eventControl.ControlContent;
            evnt.InitializeResetDateTime(TelnoniaState.CurrentSettings.CurrentDate.Year);

            bool moved = !SameTime(timeBeforeShift, evnt.Time) || !SameTime(pulseBeforeShift, evnt.CircuitBehaviorTime);
            OnTimeShiftEnd?.Invoke(evnt, moved ? EventArgs.Empty : null);
            OnSizeChanged?.Invoke(evnt, EventArgs.Empty);
        }

        private void EventControl_OnTimeShiftConfirm(object sender, EventArgs e)
        {
            OnTimeShiftConfirm?.Invoke(sender, e);
        }

        private void EventControl_OnError(object sender, EventArgs e)
        {
            OnError?.Invoke(sender, e);
        }

        private void Child_OnEventEdit(object sender, EventArgs e)
        {
            OnEventEdit?.Invoke(sender, e);
        }

        private void WeekEventControl_OnDoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick?.Invoke(sender, e);
        }

        private void grdEvents_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            foreach (UIElement child in grdEvents.Children)
            {
                if (child is EventControl)
                    PlaceEvent(child as EventControl);
            }
        }

        /// <summary>
        /// Shows only the commands the host listens to; with none the menu stays closed.
        /// </summary>
        private void brdName_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            mnuEdit.Visibility = (OnItemEdit != null) ? Visibility.Visible : Visibility.Collapsed;
            mnuRemove.Visibility = (ShowConfirmation != null) ? Visibility.Visible : Visibility.Collapsed;
            if (OnItemEdit == null && ShowConfirmation == null)
                e.Handled = true;
        }

        private void mnuEdit_Click(object sender, RoutedEventArgs e)
        {
            OnItemEdit?.Invoke(controlContent, EventArgs.Empty);
        }

        /// <summary>
        /// Asks the zone to confirm taking this circuit out of it.
        /// </summary>
        private void mnuRemove_Click(object sender, RoutedEventArgs e)
        {
            ShowConfirmation?.Invoke(this, EventArgs.Empty);
        }

        private void lblName_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            dragStart = e.GetPosition(this);
        }

        private void lblName_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            dragStart = null;
        }

        /// <summary>
        /// Dragging the name of a row outside any zone carries its circuit to a ZoneControl.
        /// </summary>
        private void lblName_MouseMove(object sender, MouseEventArgs e)
        {
            if (!dragStart.HasValue || e.LeftButton != MouseButtonState.Pressed || zone != null || controlContent == null)
                return;

            Vector moved = e.GetPosition(this) - dragStart.Value;
            if (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;

            dragStart = null;
            DragDrop.DoDragDrop(this, new DataObject(typeof(TelnoniaCircuit), controlContent), DragDropEffects.Copy);
        }

        #endregion
    }
}

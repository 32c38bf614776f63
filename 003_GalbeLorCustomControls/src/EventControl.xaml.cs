using System;
using System.Text;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using GalbeLor.BL;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.Settings.State;
using GalbeLor.Basics.Enums;

namespace GalbeLor.CustomControls
{
    /// <summary>
    /// Interaction logic for EventControl.xaml
    /// </summary>
    public partial class EventControl : UserControl
    {
        #region Properties

        private TelnoniaEvent controlContent;
        private Brush controlBackColor;
        private HorizontalAlignment contentAlignment;
        /// <summary>
        /// Parent-grid X of the last processed mouse position; every move handler measures dX
        /// against it and then resets it, so each move applies only the increment since the
        /// previous one.
        /// </summary>
        double xStart = 0;
        bool controlCaptured = false;
        /// <summary>
        /// Margin captured when a whole-event or edge drag starts; CancelChanges restores it.
        /// </summary>
        Thickness beforeTimeShift;
        bool leftShiftCaptured = false;
        bool rightShiftCaptured = false;

        #endregion

        #region Ctor

        public EventControl()
        {
            InitializeComponent();

            ControlBackColor = TelnoniaState.AppSettings.EventBackColor;
        }

        #endregion

        #region Events

        public event EventHandler OnTimeShift;
        public event EventHandler OnTimeShiftEnd;
        public event EventHandler OnEventEdit;
        public event EventHandler OnTimeShiftConfirm;
        public event EventHandler OnTimeShiftStart;
        public event EventHandler OnError;


        #endregion

        #region Public Methods

        public TelnoniaEvent ControlContent
        {
            get
            {
                return controlContent;
            }
            set
            {
                controlContent = value;

                // The label text is rebuilt from Name on every assignment, so the "(ON)"/"(OFF)"
                // suffix never accumulates across repeated sets.
                lblContent.Text = controlContent.Name;

                // On/Off Behavior of the event
                if (controlContent.CircuitBehavior == enmOnOff.On)
                {
                    // A pulse that is on gets no suffix, so pulses are told apart by their drag
                    // handles, not by text.
                    if (controlContent.Pulse == enmPulse.FixedOn)
                        lblContent.Text += "(ON)";
                }
                else
                {
                    lblContent.Text += "(OFF)";
                }

                // Background Color of the Event
                switch (controlContent.EventFilter)
                {
                    case enmEventFilter.EventRegular:
                        ControlBackColor = TelnoniaState.AppSettings.EventBackColor;
                        break;

                    // Always show the event, even on a holiday
                    case enmEventFilter.EventActiveDuringHoliday:
                        // An event active during a holiday keeps the standard colour only when it carries an
                        // interval over into the current date and the previous day's holiday
                        // status is not Enabled; otherwise it takes the holiday colour.
                        if (controlContent.HasCarryOverIntervalForDay(TelnoniaState.CurrentSettings.CurrentDate) &&
                            TelnoniaHoliday.HolidayPriorityStatusOnDayOfInterest(TelnoniaState.CurrentSettings.CurrentDate.AddDays(-1),
                                TelnoniaState.CurrentSettings.HolidayList) != enmDayHolidayStatus.HolidayEnabled)
                        {
                            ControlBackColor = TelnoniaState.AppSettings.EventBackColor;

                        }
                        else
                        {
                            ControlBackColor = TelnoniaState.AppSettings.EventDuringHolidayBackColor;
                        }
                        break;

                    // Event is disabled
                    case enmEventFilter.EventDisabled:
                        ControlBackColor = TelnoniaState.AppSettings.DisabledEventBackColor;
                        break;

                    // Event is enabled but the holiday override is set to override it
                    case enmEventFilter.EventDuringHolidayDisabled:
                        ControlBackColor = TelnoniaState.AppSettings.EventDuringHolidayDisabledBackColor;
                        break;

                    default:
                        break;
                }

                // Checked after the filter switch so a disabled event always shows the disabled
                // colour, whatever its filter is.
                if (controlContent.EventState == enmEnableDisable.Disable)
                {
                    ControlBackColor = TelnoniaState.AppSettings.DisabledEventBackColor;
                }

                // Must run after controlContent is set because it reads CircuitBehavior and Pulse
                // from it.
                SetCircuitBehaviorLayout();


            }
        }

        public bool IsCurrentDayHoliday
        {
            get
            {

                // Matches only day and month, so a holiday date from any year counts for the
                // displayed date.
                bool isHoliday = false;

                foreach (TelnoniaHoliday h in TelnoniaState.CurrentSettings.HolidayList)
                {
                    foreach (DateTime d in h.HolidayDates)
                    {
                        // if the holday day and month is the same as the displayed date from control date
                        if (d.Day == TelnoniaState.CurrentSettings.CurrentDate.Day &&
                            d.Month == TelnoniaState.CurrentSettings.CurrentDate.Month)
                        {
                            isHoliday = true;
                            // This break leaves only the inner date loop; the outer loop keeps
                            // scanning the remaining holidays, which does not change the result.
                            break;
                        }
                    }
                }

                return isHoliday;
            }
        }

        /// <summary>
        /// Restores the pre-drag margin and raises OnTimeShift so listeners recompute times from
        /// the restored position. OnTimeShift must have a subscriber, or Invoke throws
        /// NullReferenceException.
        /// </summary>
        public void CancelChanges()
        {
            this.Margin = beforeTimeShift;
            // fire an event to update the timebase of the control
            OnTimeShift.Invoke(this, null);
        }

        public void TimeShiftEnd()
        {
            OnTimeShiftEnd.Invoke(null, null);
        }

        /// <summary>
        /// Returns the character count of the label text, not a pixel width.
        /// </summary>
        public double EventNameLength
        {
            get
            {
                return this.lblContent.Text.Length;
            }
        }



        #endregion

        #region Private Methods

        /// <summary>
        /// Drag handles show only for on-pulses; off events and plain on events can be moved only
        /// as a whole.
        /// </summary>
        private void SetCircuitBehaviorLayout()
        {
            if (controlContent.CircuitBehavior == enmOnOff.Off)
            {
                // if off, always hide the shift controls
                grdLeftShift.Visibility = Visibility.Collapsed;
                grdRightShift.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (controlContent.Pulse == enmPulse.FixedOn)
                {
                    // On non pulse type don't show the shift controls
                    grdLeftShift.Visibility = Visibility.Collapsed;
                    grdRightShift.Visibility = Visibility.Collapsed;
                }
                else
                {
                    grdLeftShift.Visibility = Visibility.Visible;
                    grdRightShift.Visibility = Visibility.Visible;
                }
            }
        }

        #endregion

        #region Properties

        public Brush ControlBackColor
        {
            get
            {
                return controlBackColor;
            }
            set
            {
                controlBackColor = value;
                rctglBackGround.Background = controlBackColor;
            }
        }

        public enmEventCapture Capture { get; set; }

        public HorizontalAlignment ContentAlignment
        {
            get
            {
                return contentAlignment;
            }

            set
            {
                contentAlignment = value;

                lblContent.HorizontalAlignment = contentAlignment;
            }
        }


        /// <summary>
        /// Compares only StartTime[0] and EndTime[0] by day of year. Different years with the same
        /// day number also count as the same day, and empty time lists throw.
        /// </summary>
        public bool IsSameDayEvent
        {
            get
            {
                // if we have a stop and and start on the same day of the year, this is a 
                // single day event that we need to allow to time shift
                return (controlContent != null &&
                        controlContent.StartTime[0].DayOfYear ==
                        controlContent.EndTime[0].DayOfYear);
            }
        }

        public bool IsPulseEvent
        {
            get
            {
                return (controlContent != null &&
                    controlContent.Pulse == enmPulse.PulseOn);
            }
        }


        #endregion


        private void UserControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A double-click opens the editor and does not start a drag, even though the first
            // click of the pair may already have begun one.
            if (e.ClickCount == 2)
                OnEventEdit.Invoke(ControlContent, null);
            else
            {
                if (IsSameDayEvent)
                {
                    // OnTimeShiftStart is raised before the baseline margin is stored, so
                    // subscribers see the margin from before the drag.
                    OnTimeShiftStart.Invoke(ControlContent, null);

                    // store the state if user cancels changes
                    beforeTimeShift = this.Margin;

                    // update the timebase of the control since the containers may 
                    // be windowed differently btw the PreviewMouseLeftButtonDown and MouseMove
                    xStart = e.MouseDevice.GetPosition(this.Parent as Grid).X;

                    controlCaptured = true;
                }
            }


        }

        private void UserControl_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (controlCaptured || leftShiftCaptured || rightShiftCaptured)
            {
                // The drag ends with either a confirm request or a final shift event, never both.
                // The flags are cleared afterwards in either case.
                if (TelnoniaState.AppSettings.TimeShiftConfirmNeeded)
                    OnTimeShiftConfirm.Invoke(this, null);
                else
                {
                    // update the timebase of the control
                    OnTimeShiftEnd.Invoke(ControlContent, null);
                }

                controlCaptured = false;
                leftShiftCaptured = false;
                rightShiftCaptured = false;
            }
        }

        private void UserControl_MouseMove(object sender, MouseEventArgs e)
        {
            Point p = e.MouseDevice.GetPosition(this.Parent as Grid);
            double dX = xStart - p.X;     // position diferential

            // free floating control
            if (controlCaptured)
            {
                // Dragging right gives a negative dX, which raises Left and lowers Right by the
                // same amount, so the width stays constant. Example: Left 100, Right 50, dX -10
                // gives Left 110, Right 40.
                double newEventLeftEdge = this.Margin.Left - dX;

                // We shouldn't be able to move an event to a negative time value
                if (ControlContent.TimeType == enmTimeType.ChronoTime)
                {
                    // A step that would push the left edge below zero is dropped, but xStart still
                    // advances, so the mouse and the control drift apart until the user drags
                    // back.
                    if (newEventLeftEdge >= 0)
                    {
                        this.Margin = new Thickness(newEventLeftEdge, this.Margin.Top, this.Margin.Right + dX, this.Margin.Bottom);
                        // DragWidth 0 tells the listener this is a whole-event move, not a
                        // stretch.
                        OnTimeShift.Invoke(this, new EventConfigParam() { DragWidth = 0 });

                    }
                }
                else
                    OnError.Invoke(ControlContent, null);

                // update the timebase of the control since the containers may 
                // be windowed differently btw the MouseMove events
                xStart = p.X;
            }
        }

        /// <summary>
        /// Leaving the control ends any drag as if the button were released, because the mouse is
        /// not captured and further moves would not arrive.
        /// </summary>
        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            if (controlCaptured || leftShiftCaptured || rightShiftCaptured)
            {
                if (TelnoniaState.AppSettings.TimeShiftConfirmNeeded)
                    OnTimeShiftConfirm.Invoke(this, null);
                else
                {
                    // update the timebase of the control
                    OnTimeShiftEnd.Invoke(ControlContent, null);
                }

                controlCaptured = false;
                leftShiftCaptured = false;
                rightShiftCaptured = false;
            }
        }

        private void Rectangle_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // pulse events can't be time shifted across days
            if (IsSameDayEvent && IsPulseEvent)
            {
                OnTimeShiftStart.Invoke(ControlContent, null);
                beforeTimeShift = this.Margin;
                controlCaptured = false;
                xStart = e.MouseDevice.GetPosition(this.Parent as Grid).X;
                // The sender identifies which edge is held; only one of the two flags can be true.
                leftShiftCaptured = (sender == grdLeftShift);
                rightShiftCaptured = (sender == grdRightShift);
            }
        }

        private void Rectangle_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // only shift single day pulse events for now
            if (IsPulseEvent && (leftShiftCaptured || rightShiftCaptured))
            {
                if (TelnoniaState.AppSettings.TimeShiftConfirmNeeded)
                    OnTimeShiftConfirm.Invoke(this, null);
                else
                {
                    // update the timebase of the control
                    OnTimeShiftEnd.Invoke(ControlContent, null);
                }

                leftShiftCaptured = false;
                rightShiftCaptured = false;
            }

        }

        private void Rectangle_MouseMove(object sender, MouseEventArgs e)
        {
            Point p = e.MouseDevice.GetPosition(this.Parent as Grid);
            double dX = xStart - p.X;     // position diferential

            // only shift single day pulse events for now
            if (IsPulseEvent)
            {
                if ((leftShiftCaptured || rightShiftCaptured)
                    && Math.Abs(dX) > 0)
                {
                    // We shouldn't be able to move an event to a negative time value
                    if (ControlContent.TimeType == enmTimeType.ChronoTime)
                    {
                        // we will send the drag distance back up to the container
                        // which will decide if it will let us time shift on off times
                        // (the right handle widens the bar when dragged right, dX < 0)
                        double dragWidth = rightShiftCaptured ? this.ActualWidth - dX : this.ActualWidth + dX;

                        // This guards the left edge for both handles, although the right handle
                        // changes only Margin.Right.
                        if ((this.Margin.Left - dX) >= 0)
                        {
                            // This simplifies to Margin.Right + dX >= 0, so the right edge is
                            // never pushed past the parent's right side.
                            if ((this.Parent as Grid).ActualWidth <= ((this.Margin.Right + dX) + (this.Parent as Grid).ActualWidth))
                            {

                                // sender will be a grid within this
                                if (leftShiftCaptured)
                                    this.Margin = new Thickness(this.Margin.Left - dX, this.Margin.Top,
                                        this.Margin.Right, this.Margin.Bottom);

                                // sender will be a grid within this
                                if (rightShiftCaptured)
                                    this.Margin = new Thickness(this.Margin.Left, this.Margin.Top,
                                        (this.Margin.Right + dX), this.Margin.Bottom);

                                // fire an event to update the timebase of the pulse
                                OnTimeShift.Invoke(this, new EventConfigParam() { DragWidth = dragWidth });
                            }
                        }
                    }
                    else
                        OnError.Invoke(ControlContent, null);

                    // Updated even when a step was rejected, so rejected movement is discarded
                    // rather than built up.
                    xStart = p.X;   // update the timebase of the control since the containers may be windowed 
                    // differently btw the MouseMove events
                }
            }
        }

        /// <summary>
        /// Displaying user the time hints for event border drugging.
        /// </summary>
        private void event_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            // This assumes controlContent is set; a tooltip opening before assignment throws.
            var eventCurrent = controlContent;
            var tips = new StringBuilder();

            if (eventCurrent.TimeType == enmTimeType.AstronomicTime)
            {
                if (eventCurrent.Time.TimeType == enmAstroTimeType.Sunrise)
                {
                    if (TelnoniaState.CurrentSettings.TimeFormat == enmTimeFormat.Hour12)
                        tips.AppendFormat("Sunrise Time: {0}{1}", eventCurrent.AstroBaseTime.ToShortTimeString(), Environment.NewLine);
                    else
                        tips.AppendFormat("Sunrise Time: {0}{1}", eventCurrent.AstroBaseTime.ToString("HH:mm"), Environment.NewLine);

                    tips.AppendFormat("Sunrise Adjust: {0}{1}", eventCurrent.AstroOffset.ToString(), Environment.NewLine);
                    tips.AppendFormat("Global Offset: {0}{1}", eventCurrent.GlobalAstroOffset.ToString(), Environment.NewLine);
                }
                else
                {
                    if (TelnoniaState.CurrentSettings.TimeFormat == enmTimeFormat.Hour12)
                        tips.AppendFormat("Sunset Time: {0}{1}", eventCurrent.AstroBaseTime.ToShortTimeString(), Environment.NewLine);
                    else
                        tips.AppendFormat("Sunset Time: {0}{1}", eventCurrent.AstroBaseTime.ToString("HH:mm"), Environment.NewLine);

                    tips.AppendFormat("Sunset Adjust: {0}{1}", eventCurrent.AstroOffset.ToString(), Environment.NewLine);
                    tips.AppendFormat("Global Offset: {0}{1}", eventCurrent.GlobalAstroOffset.ToString(), Environment.NewLine);
                }
            }
            else
            {
                if (TelnoniaState.CurrentSettings.TimeFormat == enmTimeFormat.Hour12)
                    tips.AppendFormat("Start Time: {0}{1}", eventCurrent.StartTime[eventCurrent.RenderIndex].ToShortTimeString(), Environment.NewLine);
                else
                    tips.AppendFormat("Start Time: {0}{1}", eventCurrent.StartTime[eventCurrent.RenderIndex].ToString("HH:mm"), Environment.NewLine);
            }

            if (eventCurrent.Pulse == enmPulse.PulseOn)
            {
                tips.AppendFormat("Pulse: {0}", eventCurrent.GetPulseDuration().ToString());
            }

            // The text goes to both the label and the grid, so hovering outside the text shows the
            // same details.
            lblContent.ToolTip = tips.ToString();
            grdMain.ToolTip = tips.ToString();
        }
    }
}

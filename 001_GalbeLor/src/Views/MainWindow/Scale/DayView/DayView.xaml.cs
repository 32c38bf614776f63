/*
 * Renders a one-day schedule view for the main window's current time switch. UserControl_PreLoaded
 * fills the scroll grid with one zone control per zone and one circuit control per in-use circuit.
 * Their events are either handled here, as time-shift undo mementos, drag-and-drop and size
 * refreshes, or re-raised through this control's own events. A static dispatcher timer fires near
 * each minute boundary and calls timer_expired on the main window's day view, which raises NextDay
 * and moves the red current-time line. Right-clicking lists the names of the holidays last
 * gathered by GetHolidays, and picking one raises ClickOnHolidayName.
 */
using GalbeLor.BL;
using GalbeLor.Common;
using GalbeLor.Models;
using GalbeLor.Models.Settings.State;
using GalbeLor.Models.UndoRedo;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace GalbeLor.Views.MainWindow.Scale.DayView
{
    /// <summary>
    /// Interaction logic for DayView.xaml
    /// </summary>
    public partial class DayView : UserControl
    {
        /// <summary>
        /// Static, so every DayView shares one timer, and its tick always goes to the main window's
        /// dayView instance rather than to the instance that started it.
        /// </summary>
        public static System.Windows.Threading.DispatcherTimer tmrCurrentTimer = new System.Windows.Threading.DispatcherTimer();
        /// <summary>
        /// Set while timer_expired runs, so a tick or resize that arrives during a run returns at
        /// once instead of running it a second time.
        /// </summary>
        static private bool tmrCurrentTimer_Tick_is_working = false;
        public CustomControls.CircuitControl circuit = new CustomControls.CircuitControl();
        /// <summary>
        /// Holds only the last zone control created by UserControl_PreLoaded; the grid children are
        /// the full set.
        /// </summary>
        private CustomControls.ZoneControl zone = null;
        private static object timerLock = new Object();
        public Models.TelnoniaTimeSwitch its = null;
        public static bool tmrCurrentTimer_isStarted = false;
        /// <summary>
        /// Stops UserControl_PreLoaded from clearing and rebuilding the zone and circuit controls a
        /// second time.
        /// </summary>
        public bool UserControl_is_PreLoaded = false;
        public bool UserControl_Loaded_is_working = false;
        public bool UserControl_is_Loaded = false;

        /// <summary>
        /// Memento opened by circuit_OnTimeShiftStart and completed and pushed by
        /// circuit_OnTimeShiftEnd, so the two calls must come in that order.
        /// </summary>
        private Models.UndoRedo.UpdateEventHolidayMemento update = null;
        private DateTime currentdate;
        public MainWindow mW;

        public void Refresh() {
            // Queues the status update on this control's dispatcher at Normal priority, so callers
            // on other threads can use it, and the work runs later rather than inside the call.
            this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                new System.Windows.Threading.DispatcherOperationCallback(delegate
                {
                    _circuit_update();
                    return null;
                }), null);
        }

        public void _circuit_update() {
            // Walks every child of the scroll grid, which holds only the controls added by
            // UserControl_PreLoaded.
            for (int i = 0; i < grdScroller.Children.Count; i++) {
                if (this.grdScroller.Children[i] is CustomControls.CircuitControl) {
                    ((CustomControls.CircuitControl)grdScroller.Children[i])._set_status();
                }
                if (this.grdScroller.Children[i] is CustomControls.ZoneControl) {
                    // Disabled circuits are always reset to Unselected, as the week view does; for
                    // enabled ones the selection state is written back to itself.
                    foreach (Models.TelnoniaCircuit item in ((CustomControls.ZoneControl)grdScroller.Children[i]).ControlContent.Circuits) {
                        if (item.State == Models.Enums.enmEnableDisable.Disable) {
                            item.SelectionState = Models.Enums.enmSelection.Unselected;
                        } else {
                            item.SelectionState = item.SelectionState;
                        }
                    }
                }
            }
        }

        public DayView()
        {
            UserControl_is_PreLoaded = false;
            UserControl_Loaded_is_working = false;
            UserControl_is_Loaded = false;
            InitializeComponent();
            this.SizeChanged += new SizeChangedEventHandler(UserControl_SizeChanged);

        }
        /// <summary>
        /// Sets up the shared timer once per process, before the first DayView is created.
        /// </summary>
        static DayView()
        {
            // Aligns the first tick to the next whole minute: at 10:15:42 the interval is 60 - 42
            // = 18 seconds.
            tmrCurrentTimer.Interval = TimeSpan.FromSeconds(60) - TimeSpan.FromSeconds(DateTime.Now.Second);
            tmrCurrentTimer.Tick += (a, c) =>
            {
                tmrCurrentTimer_Tick();
            };
            tmrCurrentTimer_Tick_is_working = false;
            timerLock = new Object();
        }

        public void SetCurrentTime(DateTime dt)
        {
        }
        /// <summary>
        /// Places the red current-time line over the sun-light control's hour columns, but only
        /// when dt falls on the date currently selected in the settings; otherwise the line is
        /// hidden.
        /// </summary>
        public void SetLocalSystemTime(DateTime dt)
        {
            Double minutes = 0.00;
            // The 148-wide left column in the XAML plus the sun-light control's 9 px margin before
            // its hour columns, so the red line is positioned from the left edge of the control.
            double mar = 148d + 9d;
            // Columns are named from hr1, so hour 0 maps to hr1 and hour 23 maps to hr24.
            int hour = dt.Hour + 1;
            if (dt.Day == TelnoniaState.CurrentSettings.CurrentDate.Day && dt.Month == TelnoniaState.CurrentSettings.CurrentDate.Month && dt.Year == TelnoniaState.CurrentSettings.CurrentDate.Year)
            {
                ColumnDefinition cl = this.dayTimeSunLightControl1.FindName("hr" + hour.ToString()) as ColumnDefinition;
                grdSystemTime.Visibility = Visibility.Visible;
                // Converts the minute into a share of that hour's column: with a 40 px column at
                // minute 30, the line sits 30 * 40 / 60 = 20 px into it.
                minutes = (dt.Minute * cl.ActualWidth) / 60.00;
                grdSystemTime.Margin = new Thickness(cl.Offset + minutes + mar, grdSystemTime.Margin.Top, grdSystemTime.Margin.Right, grdSystemTime.Margin.Bottom);
            }
            else
            {
                grdSystemTime.Visibility = Visibility.Hidden;
            }
            DataLog.Trace("SetRemoteTime(DateTime dt)");
        }
        private bool isHoliday;
        public bool IsHoliday
        {
            get
            {
                return isHoliday;
            }
            set
            {
                isHoliday = value;
            }
        }
        /// <summary>
        /// Uses the holiday colours only when the day is flagged as a holiday and a holiday is
        /// given; the enabled and disabled states get different brushes, and every other case
        /// resets to white.
        /// </summary>
        public void SetDayBackColor(TelnoniaHoliday value)
        {
            if (IsHoliday && value != null)
            {
                if (value.HolidayState == Models.Enums.enmEnableDisable.Enable)
                    grdRight.Background = TelnoniaState.AppSettings.HolidayBackColor;
                else
                    grdRight.Background = TelnoniaState.AppSettings.HolidayDisabledBackColor;
            }
            else
            {
                grdRight.Background = Brushes.White;
            }
        }
        /// <summary>
        /// Builds the child controls without starting the timer; it does nothing until the control
        /// has a parent, and only once until the flag is cleared.
        /// </summary>
        public void UserControl_PreLoaded()
        {
            if(Parent == null) {
                DataLog.Trace("DayView Control NO PARENT WINDOW - DO NOT LOAD!");
                return;
            }
            if(UserControl_is_PreLoaded) {
                DataLog.Trace("DayView Control PRELOADED ALREADY");
                return;
            }
            UserControl_is_Loaded = false;
            UserControl_is_PreLoaded = true;
            DataLog.Trace("DayView Control PRELOAD - CREATE zones and Ckts Controls");
            dayTimeSunLightControl1.DisplayedDateFormat = TelnoniaState.CurrentSettings.TimeFormat;

            // Clears the grid first so that rebuilding never leaves duplicate controls.
            this.grdScroller.Children.Clear();
            // A local taken from the application's main window, not the mW field.
            MainWindow mW = Application.Current.MainWindow as MainWindow;
            foreach (Models.TelnoniaZone zoneContent in mW.CurrentTimeSwitch.Zones) {
                zone = new CustomControls.ZoneControl(mW.CurrentTimeSwitch.Circuits);
                zone.ControlContent = zoneContent;
                zone.OnCircuitDelete += new System.EventHandler(mW.znCtrl_OnCircuitDelete);
                zone.ShowConfirmation += new System.EventHandler(this.zone_ShowConfirmation);
                zone.OnZoneEdit += new System.EventHandler(this.zone_OnZoneEdit);
                zone.OnZoneDelete += new System.EventHandler(this.zone_OnZoneDelete);
                zone.OnDragAndDrop += new System.EventHandler(this.zone_OnDragAndDrop);
                zone.OnSizeChanged += new System.EventHandler(this.circuit_OnSizeChanged);
                zone.OnTimeShiftConfirm += new System.EventHandler(this.circuit_OnTimeShiftConfirm);
                zone.OnError += new System.EventHandler(this.circuit_OnError);
                // HOLIDAY LISTENERS:
                zone.OnTimeShiftStart += new System.EventHandler(this.circuit_OnTimeShiftStart);
                zone.OnEventEdit += new System.EventHandler(this.circuit_OnEventEdit);
                zone.OnTimeShiftEnd += new System.EventHandler(this.circuit_OnTimeShiftEnd);
                this.grdScroller.Children.Add(zone);
            }
            foreach (Models.TelnoniaCircuit ckt in mW.CurrentTimeSwitch.Circuits) {
                // Circuits that are not in use get no control in the day view.
                if (!ckt.IsInUse) continue;
                circuit = new CustomControls.CircuitControl();
                circuit.ControlContent = ckt;
                circuit.OnItemEdit += new System.EventHandler(this.circuit_OnItemEdit);
                circuit.OnSizeChanged += new System.EventHandler(this.circuit_OnSizeChanged);
                circuit.OnTimeShiftConfirm += new System.EventHandler(this.circuit_OnTimeShiftConfirm);
                // HOLIDAY LISTENERS:
                circuit.OnEventEdit += new System.EventHandler(this.circuit_OnEventEdit);
                circuit.OnError += new System.EventHandler(this.circuit_OnError);
                circuit.OnTimeShiftStart += new System.EventHandler(this.circuit_OnTimeShiftStart);
                circuit.OnTimeShiftEnd += new System.EventHandler(this.circuit_OnTimeShiftEnd);
                this.grdScroller.Children.Add(circuit);
            }
        }


        /// <summary>
        /// Also called directly with null arguments by zone_OnDragAndDrop to redisplay after a
        /// change. On first load it asks the main window to show the day scale and then restarts
        /// the shared timer; if already loaded it only re-shows the event and holiday list and
        /// leaves the timer alone.
        /// </summary>
        public void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if(Parent == null) return;

            DataLog.Trace("DAYVIEW UserControl_Loaded");
            // The busy check is taken under the shared lock so that overlapping calls return
            // early.
            lock (timerLock) {
                if(UserControl_Loaded_is_working) return;
            }
            UserControl_Loaded_is_working = true;
            if(!UserControl_is_PreLoaded) {
                UserControl_PreLoaded();
            }
            MainWindow mW = System.Windows.Application.Current.MainWindow as MainWindow;

            DateTime dtDateTime = mW.GetTimeSwitchDateTime(mW.CurrentTimeSwitch);
            SetCurrentTime(dtDateTime);
            // Places the red line from the local clock right away instead of waiting for the first
            // tick.
            SetLocalSystemTime(DateTime.Now);
            if(!UserControl_is_Loaded) {
                DataLog.Trace("DayView Control Load: imgDayScale_MouseLeftButtonDown() CALL");
                mW.ShowDayScale_View();
                lock(timerLock) {
                    UserControl_Loaded_is_working = false;
                }
            } else {
                DataLog.Trace("DayView Control ALREADY LOADED??");
                mW.ReShowEventHolidayList();
                lock(timerLock) {
                    UserControl_Loaded_is_working = false;
                }
                return;
            }

            lock(timerLock) {
                // Stops a running timer before starting it again, which restarts its countdown
                // from the current interval.
                if(tmrCurrentTimer_isStarted) {
                    DataLog.Trace("DayView Control STOP TIMER");
                    tmrCurrentTimer.Stop();
                }
                tmrCurrentTimer_isStarted = true;
                tmrCurrentTimer.Start();
            }
            DataLog.Trace("DayView Control START TIMER");
         }


        /// <summary>
        /// Completes the memento with the shifted event or holiday and registers it with the undo
        /// manager; it is skipped when e is null.
        /// </summary>
        public void circuit_OnTimeShiftEnd(object sender, EventArgs e)
        {
            if (e != null)
            {
                update.UpdatedEventHolidayMemento(sender as TelnoniaEventHoliday);
                UndoRedoManager.Do(update);
                update = null;
            }
        }
        public void circuit_OnTimeShiftStart(object sender, EventArgs e)
        {
            MainWindow mW = this.Parent.FindAncestor<MainWindow>();
            // Records the item's index and a clone of its state before the shift, so that undo can
            // restore it.
            update = new UpdateEventHolidayMemento(mW.GetEventHolidayIndex(sender as TelnoniaEventHoliday),
                (sender as TelnoniaEventHoliday).Clone() as TelnoniaEventHoliday);
        }


        /// <summary>
        /// The forwarding handlers below call Invoke directly, so a handler must be attached to
        /// each of these events before the children raise them.
        /// </summary>
        public event EventHandler OnError;
        private void circuit_OnError(object sender, EventArgs e)
        {
            // Forwards errors from any zone or circuit control, with the event arguments dropped.
            OnError.Invoke(sender, null);
        }


        public event EventHandler OnEventEdit;
        private void circuit_OnEventEdit(object sender, EventArgs e)
        {
            OnEventEdit.Invoke(sender, null);
        }

        public event EventHandler OnTimeShiftConfirm;
        private void circuit_OnTimeShiftConfirm(object sender, EventArgs e)
        {
            OnTimeShiftConfirm.Invoke(sender, e);
        }

        /// <summary>
        /// After a child resizes, the main window re-shows the day's events and rebuilds its event
        /// and holiday container so that the items line up again.
        /// </summary>
        public void circuit_OnSizeChanged(object sender, EventArgs e)
        {
            MainWindow mW = this.Parent.FindAncestor<MainWindow>();
            mW.ReShowDayEvents();
            mW.eventHolidayContainerControl1.ClearEvents();
            mW.eventHolidayContainerControl1.RefreshItems();
        }

        /// <summary>
        /// Finds the zone model whose control received the drop, by position in the time switch's
        /// zone list, adds the dragged circuit to it, and redisplays the view.
        /// </summary>
        public void zone_OnDragAndDrop(object sender, EventArgs e)
        {
            MainWindow mW = this.Parent.FindAncestor<MainWindow>();
            CustomControls.ZoneControl zn = sender as CustomControls.ZoneControl;
            int index = 0;
            foreach (TelnoniaZone zoneContent in mW.CurrentTimeSwitch.Zones) {
                if (zn.ControlContent.Equals(zoneContent)) {
                    mW.CurrentTimeSwitch.Zones[index].Circuits.Add(zn.DraggedCircuit);
                    UserControl_Loaded(null, null);
                }
                index++;
            }
        }

        public event EventHandler OnZoneDelete;
        private void zone_OnZoneDelete(object sender, EventArgs e)
        {
            OnZoneDelete.Invoke(sender, null);
        }

        public event EventHandler OnZoneEdit;
        private void zone_OnZoneEdit(object sender, EventArgs e)
        {
            OnZoneEdit.Invoke(sender, null);
        }

        public event EventHandler ShowConfirmation;

        public event EventHandler OnCircuitEdit;
        public void circuit_OnItemEdit(object sender, EventArgs e)
        {
            OnCircuitEdit.Invoke(sender, null);
        }

        public void zone_ShowConfirmation(object sender, EventArgs e)
        {
            ShowConfirmation.Invoke(sender, e);
        }

        /// <summary>
        /// The first layout pass has a previous width of 0 and is ignored. Later resizes re-show
        /// the day events and re-place the red line.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.PreviousSize.Width > 0)
            {
                MainWindow mW = this.Parent.FindAncestor<MainWindow>();
                UserControl_is_Loaded = false;
                mW.ReShowDayEvents();
                timer_expired();
            }
        }



        public event EventHandler NextDay;



        /// <summary>
        /// Resets the interval on every tick so that the next tick lands on a minute boundary
        /// again: a tick at second 3 sets 57 seconds.
        /// </summary>
        private static void tmrCurrentTimer_Tick() {
            lock(timerLock) {
                if(tmrCurrentTimer_Tick_is_working)return;
            }
            tmrCurrentTimer.Interval = TimeSpan.FromSeconds(60) - TimeSpan.FromSeconds(DateTime.Now.Second);
            MainWindow mW = System.Windows.Application.Current.MainWindow as MainWindow;
            // Does nothing while there is no MainWindow.
            if (mW != null) mW.dayView.timer_expired();
        }
        /// <summary>
        /// Raises NextDay only when a handler is attached.
        /// </summary>
        protected virtual void OnNextDay(object sender, EventArgs e)
        {
            EventHandler handler = NextDay;
            if(handler != null) {
                handler(sender, e);
            }
        }
        /// <summary>
        /// Local time of the previous timer_expired run, used to measure how far the clock moved
        /// between runs.
        /// </summary>
        DateTime? startDateTime = null;

        /// <summary>
        /// Runs once per timer tick and after resizes. It raises NextDay with the minute of the day
        /// and re-places the red line, under the shared busy flag.
        /// </summary>
        private void timer_expired() {
            lock(timerLock) {
                if(tmrCurrentTimer_Tick_is_working) return;
                tmrCurrentTimer_Tick_is_working = true;
            }
            Models.TelnoniaTimeSwitch ts = null;
            // Within the first five seconds of a minute the tick's own interval is kept; later
            // than that, the timer is realigned to the next boundary.
            if(DateTime.Now.Second > 5) {
                tmrCurrentTimer.Interval = TimeSpan.FromSeconds(60) - TimeSpan.FromSeconds(DateTime.Now.Second);
            }
            try
            {
                // Uses the mW field; while it is null, or reading the switch throws, ts stays null
                // and only the busy flag is reset.
                if (mW != null) ts = mW.CurrentTimeSwitch;
            }
            catch
            {
                ts = null;
            }
            if (ts != null)
            {
                // A 12-hour hour is formatted as " h" with the space removed afterwards, since a
                // single-character string such as "h" would be read as a standard .NET format
                // rather than a custom one.
                string hour = string.IsNullOrEmpty(ts.Time.AM) ? DateTime.Now.ToString("HH") : DateTime.Now.ToString(" h").Replace(" ", "");
                string min = DateTime.Now.ToString("mm");

                // The first run seeds the previous time from the time switch's own date and time.
                if (!startDateTime.HasValue) startDateTime = mW.GetTimeSwitchDateTime(ts);

                var dtNow = DateTime.Now;
                var tsSpan = dtNow - startDateTime.Value;

                startDateTime = dtNow;

                // Convert.ToInt32 rounds to the nearest integer and sends halves to the even
                // number: at 13:45:30 the 825.5 minutes become 826.
                var minutes = Convert.ToInt32(dtNow.TimeOfDay.TotalMinutes);
                // The minute count is passed as the sender, not as event data.
                OnNextDay(minutes, new EventArgs());


                string wkhour;
                string wkmin;

                DateTime dt = mW.GetTimeSwitchDateTime(ts);

                // Moves the switch time forward by the local time elapsed since the previous run.
                dt += tsSpan;

                wkhour = string.IsNullOrEmpty(ts.Time.AM) ? dt.ToString("HH") : dt.ToString(" h").Replace(" ", "");
                wkmin = dt.ToString("mm");


                SetCurrentTime(dt);
                SetLocalSystemTime(DateTime.Now);
            }
            // Clears the busy flag so that the next tick or resize can run again.
            lock (timerLock)
            {
                tmrCurrentTimer_Tick_is_working = false;
            }
        }



        public event EventHandler OnCircuitDuplicateError;
        public void circuit_OnCircuitDuplicateError(object sender, EventArgs e)
        {
            OnCircuitDuplicateError?.Invoke(sender, e);
        }

        /// <summary>
        /// Shows the main grid's context menu only when the click came from the right-hand day
        /// grid.
        /// </summary>
        public void ShowListOfHolidays(Object sender)
        {
            Grid senderControl = sender as Grid;
            if (senderControl.Name == nameof(grdRight))
            {
                this.grdMain.ContextMenu.Visibility = Visibility.Visible;                
            }
        }

        public List<TelnoniaHoliday> holidaylist= new List<TelnoniaHoliday>();
        /// <summary>
        /// Replaces holidaylist with those holidays that fall on the given day; that list feeds the
        /// right-click menu and the click handler below. An impossible date makes the DateTime
        /// constructor throw.
        /// </summary>
        public void GetHolidays(List<TelnoniaHoliday> holidays,int year,int month, int day)
        {
            holidaylist.Clear();
            DateTime date_time = new DateTime(year, month, day);
            for (int i=0;i<holidays.Count; i++)
            {
                if (holidays[i].IsDayHoliday(date_time))
                {
                    holidaylist.Add(holidays[i]);
                }
            }
         }

        public EventHandler ClickOnHolidayName;
     
        /// <summary>
        /// Builds a new menu on every right-click, with one item per holiday name. A hidden empty
        /// menu is used when the list is empty or the pointer is in the left 180 px or the top 30
        /// px of this control.
        /// </summary>
        private void grdMain_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            ContextMenu noItems = new ContextMenu();
            noItems.Visibility = Visibility.Hidden;
            ContextMenu cm = new ContextMenu();
            cm.Background = Brushes.White;
            cm.VerticalAlignment = VerticalAlignment.Stretch;
            cm.HorizontalAlignment = HorizontalAlignment.Stretch;
            cm.Items.Clear();
            for (int i = 0; i < holidaylist.Count; i++)
            {
                MenuItem holidayItem = new MenuItem();
                holidayItem.Header = holidaylist[i].Name;
                holidayItem.Click += holidayItem_Click;
                cm.Items.Add(holidayItem);
            }

            Point p = Mouse.GetPosition(this);
            if (p.X< 180 || p.Y < 30)
            {
                this.grdMain.ContextMenu = noItems;
            }
            else
            {
                if (cm.Items.Count > 0)
                {
                    this.grdMain.ContextMenu = cm;
                }
                else
                {
                    this.grdMain.ContextMenu = noItems;
                }
            }            
        }

        /// <summary>
        /// Finds holidays by their displayed name, so two holidays that share a name each raise
        /// ClickOnHolidayName. The handler is a public delegate field, not an event, and must be
        /// set before a menu item is clicked.
        /// </summary>
        private void holidayItem_Click(object sender, RoutedEventArgs e)
        {
            for(int i=0; i< holidaylist.Count; i++)
            {
                if (holidaylist[i].Name == (string)(sender as MenuItem).Header)
                {
                    ClickOnHolidayName(holidaylist[i], new EventArgs());
                }
            }
        }

    }
}

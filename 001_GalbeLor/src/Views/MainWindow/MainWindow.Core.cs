using GalbeLor.BL;
using GalbeLor.CustomControls;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.Settings.State;
using GalbeLor.Models.UndoRedo;
using GalbeLor.Views.MainWindow.Scale.DayView;
using GalbeLor.Views.MainWindow.Scale.DefaultView;
using GalbeLor.Views.MainWindow.Scale.MonthView;
using GalbeLor.Views.MainWindow.Scale.WeekView;
using GalbeLor.Views.MainWindow.Scale.YearView;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace GalbeLor.Views.MainWindow
{
    public partial class MainWindow
    {
        #region Fields

        private static readonly Logger _log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// A switch has 16 circuits and at most 16 zones; the in-use and enabled masks have one bit
        /// per circuit.
        /// </summary>
        public const int MAX_CIRCUITS = 16;

        public DayView dayView;
        public WeekView weekView;
        public MonthView monthView;
        public YearView yearView;
        public DefaultView defaultView;

        /// <summary>
        /// One day view per time switch, at the same index as the switch in AllTimeSwitches.
        /// </summary>
        public List<DayView> ExistingDayViews = new List<DayView>();

        /// <summary>
        /// The event or holiday waiting for the delete confirmation popup.
        /// </summary>
        public object EventToDelete;
        public object HolidayToDelete;

        /// <summary>
        /// The popup to go back to when a nested popup or a delete confirmation closes.
        /// </summary>
        public object mPreviousPopup;

        /// <summary>
        /// Cleared by the password popup so the connection button it re-raises runs its command.
        /// </summary>
        public bool ask4Password = true;

        private UpdateEventHolidayMemento update;
        private string NVDfileName;
        private bool? envOpened;
        private bool firstTime = true;
        private bool is12HandChanged;
        private bool is24HandChanged;
        private string lastStatusMessage;
        private string saved_port;
        private bool doNotPropagate_CfgControls_Change;
        private bool dayViewRefresh;

        /// <summary>
        /// Images of the Reverse button: shown while the scale is on today, and otherwise.
        /// </summary>
        private ImageSource btnbigBitMap = new BitmapImage(new Uri("pack://application:,,,/GalbeLor;component/Images/BtnBig.png"));
        private ImageSource btnbigactiveBitMap = new BitmapImage(new Uri("pack://application:,,,/GalbeLor;component/Images/BtnBigActive.png"));

        #endregion

        public MainWindow()
        {
            InitializeComponent();

            dayView = new DayView();
            weekView = new WeekView();
            monthView = new MonthView();
            yearView = new YearView();
            defaultView = new DefaultView();
            ccScale.Content = defaultView;

            for (int minutes = 0; minutes <= 120; minutes++)
            {
                cmbBxSunRise2.Items.Add(new ComboBoxItem { Content = minutes.ToString() });
                cmbBxSunSet2.Items.Add(new ComboBoxItem { Content = minutes.ToString() });
            }

            quadaDorListBox1.OnItemDelete += (sender, e) => quadaDorListBox1_OnItemDelete();
            yearView.DoubleClick += yearView_DoubleClick;
            searchControl1.Search += (sender, e) => UpdateEventHolidayList();
            rctgClose.MouseLeftButtonDown += (sender, e) => rctgClose_MouseLeftButtonDown();
            rctgMaximize.MouseLeftButtonDown += (sender, e) => rctgMaximize_MouseLeftButtonDown();
            rctgMinimize.MouseLeftButtonDown += (sender, e) => rctgMinimize_MouseLeftButtonDown();

            mnuiConfirmTimeShift.IsChecked = TelnoniaState.AppSettings.TimeShiftConfirmNeeded;
            UpdateColorScheme(false);

            CurrentToolBoxTimeSwitch = null;
            AllTimeSwitches = allTimeSwitches;
            LoadLastEnvironment();
            Environment_Menu_Load();
            TimeSwitch_Menu_Load();
        }

        #region Properties

        private TelnoniaTimeSwitches allTimeSwitches = new TelnoniaTimeSwitches();
        /// <summary>
        /// Never null. Setting it also hands the list to the time switch list and to DataManager,
        /// which saves it on an unhandled exception.
        /// </summary>
        public TelnoniaTimeSwitches AllTimeSwitches
        {
            get { return allTimeSwitches; }
            set
            {
                allTimeSwitches = value ?? new TelnoniaTimeSwitches();
                quadaDorListBox1.TimeSwitches = allTimeSwitches;
                DataManager.allTimeSwitches = allTimeSwitches;
            }
        }

        private TelnoniaTimeSwitch currentTimeSwitch;
        /// <summary>
        /// The switch the scales, the popups and the commands work on. Setting it points the shared
        /// settings at its circuits, zones and holidays; a different switch also starts a new undo
        /// history over its events and holidays.
        /// </summary>
        public TelnoniaTimeSwitch CurrentTimeSwitch
        {
            get { return currentTimeSwitch; }
            set
            {
                bool changed = value != currentTimeSwitch;
                currentTimeSwitch = value;
                if (value != null)
                {
                    TelnoniaState.CurrentSettings.CircuitList = new List<TelnoniaCircuit>(value.Circuits);
                    TelnoniaState.CurrentSettings.ZoneList = value.Zones;
                    TelnoniaState.CurrentSettings.HolidayList = value.GetAllHolidays();
                    if (changed)
                        UndoRedoManager.InitializeManager(value.EventHolidayList);
                }
                else
                {
                    TelnoniaState.CurrentSettings.CircuitList = null;
                    TelnoniaState.CurrentSettings.ZoneList = null;
                    TelnoniaState.CurrentSettings.HolidayList = null;
                    UndoRedoManager.DeinitializeManager();
                }
            }
        }

        private int currentTimeSwitchIndex = -1;
        /// <summary>
        /// Index of CurrentTimeSwitch in AllTimeSwitches, -1 when there is none. Setting it to a
        /// switch's index makes that switch CurrentTimeSwitch at once, so the toolbox handlers that
        /// run when the switch is shown write into it.
        /// </summary>
        public int CurrentTimeSwitchIndex
        {
            get { return currentTimeSwitchIndex; }
            set
            {
                currentTimeSwitchIndex = value;
                if (value >= 0 && value < AllTimeSwitches.Count)
                    CurrentTimeSwitch = AllTimeSwitches[value];
            }
        }

        /// <summary>
        /// Set after a setting that moves sunrise, sunset or the outputs changed. The shown scale
        /// is drawn again once the current handler has finished, however often it was set.
        /// </summary>
        public bool DayView_Refresh
        {
            get { return dayViewRefresh; }
            set
            {
                if (value && !dayViewRefresh)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
                    {
                        dayViewRefresh = false;
                        RefreshScales();
                    }));
                }
                dayViewRefresh = value;
            }
        }

        /// <summary>
        /// The current switch's flag. Setting it makes the day view build its zone and circuit
        /// rows again the next time it loads.
        /// </summary>
        public bool DayView_DirtyBit
        {
            get { return CurrentTimeSwitch != null && CurrentTimeSwitch.DayView_DirtyBit; }
            set
            {
                if (CurrentTimeSwitch != null)
                    CurrentTimeSwitch.DayView_DirtyBit = value;
                if (value && dayView != null)
                    dayView.UserControl_is_PreLoaded = false;
            }
        }

        /// <summary>
        /// True while the current switch's command runs.
        /// </summary>
        public bool IsCurrentLocked
        {
            get { return IsLocked(CurrentTimeSwitch); }
        }

        /// <summary>
        /// True while a command runs on any switch.
        /// </summary>
        public bool HasCommunicationLocked
        {
            get { return AllTimeSwitches.Any(IsLocked); }
        }

        public bool IsPopupActive
        {
            get { return grdPopUp.Visibility == Visibility.Visible; }
        }

        private static bool IsLocked(TelnoniaTimeSwitch timeSwitch)
        {
            TimeSwitchCommand command = timeSwitch == null ? null : timeSwitch.Command as TimeSwitchCommand;
            return command != null && command.Active;
        }

        #endregion

        #region Start

        /// <summary>
        /// Loads the environment saved when the program last closed, or else the time switches
        /// saved under AppData. Neither is there on a first run.
        /// </summary>
        private void LoadLastEnvironment()
        {
            string folder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "GalbeLor");
            string path = Path.Combine(folder, TelnoniaState.AppSettings.AppLastEnvironment ?? string.Empty);
            if (!string.IsNullOrEmpty(TelnoniaState.AppSettings.AppLastEnvironment) && File.Exists(path))
                LoadEnvironment(path);
            else
                LoadEnvironment(DataManager.LoadTimeSwitches());
        }

        /// <summary>
        /// Creates one day view per switch, wired as the first selection wires its day view.
        /// </summary>
        private void CreateDayViews(TelnoniaTimeSwitches timeSwitches)
        {
            foreach (TelnoniaTimeSwitch timeSwitch in timeSwitches)
            {
                DayView view = new DayView();
                view.mW = this;
                view.ClickOnHolidayName += dayview_ClickOnHolidayName;
                view.NextDay += dayView_NextDay;
                view.OnCircuitEdit += dayView_OnCircuitEdit;
                view.ShowConfirmation += dayView_ShowConfirmation;
                view.OnZoneEdit += dayView_OnZoneEdit;
                view.OnZoneDelete += dayView_OnZoneDelete;
                view.OnTimeShiftConfirm += dayView_OnTimeShiftConfirm;
                view.OnEventEdit += eventHolidayContainerControl1_EditItem;
                view.OnError += dayView_OnError;
                view.dayTimeSunLightControl1.DisplayedDateFormat = Basics.Enums.enmTimeFormat.Hour24;
                ExistingDayViews.Add(view);
            }
        }

        /// <summary>
        /// Shows the day scale. Raised again after a switch change or a double-click in the week
        /// view, so the day view is rebuilt for the current switch.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            imgDayScale_MouseLeftButtonDown(imgDayScale, null);
        }

        /// <summary>
        /// Shows today's date in the header of the scales tab.
        /// </summary>
        public void lblTabDate_Loaded(object sender, RoutedEventArgs e)
        {
            lblTabDate.Content = DateTime.Now.ToShortDateString();
        }

        #endregion

        #region Scales

        /// <summary>
        /// Draws again the scale that is shown; any other content gives the day scale.
        /// </summary>
        public void RefreshScales()
        {
            if (ccScale.Content is WeekView)
                imgWeekScale_MouseLeftButtonDown(imgWeekScale, null);
            else if (ccScale.Content is MonthView)
                imgMonthScale_MouseLeftButtonDown(imgMonthScale, null);
            else if (ccScale.Content is YearView)
                imgYearScale_MouseLeftButtonDown(imgYearScale, null);
            else
                imgDayScale_MouseLeftButtonDown(imgDayScale, null);
        }

        private void Previous_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MoveCurrentDate(-1);
        }

        private void Next_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            MoveCurrentDate(1);
        }

        private void Reverse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TelnoniaState.CurrentSettings.CurrentDate = DateTime.Now;
            RefreshScales();
        }

        /// <summary>
        /// Moves the shown date by steps of the shown scale: days, weeks, months or years.
        /// </summary>
        private void MoveCurrentDate(int steps)
        {
            DateTime date = TelnoniaState.CurrentSettings.CurrentDate;
            if (ccScale.Content is WeekView)
                date = date.AddDays(7 * steps);
            else if (ccScale.Content is MonthView)
                date = date.AddMonths(steps);
            else if (ccScale.Content is YearView)
                date = date.AddYears(steps);
            else
                date = date.AddDays(steps);
            TelnoniaState.CurrentSettings.CurrentDate = date;
            RefreshScales();
        }

        /// <summary>
        /// A month double-clicked in the year view is shown in the month view.
        /// </summary>
        private void yearView_DoubleClick(object sender, EventArgs e)
        {
            DateTime date = TelnoniaState.CurrentSettings.CurrentDate;
            int month = yearView.SelectedMonth;
            TelnoniaState.CurrentSettings.CurrentDate = new DateTime(date.Year, month, Math.Min(date.Day, DateTime.DaysInMonth(date.Year, month)));
            ChangeToMonthView();
        }

        /// <summary>
        /// Fills the event and holiday list, and the day view's holiday list with the holidays of
        /// the shown day.
        /// </summary>
        private void ShowDayHolidays()
        {
            DateTime day = TelnoniaState.CurrentSettings.CurrentDate;
            PrepareHolidaysForYearInterest();
            List<TelnoniaHoliday> holidays = CurrentTimeSwitch.GetAllHolidays();
            UpdateEventHolidayList();
            dayView.GetHolidays(holidays, day.Year, day.Month, day.Day);
        }

        /// <summary>
        /// Colours the day view as a holiday when one falls on the shown day, in the enabled colour
        /// when one of them is enabled.
        /// </summary>
        private void IsHoliday()
        {
            dayView.IsHoliday = dayView.holidaylist.Count > 0;
            dayView.SetDayBackColor(dayView.holidaylist.Find(h => h.HolidayState == enmEnableDisable.Enable) ?? dayView.holidaylist.FirstOrDefault());
        }

        /// <summary>
        /// Puts the events that run on the shown day on the day view's rows, chosen as the month
        /// view chooses them (GetEventsforSpecificDayAndCircuitList): a circuit row gets the events
        /// that name its circuit, the rows of a zone the events that reach them through the zone.
        /// </summary>
        private void ShowDayEvents()
        {
            if (CurrentTimeSwitch == null)
                return;

            DateTime day = TelnoniaState.CurrentSettings.CurrentDate;
            UpdateEventHolidaysDateTimes(day.Year);
            List<TelnoniaEventRenderingInfo> events = GetEventsforSpecificDayAndCircuitList(day, CurrentTimeSwitch.GetAllEvents(), CurrentTimeSwitch.Circuits.ToList());

            foreach (UIElement row in dayView.grdScroller.Children)
            {
                foreach (KeyValuePair<CircuitControl, List<TelnoniaEvent>> rowEvents in EventsOfRow(row, events))
                {
                    rowEvents.Key.ClearEvents();
                    rowEvents.Value.ForEach(rowEvents.Key.AddEvent);
                }
            }
            // The lockout step leaves the raw sun times of the day it checked; as after the month
            // view, they are worked out again for the current date.
            CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
        }

        public void ReShowDayEvents()
        {
            ShowDayEvents();
        }

        /// <summary>
        /// Shades the holidays of the shown week and puts each day's events in the week view's rows.
        /// </summary>
        private void ShowWeekEvents()
        {
            PrepareHolidaysForYearInterest();
            List<TelnoniaHoliday> holidays = CurrentTimeSwitch.GetAllHolidays();
            TelnoniaState.CurrentSettings.HolidayList = holidays;
            weekView.ShowHolidays(holidays);
            UpdateEventHolidaysDateTimes(weekView.weekStart.Year);
            UpdateEventHolidayList();

            // Clears the circuit rows, zone rows included.
            foreach (UIElement row in weekView.grdScroller.Children)
            {
                foreach (CircuitControl circuitRow in EventsOfRow(row, new List<TelnoniaEventRenderingInfo>()).Keys)
                    circuitRow.ClearEvents();
            }
            for (DateTime day = weekView.weekStart.Date; day <= weekView.weekEnd.Date; day = day.AddDays(1))
            {
                List<TelnoniaEventRenderingInfo> events = GetEventsforSpecificDayAndCircuitList(day, CurrentTimeSwitch.GetAllEvents(), CurrentTimeSwitch.Circuits.ToList());
                foreach (UIElement row in weekView.grdScroller.Children)
                {
                    foreach (KeyValuePair<CircuitControl, List<TelnoniaEvent>> rowEvents in EventsOfRow(row, events))
                        rowEvents.Value.ForEach(evnt => rowEvents.Key.AddWeekEvent(evnt, day));
                }
            }
            CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
        }

        /// <summary>
        /// The circuit rows of a scale row, each with its events: a circuit row takes the events
        /// that name its circuit, and each row of a zone the events that reach its circuit through
        /// the zone.
        /// </summary>
        private static Dictionary<CircuitControl, List<TelnoniaEvent>> EventsOfRow(UIElement row, List<TelnoniaEventRenderingInfo> events)
        {
            Dictionary<CircuitControl, List<TelnoniaEvent>> rows = new Dictionary<CircuitControl, List<TelnoniaEvent>>();
            if (row is CircuitControl)
            {
                int number = (row as CircuitControl).ControlContent.CircuitNumber;
                rows.Add(row as CircuitControl, events.FindAll(info => info.mIsCircuit && info.mCircuits[0].CircuitNumber == number).ConvertAll(info => info.mEvent));
            }
            else if (row is ZoneControl)
            {
                string zone = (row as ZoneControl).ControlContent.Name;
                List<TelnoniaEventRenderingInfo> zoneEvents = events.FindAll(info => !info.mIsCircuit && info.mZone.Name == zone);
                foreach (CircuitControl circuitRow in (row as ZoneControl).CircuitsList)
                    rows.Add(circuitRow, zoneEvents.FindAll(info => info.mCircuits[0].CircuitNumber == circuitRow.ControlContent.CircuitNumber).ConvertAll(info => info.mEvent));
            }
            return rows;
        }

        /// <summary>
        /// Shows the events and holidays of the current switch in the list, only those whose name
        /// holds the search text when one is typed.
        /// </summary>
        public void UpdateEventHolidayList()
        {
            if (CurrentTimeSwitch == null)
            {
                eventHolidayContainerControl1.ClearEvents();
                return;
            }

            string search = searchControl1.Caption;
            eventHolidayContainerControl1.EventList = string.IsNullOrEmpty(search)
                ? CurrentTimeSwitch.EventHolidayList
                : CurrentTimeSwitch.EventHolidayList.FindAll(item => item.Name != null && item.Name.IndexOf(search, StringComparison.OrdinalIgnoreCase) >= 0);
            TelnoniaState.CurrentSettings.HolidayList = CurrentTimeSwitch.GetAllHolidays();
        }

        public void ReShowEventHolidayList()
        {
            UpdateEventHolidayList();
        }

        /// <summary>
        /// Works out the dates of the current switch's events and holidays in the year, the
        /// astronomic ones from the switch's sun data.
        /// </summary>
        private void UpdateEventHolidaysDateTimes(int year)
        {
            if (CurrentTimeSwitch == null)
                return;

            foreach (TelnoniaEventHoliday item in CurrentTimeSwitch.EventHolidayList)
            {
                if (item is TelnoniaEvent)
                    (item as TelnoniaEvent).SolarInfo = CurrentTimeSwitch.SolarInfo;
                item.InitializeResetDateTime(year);
            }
        }

        /// <summary>
        /// Works out the days of the current switch's holidays in the shown year.
        /// </summary>
        private void PrepareHolidaysForYearInterest()
        {
            if (CurrentTimeSwitch == null)
                return;

            foreach (TelnoniaHoliday holiday in CurrentTimeSwitch.GetAllHolidays())
                holiday.InitializeResetDateTime(TelnoniaState.CurrentSettings.CurrentDate.Year);
        }

        /// <summary>
        /// Works out sunrise and sunset, with their earliest and latest times, of the current
        /// switch for the day; the controls are not touched.
        /// </summary>
        private void GetSunRiseSunSetforDayOfInterest(DateTime day)
        {
            CurrentTimeSwitch.SolarInfo.CalculateSunriseSunset(day);
        }

        /// <summary>
        /// The English name of the month, 1 = "January".
        /// </summary>
        private static string ToWeekMonthString(int month)
        {
            return Basics.Constants.SpecificDate.Month[month - 1];
        }

        /// <summary>
        /// One check box per circuit in use of the switch in the toolbox, ticked when the month
        /// view shows it. Ticking or clearing a box shows the month again.
        /// </summary>
        private void UpdateCircuitsCheckBoxes()
        {
            grdCircuitsToShow.Children.Clear();
            TelnoniaTimeSwitch timeSwitch = currentToolBoxTimeSwitch;
            if (timeSwitch == null)
                return;

            foreach (TelnoniaCircuit circuit in timeSwitch.Circuits)
            {
                if (!circuit.IsInUse)
                    continue;

                CheckBox box = new CheckBox { Content = circuit.Name, Margin = new Thickness(4), IsChecked = timeSwitch.SelectedCircuits.Contains(circuit.Name) };
                box.Click += (sender, e) =>
                {
                    timeSwitch.SelectedCircuits.Remove(circuit.Name);
                    if (box.IsChecked == true)
                        timeSwitch.SelectedCircuits.Add(circuit.Name);
                    ShowMonthScale_MouseLeftButtonDown();
                };
                grdCircuitsToShow.Children.Add(box);
            }
        }

        private void dayview_ClickOnHolidayName(object sender, EventArgs e)
        {
            eventHolidayContainerControl1_EditItem(sender, e);
        }

        /// <summary>
        /// The event editor asks for a new holiday; it is shown again when the holiday popup closes.
        /// </summary>
        private void MainWindow_NewHoliday(object sender, EventArgs e)
        {
            CreateNewHoliday(sender);
        }

        /// <summary>
        /// Raised by the day view each minute with the minutes since midnight. The clocks of the
        /// other auto-update switches run on; at midnight the scales move on to the new day when
        /// they showed the day before.
        /// </summary>
        private void dayView_NextDay(object sender, EventArgs e)
        {
            if (CurrentTimeSwitch != null)
                UpdateRestOftimeSwitches(CurrentTimeSwitch);

            if ((int)sender == 0)
            {
                lblTabDate_Loaded(null, null);
                if (TelnoniaState.CurrentSettings.CurrentDate.Date == DateTime.Now.Date.AddDays(-1))
                {
                    TelnoniaState.CurrentSettings.CurrentDate = DateTime.Now;
                    RefreshScales();
                }
            }
        }

        #endregion

        #region Undo and redo

        private void Undo_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsPopupActive)
                return;
            UndoRedoManager.Undo();
            ShowUndoRedoResult();
        }

        private void Redo_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsPopupActive)
                return;
            UndoRedoManager.Redo();
            ShowUndoRedoResult();
        }

        /// <summary>
        /// The list and the scales show the events and holidays as undo or redo left them.
        /// </summary>
        private void ShowUndoRedoResult()
        {
            // A holiday put back by undo or redo is another object than the one its events hold.
            if (CurrentTimeSwitch != null)
                CurrentTimeSwitch.EventHolidayList.ReplaceByKey(CurrentTimeSwitch.GetAllHolidays());
            UpdateEventHolidayList();
            RefreshScales();
        }

        #endregion

        #region Time switches and settings

        /// <summary>
        /// Opens the setup wizard for a new time switch.
        /// </summary>
        private void btnAddNewTimeSwitch_Click(object sender, RoutedEventArgs e)
        {
            TelnoniaTimeSwitch timeSwitch = new TelnoniaTimeSwitch();
            grdPopUp.Visibility = Visibility.Visible;
            mnuMain.IsEnabled = false;
            var popup = new PopUps.SetupWizard(timeSwitch, false, true, true);
            popup.OnClose = new PopUps.SetupWizard.OnCloseEvent(OnPopupClosed);
            ccPopUp.Content = popup;
        }

        /// <summary>
        /// Saves the application settings.
        /// </summary>
        private void MenuItem_SaveSettings(object sender, RoutedEventArgs e)
        {
            DataManager.SaveAppSettings();
        }

        /// <summary>
        /// Shows the colours of the application settings on the colour menu; with refresh the list
        /// and the scales are drawn again in them.
        /// </summary>
        private void UpdateColorScheme(bool refresh)
        {
            var settings = TelnoniaState.AppSettings;
            mnuiZone.ControlBackGround = settings.ZoneBackColor;
            mnuiZoneDisabled.ControlBackGround = settings.ZoneDisabledBackColor;
            mnuiCircuits.ControlBackGround = settings.CircuitBackColor;
            mnuiCircuitsDisabled.ControlBackGround = settings.CircuitDisabledBackColor;
            mnuiCircuitsInZone.ControlBackGround = settings.CircuitInZoneBackColor;
            mnuiCircuitsInZoneDisabled.ControlBackGround = settings.CircuitInZoneDisabledBackColor;
            mnuiEvent.ControlBackGround = settings.EventBackColor;
            mnuiDisabledEvent.ControlBackGround = settings.DisabledEventBackColor;
            mnuiEventDuringHoliday.ControlBackGround = settings.EventDuringHolidayBackColor;
            mnuiEventDuringHolidayDisabled.ControlBackGround = settings.EventDuringHolidayDisabledBackColor;
            mnuiHoliday.ControlBackGround = settings.HolidayBackColor;
            mnuiHolidayDisable.ControlBackGround = settings.HolidayDisabledBackColor;
            mnuiToday.ControlBackGround = settings.CurrentDayBackColor;
            mnuiAstroLockout.ControlBackGround = settings.AstroLockoutBackColor;
            mnuiEventForeClr.Foreground = settings.EventInFutureForeColor;
            mnuiEventDisableForeClr.Foreground = settings.EventDisabledForeColor;
            mnuiEventDuringHldyForeClr.Foreground = settings.EventActiveDuringHolidayForeColor;
            mnuiEventDuringHldyDisabledForeClr.Foreground = settings.EventDuringHolidayDisabledForeColor;

            if (refresh)
            {
                UpdateEventHolidayList();
                DayView_DirtyBit = true;
                RefreshScales();
            }
        }

        #endregion
    }
}

using GalbeLor.Basics;
using GalbeLor.Common;
using GalbeLor.CustomControls;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.Settings.State;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GalbeLor.Views.MainWindow.Scale.MonthView
{
    /// <summary>
    /// Interaction logic for MonthView.xaml: six weeks of day cells, Sunday first, around the
    /// month of TelnoniaState.CurrentSettings.CurrentDate.
    /// </summary>
    public partial class MonthView : UserControl
    {
        private const int CellCount = 42;

        /// <summary>
        /// The holidays shown in the month, each once.
        /// </summary>
        public List<TelnoniaHoliday> HolidayList = new List<TelnoniaHoliday>();
        /// <summary>
        /// The event names shown in the month, day after day, with their colours at the same index
        /// in eventnamecolor.
        /// </summary>
        public List<string> EventNamesList = new List<string>();
        public List<Brush> eventnamecolor = new List<Brush>();

        /// <summary>
        /// The first and last day of the range dragged over the month's days, null while nothing
        /// is selected. A new holiday is prefilled with them.
        /// </summary>
        public TelnoniaDate startday;
        public TelnoniaDate endday;
        /// <summary>
        /// True while the left button is held down over the days to select a range.
        /// </summary>
        public bool selectedon = false;
        /// <summary>
        /// The event last copied with a cell's Copy menu item.
        /// </summary>
        public TelnoniaEvent CopiedEvent;

        private QuadaDorMonthView[] cells = new QuadaDorMonthView[CellCount];
        private DateTime[] cellDates = new DateTime[CellCount];
        private DateTime monthStart;
        /// <summary>
        /// Index of the cell of the month's first day.
        /// </summary>
        private int firstCell;
        private DateTime selectionAnchor;

        public MonthView()
        {
            InitializeComponent();

            for (int i = 0; i < CellCount; i++)
            {
                QuadaDorMonthView cell = new QuadaDorMonthView();
                cell.DoubleClick += cell_DoubleClick;
                cell.ClickOnEventName += cell_ClickOnName;
                cell.ClickOnHolidayName += cell_ClickOnName;
                cell.OnCopy += cell_OnCopy;
                cell.PreviewMouseLeftButtonDown += cell_PreviewMouseLeftButtonDown;
                cell.MouseEnter += cell_MouseEnter;
                cell.PreviewMouseLeftButtonUp += cell_PreviewMouseLeftButtonUp;
                cells[i] = cell;
                grdDays.Children.Add(cell);
            }
        }

        /// <summary>
        /// Empties every cell and drops the selection.
        /// </summary>
        public void ClearContent()
        {
            foreach (QuadaDorMonthView cell in cells)
            {
                cell.clearmonthdate(Brushes.White);
                cell.GetEvent(new List<TelnoniaEvent>());
                cell.GetHolidays(new List<TelnoniaHoliday>());
            }
            HolidayList.Clear();
            EventNamesList.Clear();
            eventnamecolor.Clear();
            startday = null;
            endday = null;
            selectedon = false;
        }

        /// <summary>
        /// Lays out the month of the current date for the given time switch: the day numbers, the
        /// switch's own date in the current-day colour and the days of the months before and after
        /// greyed.
        /// </summary>
        public void senddata(TelnoniaTimeSwitch ts)
        {
            DateTime today = (Application.Current.MainWindow as MainWindow).GetTimeSwitchDateTime(ts).Date;
            DateTime current = TelnoniaState.CurrentSettings.CurrentDate;
            monthStart = new DateTime(current.Year, current.Month, 1);
            firstCell = (int)monthStart.DayOfWeek;

            for (int i = 0; i < CellCount; i++)
            {
                cellDates[i] = monthStart.AddDays(i - firstCell);
                cells[i].monthdata(cellDates[i].Day.ToString());
                if (cellDates[i].Month != monthStart.Month)
                    cells[i].ChangeBackground(Brushes.LightGray);
                else if (cellDates[i] == today)
                    cells[i].ChangeBackground(TelnoniaState.AppSettings.CurrentDayBackColor);
                else
                    cells[i].background(Brushes.White);
            }
        }

        /// <summary>
        /// Marks the days of the month from monthStart on that fall in the given holidays, in the
        /// enabled holiday colour when at least one of a day's holidays is enabled.
        /// </summary>
        public void GetHolidays(List<TelnoniaHoliday> holidays, DateTime monthStart)
        {
            for (DateTime day = monthStart; day.Month == monthStart.Month; day = day.AddDays(1))
            {
                List<TelnoniaHoliday> dayHolidays = holidays.FindAll(h => h.IsDayHoliday(day));
                if (dayHolidays.Count == 0)
                    continue;

                List<string> names = new List<string>();
                bool isEnabled = false;
                foreach (TelnoniaHoliday holiday in dayHolidays)
                {
                    names.Add(holiday.Name);
                    isEnabled |= holiday.HolidayState == enmEnableDisable.Enable;
                    if (!HolidayList.Contains(holiday))
                        HolidayList.Add(holiday);
                }

                QuadaDorMonthView cell = cells[Array.IndexOf(cellDates, day)];
                cell.addholidays(names, isEnabled ? TelnoniaState.AppSettings.HolidayBackColor : TelnoniaState.AppSettings.HolidayDisabledBackColor);
                cell.GetHolidays(dayHolidays);
            }
        }

        /// <summary>
        /// Writes the names of the events of day dayIdx of the month (0 = the 1st) into its cell.
        /// An event that reaches the day through several selected circuits is named once.
        /// </summary>
        public void RenderEventsForDay(List<TelnoniaEventRenderingInfo> events, int dayIdx)
        {
            List<TelnoniaEvent> dayEvents = new List<TelnoniaEvent>();
            List<string> names = new List<string>();
            List<Brush> colors = new List<Brush>();
            foreach (TelnoniaEventRenderingInfo info in events)
            {
                if (dayEvents.Contains(info.mEvent))
                    continue;
                dayEvents.Add(info.mEvent);
                names.Add(info.mEvent.Name);
                colors.Add(EventColor(info));
            }

            QuadaDorMonthView cell = cells[firstCell + dayIdx];
            cell.GetEvent(dayEvents);
            cell.AddEventNameLabels(names, colors);
            EventNamesList.AddRange(names);
            eventnamecolor.AddRange(colors);
        }

        /// <summary>
        /// The name colour follows the filter the day's rendering gave the event, as the week view
        /// colours its names; a regular event is coloured as past or future.
        /// </summary>
        private Brush EventColor(TelnoniaEventRenderingInfo info)
        {
            if (info.mEvent.EventState == enmEnableDisable.Disable)
                return TelnoniaState.AppSettings.EventDisabledForeColor;

            switch (info.mEvent.EventFilter)
            {
                case enmEventFilter.EventActiveDuringHoliday:
                    return TelnoniaState.AppSettings.EventActiveDuringHolidayForeColor;
                case enmEventFilter.EventDuringHolidayDisabled:
                    return TelnoniaState.AppSettings.EventDuringHolidayDisabledForeColor;
                case enmEventFilter.EventDisabled:
                    return TelnoniaState.AppSettings.EventDisabledForeColor;
                case enmEventFilter.AstroLockout:
                    return TelnoniaState.AppSettings.AstroLockoutBackColor;
                default:
                    return info.mDay.Date < DateTime.Today ? TelnoniaState.AppSettings.EventInPastForeColor : TelnoniaState.AppSettings.EventInFutureForeColor;
            }
        }

        /// <summary>
        /// Removes the selection borders from every cell.
        /// </summary>
        public void ClearBorder()
        {
            foreach (QuadaDorMonthView cell in cells)
                cell.BorderColor();
        }

        /// <summary>
        /// Draws the selection border around the days from startday to endday.
        /// </summary>
        private void ShowSelection()
        {
            DateTime first = startday.GetDate();
            DateTime last = endday.GetDate();
            for (int i = 0; i < CellCount; i++)
            {
                if (cellDates[i] >= first && cellDates[i] <= last)
                    cells[i].SelectedBorderColor(Brushes.Blue);
                else
                    cells[i].BorderColor();
            }
        }

        /// <summary>
        /// A press on a day of the month starts a new selection there. Only the days of the shown
        /// month can be selected.
        /// </summary>
        private void cell_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount != 1)
                return;
            DateTime day = cellDates[Array.IndexOf(cells, sender)];
            if (day.Month != monthStart.Month)
                return;

            selectedon = true;
            selectionAnchor = day;
            startday = new TelnoniaDate(day);
            endday = new TelnoniaDate(day);
            ShowSelection();
        }

        /// <summary>
        /// Dragging over the days stretches the selection from the day first pressed.
        /// </summary>
        private void cell_MouseEnter(object sender, MouseEventArgs e)
        {
            if (!selectedon)
                return;
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                selectedon = false;
                return;
            }
            DateTime day = cellDates[Array.IndexOf(cells, sender)];
            if (day.Month != monthStart.Month)
                return;

            startday = new TelnoniaDate(day < selectionAnchor ? day : selectionAnchor);
            endday = new TelnoniaDate(day < selectionAnchor ? selectionAnchor : day);
            ShowSelection();
        }

        private void cell_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            selectedon = false;
        }

        /// <summary>
        /// A double-click on a day opens the day scale on that date.
        /// </summary>
        private void cell_DoubleClick(object sender, EventArgs e)
        {
            MainWindow mainWindow = Parent.FindAncestor<MainWindow>();
            TelnoniaState.CurrentSettings.CurrentDate = cellDates[Array.IndexOf(cells, sender)];
            mainWindow.DayView_DirtyBit = true;
            mainWindow.imgDayScale_MouseLeftButtonDown(mainWindow.imgDayScale, null);
        }

        /// <summary>
        /// A double-click on an event or holiday name opens its editor; the cell passes the event
        /// or holiday as the sender.
        /// </summary>
        private void cell_ClickOnName(object sender, EventArgs e)
        {
            Parent.FindAncestor<MainWindow>().eventHolidayContainerControl1_EditItem(sender, e);
        }

        /// <summary>
        /// Copy on an event name; the cell passes the copied event as the sender.
        /// </summary>
        private void cell_OnCopy(object sender, EventArgs e)
        {
            CopiedEvent = sender as TelnoniaEvent;
        }

        /// <summary>
        /// The month scale is drawn each time the view is placed in the window.
        /// </summary>
        public void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (Parent != null)
            {
                MainWindow mainWindow = Parent.FindAncestor<MainWindow>();
                mainWindow.ShowMonthScale_MouseLeftButtonDown();
            }
        }
    }
}

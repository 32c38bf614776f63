using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using GalbeLor.Basics;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.Settings.State;

namespace GalbeLor.CustomControls
{
    /// <summary>
    /// Interaction logic for QuadaDorCalendar.xaml. A month calendar: a title, optional
    /// previous/next month buttons, and six weeks of day cells (Sunday first). Holidays are shaded,
    /// and a range of days dragged with the left button is kept in startday/endday.
    /// </summary>
    public partial class QuadaDorCalendar : UserControl
    {
        #region Fields

        private const int DayCells = 42;

        private int year = DateTime.Now.Year;
        private int month = DateTime.Now.Month;
        /// <summary>
        /// The holidays last given to GetHolidays, shown again when the month is changed.
        /// </summary>
        private List<TelnoniaHoliday> holidays;
        /// <summary>
        /// The day cell where the left button went down, while a range is being dragged.
        /// </summary>
        private Border selectionStart;

        /// <summary>
        /// True allows a range of days to be dragged (and shown with a frame).
        /// </summary>
        public bool selectedrectangle = false;
        /// <summary>
        /// First and last day of the range dragged; complete when the left button is released.
        /// </summary>
        public TelnoniaDate startday;
        public TelnoniaDate endday;

        public event EventHandler DoubleClick;

        #endregion

        #region Ctor

        public QuadaDorCalendar()
        {
            InitializeComponent();

            for (int i = 0; i < DayCells; i++)
            {
                Border cell = new Border();
                cell.BorderThickness = new Thickness(2);
                cell.BorderBrush = Brushes.Transparent;
                cell.Background = Brushes.Transparent;
                cell.Child = new TextBlock() { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
                cell.MouseLeftButtonDown += new MouseButtonEventHandler(Day_MouseLeftButtonDown);
                cell.MouseEnter += new MouseEventHandler(Day_MouseEnter);
                cell.MouseLeftButtonUp += new MouseButtonEventHandler(Day_MouseLeftButtonUp);
                grdDays.Children.Add(cell);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Shows or hides the previous/next month buttons and the date header between them.
        /// </summary>
        public void ShowCalendarButtons(bool show)
        {
            grdButtons.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The title above the calendar and its font size.
        /// </summary>
        public void SetMonth(string title, int fontSize)
        {
            lblMonth.Content = title;
            lblMonth.FontSize = fontSize;
        }

        /// <summary>
        /// The header between the previous/next buttons, e.g. "January 2024".
        /// </summary>
        public void CurrentDate(string header)
        {
            lblCurrentDate.Content = header;
        }

        /// <summary>
        /// Fills the day cells with the days of the month; cells before the 1st and after the last
        /// day stay blank.
        /// </summary>
        public void CalendarData(int year, int month)
        {
            this.year = year;
            this.month = month;
            clearcalendarcontent();

            int offset = (int)new DateTime(year, month, 1).DayOfWeek;
            int days = DateTime.DaysInMonth(year, month);
            for (int day = 1; day <= days; day++)
            {
                Border cell = grdDays.Children[offset + day - 1] as Border;
                cell.Tag = new DateTime(year, month, day);
                (cell.Child as TextBlock).Text = day.ToString();
            }
        }

        /// <summary>
        /// Shades the days of the month on which a holiday falls: in the holiday colour when one of
        /// them is enabled, else in the disabled holiday colour. The tooltip names them.
        /// </summary>
        public void GetHolidays(List<TelnoniaHoliday> hol, int month)
        {
            holidays = hol;
            foreach (Border cell in grdDays.Children)
            {
                if (!(cell.Tag is DateTime) || ((DateTime)cell.Tag).Month != month)
                    continue;

                List<string> names = new List<string>();
                bool enabled = false;
                foreach (TelnoniaHoliday holiday in hol)
                {
                    if (holiday.IsDayHoliday((DateTime)cell.Tag))
                    {
                        names.Add(holiday.Name);
                        enabled = enabled || holiday.HolidayState == enmEnableDisable.Enable;
                    }
                }

                if (names.Count > 0)
                {
                    cell.Background = enabled ? TelnoniaState.AppSettings.HolidayBackColor : TelnoniaState.AppSettings.HolidayDisabledBackColor;
                    cell.ToolTip = string.Join(Environment.NewLine, names);
                }
            }
        }

        /// <summary>
        /// Blanks every day cell and removes the shading and the range frame.
        /// </summary>
        public void clearcalendarcontent()
        {
            foreach (Border cell in grdDays.Children)
            {
                cell.Tag = null;
                (cell.Child as TextBlock).Text = "";
                cell.Background = Brushes.Transparent;
                cell.ToolTip = null;
            }
            ClearBorder();
        }

        /// <summary>
        /// Removes the frame of the dragged range.
        /// </summary>
        public void ClearBorder()
        {
            foreach (Border cell in grdDays.Children)
                cell.BorderBrush = Brushes.Transparent;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Frames the day cells from the start of the drag to the given cell.
        /// </summary>
        private void ShowSelection(Border end)
        {
            ClearBorder();
            int first = Math.Min(grdDays.Children.IndexOf(selectionStart), grdDays.Children.IndexOf(end));
            int last = Math.Max(grdDays.Children.IndexOf(selectionStart), grdDays.Children.IndexOf(end));
            for (int i = first; i <= last; i++)
            {
                Border cell = grdDays.Children[i] as Border;
                if (cell.Tag is DateTime)
                    cell.BorderBrush = SystemColors.HighlightBrush;
            }
        }

        private void ShowMonth(DateTime date)
        {
            string name = CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(date.Month);
            CalendarData(date.Year, date.Month);
            lblMonth.Content = name.ToUpper();
            CurrentDate(name + " " + date.Year.ToString());
            if (holidays != null)
                GetHolidays(holidays, date.Month);
        }

        #endregion

        #region Event Handlers

        private void Day_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Border cell = sender as Border;
            selectionStart = null;
            if (!selectedrectangle || !(cell.Tag is DateTime))
                return;

            selectionStart = cell;
            startday = new TelnoniaDate((DateTime)cell.Tag);
            endday = null;
        }

        private void Day_MouseEnter(object sender, MouseEventArgs e)
        {
            if (selectionStart != null && e.LeftButton == MouseButtonState.Pressed)
                ShowSelection(sender as Border);
        }

        /// <summary>
        /// Ends the drag: the range runs from the earlier to the later day. Released on a blank cell,
        /// it is the start day alone.
        /// </summary>
        private void Day_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (selectionStart == null)
                return;

            Border cell = (sender as Border).Tag is DateTime ? sender as Border : selectionStart;
            DateTime first = (DateTime)selectionStart.Tag;
            DateTime last = (DateTime)cell.Tag;
            startday = new TelnoniaDate(first < last ? first : last);
            endday = new TelnoniaDate(first < last ? last : first);
            ShowSelection(cell);
            selectionStart = null;
        }

        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
                DoubleClick?.Invoke(this, EventArgs.Empty);
        }

        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            ShowMonth(new DateTime(year, month, 1).AddMonths(-1));
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            ShowMonth(new DateTime(year, month, 1).AddMonths(1));
        }

        #endregion
    }
}

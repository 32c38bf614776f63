/*
 * Shows a whole year as twelve QuadaDorCalendar month controls, quadaDorCalendar1 to
 * quadaDorCalendar12 for January to December, and passes on what the user does with them.
 * UpdateAllCalendars fills each month for the year in TelnoniaState.CurrentSettings.CurrentDate
 * and, when a time switch is given, adds its holidays, while ClearAllCalendars empties the months
 * again. A mouse press on any month first clears the borders of all twelve. The release then
 * copies that month's startday and endday into this control and sets dayselected, so outside code
 * reads the selection from these public fields. A double-click stores the month number in
 * SelectedMonth and then raises DoubleClick, and on Loaded the control calls the enclosing
 * MainWindow to show its year scale.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using GalbeLor.Basics;
using GalbeLor.Common;
using GalbeLor.CustomControls;
using GalbeLor.Models;
using GalbeLor.Models.Settings.State;

namespace GalbeLor.Views.MainWindow.Scale.YearView
{
    /// <summary>
    /// Interaction logic for YearView.xaml
    /// </summary>
    public partial class YearView : UserControl
    {
        /// <summary>
        /// A public delegate field rather than an event, so any code holding this control can
        /// assign it or raise it. Each month's double-click handler raises it with the clicked
        /// calendar as sender and a new EventArgs. It is invoked without a null check, so it must
        /// hold at least one handler before any month is double-clicked.
        /// </summary>
        public System.EventHandler	DoubleClick;
        public System.EventHandler	SelectMonth;

        /// <summary>
        /// Month number from 1 for January to 12 for December. Only the double-click handlers write
        /// it, just before DoubleClick is raised. It starts at 1 and keeps its last value until
        /// another month is double-clicked. Presses, releases and the startday and endday selection
        /// leave it unchanged.
        /// </summary>
        public int SelectedMonth = 1;
        /// <summary>
        /// Copied from the calendar that was released over, and only on MouseUp. Until the first
        /// MouseUp it is whatever default TelnoniaDate has, so check dayselected before reading it.
        /// </summary>
        public TelnoniaDate		startday;
        /// <summary>
        /// Set on the same MouseUp and from the same calendar as startday, so the pair always
        /// describes one month's selection. The note on startday about checking dayselected first
        /// applies here too.
        /// </summary>
        public TelnoniaDate		endday;
        /// <summary>
        /// Every month's MouseUp handler sets this to true, and nothing in this class sets it back
        /// to false. After the first release it stays true, even after a later press has cleared
        /// all borders.
        /// </summary>
        public bool					dayselected = false;

        public YearView()
        {
            // This must run before anything touches the quadaDorCalendar fields, because the
            // XAML creates them here.
            InitializeComponent();
        }

        ///======================================================================
        ///
        /// <summary>	(Public) updates all calendars.
        /// 			This subroutine handles all the calendar updating
        /// 			</summary>
        ///
        ///======================================================================
        ///
        public void UpdateAllCalendars(TelnoniaTimeSwitch currenttimeswitch)
        {
            //Calendar	1

            quadaDorCalendar1.ShowCalendarButtons(false);
            // The same steps repeat for each month in this order: hide the calendar's own buttons,
            // set selectedrectangle, set the title, load the month's days, set the date label and,
            // if there is a time switch, add holidays.
            quadaDorCalendar1.selectedrectangle = true;
            // SetMonth gets the upper-case title, while CurrentDate below gets the mixed-case
            // month name with the year. Both are set again on every call, so calling
            // UpdateAllCalendars a second time rewrites them.
            quadaDorCalendar1.SetMonth("JANUARY", 16);			// this is for font size
            // Every calendar is filled for the year of TelnoniaState.CurrentSettings.CurrentDate.
            // Changing that year only takes effect on the next call to this method.
            quadaDorCalendar1.CalendarData(TelnoniaState.CurrentSettings.CurrentDate.Year, 1);
            // The label is the month name, a space and the digits from Year.ToString(). The year
            // is read again from the same setting CalendarData used just above, so within one call
            // the label and the loaded days name the same year.
            quadaDorCalendar1.CurrentDate("January " + TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
            // Without a time switch, each month shows only what CalendarData loaded and gets no
            // holidays. With one, GetAllHolidays is called once for every month and handed over
            // with the same month number given to CalendarData.
            if (currenttimeswitch != null)
                quadaDorCalendar1.GetHolidays(currenttimeswitch.GetAllHolidays(), 1);

            //Calendar	2

            quadaDorCalendar2.ShowCalendarButtons(false);
            // The month number passed to CalendarData and GetHolidays must match the grid position
            // and the DoubleClick handler for this control. For example, quadaDorCalendar2 is
            // February, month 2.
            quadaDorCalendar2.selectedrectangle = true;
            quadaDorCalendar2.SetMonth("FEBRUARY", 16);			// this is for font size
            quadaDorCalendar2.CalendarData(TelnoniaState.CurrentSettings.CurrentDate.Year, 2);
            quadaDorCalendar2.CurrentDate("February " + TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
            if (currenttimeswitch != null)
                quadaDorCalendar2.GetHolidays(currenttimeswitch.GetAllHolidays(), 2);

            //Calendar	3

            quadaDorCalendar3.ShowCalendarButtons(false);
            quadaDorCalendar3.selectedrectangle = true;
            quadaDorCalendar3.SetMonth("MARCH", 16);			// this is for font size
            quadaDorCalendar3.CalendarData(TelnoniaState.CurrentSettings.CurrentDate.Year, 3);
            quadaDorCalendar3.CurrentDate("March " + TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
            if (currenttimeswitch != null)
                quadaDorCalendar3.GetHolidays(currenttimeswitch.GetAllHolidays(), 3);

            //Calendar	4

            quadaDorCalendar4.ShowCalendarButtons(false);
            quadaDorCalendar4.selectedrectangle = true;
            quadaDorCalendar4.SetMonth("APRIL", 16);			// this is for font size
            quadaDorCalendar4.CalendarData(TelnoniaState.CurrentSettings.CurrentDate.Year, 4);
            quadaDorCalendar4.CurrentDate("April " + TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
            if (currenttimeswitch != null)
                quadaDorCalendar4.GetHolidays(currenttimeswitch.GetAllHolidays(), 4);

            //Calendar	5

            quadaDorCalendar5.ShowCalendarButtons(false);
            quadaDorCalendar5.selectedrectangle = true;
            quadaDorCalendar5.SetMonth("MAY", 16);			// this is for font size
            quadaDorCalendar5.CalendarData(TelnoniaState.CurrentSettings.CurrentDate.Year, 5);
            quadaDorCalendar5.CurrentDate("May " + TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
            if (currenttimeswitch != null)
                quadaDorCalendar5.GetHolidays(currenttimeswitch.GetAllHolidays(), 5);

            //Calendar	6

            quadaDorCalendar6.ShowCalendarButtons(false);
            quadaDorCalendar6.selectedrectangle = true;
            quadaDorCalendar6.SetMonth("JUNE", 16);			// this is for font size
            quadaDorCalendar6.CalendarData(TelnoniaState.CurrentSettings.CurrentDate.Year, 6);
            quadaDorCalendar6.CurrentDate("June " + TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
            if (currenttimeswitch != null)
                quadaDorCalendar6.GetHolidays(currenttimeswitch.GetAllHolidays(), 6);

            //Calendar	7
            quadaDorCalendar7.ShowCalendarButtons(false);
            quadaDorCalendar7.selectedrectangle = true;
            quadaDorCalendar7.SetMonth("JULY", 16);			// this is for font size
            quadaDorCalendar7.CalendarData(TelnoniaState.CurrentSettings.CurrentDate.Year, 7);
            quadaDorCalendar7.CurrentDate("July " + TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
            if (currenttimeswitch != null)
                quadaDorCalendar7.GetHolidays(currenttimeswitch.GetAllHolidays(), 7);

            //Calendar	8
            quadaDorCalendar8.ShowCalendarButtons(false);
            quadaDorCalendar8.selectedrectangle = true;
            quadaDorCalendar8.SetMonth("AUGUST", 16);			// this is for font size
            quadaDorCalendar8.CalendarData(TelnoniaState.CurrentSettings.CurrentDate.Year, 8);
            quadaDorCalendar8.CurrentDate("August " + TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
            if (currenttimeswitch != null)
                quadaDorCalendar8.GetHolidays(currenttimeswitch.GetAllHolidays(), 8);

            //Calendar	9
            quadaDorCalendar9.ShowCalendarButtons(false);
            quadaDorCalendar9.selectedrectangle = true;
            quadaDorCalendar9.SetMonth("SEPTEMBER", 16);			// this is for font size
            quadaDorCalendar9.CalendarData(TelnoniaState.CurrentSettings.CurrentDate.Year, 9);
            quadaDorCalendar9.CurrentDate("September " + TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
            if (currenttimeswitch != null)
                quadaDorCalendar9.GetHolidays(currenttimeswitch.GetAllHolidays(), 9);

            //Calendar	10
            quadaDorCalendar10.ShowCalendarButtons(false);
            quadaDorCalendar10.selectedrectangle = true;
            quadaDorCalendar10.SetMonth("OCTOBER", 16);			// this is for font size
            quadaDorCalendar10.CalendarData(TelnoniaState.CurrentSettings.CurrentDate.Year, 10);
            quadaDorCalendar10.CurrentDate("October " + TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
            if (currenttimeswitch != null)
                quadaDorCalendar10.GetHolidays(currenttimeswitch.GetAllHolidays(), 10);

            //Calendar	11
            quadaDorCalendar11.ShowCalendarButtons(false);
            quadaDorCalendar11.selectedrectangle = true;
            quadaDorCalendar11.SetMonth("NOVEMBER", 16);			// this is for font size
            quadaDorCalendar11.CalendarData(TelnoniaState.CurrentSettings.CurrentDate.Year, 11);
            quadaDorCalendar11.CurrentDate("November " + TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
            if (currenttimeswitch != null)
                quadaDorCalendar11.GetHolidays(currenttimeswitch.GetAllHolidays(), 11);

            //Calendar	12
            quadaDorCalendar12.ShowCalendarButtons(false);
            quadaDorCalendar12.selectedrectangle = true;
            quadaDorCalendar12.SetMonth("DECEMBER", 16);			// this is for font size
            quadaDorCalendar12.CalendarData(TelnoniaState.CurrentSettings.CurrentDate.Year, 12);
            quadaDorCalendar12.CurrentDate("December " + TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
            // December is the last block, so a null time switch means none of the twelve months
            // gets holidays, but their days and labels are still refreshed.
            if (currenttimeswitch != null)
                quadaDorCalendar12.GetHolidays(currenttimeswitch.GetAllHolidays(), 12);

        }

        ///======================================================================
        ///
        /// <summary>	(Public) calendars clear all calendars.
        /// 			This subroutine clears the calendar month content</summary>
        ///
        ///======================================================================
        ///
        public void ClearAllCalendars()
        {
            // Calls clearcalendarcontent on each of the twelve months in order from January to
            // December. Borders are handled separately by ClearAllCalendarsBorder, and
            // UpdateAllCalendars is what fills the months again.
            quadaDorCalendar1.clearcalendarcontent();
            quadaDorCalendar2.clearcalendarcontent();
            quadaDorCalendar3.clearcalendarcontent();
            quadaDorCalendar4.clearcalendarcontent();
            quadaDorCalendar5.clearcalendarcontent();
            quadaDorCalendar6.clearcalendarcontent();
            quadaDorCalendar7.clearcalendarcontent();
            quadaDorCalendar8.clearcalendarcontent();
            quadaDorCalendar9.clearcalendarcontent();
            quadaDorCalendar10.clearcalendarcontent();
            quadaDorCalendar11.clearcalendarcontent();
            quadaDorCalendar12.clearcalendarcontent();
        }
        ///======================================================================
        ///
        /// <summary>	(Public) clear all calendar borders.
        ///				This subroutine clears the calendar month border</summary>
        ///
        ///======================================================================
        ///
        public void ClearAllCalendarsBorder()
        {
            // Every month's MouseDown handler calls this method. A press on one month therefore
            // clears the border on all twelve, including the one pressed, before that month's
            // MouseUp copies its new range.
            quadaDorCalendar1.ClearBorder();
            quadaDorCalendar2.ClearBorder();
            quadaDorCalendar3.ClearBorder();
            quadaDorCalendar4.ClearBorder();
            quadaDorCalendar5.ClearBorder();
            quadaDorCalendar6.ClearBorder();
            quadaDorCalendar7.ClearBorder();
            quadaDorCalendar8.ClearBorder();
            quadaDorCalendar9.ClearBorder();
            quadaDorCalendar10.ClearBorder();
            quadaDorCalendar11.ClearBorder();
            quadaDorCalendar12.ClearBorder();
        }

        #region CalendarClick functions

        /// <summary>
        /// Each double-click handler first writes its fixed month number and then raises
        /// DoubleClick. Subscribers that read SelectedMonth inside their handler therefore see the
        /// month that was just double-clicked. Swapping the two lines would hand them the month
        /// from the previous double-click.
        /// </summary>
        private void quadaDorCalendar1_DoubleClick(object sender, EventArgs e)
        {
            SelectedMonth = 1;
            // A new EventArgs is passed in place of the incoming e, but sender is passed on
            // unchanged, so a subscriber can still reach the calendar control the double-click
            // came from.
            DoubleClick.Invoke(sender, new EventArgs());
        }

        private void quadaDorCalendar2_DoubleClick(object sender, EventArgs e)
        {
            SelectedMonth = 2;
            DoubleClick.Invoke(sender, new EventArgs());
        }

        private void quadaDorCalendar3_DoubleClick(object sender, EventArgs e)
        {
            SelectedMonth = 3;
            DoubleClick.Invoke(sender, new EventArgs());
        }

        private void quadaDorCalendar4_DoubleClick(object sender, EventArgs e)
        {
            SelectedMonth = 4;
            DoubleClick.Invoke(sender, new EventArgs());
        }

        private void quadaDorCalendar5_DoubleClick(object sender, EventArgs e)
        {
            SelectedMonth = 5;
            DoubleClick.Invoke(sender, new EventArgs());
        }

        private void quadaDorCalendar6_DoubleClick(object sender, EventArgs e)
        {
            SelectedMonth = 6;
            DoubleClick.Invoke(sender, new EventArgs());
        }

        private void quadaDorCalendar7_DoubleClick(object sender, EventArgs e)
        {
            SelectedMonth = 7;
            DoubleClick.Invoke(sender, new EventArgs());
        }

        private void quadaDorCalendar8_DoubleClick(object sender, EventArgs e)
        {
            SelectedMonth = 8;
            DoubleClick.Invoke(sender, new EventArgs());
        }

        private void quadaDorCalendar9_DoubleClick(object sender, EventArgs e)
        {
            SelectedMonth = 9;
            DoubleClick.Invoke(sender, new EventArgs());
        }

        private void quadaDorCalendar10_DoubleClick(object sender, EventArgs e)
        {
            SelectedMonth = 10;
            DoubleClick.Invoke(sender, new EventArgs());
        }

        private void quadaDorCalendar11_DoubleClick(object sender, EventArgs e)
        {
            SelectedMonth = 11;
            DoubleClick.Invoke(sender, new EventArgs());
        }

        private void quadaDorCalendar12_DoubleClick(object sender, EventArgs e)
        {
            SelectedMonth = 12;
            // December is 12, the top of the range SelectedMonth can take.
            DoubleClick.Invoke(sender, new EventArgs());
        }

        #endregion CalendarClick functions


        /// <summary>
        /// Release handler for January; the other eleven do the same for their own month. It reads
        /// the range from sender rather than from quadaDorCalendar1 by name, so the body is
        /// identical in all twelve handlers.
        /// </summary>
        private void quadaDorCalendar1_MouseUp(object sender, MouseButtonEventArgs e)
        {
            dayselected = true;
            // The "as" cast gives null only if this handler is attached to something other than a
            // QuadaDorCalendar. In that case the member access would throw
            // NullReferenceException.
            startday = (sender as QuadaDorCalendar).startday;
            // Both values come from the same calendar in the same call, so startday and endday
            // never mix the selections of two months.
            endday = (sender as QuadaDorCalendar).endday;      
        }

        private void quadaDorCalendar2_MouseUp(object sender, MouseButtonEventArgs e)
        {
            dayselected = true;
            startday = (sender as QuadaDorCalendar).startday;
            endday = (sender as QuadaDorCalendar).endday;
        }

        private void quadaDorCalendar3_MouseUp(object sender, MouseButtonEventArgs e)
        {
            dayselected = true;
            startday = (sender as QuadaDorCalendar).startday;
            endday = (sender as QuadaDorCalendar).endday;
        }

        private void quadaDorCalendar4_MouseUp(object sender, MouseButtonEventArgs e)
        {
            dayselected = true;
            startday = (sender as QuadaDorCalendar).startday;
            endday = (sender as QuadaDorCalendar).endday;
        }

        private void quadaDorCalendar5_MouseUp(object sender, MouseButtonEventArgs e)
        {
            dayselected = true;
            startday = (sender as QuadaDorCalendar).startday;
            endday = (sender as QuadaDorCalendar).endday;
        }

        private void quadaDorCalendar6_MouseUp(object sender, MouseButtonEventArgs e)
        {
            dayselected = true;
            startday = (sender as QuadaDorCalendar).startday;
            endday = (sender as QuadaDorCalendar).endday;
        }

        private void quadaDorCalendar7_MouseUp(object sender, MouseButtonEventArgs e)
        {
            dayselected = true;
            startday = (sender as QuadaDorCalendar).startday;
            endday = (sender as QuadaDorCalendar).endday;
        }

        private void quadaDorCalendar8_MouseUp(object sender, MouseButtonEventArgs e)
        {
            dayselected = true;
            startday = (sender as QuadaDorCalendar).startday;
            endday = (sender as QuadaDorCalendar).endday;
        }

        private void quadaDorCalendar9_MouseUp(object sender, MouseButtonEventArgs e)
        {
            dayselected = true;
            startday = (sender as QuadaDorCalendar).startday;
            endday = (sender as QuadaDorCalendar).endday;
        }

        private void quadaDorCalendar10_MouseUp(object sender, MouseButtonEventArgs e)
        {
            dayselected = true;
            startday = (sender as QuadaDorCalendar).startday;
            endday = (sender as QuadaDorCalendar).endday;
        }

        private void quadaDorCalendar11_MouseUp(object sender, MouseButtonEventArgs e)
        {
            dayselected = true;
            startday = (sender as QuadaDorCalendar).startday;
            endday = (sender as QuadaDorCalendar).endday;
        }

        private void quadaDorCalendar12_MouseUp(object sender, MouseButtonEventArgs e)
        {
            dayselected = true;
            startday = (sender as QuadaDorCalendar).startday;
            endday = (sender as QuadaDorCalendar).endday;
        }

        /// <summary>
        /// A press on any month runs ClearAllCalendarsBorder. In a click, MouseDown comes before
        /// MouseUp, so the borders are cleared before the release copies the new range. None of the
        /// twelve press handlers check which month was pressed or which mouse button was used.
        /// </summary>
        private void quadaDorCalendar1_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearAllCalendarsBorder();
        }

        private void quadaDorCalendar2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearAllCalendarsBorder();
        }

        private void quadaDorCalendar3_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearAllCalendarsBorder();
        }

        private void quadaDorCalendar4_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearAllCalendarsBorder();
        }

        private void quadaDorCalendar5_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearAllCalendarsBorder();
        }

        private void quadaDorCalendar6_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearAllCalendarsBorder();
        }

        private void quadaDorCalendar7_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearAllCalendarsBorder();
        }

        private void quadaDorCalendar8_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearAllCalendarsBorder();
        }

        private void quadaDorCalendar9_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearAllCalendarsBorder();
        }

        private void quadaDorCalendar10_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearAllCalendarsBorder();
        }

        private void quadaDorCalendar11_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearAllCalendarsBorder();
        }

        private void quadaDorCalendar12_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearAllCalendarsBorder();
        }

        /// <summary>
        /// Public handler that does nothing when Parent is null, for example while the control is
        /// not yet placed inside another element. Otherwise it looks up the enclosing MainWindow
        /// through FindAncestor, starting from Parent, and calls its
        /// ShowYearScale_MouseLeftButtonDown method.
        /// </summary>
        public void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (Parent != null)
            {
                MainWindow mainWindow = Parent.FindAncestor<MainWindow>();
                // WPF can raise Loaded more than once, for example when the control is removed and
                // then added back to the tree. The main window's year-scale method is then called
                // again on each load.
                mainWindow.ShowYearScale_MouseLeftButtonDown();
            }
        }
    }

}

using GalbeLor.BL;
using GalbeLor.Basics;
using GalbeLor.Basics.Constants;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.Settings.State;
using GalbeLor.Models.UndoRedo;
using GalbeLor.Views.MainWindow;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GalbeLor.PopUps
{
    /// <summary>
    /// Interaction logic for HolidaySetup.xaml
    /// </summary>
    public partial class HolidaySetup : UserControl
    {
        /// <summary>
        /// The holiday being edited, the list's own entry; a new holiday until one is saved.
        /// </summary>
        public TelnoniaHoliday editedHoliday;
        public event EventHandler DeleteHoliday;

        private int index;
        private bool editMode;
        private bool fromEventSetup;

        /// <summary>
        /// A new holiday on the shown date.
        /// </summary>
        public HolidaySetup()
            : this(false)
        {
        }

        /// <summary>
        /// A new holiday; opened from the event editor, saving or cancelling goes back to it.
        /// </summary>
        public HolidaySetup(bool fromEventSetup)
        {
            InitializeComponent();
            FillLists();

            this.fromEventSetup = fromEventSetup;
            editedHoliday = new TelnoniaHoliday();
            tbxHolidayName.Text = "HOLIDAYS" + (PopUpHelper.Main.CurrentTimeSwitch.GetAllHolidays().Count + 1).ToString();
            DateTime date = TelnoniaState.CurrentSettings.CurrentDate;
            cmbStartMonth.SelectedItem = cmbEndMonth.SelectedItem = SpecificDate.Month[date.Month - 1];
            cmbStartDay.SelectedItem = cmbEndDay.SelectedItem = date.Day.ToString();
        }

        /// <summary>
        /// With edit, the holiday at index of the switch's list is edited; without, a new holiday
        /// is filled in from the one given (a range selected in the month or year view).
        /// </summary>
        public HolidaySetup(int index, bool edit, TelnoniaHoliday holiday)
            : this(false)
        {
            this.index = index;
            editMode = edit;
            if (edit)
            {
                editedHoliday = holiday;
                ppContainer.Header = holiday.Name;
                ppContainer.BtnDeleteVisible = Visibility.Visible;
            }

            tbxHolidayName.Text = holiday.Name;
            if (holiday.HolidayState == enmEnableDisable.Disable) rbDisable.IsChecked = true; else rbEnable.IsChecked = true;
            if (holiday.DateType == enmDateType.RelativeDate)
            {
                rbRelativeDate.IsChecked = true;
                PopUpHelper.Select(cmbRelDay, holiday.StartDate.Day);
                PopUpHelper.Select(cmbRelWeek, holiday.StartDate.Week);
                PopUpHelper.Select(cmbRelMonth, holiday.StartDate.Month);
                PopUpHelper.Select(cmbLength, string.IsNullOrEmpty(holiday.Length) ? "1 day" : holiday.Length);
            }
            else
            {
                PopUpHelper.Select(cmbStartMonth, holiday.StartDate.Month);
                PopUpHelper.Select(cmbStartDay, holiday.StartDate.Day);
                PopUpHelper.Select(cmbEndMonth, holiday.EndDate.Month);
                PopUpHelper.Select(cmbEndDay, holiday.EndDate.Day);
            }
        }

        /// <summary>
        /// Puts the fields in the frame and fills the lists. The relative fields start on the
        /// first Monday of January, one day long.
        /// </summary>
        private void FillLists()
        {
            // The fields are named in this file's XAML scope, so they are moved into the frame here.
            grdRoot.Children.Remove(grdMain);
            ppContainer.PpContent = grdMain;

            PopUpHelper.Fill(cmbStartMonth, SpecificDate.Month);
            PopUpHelper.Fill(cmbEndMonth, SpecificDate.Month);
            cmbStartMonth.SelectionChanged += (s, e) => PopUpHelper.FillMonthDays(cmbStartDay, cmbStartMonth);
            cmbEndMonth.SelectionChanged += (s, e) => PopUpHelper.FillMonthDays(cmbEndDay, cmbEndMonth);

            PopUpHelper.FillRelativeDays(cmbRelDay);
            PopUpHelper.Fill(cmbRelWeek, PopUpHelper.RelativeWeeks);
            PopUpHelper.Fill(cmbRelMonth, SpecificDate.Month);
            cmbRelMonth.Items.Add("Month");
            cmbRelMonth.Items.Add("Year");
            cmbLength.Items.Add("1 day");
            PopUpHelper.Fill(cmbLength, 2, 30, "0 days");
            cmbRelDay.SelectedItem = "1st";
            cmbRelWeek.SelectedItem = "Monday";
            cmbRelMonth.SelectedItem = "January";
            cmbLength.SelectedItem = "1 day";
        }

        private void rbDateType_Checked(object sender, RoutedEventArgs e)
        {
            // Checked is raised while the XAML is still being read, before the grids exist.
            if (grdRelativeDate == null) return;
            grdSpecificDate.Visibility = rbSpecificDate.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
            grdRelativeDate.Visibility = rbRelativeDate.IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
        }

        private void tbxHolidayName_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            tbxHolidayName.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }

        private void tbxHolidayName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (tbxHolidayName.Text == "")
            {
                tbxHolidayName.Text = "HOLIDAYS1";
            }
            tbxHolidayName.Background = new SolidColorBrush(Color.FromRgb(230, 231, 232));
        }

        private void tbxHolidayName_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeyboardInputManager.TextBoxTextChanged(sender, e);
        }

        private void ppContainer_DeleteClick(object sender, EventArgs e)
        {
            DeleteHoliday?.Invoke(this, EventArgs.Empty);
        }

        private void ppContainer_CancelClick(object sender, EventArgs e)
        {
            if (fromEventSetup)
                PopUpHelper.ShowPrevious();
            else
                PopUpHelper.Close();
        }

        /// <summary>
        /// Events pick their holidays by name, so a name another holiday of the switch has is
        /// refused. An edited holiday replaces the list entry and keeps its record id, and the
        /// events that hold it are pointed at the new entry. Each save is one undo step.
        /// </summary>
        private void ppContainer_SaveClick(object sender, EventArgs e)
        {
            MainWindow main = PopUpHelper.Main;
            TelnoniaTimeSwitch ts = main.CurrentTimeSwitch;
            foreach (TelnoniaHoliday h in ts.GetAllHolidays())
            {
                if (h.Name == tbxHolidayName.Text && !(editMode && h == editedHoliday))
                {
                    icnDuplicateError.Visibility = Visibility.Visible;
                    lblDuplicateError.Visibility = Visibility.Visible;
                    return;
                }
            }

            string year = TelnoniaState.CurrentSettings.CurrentDate.Year.ToString();
            TelnoniaHoliday holiday;
            if (rbRelativeDate.IsChecked == true)
                holiday = new TelnoniaHoliday(tbxHolidayName.Text,
                    new TelnoniaDate((string)cmbRelDay.SelectedItem, (string)cmbRelWeek.SelectedItem, (string)cmbRelMonth.SelectedItem, ""),
                    (string)cmbLength.SelectedItem);
            else
                holiday = new TelnoniaHoliday(tbxHolidayName.Text,
                    new TelnoniaDate((string)cmbStartDay.SelectedItem, "", (string)cmbStartMonth.SelectedItem, year),
                    new TelnoniaDate((string)cmbEndDay.SelectedItem, "", (string)cmbEndMonth.SelectedItem, year));
            holiday.HolidayState = rbEnable.IsChecked == true ? enmEnableDisable.Enable : enmEnableDisable.Disable;

            if (editMode)
            {
                holiday.SRecord_NumId_ = editedHoliday.SRecord_NumId_;
                UpdateEventHolidayMemento update = new UpdateEventHolidayMemento(index, editedHoliday);
                ts.EventHolidayList[index] = holiday;
                update.UpdatedEventHolidayMemento(holiday);
                UndoRedoManager.Do(update);
                ts.EventHolidayList.ReplaceByKey(ts.GetAllHolidays());
            }
            else
            {
                ts.EventHolidayList.Add(holiday);
                UndoRedoManager.Do(new AddEventHolidayMemento());
            }
            holiday.InitializeResetDateTime(TelnoniaState.CurrentSettings.CurrentDate.Year);
            TelnoniaState.CurrentSettings.HolidayList = ts.GetAllHolidays();

            if (fromEventSetup)
            {
                (main.mPreviousPopup as EventSetup).AddHoliday(holiday);
                PopUpHelper.ShowPrevious();
            }
            else
            {
                PopUpHelper.Close();
            }
            main.DayView_DirtyBit = true;
            main.UpdateEventHolidayList();
            main.RefreshScales();
        }
    }
}

using GalbeLor.Basics.Constants;
using GalbeLor.Models.Settings.State;
using GalbeLor.Views.MainWindow;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GalbeLor.PopUps
{
    /// <summary>
    /// What the popups share: the hover look of their image buttons and closing the popup layer.
    /// </summary>
    internal static class PopUpHelper
    {
        private const string ButtonImage = "/GalbeLor.CustomControls;component/Images/BtnNumberOfCircuit1.png";
        private const string ButtonHoverImage = "/GalbeLor.CustomControls;component/Images/BtnNumberOfCircuit2.png";

        internal static MainWindow Main
        {
            get { return Application.Current.MainWindow as MainWindow; }
        }

        /// <summary>
        /// Swaps the background image of the button grid that holds sender, as NameOfZone does for
        /// its buttons.
        /// </summary>
        internal static void Hover(object sender, bool isOver)
        {
            Grid button = (sender as FrameworkElement).Parent as Grid;
            foreach (UIElement child in button.Children)
            {
                if (child is Image && (child as Image).Stretch == Stretch.Fill)
                    (child as Image).Source = new BitmapImage(new Uri(isOver ? ButtonHoverImage : ButtonImage, UriKind.Relative));
            }
        }

        /// <summary>
        /// Hides the popup layer and empties it. Collapsed is the state MainWindow tests before it
        /// opens the time-shift confirmation.
        /// </summary>
        internal static void Close()
        {
            Main.grdPopUp.Visibility = Visibility.Collapsed;
            Main.ccPopUp.Content = null;
        }

        /// <summary>
        /// Puts the popup that opened the current one back on screen.
        /// </summary>
        internal static void ShowPrevious()
        {
            Main.ccPopUp.Content = Main.mPreviousPopup;
        }

        /// <summary>
        /// The weeks of a relative date, in the order the switch numbers them.
        /// </summary>
        internal static readonly string[] RelativeWeeks = { "Day", "Weekend", "Weekday", "Week", "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };

        /// <summary>
        /// Fills the box with from..to, each number written with the format ("00", ":00"...).
        /// </summary>
        internal static void Fill(ComboBox box, int from, int to, string format)
        {
            for (int i = from; i <= to; i++)
                box.Items.Add(i.ToString(format));
        }

        internal static void Fill(ComboBox box, IEnumerable<string> items)
        {
            foreach (string item in items)
                box.Items.Add(item);
        }

        /// <summary>
        /// The days of a relative date: "Each", "1st".."31st", "Last".
        /// </summary>
        internal static void FillRelativeDays(ComboBox box)
        {
            box.Items.Add("Each");
            for (int i = 1; i <= 31; i++)
            {
                string suffix = "th";
                if (i % 10 == 1 && i != 11) suffix = "st";
                else if (i % 10 == 2 && i != 12) suffix = "nd";
                else if (i % 10 == 3 && i != 13) suffix = "rd";
                box.Items.Add(i.ToString() + suffix);
            }
            box.Items.Add("Last");
        }

        /// <summary>
        /// Selects the item with the given text. A value the lists do not offer (read from a file)
        /// is added, so it is kept as it is.
        /// </summary>
        internal static void Select(ComboBox box, string value)
        {
            if (!box.Items.Contains(value))
                box.Items.Add(value);
            box.SelectedItem = value;
        }

        /// <summary>
        /// Offers the days that the month chosen in monthBox has in the shown year, keeping the
        /// chosen day where the month has it and the month's last day otherwise.
        /// </summary>
        internal static void FillMonthDays(ComboBox dayBox, ComboBox monthBox)
        {
            int day;
            int.TryParse(dayBox.SelectedItem as string, out day);
            int month = Array.IndexOf(SpecificDate.Month, monthBox.SelectedItem as string) + 1;
            int days = month > 0 ? DateTime.DaysInMonth(TelnoniaState.CurrentSettings.CurrentDate.Year, month) : 31;
            dayBox.Items.Clear();
            Fill(dayBox, 1, days, "0");
            dayBox.SelectedItem = Math.Max(1, Math.Min(day, days)).ToString();
        }
    }
}

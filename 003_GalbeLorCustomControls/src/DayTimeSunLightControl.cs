/*
 * Draws a 24-hour daylight bar: sunrise and sunset times become horizontal pixel positions within
 * hourly grid columns, which move the two sun icons and trim the daylight grid's left and right
 * margins. Setting Sunrise or Sunset repositions at once, and Loaded and SizeChanged repeat both
 * placements from the stored times because column widths are only known after layout. The chosen
 * time format drives both the hour axis labels and the tooltip text, and the tooltips also read
 * global settings for the annual extremes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Text;
using GalbeLor.Models.Settings.State;
using GalbeLor.Basics.Enums;
using GalbeLor.Models;

namespace GalbeLor.CustomControls
{
    /// <summary>
    /// Interaction logic for DayTimeSunLightControl.xaml
    /// </summary>
    public partial class DayTimeSunLightControl : UserControl
    {
        public DayTimeSunLightControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Backing field shared by the axis labels and both tooltip builders; any value other than
        /// Hour24 yields 12-hour text.
        /// </summary>
        private enmTimeFormat dateFormat;
        public enmTimeFormat DisplayedDateFormat
        {
            get { return dateFormat; }
            set
            {
                dateFormat = value;

                if (dateFormat == enmTimeFormat.Hour24)
                {
                    lblHr0.Content = "0";
                    lblHr6.Content = "6";
                    lblHr12.Content = "12";
                    lblHr18.Content = "18";
                    lblHr24.Content = "24";
                }
                else 
                {
                    // Both ends of the axis read 12a because the bar runs from midnight to
                    // midnight.
                    lblHr0.Content = "12a";
                    lblHr6.Content = "6a";
                    lblHr12.Content = "12p";
                    lblHr18.Content = "6p";
                    lblHr24.Content = "12a";
                }
            }
        }

        /// <summary>
        /// Kept so that Loaded and SizeChanged can place the icon again using the last value set.
        /// </summary>
        private DateTime sunrise;
        public DateTime Sunrise
        {
            get { return sunrise; }
            set
            {
                sunrise = value;
                SetSunrise(sunrise);
            }
        }
        private DateTime sunset;
        public DateTime Sunset
        {
            get { return sunset; }
            set
            {
                sunset = value;
                SetSunset(sunset);
            }
        }

        /// <summary>
        /// Maps a time to pixels: the column named hr plus the next hour is taken as the current
        /// hour's column, and the minutes interpolate within it. For 6:30, column hr7 is used and
        /// extraSpace is half its ActualWidth, so the icon sits at hr7's offset plus that half plus
        /// the 9-pixel gap.
        /// </summary>
        private void SetSunrise(DateTime value)
        {
            double extraSpace = 0;
            int gap = 9;
            int nextHour = value.Hour + 1;
            if (nextHour == 0)
                nextHour = 24;

            try
            {
                // Find the column definition
                ColumnDefinition col = this.FindName("hr" + nextHour.ToString()) as ColumnDefinition;
                // When no column has that name, nothing is moved and the previous positions stay.
                if (col == null) return;

                extraSpace = (value.Minute * col.ActualWidth) / 60.0;

                imgSunrise.Margin = new Thickness(col.Offset + extraSpace + gap, imgSunrise.Margin.Top, imgSunrise.Margin.Right, imgSunrise.Margin.Bottom);
                // The daylight grid's left edge starts at the sunrise point itself, without the
                // icon gap.
                grdDayLight.Margin = new Thickness(col.Offset + extraSpace, grdDayLight.Margin.Top, grdDayLight.Margin.Right, grdDayLight.Margin.Bottom);
            }
            catch (Exception ex) 
            {
                // Failures go to the data log instead of propagating out of the setter or the
                // layout handlers.
                ReportDataLogException(ex);
            }
        }

        private void SetSunset(DateTime value)
        {
            double extraSpace = 0;
            int gap = 9;
            int nextHour = value.Hour + 1;
            if (nextHour == 0)
                nextHour = 24;
            // Find the column definition
            ColumnDefinition col = this.FindName("hr" + nextHour.ToString()) as ColumnDefinition;
            if (col == null) return;

            extraSpace = (value.Minute * col.ActualWidth) / 60.0;

            imgSunset.Margin = new Thickness(col.Offset + extraSpace + gap, imgSunset.Margin.Top, imgSunset.Margin.Right, imgSunset.Margin.Bottom);
            // The right margin is the distance from the sunset point to the right end of column
            // hr24, so the daylight grid ends at sunset, while SetSunrise sets its left side
            // separately.
            grdDayLight.Margin = new Thickness(grdDayLight.Margin.Left, grdDayLight.Margin.Top, hr24.Offset + hr24.ActualWidth - extraSpace - col.Offset, grdDayLight.Margin.Bottom);
        }
         
        /// <summary>
        /// Before layout, ActualWidth is zero, so times assigned earlier are placed again once
        /// sizes exist.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Position sunrise and sunset
            SetSunrise(sunrise);
            SetSunset(sunset);
        }

        /// <summary>
        /// Column widths change with the control's size, so positions are recomputed from the
        /// stored times.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Position sunrise and sunset
            SetSunrise(sunrise);
            SetSunset(sunset);
        }

        #region Sunrise/Sunset tooltip

        private void imgSunrise_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            // With no current time switch, the tooltip keeps whatever content it last had.
            if (TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch == null)
                return;

            DateTime earliest = TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.SolarInfo.EarliestSunrise;
            DateTime latest = TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.SolarInfo.LatestSunrise;
            bool showAnnual = TelnoniaState.CurrentSettings.ShowAnnualAstronomic;
            StringBuilder sbTip = new StringBuilder();
            // Uses the same format choice as the axis labels: HH:mm for Hour24, otherwise h:mm
            // with the AM/PM designator.
            sbTip.Append("Sunrise: ").Append(dateFormat == enmTimeFormat.Hour24 ? sunrise.ToString("HH:mm") : sunrise.ToString("h:mm tt"));
            if (showAnnual)
            {
                sbTip.Append(Environment.NewLine).Append("Earliest: ").Append(dateFormat == enmTimeFormat.Hour24 ? earliest.ToString("HH:mm") : earliest.ToString("h:mm tt"));
                sbTip.Append(Environment.NewLine).Append("Latest: ").Append(dateFormat == enmTimeFormat.Hour24 ? latest.ToString("HH:mm") : latest.ToString("h:mm tt"));
            }

            imgSunrise.ToolTip = sbTip.ToString();
        }

        /// <summary>
        /// Mirrors the sunrise tooltip, using the sunset time and the annual sunset extremes.
        /// </summary>
        private void imgSunset_ToolTipOpening(object sender, ToolTipEventArgs e)
        {
            if (TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch == null)
                return;

            DateTime earliest = TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.SolarInfo.EarliestSunset;
            DateTime latest = TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.SolarInfo.LatestSunset;
            bool showAnnual = TelnoniaState.CurrentSettings.ShowAnnualAstronomic;
            StringBuilder sbTip = new StringBuilder();
            sbTip.Append("Sunset: ").Append(dateFormat == enmTimeFormat.Hour24 ? sunset.ToString("HH:mm") : sunset.ToString("h:mm tt"));
            if (showAnnual)
            {
                sbTip.Append(Environment.NewLine).Append("Earliest: ").Append(dateFormat == enmTimeFormat.Hour24 ? earliest.ToString("HH:mm") : earliest.ToString("h:mm tt"));
                sbTip.Append(Environment.NewLine).Append("Latest: ").Append(dateFormat == enmTimeFormat.Hour24 ? latest.ToString("HH:mm") : latest.ToString("h:mm tt"));
            }

            imgSunset.ToolTip = sbTip.ToString();
        }

        #endregion

        #region Utility methods

        private void ReportDataLogException(Exception ex)
        {
            // Write to the data log
            GalbeLor.BL.DataLog.Log(ex.Message);
            // The message and the stack trace are written as two separate log entries.
            GalbeLor.BL.DataLog.Log(ex.StackTrace);
        }

        #endregion
    }
}

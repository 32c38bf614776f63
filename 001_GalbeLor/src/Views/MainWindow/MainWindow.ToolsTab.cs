/*
 * Handlers for the configuration controls of the time-switch settings tab. Each one writes a
 * control's value into the time switch at quadaDorListBox1.selectedTimeSwitchIndex in
 * AllTimeSwitches. Location, time zone and daylight-saving values are also copied into that
 * switch's SolarInfo, and then sunrise and sunset are recalculated with CalculateSunriseSunset for
 * TelnoniaState.CurrentSettings.CurrentDate. DayView_Refresh is set so the day view redraws. While
 * doNotPropagate_CfgControls_Change is set, most handlers skip the write-back, the recalculation
 * or the refresh. Text boxes turn white on focus and, when they lose focus, turn light gray (230,
 * 231, 232) if valid or red if not.
 */
using GalbeLor.Basics;
using GalbeLor.BL;
using GalbeLor.Models;
using GalbeLor.Models.Constants;
using GalbeLor.Models.Settings.State;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace GalbeLor.Views.MainWindow
{
    public partial class MainWindow : Window
    {
        #region GuiLayout Control Changed Handlers
        /// <summary>
        /// Lets KeyboardInputManager's mask handling run first, then stores the text exactly as
        /// shown. The guard skips the write when the list is empty or no switch is selected (index
        /// -1).
        /// </summary>
        private void txtIPaddress_TextChanged(object sender, TextChangedEventArgs e) {
            KeyboardInputManager.MaskedTextBoxTextChanged(sender, e);

            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1) {
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].IPAddress = txtIPaddress.Text;
            }
        }

        /// <summary>
        /// Clicking into the field clears any red invalid marking by resetting the background to
        /// white.
        /// </summary>
        private void tbxSubnetMask_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            txtSubnetMask.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }

        private void tbxSubnetMask_GotFocus(object sender, RoutedEventArgs e) {
            txtSubnetMask.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }

        private void tbxSubnetMask_LostFocus(object sender, RoutedEventArgs e) {

            if (KeyboardInputManager.MaskedTextBoxIsValid(sender, "255.255.255.0")) {
                txtSubnetMask.Background = new SolidColorBrush(Color.FromRgb(230, 231, 232));
            }
            else {
                txtSubnetMask.Background = Brushes.Red;
            }
        }

        /// <summary>
        /// Same pattern as the IP address field: apply the mask handling, then copy the text into
        /// the selected switch's SubnetMask.
        /// </summary>
        private void txtSubnetMask_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeyboardInputManager.MaskedTextBoxTextChanged(sender, e);

            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1) {
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].SubnetMask = txtSubnetMask.Text;
            }
        }

        private void tbxDefaultGateway_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            txtDefaultGateway.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }

        private void txtDefaultGateway_GotFocus(object sender, RoutedEventArgs e) {
            txtDefaultGateway.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }

        /// <summary>
        /// The validity call runs, but neither branch does anything. The background ends light gray
        /// whatever the result, so this field never turns red.
        /// </summary>
        private void tbxDefaultGateway_LostFocus(object sender, RoutedEventArgs e)
        {
            if (KeyboardInputManager.MaskedTextBoxIsValid(sender, "192.168.0.1")) {

            }
            else {
            }
            txtDefaultGateway.Background = new SolidColorBrush(Color.FromRgb(230,231,232));
        }

        /// <summary>
        /// The first two checks return early when the index is negative, the list is empty, or the
        /// entry at the index is null. The write happens only after all of these pass.
        /// </summary>
        private void txtDefaultGateway_TextChanged(object sender, TextChangedEventArgs e) {
            KeyboardInputManager.MaskedTextBoxTextChanged(sender, e);

            if (quadaDorListBox1.selectedTimeSwitchIndex < 0)
                return;

            if (AllTimeSwitches.Count <= 0 || AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex] == null)
                return;

            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1) {
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].DefaultGateway = txtDefaultGateway.Text;
            }
        }

        /// <summary>
        /// Parses with the en-US culture so "." is always the decimal separator, whatever the
        /// system culture is. Empty or unparsable text is stored as "0" while the box keeps what
        /// was typed. Only the upper bound is clamped, so "-80" is stored unchanged.
        /// </summary>
        private void txtLatitude_TextChanged(object sender, TextChangedEventArgs e) {
            KeyboardInputManager.DoubleTextBoxTextChanged(sender, e);
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1) {
                string lat = txtBxLatitude.Text;
                if (!string.IsNullOrEmpty(lat)) {
                    double latDouble;
                    if (double.TryParse(lat, NumberStyles.Float, new CultureInfo("en-US"), out latDouble)) {
                        // Values above 65.0 are shown and stored as 65. For example, typing 70
                        // redisplays "65".
                        if (latDouble > 65.0) {
                            latDouble = 65.0;
                            lat = latDouble.ToString(new CultureInfo("en-US"));
                            // Detaching the handler before setting Text stops the assignment from
                            // running this method again. It is reattached straight after.
                            txtBxLatitude.TextChanged -= txtLatitude_TextChanged;
                            txtBxLatitude.Text = lat;
                            txtBxLatitude.TextChanged += txtLatitude_TextChanged;
                        }
                    }
                    else
                        lat = "0";
                }
                else
                    lat = "0";

                // While the flag is set, the box can still be clamped, but nothing reaches the
                // switch, the solar data or the day view.
                if (doNotPropagate_CfgControls_Change) { return; ; }

                // The warning label is visible whenever rdBtnLocation2 is checked and hidden
                // otherwise.
                lblLatitudeWarning.Visibility = rdBtnLocation2.IsChecked.Value ? Visibility.Visible : Visibility.Hidden;
                // Stores the final string: the clamped value, the typed text, or "0".
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].CustomLocation.Latitude = lat;
                // SolarInfo.CustomLocation is reassigned from the switch's CustomLocation before
                // the recalculation, so the sunrise and sunset calculation sees the new latitude.
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].SolarInfo.CustomLocation = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].CustomLocation;
                CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
                if (!doNotPropagate_CfgControls_Change) DayView_Refresh = true;
            }
        }

        /// <summary>
        /// The colour depends only on an en-US parse of the current text. The result of
        /// DoubleTextBoxIsValid, called afterwards with "0.0", is not used here.
        /// </summary>
        private void txtBxLatitude_LostFocus(object sender, RoutedEventArgs e) {

            if (double.TryParse(txtBxLatitude.Text, NumberStyles.Float, new CultureInfo("en-US"), out double result)) {
                txtBxLatitude.Background = new SolidColorBrush(Color.FromRgb(230, 231, 232));
            }
            else {
                txtBxLatitude.Background = Brushes.Red;
            }

            KeyboardInputManager.DoubleTextBoxIsValid(sender, "0.0");
        }

        /// <summary>
        /// Resets any red invalid marking to white when the field gains focus.
        /// </summary>
        private void txtBxLatitude_GotFocus(object sender, RoutedEventArgs e) {
            txtBxLatitude.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }

        /// <summary>
        /// Mirrors the latitude handler, with the upper clamp at 177.5 instead of 65. For example,
        /// typing 180 rewrites the box to "177.5" and stores "177.5". There is no lower clamp. The
        /// same lblLatitudeWarning label is updated here.
        /// </summary>
        private void txtLongitude_TextChanged(object sender, TextChangedEventArgs e)
        {
            KeyboardInputManager.DoubleTextBoxTextChanged(sender, e);

            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1) {
                string lon = txtBxLongitude.Text;
                if (!string.IsNullOrEmpty(lon)) {
                    double lonDouble;
                    if (double.TryParse(lon, NumberStyles.Float, new CultureInfo("en-US"), out lonDouble)) {
                        if (lonDouble > 177.5) {
                            lonDouble = 177.5;
                            lon = lonDouble.ToString(new CultureInfo("en-US"));
                            // Unhooked for the same reason as in the latitude handler: writing
                            // Text back would otherwise run this method again.
                            txtBxLongitude.TextChanged -= txtLongitude_TextChanged;
                            txtBxLongitude.Text = lon;
                            txtBxLongitude.TextChanged += txtLongitude_TextChanged;
                        }
                    }
                    else
                        lon = "0";
                }
                else
                    lon = "0";

                // With the flag set, only the displayed text may be clamped; nothing is stored.
                if (doNotPropagate_CfgControls_Change) { return; ; }

                lblLatitudeWarning.Visibility = rdBtnLocation2.IsChecked.Value ? Visibility.Visible : Visibility.Hidden;
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].CustomLocation.Longitude = lon;
                // Copies the updated location into SolarInfo so CalculateSunriseSunset uses the
                // new longitude.
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].SolarInfo.CustomLocation = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].CustomLocation;
                CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
                if (!doNotPropagate_CfgControls_Change) DayView_Refresh = true;
            }
        }

        /// <summary>
        /// Light gray when the text parses as an en-US double, red otherwise. The later
        /// DoubleTextBoxIsValid result is not used.
        /// </summary>
        private void txtBxLongitude_LostFocus(object sender, RoutedEventArgs e) {

            if (double.TryParse(txtBxLongitude.Text, NumberStyles.Float, new CultureInfo("en-US"), out double result)) {
                txtBxLongitude.Background = new SolidColorBrush(Color.FromRgb(230, 231, 232));
            }
            else {
                txtBxLongitude.Background = Brushes.Red;
            }

            KeyboardInputManager.DoubleTextBoxIsValid(sender, "0.0");
        }

        /// <summary>
        /// Clears any red marking when the field gains focus.
        /// </summary>
        private void txtBxLongitude_GotFocus(object sender, RoutedEventArgs e) {
            txtBxLongitude.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }
        /// <summary>
        /// Scans every GeographyLocation.Location entry for one whose Country and State match the
        /// text of the selected country and state items. Each match sets the switch's
        /// CustomLocation.TimeZone to the table value plus 3, so when several entries match, the
        /// last one wins. DayView_Refresh is set once per entry whenever the flag is clear, whether
        /// or not it matched.
        /// </summary>
        private void SetTimeZone() {
            foreach (TelnoniaLocation tz in GeographyLocation.Location) {
                // If either combo has no selection, it falls back to country index 2, which fills
                // the US state list in changeStateList, with state and quadrant index 0. Setting
                // SelectedIndex raises those combos' SelectionChanged handlers.
                if (cmbCountry.SelectedItem == null || cmbState.SelectedItem == null) {
                    cmbCountry.SelectedIndex = 2;
                    cmbState.SelectedIndex = 0;
                    cmbQuadrant.SelectedIndex = 0;
                }

                if (quadaDorListBox1.selectedTimeSwitchIndex != -1 && (cmbCountry.SelectedItem as ComboBoxItem).Content.ToString() == tz.Country && (cmbState.SelectedItem as ComboBoxItem).Content.ToString() == tz.State) {
                    // The comparison reads the ComboBoxItem content text, so it matches only if
                    // the combo items hold exactly the strings in the location table.
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].CustomLocation.TimeZone = tz.TimeZone + 3;
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].SolarInfo.CustomLocation = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].CustomLocation;
                    if (!doNotPropagate_CfgControls_Change) CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
                }
                if (!doNotPropagate_CfgControls_Change) DayView_Refresh = true;
            }
        }

        /// <summary>
        /// The switch's date and time are read with GetTimeSwitchDateTime before the format is
        /// changed. That same value is then passed to SetPCTime. The switch's AM field receives
        /// "AM" or "PM" from the invariant culture. When the flag is set, the method returns before
        /// the recalculation and before the day view's displayed format is updated.
        /// </summary>
        private void rdBtn12hr_Checked(object sender, RoutedEventArgs e) {
            TelnoniaState.CurrentSettings.TimeFormat = Basics.Enums.enmTimeFormat.Hour12;
            DateTime pcTime = GetTimeSwitchDateTime(quadaDorListBox1.SelectedTimeSwitch);
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1) {
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].SolarInfo.TimeFormat = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].TimeFormat = Basics.Enums.enmTimeFormat.Hour12;
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Time.AM = pcTime.ToString("tt", CultureInfo.InvariantCulture);
                // Converts the stored event times to the new format. This runs only inside the
                // guard, because ChangeTimeType indexes AllTimeSwitches without checking.
                ChangeTimeType();
            }
            SetPCTime(pcTime);
            is12HandChanged = false;
            if (doNotPropagate_CfgControls_Change) { return; }
            CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
            dayView.dayTimeSunLightControl1.DisplayedDateFormat = TelnoniaState.CurrentSettings.TimeFormat;
        }

        /// <summary>
        /// Same sequence as the 12-hour handler. Here the AM designator is cleared to an empty
        /// string, because 24-hour times carry none.
        /// </summary>
        private void rdBtn24hr_Checked(object sender, RoutedEventArgs e) {
            TelnoniaState.CurrentSettings.TimeFormat = Basics.Enums.enmTimeFormat.Hour24;
            DateTime pcTime = GetTimeSwitchDateTime(quadaDorListBox1.SelectedTimeSwitch);
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1) {
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].SolarInfo.TimeFormat = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].TimeFormat = Basics.Enums.enmTimeFormat.Hour24;
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Time.AM = "";
                ChangeTimeType();
            }
            SetPCTime(pcTime);
            is24HandChanged = false;
            if (doNotPropagate_CfgControls_Change) { return; }

            CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
            dayView.dayTimeSunLightControl1.DisplayedDateFormat = TelnoniaState.CurrentSettings.TimeFormat;
        }

        /// <summary>
        /// Converts the selected switch's ChronoTime events to whichever format rdBtn12hr now
        /// shows. The events are found by matching the exact runtime type name "TelnoniaEvent". The
        /// caller must ensure a valid selected index. The stored hour is first normalised to 24
        /// hours: "3" with PM gives 15, "12" with AM gives 0, "12" with PM stays 12. Leaving
        /// 24-hour mode, AM is "", so "15" stays 15.
        /// </summary>
        private void ChangeTimeType() {
            List<TelnoniaEventHoliday> eventList = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].EventHolidayList.FindAll(x => x.GetType().Name == "TelnoniaEvent");
            foreach (TelnoniaEvent evt in eventList) {
                if (evt.TimeType == Models.Enums.enmTimeType.ChronoTime) {
                    DateTime tsCurr = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                       (evt.Time.AM == "PM" &&
                            Convert.ToInt16(evt.Time.Hour) != 12) ? (Convert.ToInt32(evt.Time.Hour) + 12) : ((evt.Time.AM == "AM") && (Convert.ToInt16(evt.Time.Hour) == 12)) ? 0 : Convert.ToInt32(evt.Time.Hour),
                       Convert.ToInt32(evt.Time.Minute.Replace(":", "")), 0);

                    if (rdBtn12hr.IsChecked.Value) {
                        // The custom format " h" gives the 12-hour hour with a leading space, for
                        // example 15 becomes " 3". Convert.ToInt16 accepts that leading space when
                        // the value is read back.
                        evt.Time.Hour = tsCurr.ToString(" h");
                        evt.Time.AM = tsCurr.ToString("tt", CultureInfo.InvariantCulture);
                    }
                    else {
                        // "HH" gives a two-digit 24-hour hour, for example 15:00 gives "15" and
                        // 03:00 gives "03". AM is cleared.
                        evt.Time.Hour = tsCurr.ToString("HH");
                        evt.Time.AM = "";
                    }
                }
            }
        }

        /// <summary>
        /// Marking the event handled stops this routed SelectionChanged from bubbling further. The
        /// selected item's content text becomes the time zone Name, and the same CurrentTimeZone is
        /// passed on to SolarInfo. The latitude warning is then hidden.
        /// </summary>
        private void cmbTimeZone_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            e.Handled = true;
            if (doNotPropagate_CfgControls_Change) { return; }
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1) {
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].CurrentTimeZone.Name = (cmbTimeZone.SelectedItem as ComboBoxItem).Content.ToString();

                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].SolarInfo.CurrentTimeZone = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].CurrentTimeZone;
                CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
                lblLatitudeWarning.Visibility = Visibility.Hidden;
                if (!doNotPropagate_CfgControls_Change) DayView_Refresh = true;
            }
        }

        /// <summary>
        /// The DST start date is rebuilt from both the week and month combos, so a change to either
        /// one yields the same date. The year comes from the current settings date, and the first
        /// TelnoniaDate argument is an empty string.
        /// </summary>
        private void cmbStartWeek_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            e.Handled = true;
            if (doNotPropagate_CfgControls_Change) { return; }
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1) {
                TelnoniaTimeSwitch timeSwitch = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex];
                string strstartWeek = (cmbStartWeek.SelectedItem as ComboBoxItem).Content.ToString();
                string strstartMonth = (cmbStartMonth.SelectedItem as ComboBoxItem).Content.ToString();
                TelnoniaDate dstStartDate = new TelnoniaDate("", strstartWeek, strstartMonth, TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
                timeSwitch.DSTStartDate = dstStartDate;
                timeSwitch.SolarInfo.DSTStartDate = timeSwitch.DSTStartDate;
                CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
                DayView_Refresh = true;
            }
        }

        /// <summary>
        /// Identical to the start-week handler, so the month and week selections always combine
        /// into one DST start date.
        /// </summary>
        private void cmbStartMonth_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            e.Handled = true;
            if (doNotPropagate_CfgControls_Change) { return; }
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1) {
                TelnoniaTimeSwitch timeSwitch = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex];
                string strstartWeek = (cmbStartWeek.SelectedItem as ComboBoxItem).Content.ToString();
                string strstartMonth = (cmbStartMonth.SelectedItem as ComboBoxItem).Content.ToString();
                TelnoniaDate dstStartDate = new TelnoniaDate("", strstartWeek, strstartMonth, TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
                timeSwitch.DSTStartDate = dstStartDate;
                timeSwitch.SolarInfo.DSTStartDate = timeSwitch.DSTStartDate;
                CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
                DayView_Refresh = true;
            }
        }

        /// <summary>
        /// Builds the DST end date from the end week and end month combos and the current settings
        /// year. The same new object is assigned to the switch and to its SolarInfo.
        /// </summary>
        private void cmbEndWeek_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            e.Handled = true;
            if (doNotPropagate_CfgControls_Change) { return; }
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1) {
                TelnoniaTimeSwitch timeSwitch = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex];
                string strendWeek = (cmbEndWeek.SelectedItem as ComboBoxItem).Content.ToString();
                string strendMonth = (cmbEndMonth.SelectedItem as ComboBoxItem).Content.ToString();
                TelnoniaDate dstEndDate = new TelnoniaDate("", strendWeek, strendMonth, TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
                timeSwitch.DSTEndDate = dstEndDate;
                timeSwitch.SolarInfo.DSTEndDate = dstEndDate;
                CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
                DayView_Refresh = true;
            }
        }

        /// <summary>
        /// Identical to the end-week handler, so either end combo recomputes the DST end date.
        /// </summary>
        private void cmbEndMonth_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            e.Handled = true;
            if (doNotPropagate_CfgControls_Change) { return; }
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1) {
                TelnoniaTimeSwitch timeSwitch = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex];
                string strendWeek = (cmbEndWeek.SelectedItem as ComboBoxItem).Content.ToString();
                string strendMonth = (cmbEndMonth.SelectedItem as ComboBoxItem).Content.ToString();
                TelnoniaDate dstEndDate = new TelnoniaDate("", strendWeek, strendMonth, TelnoniaState.CurrentSettings.CurrentDate.Year.ToString());
                timeSwitch.DSTEndDate = dstEndDate;
                timeSwitch.SolarInfo.DSTEndDate = dstEndDate;
                CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
                DayView_Refresh = true;
            }
        }

        /// <summary>
        /// Runs only when rdBtnLocation1 is checked and cmbState has been assigned. It refills the
        /// state list and resets the state to the first entry only when the new country differs
        /// from the stored one. The comparison happens before the new country is stored, because
        /// storing first would always make them equal. DayView_Refresh is set even outside that
        /// branch.
        /// </summary>
        private void cmbCountry_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            e.Handled = true;
            if (doNotPropagate_CfgControls_Change) { return; }
            if (cmbState != null && rdBtnLocation1.IsChecked.GetValueOrDefault()) {
                changeStateList();
                if (quadaDorListBox1.selectedTimeSwitchIndex != -1 && AllTimeSwitches.Count > 0)
                    if ((cmbCountry.SelectedItem as ComboBoxItem).Content.ToString() != AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Location.Country)
                        cmbState.SelectedIndex = 0;
                if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Location.Country = (cmbCountry.SelectedItem as ComboBoxItem).Content.ToString();
            }
            DayView_Refresh = true;
        }

        /// <summary>
        /// Maps the country combo's index to a state list: 0 gives CanadaStates, 1 MexicoStates, 2
        /// USAStates and 3 USATerritoriesStates. Any other index leaves the current items in place.
        /// Each branch clears the items before adding new ones, so lists never accumulate.
        /// </summary>
        private void changeStateList() {
            if (cmbCountry.SelectedIndex == 3) {
                cmbState.Items.Clear();
                foreach (string state in States.USATerritoriesStates) {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = state;
                    cmbState.Items.Add(comboBoxItem);
                }
            }
            else if (cmbCountry.SelectedIndex == 2) {
                cmbState.Items.Clear();
                foreach (string state in States.USAStates) {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = state;
                    cmbState.Items.Add(comboBoxItem);
                }
            }
            else if (cmbCountry.SelectedIndex == 0) {
                cmbState.Items.Clear();
                foreach (string state in States.CanadaStates) {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = state;
                    cmbState.Items.Add(comboBoxItem);
                }
            }
            else if (cmbCountry.SelectedIndex == 1) {
                cmbState.Items.Clear();
                foreach (string state in States.MexicoStates) {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = state;
                    cmbState.Items.Add(comboBoxItem);
                }
            }
        }

        /// <summary>
        /// Delegates to the parameterless overload of the same name. It then requests a day view
        /// refresh only while the flag is clear.
        /// </summary>
        private void cmbState_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            e.Handled = true;
            cmbState_SelectionChanged();
            if (!doNotPropagate_CfgControls_Change) DayView_Refresh = true;
        }
        #endregion
    }

}

/*
 * Keeps the astronomic settings of the selected time switch in step with the main window's
 * controls. Choosing a state rebuilds the quadrant list from that state's bit mask, and choosing a
 * quadrant fills latitude, longitude and time zone from the state's table. The sunrise and sunset
 * direction and amount combo boxes store their text on the selected switch and call
 * CalculateSunriseSunset, which recomputes the raw times and shows both raw and adjusted values.
 * The handlers work on AllTimeSwitches at quadaDorListBox1.selectedTimeSwitchIndex, and the combo
 * handlers other than the state handler stop before writing while
 * doNotPropagate_CfgControls_Change is set; most changes that reach the model set DayView_Refresh.
 * The menu handlers at the end save all switches through DataManager, write the current switch's
 * program to a FAT32 drive or copy a firmware file.
 */
using GalbeLor.BL;
using GalbeLor.CustomControls;
using GalbeLor.Models;
using GalbeLor.Views.MainWindow.Scale.DayView;
using Microsoft.Win32;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Timers;
using System.Windows;
using DialogResult = System.Windows.Forms.DialogResult;
using Constants = GalbeLor.Models.Constants;

namespace GalbeLor.Views.MainWindow
{
    public partial class MainWindow
    {
        #region Event Handlers

        /// <summary>
        /// Reacts to a new state selection while rdBtnLocation1 is checked. It first rebuilds
        /// cmbQuadrant from the matching location's QuadrantList mask, then stores the state on the
        /// selected switch and calls SetTimeZone. The two steps sit in separate try blocks, so an
        /// exception while rebuilding quadrants is logged and the state is still stored.
        /// </summary>
        private void cmbState_SelectionChanged()
        {
            if (cmbState.Items.Count > 0 || cmbState != null)
            {
                if (rdBtnLocation1.IsChecked == true)
                {
                    // The refresh flag is raised before anything else, so a later exception in
                    // this method still leaves the day view marked for redraw; while
                    // doNotPropagate_CfgControls_Change is set the flag is left alone.
                    if (doNotPropagate_CfgControls_Change == false)
                        DayView_Refresh = true;
                    #region Sets Quadrant combo box
                    try
                    {
                        // Looks through the location table for the entry whose State equals the
                        // selected item's text; the break after a match means only the first such
                        // entry is used.
                        foreach (TelnoniaLocation item in Constants.GeographyLocation.Location)
                        {
                            // An empty selection leaves the whole method, so neither the quadrant
                            // list nor the switch's stored state is touched.
                            if (cmbState.SelectedItem == null)
                                return;

                            var info = ((System.Windows.Controls.ComboBoxItem)cmbState.SelectedItem);

                            if (info.Content.ToString() == item.State)
                            {

                                // Turns the location's quadrant mask into a bit string whose first
                                // character is the highest bit; each of its first eight positions
                                // decides one direction item.
                                string quadrantBitStr = Hex2BitWith8Symbols(item.QuadrantList.ToString("X"));
                                if (cmbQuadrant != null && cmbState != null)
                                {
                                    System.Windows.Controls.ComboBoxItem cbi = null;
                                    // Clearing first means the combo box holds only the current
                                    // state's quadrants, and Center is added unconditionally so a
                                    // matched state never leaves the list empty.
                                    cmbQuadrant.Items.Clear();
                                    cbi = new System.Windows.Controls.ComboBoxItem();
                                    cbi.Content = "Center";
                                    cmbQuadrant.Items.Add(cbi);

                                    // Positions map from high bit to low onto NW, N, NE, W, E, SW,
                                    // S, SE. Example: mask 0x42 gives "01000010", so the list
                                    // becomes Center, North, South.
                                    if (quadrantBitStr.Substring(0, 1) == "1")
                                    {
                                        cbi = new System.Windows.Controls.ComboBoxItem();
                                        cbi.Content = "North West";
                                        cmbQuadrant.Items.Add(cbi);
                                    }
                                    if (quadrantBitStr.Substring(1, 1) == "1")
                                    {
                                        cbi = new System.Windows.Controls.ComboBoxItem();
                                        cbi.Content = "North";
                                        cmbQuadrant.Items.Add(cbi);
                                    }
                                    if (quadrantBitStr.Substring(2, 1) == "1")
                                    {
                                        cbi = new System.Windows.Controls.ComboBoxItem();
                                        cbi.Content = "North East";
                                        cmbQuadrant.Items.Add(cbi);
                                    }
                                    if (quadrantBitStr.Substring(3, 1) == "1")
                                    {
                                        cbi = new System.Windows.Controls.ComboBoxItem();
                                        cbi.Content = "West";
                                        cmbQuadrant.Items.Add(cbi);
                                    }
                                    if (quadrantBitStr.Substring(4, 1) == "1")
                                    {
                                        cbi = new System.Windows.Controls.ComboBoxItem();
                                        cbi.Content = "East";
                                        cmbQuadrant.Items.Add(cbi);
                                    }
                                    if (quadrantBitStr.Substring(5, 1) == "1")
                                    {
                                        cbi = new System.Windows.Controls.ComboBoxItem();
                                        cbi.Content = "South West";
                                        cmbQuadrant.Items.Add(cbi);
                                    }
                                    if (quadrantBitStr.Substring(6, 1) == "1")
                                    {
                                        cbi = new System.Windows.Controls.ComboBoxItem();
                                        cbi.Content = "South";
                                        cmbQuadrant.Items.Add(cbi);
                                    }
                                    if (quadrantBitStr.Substring(7, 1) == "1")
                                    {
                                        cbi = new System.Windows.Controls.ComboBoxItem();
                                        cbi.Content = "South East";
                                        cmbQuadrant.Items.Add(cbi);
                                    }
                                    // When the newly selected state differs from the one stored on
                                    // the selected switch, the quadrant is reset to Center at
                                    // index 0; when they match, no index is set here. Setting
                                    // SelectedIndex raises cmbQuadrant_SelectionChanged, which,
                                    // unless suppressed, writes the quadrant and looks up the
                                    // coordinates.
                                    if (AllTimeSwitches.Count != 0 && quadaDorListBox1.selectedTimeSwitchIndex >= 0)
                                    {
                                        if (((System.Windows.Controls.ComboBoxItem)cmbState.SelectedItem).Content.ToString() != AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Location.State)
                                            cmbQuadrant.SelectedIndex = 0;
                                    }

                                    break;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Exceptions here are only logged through DataLog, and the method goes on
                        // to the second block.
                        DataLog.Log(ex.Message);
                        DataLog.Log(ex.StackTrace);
                    }
                    #endregion Sets Quadrant combo box
                    try
                    {
                        // Writes the selected state's text onto the selected switch before
                        // SetTimeZone is called. This write runs even while
                        // doNotPropagate_CfgControls_Change is set.
                        if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
                        {
                            AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Location.State = ((System.Windows.Controls.ComboBoxItem)cmbState.SelectedItem).Content.ToString();
                            SetTimeZone();
                    }
                }
                    catch (Exception ex)
                {
                    DataLog.Log(ex.Message);
                    DataLog.Log(ex.StackTrace);
                }
                }

            }
        }
        /// <summary>
        /// Builds the same quadrant items as cmbState_SelectionChanged into a new list without
        /// touching cmbQuadrant, matching locations by cmbState's selected text. The loop has no
        /// break, so if several locations share that state, each adds its own set of items. On an
        /// exception, such as a null selection, the error is logged and the items gathered so far
        /// are returned, possibly none.
        /// </summary>
        private List<System.Windows.Controls.ComboBoxItem> setQuadrantList(string state)
        {
            List<System.Windows.Controls.ComboBoxItem> list = new List<System.Windows.Controls.ComboBoxItem>();
            try
            {
                foreach (TelnoniaLocation item in Constants.GeographyLocation.Location)
                {
                    if (((System.Windows.Controls.ComboBoxItem)cmbState.SelectedItem).Content.ToString() == item.State)
                    {

                        string quadrantBitStr = Hex2BitWith8Symbols(item.QuadrantList.ToString("X"));
                        System.Windows.Controls.ComboBoxItem cbi = null;
                        // Center is added only when both combo boxes exist, while the direction
                        // items below are added regardless.
                        if (cmbQuadrant != null && cmbState != null)
                        {
                            cbi = new System.Windows.Controls.ComboBoxItem();
                            cbi.Content = "Center";
                            list.Add(cbi);
                        }

                        // Same bit layout as in cmbState_SelectionChanged: the first character is
                        // NW and the eighth is SE.
                        if (quadrantBitStr.Substring(0, 1) == "1")
                        {
                            cbi = new System.Windows.Controls.ComboBoxItem();
                            cbi.Content = "North West";
                            list.Add(cbi);
                        }
                        if (quadrantBitStr.Substring(1, 1) == "1")
                        {
                            cbi = new System.Windows.Controls.ComboBoxItem();
                            cbi.Content = "North";
                            list.Add(cbi);
                        }
                        if (quadrantBitStr.Substring(2, 1) == "1")
                        {
                            cbi = new System.Windows.Controls.ComboBoxItem();
                            cbi.Content = "North East";
                            list.Add(cbi);
                        }
                        if (quadrantBitStr.Substring(3, 1) == "1")
                        {
                            cbi = new System.Windows.Controls.ComboBoxItem();
                            cbi.Content = "West";
                            list.Add(cbi);
                        }
                        if (quadrantBitStr.Substring(4, 1) == "1")
                        {
                            cbi = new System.Windows.Controls.ComboBoxItem();
                            cbi.Content = "East";
                            list.Add(cbi);
                        }
                        if (quadrantBitStr.Substring(5, 1) == "1")
                        {
                            cbi = new System.Windows.Controls.ComboBoxItem();
                            cbi.Content = "South West";
                            list.Add(cbi);
                        }
                        if (quadrantBitStr.Substring(6, 1) == "1")
                        {
                            cbi = new System.Windows.Controls.ComboBoxItem();
                            cbi.Content = "South";
                            list.Add(cbi);
                        }
                        if (quadrantBitStr.Substring(7, 1) == "1")
                        {
                            cbi = new System.Windows.Controls.ComboBoxItem();
                            cbi.Content = "South East";
                            list.Add(cbi);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                DataLog.Log(ex.Message);
                DataLog.Log(ex.StackTrace);
            }
            return list;
        }

        /// <summary>
        /// Converts a hex string to binary digits, four per hex digit, after prefixing a single
        /// digit with "0" so the result has at least eight characters. Example: "5" becomes "05",
        /// value 5, binary "101", padded to "00000101"; "A5" gives "10100101". A longer input gives
        /// a longer string, and callers reading positions 0 to 7 then see its leftmost eight
        /// digits.
        /// </summary>
        private static string Hex2BitWith8Symbols(string hexString)
        {
            string HexNumberInBinaryMode = "";
            if (hexString.Length == 1)
                hexString = "0" + hexString;

            // Convert.ToInt64 with base 16 parses the text as hex; text that isn't hex throws
            // FormatException, which both callers catch and log.
            HexNumberInBinaryMode = Convert.ToString(Convert.ToInt64(hexString, 16), 2).PadLeft(hexString.Length * 4, '0');
            if (HexNumberInBinaryMode.Length <= 7)
            {
                HexNumberInBinaryMode = "0" + HexNumberInBinaryMode;
            }
            return HexNumberInBinaryMode;
        }

        /// <summary>
        /// Handles changes to the Quadrant combo box
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">SelectionChangedEventArgs</param>
        private void cmbQuadrant_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Marks the routed event handled so it does not bubble to parent elements. The
            // suppression check comes first, so while controls are being loaded nothing below
            // runs.
            e.Handled = true;
            #region Check For Exceptions

            if (doNotPropagate_CfgControls_Change)
                return;

            #endregion Check For Exceptions
            if (rdBtnLocation1.IsChecked == true)
            {

                // Stores the quadrant text on the selected switch before the coordinates are
                // looked up, so a failed lookup still keeps the chosen quadrant.
                if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
                {
                    if (cmbQuadrant.SelectedItem != null)
                        AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Location.Quadrant = ((System.Windows.Controls.ComboBoxItem)cmbQuadrant.SelectedItem).Content.ToString();

                }
                #region Set state long/lat info
                if (cmbQuadrant != null && cmbQuadrant.SelectedItem != null && cmbState != null && cmbState.SelectedItem != null && txtBxLatitude != null && txtBxLongitude != null)
                {
                    // Maps the displayed quadrant text back to a state section; text that matches
                    // no case falls back to N, not to the initial C.
                    Models.Enums.enmStateSection quad = Models.Enums.enmStateSection.C;
                    switch (((System.Windows.Controls.ComboBoxItem)cmbQuadrant.SelectedItem).Content.ToString())
                    {
                        case "Center":
                            quad = Models.Enums.enmStateSection.C;
                            break;
                        case "North West":
                            quad = Models.Enums.enmStateSection.NW;
                            break;
                        case "North":
                            quad = Models.Enums.enmStateSection.N;
                            break;
                        case "North East":
                            quad = Models.Enums.enmStateSection.NE;
                            break;
                        case "West":
                            quad = Models.Enums.enmStateSection.W;
                            break;
                        case "East":
                            quad = Models.Enums.enmStateSection.E;
                            break;
                        case "South West":
                            quad = Models.Enums.enmStateSection.SW;
                            break;
                        case "South":
                            quad = Models.Enums.enmStateSection.S;
                            break;
                        case "South East":
                            quad = Models.Enums.enmStateSection.SE;
                            break;
                        default:
                            quad = Models.Enums.enmStateSection.N;
                            break;
                    }

                    // Finds the selected state's location and its coordinate entry for the chosen
                    // section; the first match fills both text boxes with one decimal place, for
                    // example 40.71 becomes "40.7", using the current culture's decimal separator.
                    foreach (TelnoniaLocation item in Constants.GeographyLocation.Location)
                    {
                        if (item.State == ((System.Windows.Controls.ComboBoxItem)cmbState.SelectedItem).Content.ToString())
                        {
                            foreach (Models.Structures.structStateLatLong ll in item.stateLongLat)
                            {
                                if (ll.stateSection == quad)
                                {
                                    txtBxLatitude.Text = string.Format("{0:0.0}", ll.Latitude);
                                    txtBxLongitude.Text = string.Format("{0:0.0}", ll.Longitude);
                                    // Position 0 of cmbTimeZone lies before the first time zone, so
                                    // the stored zone is shifted by one. Example: TimeZone 0
                                    // selects index 1.
                                    cmbTimeZone.SelectedIndex = item.TimeZone + 1;
                                    // Returning here skips the latitude and longitude copy and the
                                    // DayView_Refresh below. Those steps run only when the guard
                                    // above fails or no coordinate entry matches the section, and
                                    // then they copy whatever the text boxes already held.
                                    return;
                                }
                            }
                        }
                    }
                }
                #endregion Set state long/lat info
                if (doNotPropagate_CfgControls_Change)
                    return;

                if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1 && cmbQuadrant.SelectedItem != null)
                {
                    // The switch's coordinates take the text boxes' strings as shown, one decimal
                    // place when filled by the lookup above.
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Location.Latitude = txtBxLatitude.Text;
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Location.Longitude = txtBxLongitude.Text;
                }
                if (doNotPropagate_CfgControls_Change == false)
                    DayView_Refresh = true;
            }
        }

        /// <summary>
        /// Handles the sunrise adjustment direction combo box selection change event.
        /// </summary>
        /// <param name="sender">Object that input in. Ignored</param>
        /// <param name="e">SelectionChangedEventArgs event</param>
        private void cmbBxSunRise1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Handles the sunrise direction combo on the selected switch; nothing happens when no
            // switch is selected or the selection is empty.
            e.Handled = true;
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
            {
                if (cmbBxSunRise1.SelectedItem == null)
                    return;

                // Index 0 forces the amount combo to its first item and disables it; any other
                // index enables it. This runs even during suppressed loads, so the amount combo's
                // enabled state always follows the direction. Assigning
                // cmbBxSunRise2.SelectedIndex can raise cmbBxSunRise2_SelectionChanged, which
                // stores its own values unless suppressed.
                if (cmbBxSunRise1.SelectedIndex == 0)
                {
                    cmbBxSunRise2.SelectedIndex = 0;
                    cmbBxSunRise2.IsEnabled = false;
                }
                else
                    cmbBxSunRise2.IsEnabled = true;

                // From here on the selection is written into the model, so loading code that sets
                // doNotPropagate_CfgControls_Change gets only the enable and disable effect above.
                if (doNotPropagate_CfgControls_Change)
                    return;
                if (cmbBxSunRise1.SelectedItem != null) // + or -
                {
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroAdjustment.CorrectionSunRise = ((System.Windows.Controls.ComboBoxItem)cmbBxSunRise1.SelectedItem).Content.ToString();
                }
                // A direction containing "---" stores only the direction text; in that case the
                // amount, the SolarInfo assignment and the recalculation are all skipped and the
                // shown times are not recomputed here.
                if (!((System.Windows.Controls.ComboBoxItem)cmbBxSunRise1.SelectedItem).Content.ToString().Contains("---"))
                {
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroAdjustment.AdjustSunRise = ((System.Windows.Controls.ComboBoxItem)cmbBxSunRise2.SelectedItem).Content.ToString();   // Positive or Negative adjutment time
                    // Assigns the switch's AstroAdjustment to its SolarInfo before
                    // CalculateSunriseSunset runs for the current settings date.
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].SolarInfo.AstroAdjustment = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroAdjustment;
                    CalculateSunriseSunset(Models.Settings.State.TelnoniaState.CurrentSettings.CurrentDate);
                    if (doNotPropagate_CfgControls_Change == false)
                        DayView_Refresh = true;
                }
            }
        }
        private void cmbBxSunRise2_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            e.Handled = true;
            // An empty amount selection is replaced by the first item. Assigning SelectedIndex
            // raises this handler again for that item, so the amount combo does not stay empty.
            if (cmbBxSunRise2.SelectedIndex == -1)
                cmbBxSunRise2.SelectedIndex = 0;
            #region Check For Exceptions
            if (doNotPropagate_CfgControls_Change)
                return;
            #endregion Check For Exceptions
            // Writes amount and direction together so the stored pair matches both combo boxes,
            // then recalculates and marks the day view. Unlike the direction handler, this stores
            // an amount even when the direction contains "---".
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
            {
                if (cmbBxSunRise2.SelectedItem != null)
                {
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroAdjustment.AdjustSunRise = ((System.Windows.Controls.ComboBoxItem)cmbBxSunRise2.SelectedItem).Content.ToString();   // Positive or Negative adjutment time
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroAdjustment.CorrectionSunRise = ((System.Windows.Controls.ComboBoxItem)cmbBxSunRise1.SelectedItem).Content.ToString();
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].SolarInfo.AstroAdjustment = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroAdjustment;
                    CalculateSunriseSunset(Models.Settings.State.TelnoniaState.CurrentSettings.CurrentDate);
                    if (doNotPropagate_CfgControls_Change == false)
                        DayView_Refresh = true;
                }
            }
        }

        /// <summary>
        /// Recomputes the current switch's solar times, then applies the stored minute offset to
        /// the CurrentToolBoxTimeSwitch's SunRise hour and minute and shows the raw and adjusted
        /// times. The offset is applied to the hour and minute already held in SunRise, not to the
        /// freshly computed Sunrise.
        /// </summary>
        private void CalculateSunrise()
        {
            if (cmbBxSunRise2 != null) // Indicates files loaded
            {
                CurrentTimeSwitch.SolarInfo.CalculateSunriseSunset(Models.Settings.State.TelnoniaState.CurrentSettings.CurrentDate);

                // The amount text is whole minutes, split into hours and minutes: "90" gives 1:30.
                // Text that is not an integer makes Convert.ToInt32 throw, and nothing in this
                // method catches it.
                int mins = Convert.ToInt32(CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.AdjustSunRise);
                TimeSpan tsAdjustSunrise = new TimeSpan(mins / 60, mins % 60, 0);

                var tsSunrise = new TimeSpan(Convert.ToInt32(CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunRise.Hour), Convert.ToInt32(CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunRise.Minute), 0);

                // Only a direction containing "(+)" adds; any other direction without "---"
                // subtracts. Example: a sunrise of 6:45 with an amount of 30 becomes 7:15 with
                // "(+)" and 6:15 otherwise.
                if (CurrentToolBoxTimeSwitch.AstroAdjustment.CorrectionSunRise.Contains("---"))
                {
                    // A "---" direction applies no adjustment and keeps the raw sunrise.
                    tsAdjustSunrise = TimeSpan.Zero;
                }
                else
                    tsSunrise = CurrentToolBoxTimeSwitch.AstroAdjustment.CorrectionSunRise.Contains("(+)") ? tsSunrise + tsAdjustSunrise : tsSunrise - tsAdjustSunrise;
                // The 24-hour format writes the hour without padding, for example "7", while the
                // other format pads it to "07"; minutes always get two digits. TimeSpan.Hours
                // drops whole days, so 23:50 plus 30 minutes gives hour 0 and minute 20.
                if (CurrentToolBoxTimeSwitch.TimeFormat == Basics.Enums.enmTimeFormat.Hour24)
                    CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunRise.Hour = tsSunrise.Hours.ToString();
                else
                    CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunRise.Hour = tsSunrise.Hours.ToString("D2");
                CurrentToolBoxTimeSwitch.AstroAdjustment.SunRise.Minute = tsSunrise.Minutes.ToString("D2");

                // The base box shows the unadjusted Sunrise in the culture's short time format.
                txtBxSunRiseBase.Text = CurrentToolBoxTimeSwitch.SolarInfo.Sunrise.ToShortTimeString();
                if (CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunRise != null)
                {
                    // The adjusted text joins Hour, ":", Minute and the AM field, with no space
                    // before the AM field.
                    txtBxSunRise.Text = CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunRise.Hour + ":" + CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunRise.Minute + CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunRise.AM;
                }
                // The day view's sunlight control receives the raw sunrise, not the adjusted one.
                dayView.dayTimeSunLightControl1.Sunrise = CurrentToolBoxTimeSwitch.SolarInfo.Sunrise;
            }
        }
        /// <summary>
        /// Repeats the CalculateSunrise steps for sunset, using AdjustSunSet, CorrectionSunSet, the
        /// SunSet hour and minute, the sunset text boxes and the day view's Sunset. Example: a
        /// sunset of 19:20 with "(+)" and 45 becomes 20:05.
        /// </summary>
        private void CalculateSunset()
        {
            if (cmbBxSunSet2 != null) // Indicates files loaded
            {
                CurrentTimeSwitch.SolarInfo.CalculateSunriseSunset(Models.Settings.State.TelnoniaState.CurrentSettings.CurrentDate);

                int mins = Convert.ToInt32(CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.AdjustSunSet);
                TimeSpan tsAdjustSunset = new TimeSpan(mins / 60, mins % 60, 0);

                var tsSunset = new TimeSpan(Convert.ToInt32(CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunSet.Hour), Convert.ToInt32(CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunSet.Minute), 0);

                if (CurrentToolBoxTimeSwitch.AstroAdjustment.CorrectionSunSet.Contains("---"))
                {
                    tsAdjustSunset = TimeSpan.Zero;
                }
                else
                    tsSunset = CurrentToolBoxTimeSwitch.AstroAdjustment.CorrectionSunSet.Contains("(+)") ? tsSunset + tsAdjustSunset : tsSunset - tsAdjustSunset;
                if (CurrentToolBoxTimeSwitch.TimeFormat == Basics.Enums.enmTimeFormat.Hour24)
                    CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunSet.Hour = tsSunset.Hours.ToString();
                else
                    CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunSet.Hour = tsSunset.Hours.ToString("D2");
                CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunSet.Minute = tsSunset.Minutes.ToString("D2");

                txtBxSunSetBase.Text = CurrentToolBoxTimeSwitch.SolarInfo.Sunset.ToShortTimeString();
                if (CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunSet != null)
                {
                    txtBxSunSet.Text = CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunSet.Hour + ":" + CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunSet.Minute + CurrentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunSet.AM;
                }
                dayView.dayTimeSunLightControl1.Sunset = CurrentToolBoxTimeSwitch.SolarInfo.Sunset;
            }
        }

        /// <summary>
        /// Recalculates the sunrise and sunset times, applies the adjustments and shows the results.
        /// </summary>
        /// <param name="currentDate">Date the sunrise and sunset times are calculated for.</param>
        private void CalculateSunriseSunset(DateTime currentDate)
        {
            // Runs only when both amount combos exist and the current toolbox switch has
            // SolarInfo. Unlike CalculateSunrise and CalculateSunset, it first rebuilds SunRise
            // and SunSet from the freshly computed raw times, so each offset is applied once to
            // the raw value. The SolarInfo dirty flag is cleared right after the recalculation.
            if (cmbBxSunRise2 != null && cmbBxSunSet2 != null && currentToolBoxTimeSwitch != null && currentToolBoxTimeSwitch.SolarInfo != null)
            {
                currentToolBoxTimeSwitch.SolarInfo.CalculateSunriseSunset(currentDate); // Re-calculate based on user input such as Lat/Long, state
                currentToolBoxTimeSwitch.SolarInfo.DirtyFlag = false;
                currentToolBoxTimeSwitch.AstroAdjustment.SunRise = new Basics.TelnoniaTime(currentToolBoxTimeSwitch.SolarInfo.Sunrise, currentToolBoxTimeSwitch.TimeFormat);
                currentToolBoxTimeSwitch.AstroAdjustment.SunSet = new Basics.TelnoniaTime(currentToolBoxTimeSwitch.SolarInfo.Sunset, currentToolBoxTimeSwitch.TimeFormat);

                // The minute amount is split as in CalculateSunrise: "75" gives 1:15.
                int mins = Convert.ToInt32(currentToolBoxTimeSwitch.AstroAdjustment.AdjustSunRise);
                TimeSpan tsAdjustSunrise = new TimeSpan(mins / 60, mins % 60, 0);

                TimeSpan tsSunrise = new TimeSpan(Convert.ToInt32(currentToolBoxTimeSwitch.AstroAdjustment.SunRise.Hour), Convert.ToInt32(currentToolBoxTimeSwitch.AstroAdjustment.SunRise.Minute), 0);

                txtBxSunRiseBase.Text = CurrentToolBoxTimeSwitch.SolarInfo.Sunrise.ToShortTimeString();
                if (currentToolBoxTimeSwitch.AstroAdjustment.SunRise != null)
                {
                    try
                    {
                        // The adjustment is added to a DateTime, so crossing midnight moves the
                        // date instead of wrapping: a sunrise of 0:10 minus 30 minutes gives 23:40
                        // on the previous day.
                        DateTime dtOn = CurrentToolBoxTimeSwitch.SolarInfo.Sunrise;
                        // A "---" direction leaves dtOn at the raw sunrise; otherwise "(+)" adds
                        // the amount and any other direction subtracts it.
                        if (currentToolBoxTimeSwitch.AstroAdjustment.CorrectionSunRise.Contains("---"))
                        {
                        }
                        else
                            dtOn = currentToolBoxTimeSwitch.AstroAdjustment.CorrectionSunRise.Contains("(+)") ? dtOn.Add(tsAdjustSunrise) : dtOn.Add(-tsAdjustSunrise);
                        // The adjusted DateTime replaces SunRise in the switch's time format, and
                        // the text box shows it in the culture's short time form.
                        currentToolBoxTimeSwitch.AstroAdjustment.SunRise = new Basics.TelnoniaTime(dtOn, currentToolBoxTimeSwitch.TimeFormat);
                        txtBxSunRise.Text = dtOn.ToShortTimeString();
                    }
                    catch (Exception)
                    {
                        // Debug.Assert reports only in debug builds; in release builds the
                        // exception is swallowed, SunRise keeps the raw time set above, and
                        // txtBxSunRise keeps its previous text.
                        Debug.Assert(false, "In MW::CalculateSunriseSunset SunRise exception: " + CurrentToolBoxTimeSwitch.SolarInfo.Sunrise.ToShortDateString() + ", " + tsAdjustSunrise.ToString());
                    }
                }
                // The sunset half reuses the sunrise-named locals: tsAdjustSunrise now holds the
                // AdjustSunSet minutes and tsSunrise the SunSet hour and minute read through
                // SolarInfo.AstroAdjustment.
                mins = Convert.ToInt32(currentToolBoxTimeSwitch.AstroAdjustment.AdjustSunSet);
                tsAdjustSunrise = new TimeSpan(mins / 60, mins % 60, 0);

                tsSunrise = new TimeSpan(Convert.ToInt32(currentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunSet.Hour), Convert.ToInt32(currentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.SunSet.Minute), 0);

                txtBxSunSetBase.Text = CurrentToolBoxTimeSwitch.SolarInfo.Sunset.ToShortTimeString();
                if (currentToolBoxTimeSwitch.AstroAdjustment.SunSet != null)
                {
                    try
                    {
                        DateTime dtOn = currentToolBoxTimeSwitch.SolarInfo.Sunset;
                        // Same rule as for sunrise: "---" keeps the raw sunset, "(+)" adds and
                        // anything else subtracts. Example: a sunset of 23:40 plus 30 minutes
                        // gives 0:10 on the next day.
                        if (currentToolBoxTimeSwitch.AstroAdjustment.CorrectionSunSet.Contains("---"))
                        {
                        }
                        else
                            dtOn = currentToolBoxTimeSwitch.AstroAdjustment.CorrectionSunSet.Contains("(+)") ? dtOn.Add(tsAdjustSunrise) : dtOn.Add(-tsAdjustSunrise);
                        currentToolBoxTimeSwitch.AstroAdjustment.SunSet = new Basics.TelnoniaTime(dtOn, currentToolBoxTimeSwitch.TimeFormat);
                        txtBxSunSet.Text = dtOn.ToShortTimeString();
                    }
                    catch (Exception)
                    {
                        // As for sunrise, the assert reports only in debug builds; otherwise
                        // SunSet keeps the raw time set above and txtBxSunSet is left unchanged.
                        Debug.Assert(false, "In MW::CalculateSunriseSunset SunSet exception: " + CurrentToolBoxTimeSwitch.SolarInfo.Sunset.ToShortDateString() + ", " + tsAdjustSunrise.ToString());
                    }
                }

            }
        }

        /// <summary>
        /// Handles the sunset adjustment direction combo box selection change event.
        /// </summary>
        /// <param name="sender">Object that input in. Ignored</param>
        /// <param name="e">SelectionChangedEventArgs event</param>
        private void cmbBxSunSet1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Mirrors cmbBxSunRise1_SelectionChanged for sunset. Index 0 resets and disables
            // cmbBxSunSet2 even while suppressed, and a direction without "---" also stores the
            // amount, assigns AstroAdjustment to SolarInfo and recalculates.
            e.Handled = true;
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
            {
                if (cmbBxSunSet1.SelectedItem == null)
                    return;

                if (cmbBxSunSet1.SelectedIndex == 0)
                {
                    cmbBxSunSet2.SelectedIndex = 0;
                    cmbBxSunSet2.IsEnabled = false;
                }
                else
                    cmbBxSunSet2.IsEnabled = true;

                if (doNotPropagate_CfgControls_Change)
                    return;
                if (cmbBxSunSet1.SelectedItem != null) // + or -
                {
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroAdjustment.CorrectionSunSet = ((System.Windows.Controls.ComboBoxItem)cmbBxSunSet1.SelectedItem).Content.ToString();
                }
                // With "---", only CorrectionSunSet is written in this handler; no amount is
                // stored and nothing is recalculated.
                if (!((System.Windows.Controls.ComboBoxItem)cmbBxSunSet1.SelectedItem).Content.ToString().Contains("---"))
                {
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroAdjustment.AdjustSunSet = ((System.Windows.Controls.ComboBoxItem)cmbBxSunSet2.SelectedItem).Content.ToString();   // Positive or Negative adjutment time
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].SolarInfo.AstroAdjustment = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroAdjustment;
                    CalculateSunriseSunset(Models.Settings.State.TelnoniaState.CurrentSettings.CurrentDate);
                    if (doNotPropagate_CfgControls_Change == false)
                        DayView_Refresh = true;
                }
            }
        }
        private void cmbBxSunSet2_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Mirrors cmbBxSunRise2_SelectionChanged: an empty amount selection snaps to the first
            // item, then, unless suppressed, amount and direction are stored together and the
            // times recalculated.
            e.Handled = true;
            if (cmbBxSunSet2.SelectedIndex == -1)
                cmbBxSunSet2.SelectedIndex = 0;
            #region Check For Exceptions
            if (doNotPropagate_CfgControls_Change)
                return;
            #endregion Check For Exceptions
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
            {
                if (cmbBxSunSet2.SelectedItem != null)
                {
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroAdjustment.AdjustSunSet = ((System.Windows.Controls.ComboBoxItem)cmbBxSunSet2.SelectedItem).Content.ToString();   // Positive or Negative adjutment time
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroAdjustment.CorrectionSunSet = ((System.Windows.Controls.ComboBoxItem)cmbBxSunSet1.SelectedItem).Content.ToString();   // Positive or Negative adjutment time
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].SolarInfo.AstroAdjustment = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroAdjustment;
                    CalculateSunriseSunset(Models.Settings.State.TelnoniaState.CurrentSettings.CurrentDate);
                    if (doNotPropagate_CfgControls_Change == false)
                        DayView_Refresh = true;
                }
            }
        }

        /// <summary>
        /// Menu entry that passes every switch in AllTimeSwitches to DataManager.SaveTimeSwitches;
        /// no file dialog is shown here.
        /// </summary>
        private void MenuItem_SaveAsXML(object sender, RoutedEventArgs e)
        {
            SaveAsFile();
        }
        private void SaveAsFile()
        {
            DataManager.SaveTimeSwitches(AllTimeSwitches);
        }

        /// <summary>
        /// Menu entry for saving the selected switch's program; the checks and the dialog are in
        /// SaveAs.
        /// </summary>
        private void MenuItem_SaveAs(object sender, RoutedEventArgs e)
        {
            SaveAs();
        }

        /// <summary>
        /// Copies the chosen firmware image to the target, replacing a file already there.
        /// </summary>
        private void FirmwareSaveAs(string file)
        {
            // file is the source path; the user picks the destination through a dialog limited to
            // .FWR files with a fixed default name.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "Time Switch Firmware|*.FWR;";
            saveFileDialog.Title = "Save Firmware File";
            saveFileDialog.DefaultExt = ".FWR"; // Default file extension
            // Default file name
            saveFileDialog.FileName = "ET90000.FWR";

            // Show save file dialog box
            if (saveFileDialog.ShowDialog().GetValueOrDefault())
            {
                string filename = saveFileDialog.FileName;

                saveFileDialog = null;

                // A cancelled dialog copies nothing, and exceptions from File.Copy, such as a
                // missing source file, are not caught here.
                File.Copy(file, filename, true);
                // The firmware is saved as it is; the switch's program is not written into it.
            }
        }
        private void SaveAs()
        {
            // No switch, or a switch with no circuits, is rejected before any dialog opens.
            if (CurrentTimeSwitch != null && CurrentTimeSwitch.Circuits.Count > 0)
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = "Time Switch Programs|*.NVD;";
                saveFileDialog.Title = "Save Time Switch Program";
                saveFileDialog.DefaultExt = ".NVD"; // Default file extension
                // Show save file dialog box
                if (saveFileDialog.ShowDialog().GetValueOrDefault())
                {
                    string filename = saveFileDialog.FileName;

                    saveFileDialog = null;
                    // The drive of the chosen path must be FAT32; otherwise an error popup is
                    // shown and nothing is written.
                    if (!DiskDriveManager.IsDiskDriveFat32(filename))
                    {
                        ShowErrorPopup("Please use FAT32 memory sticks.");
                    }
                    else
                    {
                        // Writes the current switch to the chosen file through SrecWriter, then
                        // records the path on the switch; if the write throws, SavedFilePath keeps
                        // its old value.
                        SrecWriter.WriteSrecToFile(CurrentTimeSwitch, filename);
                        CurrentTimeSwitch.SavedFilePath = filename;
                    }
                }
            }
            else
                ShowErrorPopup("Please select a timeswitch.");
        }



        #endregion

    }
}

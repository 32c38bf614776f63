/*
 * Part of the main window class: a property holding the time switch shown in the tool box, window
 * close, maximize and minimize handlers, and three handlers that switch the calendar area between
 * week, month and year views. Assigning a switch pushes its values into the tool-box controls.
 * Assigning null disables those controls and resets them to fixed defaults. Both cases first store
 * the value in TelnoniaState.CurrentSettings and end with SetTimeSwitchCommandDisplay and
 * MVFPostInitForTSChange. For a non-null switch, the setter also fills missing date parts from the
 * PC clock, aligns SolarInfo with the switch's location and DST settings, and hands that SolarInfo
 * to every TelnoniaEvent in the event holiday list. The view handlers build their header from
 * CurrentSettings.CurrentDate and return at once while AllTimeSwitches is empty.
 */
using GalbeLor.Models;
using GalbeLor.Models.Settings.State;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Enums = GalbeLor.Basics.Enums;

namespace GalbeLor.Views.MainWindow
{
    public partial class MainWindow
    {
        #region Properties

        /// <summary>
        /// Backing field for CurrentToolBoxTimeSwitch. Null here means no switch is selected, and
        /// assigning null through the property disables the tool box.
        /// </summary>
        private TelnoniaTimeSwitch currentToolBoxTimeSwitch;
        /// <summary>
        /// Getter never returns null: reading while unset creates and caches an empty
        /// TelnoniaTimeSwitch. Assigning null clears the field and the shared settings, and the
        /// next read then creates a fresh empty switch.
        /// </summary>
        public TelnoniaTimeSwitch CurrentToolBoxTimeSwitch
        {
            get
            {
                if (currentToolBoxTimeSwitch == null)
                    currentToolBoxTimeSwitch = new TelnoniaTimeSwitch();
                return currentToolBoxTimeSwitch;
            }
            set
            {
                // The field is stored first, so any read of the property during the rest of this
                // setter returns the new value.
                currentToolBoxTimeSwitch = value;

                // The shared settings get the same reference, null included, so they always follow
                // the tool-box selection.
                TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch = currentToolBoxTimeSwitch;

                if(value != null)
                {
                    // MVFPreInitForTSChange runs only when a switch is assigned, while
                    // MVFPostInitForTSChange runs at the end of the setter in both branches.
                    MVFPreInitForTSChange();

                    // The 12/24 hour setting in shared settings depends only on whether the
                    // switch's Time.AM string is empty. An empty or null AM gives Hour24. The radio
                    // buttons further down follow the switch's own TimeFormat instead.
                    TelnoniaState.CurrentSettings.TimeFormat = string.IsNullOrEmpty(currentToolBoxTimeSwitch.Time.AM)
                        ? Enums.enmTimeFormat.Hour24 : Enums.enmTimeFormat.Hour12;

                    // In this branch the network, time format, DST, location, firmware and
                    // password controls are enabled and then filled from the switch.
                    ckbDefaultPort.IsEnabled = true;
                    lblPort.IsEnabled = true;
                    ckbSendDateTimeToTS.IsEnabled = true;
                    ckbSendDateTimeToTS.IsChecked = currentToolBoxTimeSwitch.SendDateTime;
                    lblOutputStaggerTime.IsEnabled = true;
                    cmbStagger.IsEnabled = true;

                    lblIPAddress.IsEnabled = true;
                    txtIPaddress.IsEnabled = true;
                    lblSubnetMask.IsEnabled = true;
                    txtSubnetMask.IsEnabled = true;
                    lblDefaultGateway.IsEnabled = true;
                    txtDefaultGateway.IsEnabled = true;
                    lblFormat.IsEnabled = true;
                    rdBtn12hr.IsEnabled = true;
                    rdBtn24hr.IsEnabled = true;
                    lblAutoAdjust.IsEnabled = true;
                    rdBtnYes.IsEnabled = true;
                    rdBtnNo.IsEnabled = true;
                    lblFirmware.IsEnabled = true;
                    lblFirmwareVersion.IsEnabled = true;
                    lblTimeZone.IsEnabled = true;
                    rdBtnLocation1.IsEnabled = true;
                    rdBtnLocation2.IsEnabled = true;
                    ckbAstroLockout.IsEnabled = true;
                    lblSystemPassword.IsEnabled = true;

                    // The four sunrise and sunset boxes start disabled here and are turned back on
                    // further down only when SolarInfo has an AstroAdjustment, so a switch without
                    // one leaves them off.
                    cmbBxSunRise1.IsEnabled = false;
                    cmbBxSunRise2.IsEnabled = false;
                    cmbBxSunSet1.IsEnabled = false;
                    cmbBxSunSet2.IsEnabled = false;
                    // Check-for-updates controls get full opacity and black text; the null branch
                    // dims them to 0.5 and makes the text white.
                    imgCheckForUpdates.Opacity = 1.0;
                    tbCheckUpd.IsEnabled = true;
                    lblCheckForUpdates.Opacity = 1.0;
                    lblCheckForUpdates.Foreground = new SolidColorBrush(Colors.Black);

                    // No item matches when StaggerTime is not among the combo items, which
                    // leaves the stagger box with no selection.
                    cmbStagger.SelectedItem = cmbStagger.Items.Cast<ComboBoxItem>().FirstOrDefault(item => (string)item.Content == currentToolBoxTimeSwitch.StaggerTime);

                    tbxPort.Text = currentToolBoxTimeSwitch.Port;
                    // The default-port box is checked only when Port equals this exact string. Any
                    // other value, null included, leaves it unchecked and the port box editable.
                    ckbDefaultPort.IsChecked = currentToolBoxTimeSwitch.Port == "52300";
                    // Also when the box keeps its state and its handlers do not run.
                    tbxPort.IsEnabled = ckbDefaultPort.IsChecked != true;
                    txtIPaddress.Text = currentToolBoxTimeSwitch.IPAddress;
                    txtSubnetMask.Text = currentToolBoxTimeSwitch.SubnetMask;
                    txtDefaultGateway.Text = currentToolBoxTimeSwitch.DefaultGateway;

                    // The plain-text password box starts collapsed each time a switch is shown,
                    // leaving the masked password box as the visible one.
                    tbUnitPassword.Visibility = Visibility.Collapsed;

                    // Null and empty firmware versions both show "unknown", the same text the null
                    // branch uses.
                    if (currentToolBoxTimeSwitch.FWRVersion == null || currentToolBoxTimeSwitch.FWRVersion == string.Empty)
                    {
                        lblFirmwareVersion.Content = "unknown";
                    }
                    else
                    {
                        lblFirmwareVersion.Content = currentToolBoxTimeSwitch.FWRVersion;
                    }

                    // Missing date parts are filled from the PC clock and written back into the
                    // switch's own Date, so the model itself changes here. Day and Year become
                    // plain numbers, for example "7" for the seventh day. Month becomes the full
                    // month name from the "MMMM" format, which follows the current culture.
                    if (string.IsNullOrEmpty(currentToolBoxTimeSwitch.Date.Day))
                    {
                        currentToolBoxTimeSwitch.Date.Day = DateTime.Now.Day.ToString();
                    }
                    if (string.IsNullOrEmpty(currentToolBoxTimeSwitch.Date.Month))
                    {
                        currentToolBoxTimeSwitch.Date.Month = DateTime.Now.ToString("MMMM");
                    }
                    if (string.IsNullOrEmpty(currentToolBoxTimeSwitch.Date.Year))
                    {
                        currentToolBoxTimeSwitch.Date.Year = DateTime.Now.Year.ToString();
                    }

                    // The date is completed above before GetTimeSwitchDateTime reads it, so it
                    // does not get empty Day, Month or Year strings from the switch.
                    SetPCTime(GetTimeSwitchDateTime(currentToolBoxTimeSwitch));

                    cmbTimeZone.IsEnabled = true;
                    lblStartSun.IsEnabled = true;
                    cmbStartWeek.IsEnabled = true;
                    cmbStartMonth.IsEnabled = true;
                    lblStartWeekOf.IsEnabled = true;
                    lblEndSun.IsEnabled = true;
                    cmbEndWeek.IsEnabled = true;
                    cmbEndMonth.IsEnabled = true;
                    lblEndWeekOf.IsEnabled = true;

                    // The time zone and DST combos are matched by their display text, not by
                    // index, using the zone's Name and the DST dates' Week and Month strings.
                    cmbTimeZone.Text = currentToolBoxTimeSwitch.CurrentTimeZone.Name;
                    cmbStartWeek.Text = currentToolBoxTimeSwitch.DSTStartDate.Week;
                    cmbStartMonth.Text = currentToolBoxTimeSwitch.DSTStartDate.Month;
                    cmbEndWeek.Text = currentToolBoxTimeSwitch.DSTEndDate.Week;
                    cmbEndMonth.Text = currentToolBoxTimeSwitch.DSTEndDate.Month;

                    // Any AutoDST value other than Yes checks the No button.
                    if (currentToolBoxTimeSwitch.AutoDST == Enums.enmYesNo.Yes)
                    {
                        rdBtnYes.IsChecked = true;
                    }
                    else
                    {
                        rdBtnNo.IsChecked = true;
                    }

                    // Any TimeFormat other than Hour12 checks the 24 hour button.
                    if (currentToolBoxTimeSwitch.TimeFormat == Enums.enmTimeFormat.Hour12)
                    {
                        rdBtn12hr.IsChecked = true;
                    }
                    else
                    {
                        rdBtn24hr.IsChecked = true;
                    }

                    // The AstroZone location type checks the first location button and enables the
                    // country, state and quadrant inputs. Any other type checks the second button
                    // and enables the latitude and longitude inputs.
                    if (currentToolBoxTimeSwitch.AstroLocationType == GalbeLor.Models.Enums.enmAstroLocationType.AstroZone)
                    {
                        rdBtnLocation1.IsChecked = true;
                        lblCountry.IsEnabled = true;
                        lblState.IsEnabled = true;
                        lblQuadrant.IsEnabled = true;
                        cmbCountry.IsEnabled = true;
                        cmbState.IsEnabled = true;
                        cmbQuadrant.IsEnabled = true;
                    }
                    else
                    {
                        lblCountry.IsEnabled = false;
                        lblState.IsEnabled = false;
                        lblQuadrant.IsEnabled = false;
                        rdBtnLocation2.IsChecked = true;
                        lblLatitude.IsEnabled = true;
                        lblLongitude.IsEnabled = true;
                        txtBxLatitude.IsEnabled = true;
                        txtBxLongitude.IsEnabled = true;
                    }

                    // Only Yes checks the astro lockout box; every other value clears it.
                    if (currentToolBoxTimeSwitch.AstroLockout == Enums.enmYesNo.Yes)
                        ckbAstroLockout.IsChecked = true;
                    else
                        ckbAstroLockout.IsChecked = false;

                    // Country, state and quadrant are filled only when Location is set. The order
                    // is fixed: the country text first, then changeStateList, then the state text,
                    // then a direct call to cmbState_SelectionChanged, and only after that the
                    // quadrant text.
                    if (currentToolBoxTimeSwitch.Location != null)
                    {
                        cmbCountry.Text = currentToolBoxTimeSwitch.Location.Country;
                        changeStateList();
                        //State
                        cmbState.Text = currentToolBoxTimeSwitch.Location.State;

                        // When the state text matches no item, SelectedIndex stays at -1. The
                        // first item is then picked so that a state is selected before
                        // cmbState_SelectionChanged runs.
                        if(cmbState.SelectedIndex == -1)
                            cmbState.SelectedIndex = 0;

                        cmbState_SelectionChanged();

                        cmbQuadrant.Text = currentToolBoxTimeSwitch.Location.Quadrant;

                        // Same fallback for the quadrant: no matching text selects the first
                        // entry.
                        if (cmbQuadrant.SelectedIndex == -1)
                            cmbQuadrant.SelectedIndex = 0;

                        // For city-based locations with no custom coordinates, where Latitude is
                        // "0" or empty, the coordinates are taken from the switch's location
                        // (the boxes are empty when no switch was shown before). The switch's own
                        // values overwrite those boxes right after.
                        if (currentToolBoxTimeSwitch.AstroLocationType == GalbeLor.Models.Enums.enmAstroLocationType.AstroZone)
                            if (currentToolBoxTimeSwitch.CustomLocation.Latitude == "0" ||
                                string.IsNullOrEmpty(currentToolBoxTimeSwitch.CustomLocation.Latitude))
                            {
                                currentToolBoxTimeSwitch.CustomLocation.Latitude = currentToolBoxTimeSwitch.Location.Latitude;
                                currentToolBoxTimeSwitch.CustomLocation.Longitude = currentToolBoxTimeSwitch.Location.Longitude;
                                currentToolBoxTimeSwitch.SolarInfo.CustomLocation = currentToolBoxTimeSwitch.CustomLocation;
                            }
                    }

                    // The latitude and longitude boxes always show CustomLocation, whether or not
                    // Location was set, so they show the values copied in just above when that
                    // copy took place.
                    txtBxLatitude.Text = currentToolBoxTimeSwitch.CustomLocation.Latitude;
                    txtBxLongitude.Text = currentToolBoxTimeSwitch.CustomLocation.Longitude;

                    rbPasswordDisable.IsEnabled = true;
                    rbPasswordEnable.IsEnabled = true;

                    // A single chained assignment gives the plain and the masked password box the
                    // same value, the switch's Password.
                    tbUnitPassword.Text = pbUnitPassword.Password = currentToolBoxTimeSwitch.Password;

                    // Three cases. Enabled with no password set locks Edit and opens the new,
                    // confirm and Save controls so a first password can be entered. Enabled with a
                    // password set offers only Edit. Disabled turns both groups off.
                    if (currentToolBoxTimeSwitch.PasswordED == GalbeLor.Models.Enums.enmEnableDisable.Enable)
                    {
                        rbPasswordEnable.IsChecked = true;
                        rbPasswordDisable.IsChecked = false;

                        if (string.IsNullOrEmpty(currentToolBoxTimeSwitch.Password))
                        {
                            tbEditPswrd.IsEnabled = false;
                            imgEditPassword.Opacity = 0.5;
                            lblEditPassword.IsEnabled = false;

                            pbNewPassword.IsEnabled = true;
                            pbConfirmPassword.IsEnabled = true;
                            tbSavePswrd.IsEnabled = true;
                            imgSavePassword.Opacity = 1.0;
                            lblSavePassword.IsEnabled = true;
                        }
                        else
                        {
                            tbEditPswrd.IsEnabled = true;
                            imgEditPassword.Opacity = 1.0;
                            lblEditPassword.IsEnabled = true;

                            pbNewPassword.IsEnabled = false;
                            pbConfirmPassword.IsEnabled = false;
                            tbSavePswrd.IsEnabled = false;
                            imgSavePassword.Opacity = 0.5;
                            lblSavePassword.IsEnabled = false;
                        }
                    }
                    else
                    {
                        rbPasswordEnable.IsChecked = false;
                        rbPasswordDisable.IsChecked = true;

                        tbEditPswrd.IsEnabled = false;
                        imgEditPassword.Opacity = 0.5;
                        lblEditPassword.IsEnabled = false;

                        pbNewPassword.IsEnabled = false;
                        pbConfirmPassword.IsEnabled = false;
                        tbSavePswrd.IsEnabled = false;
                        imgSavePassword.Opacity = 0.5;
                        lblSavePassword.IsEnabled = false;
                    }

                    // UpdateUnitPasswordState receives true only when PasswordED is Enable.
                    UpdateUnitPasswordState(currentToolBoxTimeSwitch.PasswordED == GalbeLor.Models.Enums.enmEnableDisable.Enable);

                    // The circuit check boxes are refreshed in both branches of this setter.
                    UpdateCircuitsCheckBoxes();

                    // SolarInfo is brought in line with the switch's astro adjustment, custom
                    // location, AutoDST, time zone and DST dates. This happens before events
                    // receive SolarInfo below and before sunrise and sunset are calculated.
                    currentToolBoxTimeSwitch.SolarInfo.AstroAdjustment = currentToolBoxTimeSwitch.AstroAdjustment;
                    currentToolBoxTimeSwitch.SolarInfo.CustomLocation = currentToolBoxTimeSwitch.CustomLocation;
                    currentToolBoxTimeSwitch.SolarInfo.AutoDST = currentToolBoxTimeSwitch.AutoDST;
                    currentToolBoxTimeSwitch.SolarInfo.CurrentTimeZone = currentToolBoxTimeSwitch.CurrentTimeZone;
                    currentToolBoxTimeSwitch.SolarInfo.DSTEndDate = currentToolBoxTimeSwitch.DSTEndDate;
                    currentToolBoxTimeSwitch.SolarInfo.DSTStartDate = currentToolBoxTimeSwitch.DSTStartDate;

                    // Only TelnoniaEvent items get SolarInfo. Other items in the holiday list are
                    // left alone.
                    foreach (var item in currentToolBoxTimeSwitch.EventHolidayList)
                    {
                        // The type test skips any holiday list item that is not a TelnoniaEvent,
                        // so those items are never cast.
                        if (item is TelnoniaEvent)
                        {
                            (item as TelnoniaEvent).SolarInfo = currentToolBoxTimeSwitch.SolarInfo;
                        }
                    }

                    // Sunrise and sunset are calculated for CurrentSettings.CurrentDate, and the
                    // four adjustment combos are filled and enabled only when an AstroAdjustment
                    // exists. Otherwise they stay disabled from earlier in this setter.
                    if (currentToolBoxTimeSwitch.SolarInfo.AstroAdjustment != null)
                    {
                        CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);

                        cmbBxSunRise1.Text = currentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.CorrectionSunRise;
                        cmbBxSunRise2.Text = currentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.AdjustSunRise;
                        cmbBxSunSet1.Text = currentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.CorrectionSunSet;
                        cmbBxSunSet2.Text = currentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.AdjustSunSet;

                        // A correction of "---" disables the matching adjustment box, and any
                        // other correction text enables it. For example, sunrise "---" with sunset
                        // "+" leaves only the sunset adjustment usable.
                        if (currentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.CorrectionSunRise == "---")
                        {
                            cmbBxSunRise2.IsEnabled = false;
                        }
                        else
                        {
                            cmbBxSunRise2.IsEnabled = true;
                        }

                        if (currentToolBoxTimeSwitch.SolarInfo.AstroAdjustment.CorrectionSunSet == "---")
                        {
                            cmbBxSunSet2.IsEnabled = false;
                        }
                        else
                        {
                            cmbBxSunSet2.IsEnabled = true;
                        }

                        cmbBxSunRise1.IsEnabled = true;
                        cmbBxSunSet1.IsEnabled = true;
                    }
                }
                else
                {
                    // With no switch, every tool-box control is disabled and given a fixed
                    // default. These include the port and address texts, a fixed index for each
                    // combo, 12 hour format, the first location type, astro lockout checked and
                    // the sunrise and sunset combos at their first entry.
                    tbxPort.Text = "52300";
                    lblFirmwareVersion.Content = "unknown";

                    ckbDefaultPort.IsEnabled = false;
                    lblPort.IsEnabled = false;
                    tbxPort.IsEnabled = false;
                    ckbSendDateTimeToTS.IsEnabled = false;
                    lblOutputStaggerTime.IsEnabled = false;
                    cmbStagger.IsEnabled = false;
                    cmbStagger.SelectedIndex = 1;
                    lblAutoAdjust.IsEnabled = false;
                    lblIPAddress.IsEnabled = false;
                    txtIPaddress.IsEnabled = false;
                    txtIPaddress.Text = "127.0.0.1";
                    lblSubnetMask.IsEnabled = false;
                    txtSubnetMask.IsEnabled = false;
                    txtSubnetMask.Text = "255.255.255.0";
                    lblDefaultGateway.IsEnabled = false;
                    txtDefaultGateway.IsEnabled = false;
                    txtDefaultGateway.Text = "127.0.0.1";
                    lblFormat.IsEnabled = false;
                    rdBtn12hr.IsEnabled = false;
                    rdBtn12hr.IsChecked = true;
                    rdBtn24hr.IsEnabled = false;
                    rdBtnYes.IsEnabled = false;
                    rdBtnNo.IsEnabled = false;
                    cmbTimeZone.IsEnabled = false;
                    cmbTimeZone.SelectedIndex = 0;
                    lblStartSun.IsEnabled = false;
                    cmbStartWeek.IsEnabled = false;
                    cmbStartWeek.SelectedIndex = 1;
                    cmbStartMonth.IsEnabled = false;
                    cmbStartMonth.SelectedIndex = 2;
                    lblStartWeekOf.IsEnabled = false;
                    lblEndSun.IsEnabled = false;
                    cmbEndWeek.IsEnabled = false;
                    cmbEndWeek.SelectedIndex = 3;
                    cmbEndMonth.IsEnabled = false;
                    cmbEndMonth.SelectedIndex = 9;
                    lblEndWeekOf.IsEnabled = false;
                    // The chained assignment disables all four password display controls at once.
                    tbUnitPassword.IsEnabled = pbUnitPassword.IsEnabled = imgShowPassword.IsEnabled = lblShowPassword.IsEnabled = false;
                    lblTimeZone.IsEnabled = false;
                    rdBtnLocation1.IsEnabled = false;
                    rdBtnLocation1.IsChecked = true;
                    rdBtnLocation2.IsEnabled = false;
                    ckbAstroLockout.IsEnabled = false;
                    ckbAstroLockout.IsChecked = true;
                    lblCountry.IsEnabled = false;
                    lblState.IsEnabled = false;
                    lblQuadrant.IsEnabled = false;
                    cmbCountry.IsEnabled = false;
                    cmbCountry.SelectedIndex = 2;
                    cmbState.IsEnabled = false;
                    cmbState.SelectedIndex = 2;
                    cmbQuadrant.IsEnabled = false;
                    cmbQuadrant.SelectedIndex = 0;
                    lblLatitude.IsEnabled = false;
                    lblLongitude.IsEnabled = false;
                    txtBxLatitude.IsEnabled = false;
                    txtBxLatitude.Text = "";
                    txtBxLongitude.IsEnabled = false;
                    txtBxLongitude.Text = "";
                    cmbBxSunRise1.IsEnabled = false;
                    cmbBxSunRise1.SelectedIndex = 0;
                    cmbBxSunRise2.IsEnabled = false;
                    cmbBxSunRise2.SelectedIndex = 0;
                    cmbBxSunSet1.IsEnabled = false;
                    cmbBxSunSet1.SelectedIndex = 0;
                    cmbBxSunSet2.IsEnabled = false;
                    cmbBxSunSet2.SelectedIndex = 0;
                    lblFirmware.IsEnabled = false;
                    lblFirmwareVersion.IsEnabled = false;

                    tbCheckUpd.IsEnabled = false;
                    imgCheckForUpdates.Opacity = 0.5;
                    lblCheckForUpdates.Opacity = 0.5;
                    lblCheckForUpdates.Foreground = new SolidColorBrush(Colors.White);
                    
                    lblSystemPassword.IsEnabled = false;
                    rbPasswordDisable.IsEnabled = false;
                    // A fixed placeholder goes into both password boxes. The plain box is
                    // collapsed and the disable button checked, so nothing can be edited until a
                    // switch is assigned.
                    tbUnitPassword.Text = pbUnitPassword.Password = "000000";
                    tbUnitPassword.Visibility = Visibility.Collapsed;
                    rbPasswordDisable.IsChecked = true;
                    rbPasswordEnable.IsEnabled = false;

                    tbEditPswrd.IsEnabled = false;
                    imgEditPassword.Opacity = 0.5;
                    lblEditPassword.IsEnabled = false;

                    pbNewPassword.IsEnabled = false;
                    pbConfirmPassword.IsEnabled = false;
                    tbSavePswrd.IsEnabled = false;
                    imgSavePassword.Opacity = 0.5;
                    lblSavePassword.IsEnabled = false;

                    lblPasswordError.Visibility = Visibility.Hidden;

                    // Each of the eight external override controls is kept visible but cleared
                    // through ClearComponent and disabled.
                    ExternalOverride1.Visibility = Visibility.Visible;
                    ExternalOverride1.ClearComponent();
                    ExternalOverride1.IsEnabled = false;

                    ExternalOverride2.Visibility = Visibility.Visible;
                    ExternalOverride2.IsEnabled = false;
                    ExternalOverride2.ClearComponent();

                    ExternalOverride3.Visibility = Visibility.Visible;
                    ExternalOverride3.IsEnabled = false;
                    ExternalOverride3.ClearComponent();

                    ExternalOverride4.Visibility = Visibility.Visible;
                    ExternalOverride4.IsEnabled = false;
                    ExternalOverride4.ClearComponent();

                    ExternalOverride5.Visibility = Visibility.Visible;
                    ExternalOverride5.IsEnabled = false;
                    ExternalOverride5.ClearComponent();

                    ExternalOverride6.Visibility = Visibility.Visible;
                    ExternalOverride6.IsEnabled = false;
                    ExternalOverride6.ClearComponent();

                    ExternalOverride7.Visibility = Visibility.Visible;
                    ExternalOverride7.IsEnabled = false;
                    ExternalOverride7.ClearComponent();

                    ExternalOverride8.Visibility = Visibility.Visible;
                    ExternalOverride8.IsEnabled = false;
                    ExternalOverride8.ClearComponent();

                    // The four status labels get their foreground through Dispatcher.Invoke, which
                    // runs synchronously, so they are greyed before their text is blanked below.
                    this.Dispatcher.Invoke(new Action<Label, SolidColorBrush>((p, v) => p.Foreground = v),
                            new object[] { lblSwitchName, Brushes.Gray });
                    this.Dispatcher.Invoke(new Action<Label, SolidColorBrush>((p, v) => p.Foreground = v),
                            new object[] { lblIpAddress, Brushes.Gray });
                    this.Dispatcher.Invoke(new Action<Label, SolidColorBrush>((p, v) => p.Foreground = v),
                            new object[] { lblProgress, Brushes.LightGray });
                    this.Dispatcher.Invoke(new Action<Label, SolidColorBrush>((p, v) => p.Foreground = v),
                            new object[] { lblTsStatus, Brushes.LightGray });
                    lblSwitchName.Content = "";
                    lblIpAddress.Content = "";
                    lblTsStatus.Content = "";
                    lblProgress.Content = "";

                    UpdateCircuitsCheckBoxes();
                }

                // Writes the number of entries in allTimeSwitches to the debug output.
                // Debug.WriteLine has effect only in builds where DEBUG is defined.
                Debug.WriteLine("saving timeswitches -> " + allTimeSwitches.Count);

                // Both calls come after either branch, so they run with the new switch or with
                // null already in place.
                SetTimeSwitchCommandDisplay();
                MVFPostInitForTSChange();
            }
        }
        #endregion

        #region Mockup func methods
        /// <summary>
        /// Closes the main window.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Mainframe Controls
        #region Alarm

        /// <summary>
        /// Takes no event arguments and closes the window, the same as the other close handlers.
        /// </summary>
        private void rctgClose_MouseLeftButtonDown()
        {
            this.Close();
        }

        #endregion

        #endregion

        #region WindowEvent Controls
        /// <summary>
        /// Menu entry that closes the main window.
        /// </summary>
        private void miClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Delegates to ChangeWindowState to toggle between maximized and normal size.
        /// </summary>
        private void rctgMaximize_MouseLeftButtonDown()
        {
            ChangeWindowState();
        }

        /// <summary>
        /// Normal becomes Maximized, and every other state becomes Normal. A minimized window
        /// therefore goes back to normal size rather than to maximized.
        /// </summary>
        private void ChangeWindowState()
        {
            if (WindowState == WindowState.Normal)
                WindowState = WindowState.Maximized;
            else
                WindowState = WindowState.Normal;
        }

        /// <summary>
        /// Minimizes the window directly, without going through ChangeWindowState.
        /// </summary>
        private void rctgMinimize_MouseLeftButtonDown()
        {
            this.WindowState = WindowState.Minimized;
        }
        #endregion

        #region UC Changes

        /// <summary>
        /// Switches the calendar area to the week view. It does nothing while AllTimeSwitches is
        /// empty.
        /// </summary>
        protected internal void imgWeekScale_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (AllTimeSwitches.Count == 0)
                return;

            imgMonthScaleBg.Visibility = Visibility.Collapsed;
            imgDayScaleBg.Visibility = Visibility.Collapsed;
            imgWeekScaleBg.Visibility = Visibility.Visible;
            imgYearScaleBg.Visibility = Visibility.Collapsed;

            ((Image)FindName(((Image)sender).Name + "Bg")).Visibility = Visibility.Visible;

            // The week menu item is checked only when the sender's name contains "Week"; every
            // other view item is cleared.
            vmWeek.IsChecked = ((Image)sender).Name.Contains("Week");
            vmDay.IsChecked = false;
            vmMonth.IsChecked = false;
            vmYear.IsChecked = false;
            vmTools.IsChecked = false;
            vmOverrides.IsChecked = false;

            DateTime date = TelnoniaState.CurrentSettings.CurrentDate;

            // Steps back a day at a time to the Sunday that starts the week. A Wednesday moves
            // back three days, and a Sunday stays as it is.
            while (date.DayOfWeek != DayOfWeek.Sunday)
                date = date.AddDays(-1);

            // The week ends six days later on Saturday. Only that end date carries the year in the
            // header.
            DateTime wkEnd = date.AddDays(6);
            lblHeader.Content = date.ToString("MMMM d") + " - " + wkEnd.ToString("MMMM d, yyyy");

            grdCircuitsToShow.Visibility = Visibility.Collapsed;

            // The Reverse image shows btnbigBitMap when CurrentDate is today and
            // btnbigactiveBitMap otherwise, compared here by long date strings.
            if (DateTime.Now.ToLongDateString() == (TelnoniaState.CurrentSettings.CurrentDate.ToLongDateString()))
            {
                Reverse.Source = btnbigBitMap;
            }
            else
            {
                Reverse.Source = btnbigactiveBitMap;
            }

            // When a week view is already shown, the content is set to an empty string first. This
            // takes the view out of the content control and puts it back, rather than assigning
            // the same object again.
            if (ccScale.Content is GalbeLor.Views.MainWindow.Scale.WeekView.WeekView)
            {
                ccScale.Content = "";
                ccScale.Content = weekView;
            }
            else
            {
                ccScale.Content = weekView;
            }
        }

        /// <summary>
        /// Switches the calendar area to the month view. It does nothing while AllTimeSwitches is
        /// empty.
        /// </summary>
        protected internal void imgMonthScale_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (AllTimeSwitches.Count == 0)
                return;

            imgMonthScaleBg.Visibility = Visibility.Visible;
            imgDayScaleBg.Visibility = Visibility.Collapsed;
            imgWeekScaleBg.Visibility = Visibility.Collapsed;
            imgYearScaleBg.Visibility = Visibility.Collapsed;
            ((Image)FindName(((Image)sender).Name + "Bg")).Visibility = Visibility.Visible;

            // The month menu item is checked only when the sender's name contains "Month"; the
            // other view items are cleared.
            vmMonth.IsChecked = ((Image)sender).Name.Contains("Month");
            vmDay.IsChecked = false;
            vmWeek.IsChecked = false;
            vmYear.IsChecked = false;
            vmTools.IsChecked = false;
            vmOverrides.IsChecked = false;

            // The header is the result of ToWeekMonthString for the month number, a space, then
            // the four-digit year. Sunrise and sunset are then calculated for CurrentDate.
            lblHeader.Content = ToWeekMonthString(TelnoniaState.CurrentSettings.CurrentDate.Month) + " " + TelnoniaState.CurrentSettings.CurrentDate.Year.ToString();
            CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);

            // Unlike the week view, this compares calendar dates directly. Reverse looks active
            // whenever CurrentDate is not today.
            if (DateTime.Now.Date == TelnoniaState.CurrentSettings.CurrentDate.Date)
            {
                Reverse.Source = btnbigBitMap;
            }
            else
            {
                Reverse.Source = btnbigactiveBitMap;
            }

            // Navigation tooltips are reworded for months here. The week and year handlers leave
            // them unchanged.
            Previous.ToolTip = "Previous Month";
            Next.ToolTip = "Next Month";
            Reverse.ToolTip = "Return to Current Month";

            // Only the month view shows the circuit selection grid, and its check boxes are
            // refreshed before the view is shown.
            grdCircuitsToShow.Visibility = Visibility.Visible;

            /*****************************
             * Refresh Circuit Data - 6/7/2021
             *****************************/
            UpdateCircuitsCheckBoxes();

            // Same reload step as the week view: an empty string first, then monthView, when a
            // month view is already displayed.
            if (ccScale.Content is GalbeLor.Views.MainWindow.Scale.MonthView.MonthView)
            {
                ccScale.Content = "";
                ccScale.Content = monthView;
            }
            else
            {
                ccScale.Content = monthView;
            }
        }

        /// <summary>
        /// Switches the calendar area to the year view. It does nothing while AllTimeSwitches is
        /// empty.
        /// </summary>
        protected internal void imgYearScale_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (AllTimeSwitches.Count == 0)
                return;

            imgMonthScaleBg.Visibility = Visibility.Collapsed;
            imgDayScaleBg.Visibility = Visibility.Collapsed;
            imgWeekScaleBg.Visibility = Visibility.Collapsed;
            imgYearScaleBg.Visibility = Visibility.Visible;
            ((Image)FindName(((Image)sender).Name + "Bg")).Visibility = Visibility.Visible;

            vmMonth.IsChecked = false;
            vmDay.IsChecked = false;
            vmWeek.IsChecked = false;
            vmYear.IsChecked = ((Image)sender).Name.Contains("Year");
            vmTools.IsChecked = false;
            vmOverrides.IsChecked = false;

            // The new-zone button is made visible only in this handler.
            btnNewZone.Visibility = Visibility.Visible;

            // The header is just the year of CurrentDate.
            lblHeader.Content = TelnoniaState.CurrentSettings.CurrentDate.Year.ToString();

            grdCircuitsToShow.Visibility = Visibility.Collapsed;

            CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);

            // Here Reverse compares only the year. Any date in the current year counts as current.
            if (DateTime.Now.Year == TelnoniaState.CurrentSettings.CurrentDate.Year)
            {
                Reverse.Source = btnbigBitMap;
            }
            else
            {
                Reverse.Source = btnbigactiveBitMap;
            }

            // Event and holiday date times are recalculated for CurrentDate's year before the year
            // view is shown.
            UpdateEventHolidaysDateTimes(TelnoniaState.CurrentSettings.CurrentDate.Year);

            // Same reload step as the other views: an empty string first, then yearView, when a
            // year view is already displayed.
            if (ccScale.Content is GalbeLor.Views.MainWindow.Scale.YearView.YearView)
            {
                ccScale.Content = "";
                ccScale.Content = yearView;
            }
            else
            {
                ccScale.Content = yearView;
            }
        }
        #endregion
    }
}

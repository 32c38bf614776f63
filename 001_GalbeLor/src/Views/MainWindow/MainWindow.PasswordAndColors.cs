/*
 * Handles a set of main-window UI events: opening edit popups for events and holidays in the
 * current time switch, picking and storing display colors, driving the hint labels and the
 * change-password flow of the password boxes, switching location and sunrise/sunset controls, and
 * saving. Most handlers act on AllTimeSwitches at quadaDorListBox1.selectedTimeSwitchIndex and
 * skip the model write when the list is empty or the index is -1, while lookup and saving use
 * CurrentTimeSwitch. Popups share one host: grdPopUp is made visible and a new control is placed
 * in ccPopUp, replacing what was there. Configuration handlers set DayView_Refresh only while
 * doNotPropagate_CfgControls_Change is false. Color choices are written to AppSettings and then
 * UpdateColorScheme(true) redraws.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalbeLor.Models;
using GalbeLor.PopUps;

namespace GalbeLor.Views.MainWindow
{
    public partial class MainWindow
    {
        /// <summary>
        /// Runs when an event or holiday item asks to be edited. The sender is either the item
        /// itself or an event name string, and GetEventHolidayIndex turns it into a position in
        /// CurrentTimeSwitch.EventHolidayList.
        /// </summary>
        public void eventHolidayContainerControl1_EditItem(object sender, EventArgs e)
        {
            int index;

            try
            {
                // GetEventHolidayIndex shows its own warning and returns -1 when nothing matches.
                // A system exception from the lookup is logged with its base exception and stack
                // trace and then thrown again, so the caller still sees it.
                index = GetEventHolidayIndex(sender);
            }
            catch (System.SystemException sysEx)
            {
                _log.Error("eventHolidayContainerControl1_EditItem:Exception in EventHolidayIndex: " + sysEx.GetBaseException().ToString());
                _log.Error("Stack Trace: " + sysEx.StackTrace);
                throw sysEx;
            }
            // A -1 has already been reported to the user, so no popup opens.
            if (index == -1)
                return;
            // Only entries that are TelnoniaEvent get EventSetup; every other entry is treated as
            // a TelnoniaHoliday and opens HolidaySetup.
            if (CurrentTimeSwitch.EventHolidayList[index] is TelnoniaEvent)
            {
                grdPopUp.Visibility = System.Windows.Visibility.Visible;
                // When an EventSetup is already in the popup host it is kept and only the overlay
                // is shown again, which also keeps its DeleteEvent and NewHoliday handlers from
                // being attached a second time. Otherwise a new one receives the index, the event
                // and the holidays of the selected time switch.
                if (!(ccPopUp.Content is EventSetup))
                {
                    ccPopUp.Content = new EventSetup(this, index, true, CurrentTimeSwitch.EventHolidayList[index] as TelnoniaEvent, AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].GetAllHolidays());
                    (ccPopUp.Content as EventSetup).DeleteEvent += new System.EventHandler(MainWindow_DeleteEventHoliday);
                    (ccPopUp.Content as EventSetup).NewHoliday += new EventHandler(MainWindow_NewHoliday);
                }
            }
            else
            {
                grdPopUp.Visibility = System.Windows.Visibility.Visible;
                // Unlike the event branch, a new HolidaySetup replaces the host content every
                // time. Its DeleteHoliday goes to the same MainWindow_DeleteEventHoliday handler
                // that event deletion uses.
                ccPopUp.Content = new HolidaySetup(index, true, CurrentTimeSwitch.EventHolidayList[index] as TelnoniaHoliday);
                (ccPopUp.Content as HolidaySetup).DeleteHoliday += new System.EventHandler(MainWindow_DeleteEventHoliday);
            }

        }

        /// <summary>
        /// Returns the position of sender in CurrentTimeSwitch.EventHolidayList, or -1 after
        /// showing a warning. A TelnoniaEventHoliday sender is found with Equals; any other sender
        /// is read as a name and matches the first event whose Name equals it or equals it with a
        /// trailing "*", so "Lights" finds an event named "Lights*".
        /// </summary>
        public int GetEventHolidayIndex(object sender)
        {
            int index = 0;

            if (sender is TelnoniaEventHoliday)
            {
                for (index = 0; index < CurrentTimeSwitch.EventHolidayList.Count; index++)
                {
                    if ((sender as TelnoniaEventHoliday).Equals(CurrentTimeSwitch.EventHolidayList[index]))
                        break;
                }
            }
            else
            {
                foreach (TelnoniaEventHoliday ev in CurrentTimeSwitch.EventHolidayList)
                {
                    // The as cast gives null for a sender that is not a string; then only events
                    // named null or "*" can match, because null + "*" is "*".
                    string name = sender as string;
                    if (ev is TelnoniaEvent)
                        if ((ev as TelnoniaEvent).Name == name || (ev as TelnoniaEvent).Name == name + "*")
                        {
                            if ((ev as TelnoniaEvent).Equals(CurrentTimeSwitch.EventHolidayList[index]))
                                break;
                        }

                    // The counter advances for every entry, holidays included, so the result is a
                    // position in the full mixed list. With [holiday, event "A"] and sender "A",
                    // the loop breaks with index 1.
                    index++;
                }
            }
            // Reaching Count means the loop finished without a break. An empty list ends here at
            // once in both branches, since index 0 equals Count 0.
            if (index == CurrentTimeSwitch.EventHolidayList.Count)
            {
                ShowApplicationMessage(Properties.Resources.WarningNoMatchingEventHoliday, Properties.Resources.ErrorCaption, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxOptions.None);
                index = -1;

            }
            return index;
        }

        /// <summary>
        /// Opens a Windows Forms color dialog seeded with the saved custom colors. On OK the
        /// dialog's custom palette is stored back, and the picked color is sent by the sender's
        /// Name to one AppSettings setter before the scheme is redrawn. ColorSelectControl clicks
        /// also arrive here, with null event args that are never read.
        /// </summary>
        private void ColorMenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog dlg = new System.Windows.Forms.ColorDialog();
            List<int> ls = Models.Settings.State.TelnoniaState.AppSettings.CustomColors;
            // With no saved colors the dialog keeps its own default custom palette.
            if (ls.Count != 0)
            {
                dlg.CustomColors = ls.ToArray();
            }
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The palette is saved whenever OK is pressed, even when the picked color is then
                // ignored below.
                if (dlg.CustomColors != null)
                {
                    Models.Settings.State.TelnoniaState.AppSettings.CustomColors = new List<int>(dlg.CustomColors);
                }
                // A picked color whose text equals that of Black counts as no choice: no setter
                // runs and UpdateColorScheme is not called.
                string defaultColorName = System.Drawing.Color.Black.ToString();
                if (dlg.Color.ToString() != defaultColorName)
                {
                    // ColorSelectControl senders can target every background slot plus three
                    // foreground slots; all other senders take the MenuItem branch, which covers
                    // only foreground colors.
                    if (sender is CustomControls.ColorSelectControl) //for the context menu
                    {
                        // Each case passes the dialog's A, R, G and B unchanged into a WPF Color.
                        // A Name with no case falls to default and sets nothing, yet
                        // UpdateColorScheme below still runs.
                        switch ((sender as CustomControls.ColorSelectControl).Name)
                        {
                            case "mnuiZone":
                                Models.Settings.State.TelnoniaState.AppSettings.SetZoneBackColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiZoneDisabled":
                                Models.Settings.State.TelnoniaState.AppSettings.SetZoneDisabledBackColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiCircuits":
                                Models.Settings.State.TelnoniaState.AppSettings.SetCircuitBackColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiCircuitsDisabled":
                                Models.Settings.State.TelnoniaState.AppSettings.SetCircuitDisabledBackColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiCircuitsInZone":
                                Models.Settings.State.TelnoniaState.AppSettings.SetCircuitInZoneBackColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiCircuitsInZoneDisabled":
                                Models.Settings.State.TelnoniaState.AppSettings.SetCircuitInZoneDisabledBackColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiEvent":
                                Models.Settings.State.TelnoniaState.AppSettings.SetEventBackColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiDisabledEvent":
                                Models.Settings.State.TelnoniaState.AppSettings.SetDisabledEventBackColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiEventDuringHoliday":
                                Models.Settings.State.TelnoniaState.AppSettings.SetEventDuringHolidayBackColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiEventDuringHolidayDisabled":
                                Models.Settings.State.TelnoniaState.AppSettings.SetEventDuringHolidayDisabledBackColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiHoliday":
                                Models.Settings.State.TelnoniaState.AppSettings.SetHolidayBackColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiHolidayDisable":
                                Models.Settings.State.TelnoniaState.AppSettings.SetDisabledHolidayBackColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiToday":
                                Models.Settings.State.TelnoniaState.AppSettings.SetCurrentDayBackColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiAstroLockout":
                                Models.Settings.State.TelnoniaState.AppSettings.SetAstroLockoutBackColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiEventForeClr":
                                Models.Settings.State.TelnoniaState.AppSettings.SetEventInFutureForeColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiEventDisableForeClr":
                                Models.Settings.State.TelnoniaState.AppSettings.SetEventDisabledForeColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiEventDuringHldyForeClr":
                                Models.Settings.State.TelnoniaState.AppSettings.SetEventActiveDuringHolidayForeColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            default:
                                break;

                        }

                    }
                    else
                    {
                        // This branch reads Name through a MenuItem cast, so the sender must be a
                        // MenuItem. Only this switch handles mnuiEventDuringHldyDisabledForeClr.
                        switch ((sender as System.Windows.Controls.MenuItem).Name)
                        {
                            case "mnuiEventForeClr":
                                Models.Settings.State.TelnoniaState.AppSettings.SetEventInFutureForeColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiEventDisableForeClr":
                                Models.Settings.State.TelnoniaState.AppSettings.SetEventDisabledForeColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiEventDuringHldyForeClr":
                                Models.Settings.State.TelnoniaState.AppSettings.SetEventActiveDuringHolidayForeColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            case "mnuiEventDuringHldyDisabledForeClr":
                                Models.Settings.State.TelnoniaState.AppSettings.SetEventDuringHolidayDisabledForeColor(System.Windows.Media.Color.FromArgb(dlg.Color.A, dlg.Color.R, dlg.Color.G, dlg.Color.B));
                                break;
                            default:
                                break;
                        }
                    }
                    // Runs for every non-black choice, whether or not a setter matched the Name.
                    UpdateColorScheme(true);
                }

            }
        }

        /// <summary>
        /// Pressing the unit password box turns its background white.
        /// </summary>
        private void pbUnitPassword_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            pbUnitPassword.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
        }

        /// <summary>
        /// Old-password box: pressing it or giving it focus hides the hint label and turns the
        /// background white, so either way into the box clears the hint.
        /// </summary>
        private void pbOldPassword_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            lblOldPassword.Visibility = System.Windows.Visibility.Hidden;
            pbOldPassword.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
        }

        private void pbOldPassword_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            lblOldPassword.Visibility = System.Windows.Visibility.Hidden;
            pbOldPassword.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
        }

        /// <summary>
        /// The hint returns only when the box is left empty; the background goes back to
        /// transparent either way.
        /// </summary>
        private void pbOldPassword_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (pbOldPassword.Password == "")
            {
                lblOldPassword.Visibility = System.Windows.Visibility.Visible;
            }
            pbOldPassword.Background = System.Windows.Media.Brushes.Transparent;
        }

        /// <summary>
        /// New-password box, same hint handling as the old-password box.
        /// </summary>
        private void pbNewPassword_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            lblNewPassword.Visibility = System.Windows.Visibility.Hidden;
            pbNewPassword.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
        }

        /// <summary>
        /// Shows the hint again only for an empty box, then restores the transparent background.
        /// </summary>
        private void pbNewPassword_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (pbNewPassword.Password == "")
            {
                lblNewPassword.Visibility = System.Windows.Visibility.Visible;
            }
            pbNewPassword.Background = System.Windows.Media.Brushes.Transparent;
        }

        private void pbNewPassword_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            lblNewPassword.Visibility = System.Windows.Visibility.Hidden;
            pbNewPassword.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
        }

        /// <summary>
        /// Confirm-password box, same hint handling as the other two boxes.
        /// </summary>
        private void pbConfirmPassword_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            lblConfirmPassword.Visibility = System.Windows.Visibility.Hidden;
            pbConfirmPassword.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
        }

        /// <summary>
        /// Empty confirm box shows its hint again; the background is always reset to transparent.
        /// </summary>
        private void pbConfirmPassword_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (pbConfirmPassword.Password == "")
            {
                lblConfirmPassword.Visibility = System.Windows.Visibility.Visible;
            }
            pbConfirmPassword.Background = System.Windows.Media.Brushes.Transparent;
        }

        private void pbConfirmPassword_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            lblConfirmPassword.Visibility = System.Windows.Visibility.Hidden;
            pbConfirmPassword.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
        }

        /// <summary>
        /// Switches location entry to country, state and quadrant, and records AstroZone on the
        /// selected switch. The txtBxLongitude check skips the control changes when Checked fires
        /// before the named controls are assigned during loading; the latitude warning is also
        /// hidden here.
        /// </summary>
        private void rbLocationState_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (txtBxLongitude != null)
            {
                lblCountry.IsEnabled = true;
                lblState.IsEnabled = true;
                lblQuadrant.IsEnabled = true;
                cmbCountry.IsEnabled = true;
                cmbState.IsEnabled = true;
                cmbQuadrant.IsEnabled = true;
                lblLatitude.IsEnabled = false;
                lblLongitude.IsEnabled = false;
                txtBxLatitude.IsEnabled = false;
                txtBxLongitude.IsEnabled = false;
                lblLatitudeWarning.Visibility = System.Windows.Visibility.Hidden;
            }
            // Refill order matters: the country is set first, changeStateList rebuilds the state
            // list, and only then can the stored state be found in it. The quadrant is set after
            // cmbState_SelectionChanged runs. The values come from
            // currentToolBoxTimeSwitch.Location, while the location type is written to
            // AllTimeSwitches.
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
            {
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroLocationType = Models.Enums.enmAstroLocationType.AstroZone;
                cmbCountry.Text = currentToolBoxTimeSwitch.Location.Country;

                changeStateList();

                cmbState.Text = currentToolBoxTimeSwitch.Location.State;
                // A stored state missing from the rebuilt list leaves SelectedIndex at -1, so the
                // first state is chosen instead.
                if (cmbState.SelectedIndex == -1)
                    cmbState.SelectedIndex = 0;

                cmbState_SelectionChanged();
                cmbQuadrant.Text = currentToolBoxTimeSwitch.Location.Quadrant;
            }
        }

        /// <summary>
        /// Mirror of the state handler: latitude and longitude entry is enabled, the zone combos
        /// disabled, and CustomLL recorded on the selected switch when one exists.
        /// </summary>
        private void rbLocationCustom_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (txtBxLongitude != null)
            {
                lblCountry.IsEnabled = false;
                lblState.IsEnabled = false;
                lblQuadrant.IsEnabled = false;
                cmbCountry.IsEnabled = false;
                cmbState.IsEnabled = false;
                cmbQuadrant.IsEnabled = false;
                lblLatitude.IsEnabled = true;
                lblLongitude.IsEnabled = true;
                txtBxLatitude.IsEnabled = true;
                txtBxLongitude.IsEnabled = true;
            }
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
            {
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroLocationType = Models.Enums.enmAstroLocationType.CustomLL;
            }
        }

        /// <summary>
        /// Writes Yes to AstroLockout of the selected switch; nothing changes when no switch is
        /// selected.
        /// </summary>
        private void ckbAstroLockout_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
            {
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroLockout = Basics.Enums.enmYesNo.Yes;
                // While doNotPropagate_CfgControls_Change is set, the controls are being filled
                // from the model, so the day view is not marked for refresh.
                if (!doNotPropagate_CfgControls_Change)
                    DayView_Refresh = true;
            }
        }

        /// <summary>
        /// Writes No, with the same selection guard and the same DayView_Refresh gating as the
        /// checked handler.
        /// </summary>
        private void ckbAstroLockout_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
            {
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AstroLockout = Basics.Enums.enmYesNo.No;
                if (!doNotPropagate_CfgControls_Change)
                    DayView_Refresh = true;
            }
        }

        /// <summary>
        /// Handled stops the event from bubbling to parent handlers. The second sunrise combo is
        /// enabled only when the first is at index 1 or 2; the null check in the else branch covers
        /// the second combo not existing yet when the first fires during loading. The refresh is
        /// marked after the enable state is set.
        /// </summary>
        private void cmbBxSunrise1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            e.Handled = true;
            if (cmbBxSunRise1.SelectedIndex == 1 || cmbBxSunRise1.SelectedIndex == 2)
            {
                cmbBxSunRise2.IsEnabled = true;

            }
            else
            {
                if (cmbBxSunRise2 != null)
                    cmbBxSunRise2.IsEnabled = false;
            }
            if (doNotPropagate_CfgControls_Change) return;
            DayView_Refresh = true;
        }

        /// <summary>
        /// Same rule for sunset: indexes 1 and 2 enable the second combo, any other index disables
        /// it, and the refresh is skipped while controls are filled from the model.
        /// </summary>
        private void cmbBxSunset1_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            e.Handled = true;
            if (cmbBxSunSet1.SelectedIndex == 1 || cmbBxSunSet1.SelectedIndex == 2)
            {
                cmbBxSunSet2.IsEnabled = true;
            }
            else
            {
                if (cmbBxSunSet2 != null)
                {
                    cmbBxSunSet2.IsEnabled = false;
                }
            }
            if (doNotPropagate_CfgControls_Change) return;
            DayView_Refresh = true;
        }

        /// <summary>
        /// Records Enable on the selected switch when there is one, but enables the unit password
        /// controls in every case.
        /// </summary>
        private void rbPasswordEnable_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
            {
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].PasswordED = Models.Enums.enmEnableDisable.Enable;
            }
            UpdateUnitPasswordState(true);
        }

        /// <summary>
        /// Records Disable when a switch is selected and always greys out the unit password
        /// controls.
        /// </summary>
        private void rbPasswordDisable_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
            {
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].PasswordED = Models.Enums.enmEnableDisable.Disable;
            }
            UpdateUnitPasswordState(false);
        }

        /// <summary>
        /// Sets one enabled flag on the unit password text box, password box, show-password image
        /// and its label together; nothing happens while pbUnitPassword is still null.
        /// </summary>
        private void UpdateUnitPasswordState(bool enable)
        {
            if (pbUnitPassword != null)
            {
                tbUnitPassword.IsEnabled = pbUnitPassword.IsEnabled = imgShowPassword.IsEnabled = lblShowPassword.IsEnabled = enable;
            }

        }


        /// <summary>
        /// Opens the change-password fields: shows the three hint labels, enables the three boxes
        /// and the save control, and hides any earlier error text.
        /// </summary>
        private void lblEditPassword_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            lblOldPassword.Visibility = System.Windows.Visibility.Visible;
            pbOldPassword.IsEnabled = true;
            lblNewPassword.Visibility = System.Windows.Visibility.Visible;
            pbNewPassword.IsEnabled = true;
            lblConfirmPassword.Visibility = System.Windows.Visibility.Visible;
            pbConfirmPassword.IsEnabled = true;
            tbSavePswrd.IsEnabled = true;
            imgSavePassword.Opacity = 1;
            lblSavePassword.IsEnabled = true;
            lblPasswordError.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Assumes a time switch is selected, because the selected index is used directly. An empty
        /// stored password means one is being set for the first time, so no old password is asked
        /// for.
        /// </summary>
        private void lblSavePassword_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {

            // With a stored password, the checks run in order and the first failure shows its
            // message and stops: old box empty, old password wrong, new box empty, confirm box
            // empty, and only then new against confirm.
            if (!string.IsNullOrEmpty(AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Password))
            {
                if (pbOldPassword.Password.Length == 0)
                {
                    lblPasswordError.Visibility = System.Windows.Visibility.Visible;
                    lblPasswordError.Content = "Please, enter your old password";
                    lblOldPassword.Visibility = System.Windows.Visibility.Hidden;
                    pbOldPassword.Focus();
                }
                else
                    if (pbOldPassword.Password != AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Password)
                    {
                        // A wrong old password is cleared and refocused; the new and confirm
                        // entries are kept.
                        pbOldPassword.Password = "";
                        pbOldPassword.Focus();
                        lblPasswordError.Visibility = System.Windows.Visibility.Visible;
                        lblPasswordError.Content = "Your old password is wrong. \n Please try again!";
                    }
                    else if (pbNewPassword.Password.Length == 0)
                    {
                        lblPasswordError.Visibility = System.Windows.Visibility.Visible;
                        lblPasswordError.Content = "Please, enter your new password";
                        lblNewPassword.Visibility = System.Windows.Visibility.Hidden;
                        pbNewPassword.Focus();
                    }
                    else if (pbConfirmPassword.Password.Length == 0)
                    {
                        lblPasswordError.Visibility = System.Windows.Visibility.Visible;
                        lblPasswordError.Content = "Please, confirm your password";
                        lblConfirmPassword.Visibility = System.Windows.Visibility.Hidden;
                        pbConfirmPassword.Focus();
                    }
                    else if (pbOldPassword.Password == AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Password && pbNewPassword.Password == pbConfirmPassword.Password)
                    {
                        AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Password = pbNewPassword.Password;
                        tbUnitPassword.Text = pbUnitPassword.Password = pbNewPassword.Password;
                        lblPasswordError.Visibility = System.Windows.Visibility.Visible;
                        lblPasswordError.Content = "Successfully!";
                        pbOldPassword.Password = "";
                        pbOldPassword.IsEnabled = false;
                        pbNewPassword.Password = "";
                        pbNewPassword.IsEnabled = false;
                        pbConfirmPassword.Password = "";
                        pbConfirmPassword.IsEnabled = false;
                        tbSavePswrd.IsEnabled = false;
                        imgSavePassword.Opacity = 0.5;
                        lblSavePassword.IsEnabled = false;

                    }
                    else if (pbNewPassword.Password != pbConfirmPassword.Password)
                    {
                        // A mismatch clears both new and confirm, shows the confirm hint, and puts
                        // focus back in the new box.
                        pbNewPassword.Password = "";
                        lblConfirmPassword.Visibility = System.Windows.Visibility.Visible;
                        pbConfirmPassword.Password = "";
                        pbNewPassword.Focus();
                        lblPasswordError.Visibility = System.Windows.Visibility.Visible;
                        lblPasswordError.Content = "The Confirm entry doesn't match. \n Try again.";
                    }
            }
            else
                //first time setting a pswrd
                if (pbNewPassword.Password.Length == 0)
                {
                    // Same empty-field checks as the change path, without the old password.
                    lblPasswordError.Visibility = System.Windows.Visibility.Visible;
                    lblPasswordError.Content = "Please, enter your new password";
                    lblNewPassword.Visibility = System.Windows.Visibility.Hidden;
                    pbNewPassword.Focus();
                }
                else if (pbConfirmPassword.Password.Length == 0)
                {
                    lblPasswordError.Visibility = System.Windows.Visibility.Visible;
                    lblPasswordError.Content = "Please, confirm your password";
                    lblConfirmPassword.Visibility = System.Windows.Visibility.Hidden;
                    pbConfirmPassword.Focus();
                }
                else if (pbNewPassword.Password == pbConfirmPassword.Password)
                {
                    // Besides storing the password and closing the entry fields, this path enables
                    // the edit-password control, which the change path leaves as it is.
                    AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Password = pbNewPassword.Password;
                    tbUnitPassword.Text = pbUnitPassword.Password = pbNewPassword.Password;
                    lblPasswordError.Visibility = System.Windows.Visibility.Visible;
                    lblPasswordError.Content = "Successfully!";
                    pbNewPassword.Password = "";
                    pbNewPassword.IsEnabled = false;
                    pbConfirmPassword.Password = "";
                    pbConfirmPassword.IsEnabled = false;
                    tbSavePswrd.IsEnabled = false;
                    imgSavePassword.Opacity = 0.5;
                    lblSavePassword.IsEnabled = false;
                    tbEditPswrd.IsEnabled = true;
                    imgEditPassword.Opacity = 1;
                    lblEditPassword.IsEnabled = true;

                }
                else
                {
                    // Both entries are cleared and the confirm hint shown again so the user can
                    // retype them.
                    pbNewPassword.Focus();
                    pbNewPassword.Password = "";
                    lblConfirmPassword.Visibility = System.Windows.Visibility.Visible;
                    pbConfirmPassword.Password = "";

                    lblPasswordError.Visibility = System.Windows.Visibility.Visible;
                    lblPasswordError.Content = "The Confirm entry doest not match. \n Try again.";

                }
        }

        private void MenuItem_Save(object sender, System.Windows.RoutedEventArgs e)
        {
            // Menu entry for Save; the direct write or SaveAs choice is made there.
            Save();
        }

        /// <summary>
        /// Writes straight to the saved path only when the switch has circuits and that file still
        /// exists. In every other case, including no switch or no circuits, it goes through SaveAs.
        /// </summary>
        private void Save()
        {
            if (CurrentTimeSwitch != null && CurrentTimeSwitch.Circuits.Count > 0
                    && !String.IsNullOrEmpty(CurrentTimeSwitch.SavedFilePath)
                    && System.IO.File.Exists(CurrentTimeSwitch.SavedFilePath))
            {
                // BL.SrecWriter writes the current switch to the path it was last saved to.
                BL.SrecWriter.WriteSrecToFile(CurrentTimeSwitch, CurrentTimeSwitch.SavedFilePath);
            }
            else
            {
                SaveAs();
            }
        }

        private void btnNewZone_Click(object sender, RoutedEventArgs e)
        {
            // A new zone needs at least one time switch and at least one circuit on the current
            // one; the no-circuit case shows the same no-time-switch message. The zone count is
            // capped by MAX_CIRCUITS: with a cap of 4, three zones allow one more and four show
            // the limit popup.
            if (AllTimeSwitches.Count > 0 && CurrentTimeSwitch.Circuits.Count > 0)
            {
                if (CurrentTimeSwitch.Zones.Count < MAX_CIRCUITS)
                {
                    NewZone();
                }
                else
                {
                    ShowErrorPopup("Zones limit is reached.");
                }
            }
            else
            {
                ShowErrorPopup(Properties.Resources.MessageNoTimeSwitch);
            }

        }

        public void PasswordPopup()
        {
        }

        public void ConnectToDevice()
        {
            // Starts the animation and copies the selected switch's time format into the current
            // settings; the selected index is used directly, so a switch must be selected.
            StartAnimation();
            Models.Settings.State.TelnoniaState.CurrentSettings.TimeFormat = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].TimeFormat;
        }

        public void ShowErrorPopup(string errorMessage)
        {
            // Replaces whatever the shared popup host holds with an ErrorPopup built from the
            // message alone.
            grdPopUp.Visibility = System.Windows.Visibility.Visible;
            ccPopUp.Content = new ErrorPopup(errorMessage);
        }

        public void ShowWarningPopup(string warningMessage)
        {
            // Same ErrorPopup control, given the warning caption from resources.
            grdPopUp.Visibility = System.Windows.Visibility.Visible;
            ccPopUp.Content = new ErrorPopup(warningMessage, Properties.Resources.WarningCaption);
        }

        private void ColorSelectControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Both ColorSelectControl events forward to ColorMenuItem_Click, which chooses the
            // setting by the control's Name.
            ColorMenuItem_Click(sender, null);
        }

        private void ColorSelectControl_Click(object sender, RoutedEventArgs e)
        {
            ColorMenuItem_Click(sender, null);
        }

        private void MenuItem_ShowHideConfirmTimeShiftPopup(object sender, System.Windows.RoutedEventArgs e)
        {
            // Flips the check mark by hand and keeps TimeShiftConfirmNeeded equal to the new
            // state.
            if(mnuiConfirmTimeShift.IsChecked)
            {
                mnuiConfirmTimeShift.IsChecked = false;
                Models.Settings.State.TelnoniaState.AppSettings.TimeShiftConfirmNeeded = false;
            }
            else
            {
                mnuiConfirmTimeShift.IsChecked = true;
                Models.Settings.State.TelnoniaState.AppSettings.TimeShiftConfirmNeeded = true;
            }
        }
    }
}

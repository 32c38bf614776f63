/*
 * Edits one external override of the current time switch in a WPF user control. Setting
 * ExternalOverride copies the model into the controls through InstallExternalOverrideControl. That
 * method shows the override number, its momentary or maintained type, its fixed-on or pulse mode
 * with a pulse time, and one check box per circuit and zone of
 * TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch. The event handlers work the other way:
 * each user change is written into the override with the same number inside that shared settings
 * object. The inInstallExternalOverrideControl flag is raised while the install runs, so the
 * check-box handlers skip the changes the install itself makes. Check boxes are looked up by the
 * names ckbCN1 to ckbCN16 and ckbZN1 to ckbZN16, and each handler parses the number back out of
 * the box's name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.Settings;
using GalbeLor.Models.Settings.State;
using GalbeLor;
using System.Diagnostics;

namespace GalbeLor.CustomControls
{
    /// <summary>
    /// Interaction logic for ExternalOverrideControl.xaml
    /// </summary>
    public partial class ExternalOverrideControl : UserControl
    {
        /// <summary>
        /// Backing field for ExternalOverride. It stays null until the property is read or
        /// assigned. The radio-button and check-box handlers read this field directly for its
        /// ExternalOverrideNumber.
        /// </summary>
        private GalbeLor.Models.TelnoniaExternalOverride externalOverride = null;

        /// <summary>
        /// Starts in fixed-on layout, with the hour, minute and second pickers and their labels
        /// hidden until a pulse mode is shown or chosen.
        /// </summary>
        public ExternalOverrideControl()
        {
            this.InitializeComponent();
            this.lblHour.Visibility = Visibility.Hidden;
            this.cbHour.Visibility = Visibility.Hidden;
            this.lblMin.Visibility = Visibility.Hidden;
            this.cbMin.Visibility = Visibility.Hidden;
            this.lblSec.Visibility = Visibility.Hidden;
            this.cbSec.Visibility = Visibility.Hidden;
        }

        public TelnoniaExternalOverride ExternalOverride
        {
            // Reading the property never returns null. A default override is created on first
            // read, and that becomes the number the pulse handlers match against.
            get 
            {
                if (this.externalOverride == null)
                    this.externalOverride = new TelnoniaExternalOverride();

                return this.externalOverride;
            }
            // Assigning null is replaced by a fresh default override. Every assignment redraws the
            // whole control from the stored value.
            set 
            {
                this.externalOverride = value;

                if (this.externalOverride == null)
                    this.externalOverride = new TelnoniaExternalOverride();
                
                this.InstallExternalOverrideControl(this.externalOverride);
            }
        }

        /// <summary>
        /// True only while InstallExternalOverrideControl is filling the controls. The check-box
        /// handlers return early while it is set, so setting IsChecked from the model is not
        /// written back as a user edit.
        /// </summary>
        private bool inInstallExternalOverrideControl = false;

        /// <summary>
        /// Fills every control from shownOverride. Circuit and zone names and their visibility come
        /// from the current toolbox time switch, and the tick marks come from shownOverride's own
        /// Circuits and Zones lists.
        /// </summary>
        private void InstallExternalOverrideControl(TelnoniaExternalOverride shownOverride)
        {
            this.inInstallExternalOverrideControl = true;

            // Override numbers are zero-based in the model but shown one-based, so number 0 is
            // labelled "Override 1".
            lblOverride.Content = "Override " + (shownOverride.ExternalOverrideNumber + 1);

            // Any type other than Momentary is shown as Maintained.
            if (shownOverride.OverrideType == enmOverrideType.Momentary)
                this.rbMomentary.IsChecked = true;
            else
                this.rbMaintained.IsChecked = true;
            
            // Pulse combo index 0 means fixed on and index 1 means pulse. cbPulse_SelectionChanged
            // relies on the same two positions.
            if (shownOverride.ActivationMode == enmPulse.FixedOn)
            {
                this.cbPulse.SelectedIndex = 0;
                this.lblHour.Visibility = Visibility.Hidden;
                this.cbHour.Visibility = Visibility.Hidden;
                this.lblMin.Visibility = Visibility.Hidden;
                this.cbMin.Visibility = Visibility.Hidden;
                this.lblSec.Visibility = Visibility.Hidden;
                this.cbSec.Visibility = Visibility.Hidden;
            }
            else
            {
                this.cbPulse.SelectedIndex = 1;
                this.lblHour.Visibility = Visibility.Visible;
                this.cbHour.Visibility = Visibility.Visible;
                this.lblMin.Visibility = Visibility.Visible;
                this.cbMin.Visibility = Visibility.Visible;
                this.lblSec.Visibility = Visibility.Visible;
                this.cbSec.Visibility = Visibility.Visible;
                // The minute and second pickers hold items written as a colon plus two digits. A
                // stored value of "5" becomes ":05" and "30" becomes ":30", the same form
                // cbMin_SelectionChanged and cbSec_SelectionChanged parse back.
                if (shownOverride.PulseOn != null)
                {
                    if (shownOverride.PulseOn.Hour != null)
                        this.cbHour.Text = shownOverride.PulseOn.Hour;

                    if (shownOverride.PulseOn.Minute != null)
                        if (shownOverride.PulseOn.Minute.Length < 2)
                            this.cbMin.Text = ":0" + shownOverride.PulseOn.Minute;
                        else
                            this.cbMin.Text = ":" + shownOverride.PulseOn.Minute;
                        

                    if (shownOverride.PulseOn.Second != null)
                        if (shownOverride.PulseOn.Second.Length < 2)
                            this.cbSec.Text = ":0" + shownOverride.PulseOn.Second;
                        else
                            this.cbSec.Text = ":" + shownOverride.PulseOn.Second;

                }
            }

            // With no current time switch, the circuit and zone boxes are left as they were and
            // the flag is cleared before returning.
            if (TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch == null)
            {
                this.inInstallExternalOverrideControl = false;
                return;
            }

            // Every circuit box is hidden first, so boxes beyond the switch's circuit count stay
            // hidden.
            for (int i = 0; i < 16; i++)
            {
                int j = i + 1;
                (this.FindName("ckbCN" + j) as CheckBox).Visibility = Visibility.Hidden;
            }

            // Box ckbCN(i+1) shows circuit i of the switch and is visible only when that circuit
            // is in use.
            for (int i = 0; i < TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.Circuits.Count; i++)
            {
                int j = i + 1;

                if (!(this.FindName("ckbCN" + j) is CheckBox))
                    System.Diagnostics.Debug.Assert(true, "ExtOvr.Ckts' NAMEs are const n'est pas!");

                (this.FindName("ckbCN" + j) as CheckBox).Content = TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.Circuits[i].Name;

                (this.FindName("ckbCN" + j) as CheckBox).Visibility = TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.Circuits[i].IsInUse ? Visibility.Visible : Visibility.Hidden;

                // A circuit box is ticked when the override holds a circuit whose CircuitNumber
                // equals the one-based box number. ckbCN_Checked stores circuits in that same
                // form.
                bool checkStatus = false;
                foreach (TelnoniaCircuit ckt in shownOverride.Circuits)
                {
                    if (ckt.CircuitNumber == j)
                    {
                        checkStatus = true;
                        break;
                    }
                }
                (this.FindName("ckbCN" + j) as CheckBox).IsChecked = checkStatus;
            }

            // Every zone box is hidden first, so boxes beyond the switch's zone count stay hidden.
            for (int i = 0; i < 16; i++)
            {
                int j = i + 1;
                (this.FindName("ckbZN" + j) as CheckBox).Visibility = Visibility.Hidden;
            }

            // Unlike circuits, every zone of the switch gets a visible box.
            for (int i = 0; i < TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.Zones.Count; i++)
            {
                int j = i + 1;
                if (!(this.FindName("ckbZN" + j) is CheckBox))
                    System.Diagnostics.Debug.Assert(true, "ExtOvr.Zones' NAMEs are const n'est pas");

                (this.FindName("ckbZN" + j) as CheckBox).Content = TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.Zones[i].Name;

                (this.FindName("ckbZN" + j) as CheckBox).Visibility = Visibility.Visible;

                // Zones are matched on the zero-based index i, because ckbZN_Checked stores box
                // number minus one. Ticking box ckbZN3 stores ZoneNumber 2.
                bool checkStatus = false;
                foreach (TelnoniaZone zon in shownOverride.Zones)
                {
                    if (zon.ZoneNumber == i)
                    {
                        checkStatus = true;
                        break;
                    }
                }

                (this.FindName("ckbZN" + j) as CheckBox).IsChecked = checkStatus;
            }

            // The flag is lowered only after all IsChecked values have been set.
            this.inInstallExternalOverrideControl = false;
        }

        /// <summary>
        /// Shows all 32 circuit and zone boxes unticked. The install flag is not raised here.
        /// </summary>
        public void ClearComponent()
        {
            // Box names run from 1 to 16, so this loop counts from 1 rather than building j from
            // i.
            for (int i = 1; i <= 16; i++)
            {
                (this.FindName("ckbCN" + i) as CheckBox).Visibility = Visibility.Visible;
                (this.FindName("ckbCN" + i) as CheckBox).IsChecked = false;
            }

            for (int i = 1; i <= 16; i++)
            {
                (this.FindName("ckbZN" + i) as CheckBox).Visibility = Visibility.Visible;
                (this.FindName("ckbZN" + i) as CheckBox).IsChecked = false;
            }
        }

        /// <summary>
        /// Toggles the time pickers for the chosen mode and then writes the mode to every override
        /// of the current switch whose number matches this control's override.
        /// </summary>
        private void cbPulse_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.cbPulse.SelectedIndex == 0)
            {
                // The handler can fire while InitializeComponent is still building the tree,
                // before later fields such as the labels and pickers are assigned; this check
                // avoids touching them then.
                if (this.lblHour != null)
                {
                    this.lblHour.Visibility = Visibility.Hidden;
                    this.cbHour.Visibility = Visibility.Hidden;
                    this.lblMin.Visibility = Visibility.Hidden;
                    this.cbMin.Visibility = Visibility.Hidden;
                    this.lblSec.Visibility = Visibility.Hidden;
                    this.cbSec.Visibility = Visibility.Hidden;
                }
            }
            else if (this.cbPulse.SelectedIndex == 1)
            {
                if (this.lblHour != null)
                {
                    this.lblHour.Visibility = Visibility.Visible;
                    this.cbHour.Visibility = Visibility.Visible;
                    this.lblMin.Visibility = Visibility.Visible;
                    this.cbMin.Visibility = Visibility.Visible;
                    this.lblSec.Visibility = Visibility.Visible;
                    this.cbSec.Visibility = Visibility.Visible;
                }
            }
            
            // Writes to the model only when at least one time switch is loaded and a current
            // toolbox switch is selected.
            if (BL.DataManager.allTimeSwitches != null)
            {
                if (BL.DataManager.allTimeSwitches.Count > 0  &&  TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch != null)
                {
                    foreach(TelnoniaExternalOverride exo in TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.ExternalOverrides)
                    {
                        // Matches on override number, so a changed ExternalOverride property
                        // retargets all later edits.
                        if (exo.ExternalOverrideNumber == this.ExternalOverride.ExternalOverrideNumber)
                        {
                            if (this.cbPulse.SelectedIndex == 0)
                            {
                                exo.ActivationMode = enmPulse.FixedOn;
                                exo.PulseOn = null;
                            }
                            else
                            {
                                // Switching to pulse keeps any existing pulse time. Otherwise it
                                // seeds 00:01:00 on today's date in 24-hour format; switching back
                                // to fixed on drops the time.
                                exo.ActivationMode = enmPulse.PulseOn;
                                if (exo.PulseOn == null)
                                    exo.PulseOn = new Basics.TelnoniaTime(new DateTime(DateTime.Now.Year, 
                                                                                         DateTime.Now.Month,
                                                                                         DateTime.Now.Day,
                                                                                         0, 
                                                                                         1,
                                                                                         0), 
                                                                            Basics.Enums.enmTimeFormat.Hour24);
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Stores the chosen hour text as-is in the matching override's pulse time, creating an
        /// empty TelnoniaTime first when there is none.
        /// </summary>
        private void cbHour_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (BL.DataManager.allTimeSwitches != null)
            {
                if (BL.DataManager.allTimeSwitches.Count > 0 && TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch != null)
                {
                    foreach (TelnoniaExternalOverride exo in TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.ExternalOverrides)
                    {
                        if (exo.ExternalOverrideNumber == this.ExternalOverride.ExternalOverrideNumber)
                        {
                            if (exo.PulseOn == null)
                                exo.PulseOn = new Basics.TelnoniaTime();
                            // The item's Content string is stored directly, with no conversion to
                            // a number.
                            exo.PulseOn.Hour = (((this.cbHour.SelectedItem as ComboBoxItem).Content.ToString())); 
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the chosen minute in the matching override after stripping the leading colon and
        /// any leading zero.
        /// </summary>
        private void cbMin_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (BL.DataManager.allTimeSwitches != null)
            {
                if (BL.DataManager.allTimeSwitches.Count > 0 && TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch != null)
                {
                    foreach (TelnoniaExternalOverride exo in TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.ExternalOverrides)
                    {
                        if (exo.ExternalOverrideNumber == this.ExternalOverride.ExternalOverrideNumber)
                        {
                            if (exo.PulseOn == null)
                                exo.PulseOn = new Basics.TelnoniaTime();
                            // Item text looks like ":05" or ":30". When the character after the
                            // colon is "0", only the last digit is kept, so ":05" gives "5" and
                            // ":00" gives "0". Otherwise both digits are kept, so ":30" gives
                            // "30".
                            if (((this.cbMin.SelectedItem as ComboBoxItem).Content.ToString()).Substring(1,1) == "0")
                                exo.PulseOn.Minute = ((this.cbMin.SelectedItem as ComboBoxItem).Content.ToString()).Substring(2,1);
                            else
                                exo.PulseOn.Minute = ((this.cbMin.SelectedItem as ComboBoxItem).Content.ToString()).Substring(1,2);                                
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same parsing as cbMin_SelectionChanged, applied to the pulse seconds.
        /// </summary>
        private void cbSec_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (BL.DataManager.allTimeSwitches != null)
            {
                if (BL.DataManager.allTimeSwitches.Count > 0 && TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch != null)
                {
                    foreach (TelnoniaExternalOverride exo in TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.ExternalOverrides)
                    {
                        if (exo.ExternalOverrideNumber == this.ExternalOverride.ExternalOverrideNumber)
                        {
                            if (exo.PulseOn == null)
                                exo.PulseOn = new Basics.TelnoniaTime();
                            // ":07" stores "7" and ":45" stores "45". This matches the padding
                            // InstallExternalOverrideControl adds when displaying.
                            if (((this.cbSec.SelectedItem as ComboBoxItem).Content.ToString()).Substring(1, 1) == "0")
                                exo.PulseOn.Second = ((this.cbSec.SelectedItem as ComboBoxItem).Content.ToString()).Substring(2, 1);
                            else
                                exo.PulseOn.Second = ((this.cbSec.SelectedItem as ComboBoxItem).Content.ToString()).Substring(1, 2);                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Indexes ExternalOverrides by the override number, so it assumes list position equals
        /// ExternalOverrideNumber. No install-flag check is made, so it also runs when
        /// InstallExternalOverrideControl ticks this button.
        /// </summary>
        private void rbMaintained_Checked(object sender, RoutedEventArgs e)
        {
            if (TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch != null)
                TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.ExternalOverrides[externalOverride.ExternalOverrideNumber].OverrideType = enmOverrideType.Maintained;
        }

        /// <summary>
        /// Same as rbMaintained_Checked for the momentary type: it indexes by override number and
        /// has no install-flag check.
        /// </summary>
        private void rbMomentary_Checked(object sender, RoutedEventArgs e)
        {
            if (TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch != null)
                TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.ExternalOverrides[externalOverride.ExternalOverrideNumber].OverrideType = enmOverrideType.Momentary;
        }

        /// <summary>
        /// Adds a zone entry for the ticked box to the current switch's override at index
        /// ExternalOverrideNumber.
        /// </summary>
        private void ckbZN_Checked(object sender, RoutedEventArgs e)
        {
            if (this.inInstallExternalOverrideControl)
                return;

            string chkName = ((CheckBox)sender).Name;

            // Nothing can be added when no time switch is selected.
            if (TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch == null)
                return;

            // "ckbZN" is five characters, so a name of length 6 carries one digit and anything
            // longer carries two. "ckbZN7" yields 7 and "ckbZN12" yields 12.
            int znNum;
            if (chkName.Length == 6)
                znNum = Convert.ToInt32(chkName.Substring(5, 1));
            else
                znNum = Convert.ToInt32(chkName.Substring(5, 2));

            // Zones are stored zero-based. Box ckbZN7 adds ZoneNumber 6 with the same record id.
            TelnoniaZone zn = new TelnoniaZone();
            zn.ZoneNumber = znNum - 1;
            zn.SRecord_NumId_ = znNum - 1;

            TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.ExternalOverrides[externalOverride.ExternalOverrideNumber].Zones.Add(zn);
        }

        /// <summary>
        /// Removes every zone of the override whose zero-based number matches the unticked box,
        /// duplicates included.
        /// </summary>
        private void ckbZN_UnChecked(object sender, RoutedEventArgs e)
        {
            if (this.inInstallExternalOverrideControl)
                return;

            string chkName = ((CheckBox)sender).Name;

            if (TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch == null)
                return;

            int znNum;
            if (chkName.Length == 6)
                znNum = Convert.ToInt32(chkName.Substring(5, 1));
            else
                znNum = Convert.ToInt32(chkName.Substring(5, 2));

            // The loop walks a copy of the list, so removing from the live Zones list does not
            // disturb the enumeration being walked.
            CZoneList temp = new CZoneList();
            temp.AddRange(TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.ExternalOverrides[externalOverride.ExternalOverrideNumber].Zones);

            foreach (TelnoniaZone zone in temp)
            {
                if (zone.ZoneNumber == znNum - 1)
                    TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.ExternalOverrides[externalOverride.ExternalOverrideNumber].Zones.Remove(zone);
            }
        }

        /// <summary>
        /// Adds a circuit entry for the ticked box. The circuit number stays one-based, while the
        /// record id is one-based minus one.
        /// </summary>
        private void ckbCN_Checked(object sender, RoutedEventArgs e)
        {
            if (this.inInstallExternalOverrideControl)
                return;

            string chkName = ((CheckBox)sender).Name;

            if (TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch == null)
                return;

            int cktNum;
            if (chkName.Length == 6)
                cktNum = Convert.ToInt32(chkName.Substring(5, 1));
            else
                cktNum = Convert.ToInt32(chkName.Substring(5, 2));
            
            // Box ckbCN4 adds CircuitNumber 4 with SRecord_NumId_ 3.
            // InstallExternalOverrideControl compares against the one-based number.
            TelnoniaCircuit ckt = new TelnoniaCircuit();
            ckt.CircuitNumber = cktNum;
            ckt.SRecord_NumId_ = cktNum - 1;
            
            TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.ExternalOverrides[externalOverride.ExternalOverrideNumber].Circuits.Add(ckt);
        }

        /// <summary>
        /// Removes every circuit of the override whose one-based number matches the unticked box.
        /// </summary>
        private void ckbCN_UnChecked(object sender, RoutedEventArgs e)
        {
            if (this.inInstallExternalOverrideControl)
                return;

            string chkName = ((CheckBox)sender).Name;

            if (TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch == null)
                return;

            int cktNum;
            if (chkName.Length == 6)
                cktNum = Convert.ToInt32(chkName.Substring(5, 1));
            else
                cktNum = Convert.ToInt32(chkName.Substring(5, 2));

            // The loop runs over a copy, so removing from the live Circuits list happens outside
            // the enumeration being walked.
            CCircuitList temp = new CCircuitList();
            temp.AddRange(TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.ExternalOverrides[externalOverride.ExternalOverrideNumber].Circuits);

            foreach (TelnoniaCircuit ckt in temp)
            {
                if (ckt.CircuitNumber == cktNum)
                    TelnoniaState.CurrentSettings.CurrentToolBoxTimeSwitch.ExternalOverrides[externalOverride.ExternalOverrideNumber].Circuits.Remove(ckt);
            }
        }
    }
}

/*
 * Handles the main window's clock, firmware, log and time-switch editing actions: setting the
 * selected switch's date and time from the PC clock, starting a TimeSet command, showing external
 * override controls, and opening the SetupWizard popup to edit a switch or resolve a name
 * conflict. Popup and command state gate these actions. Editing and time sending are skipped while
 * the current switch has an active TimeSwitchCommand, the main menu is disabled while the popup
 * grid is visible, and closing the window is refused while a popup or communication lock is
 * active.
 */
using GalbeLor.BL;
using GalbeLor.Basics;
using GalbeLor.CustomControls;
using GalbeLor.Models;
using GalbeLor.Models.Settings.State;
using GalbeLor.PopUps;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml.Serialization;

namespace GalbeLor.Views.MainWindow
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>
	public partial class MainWindow : Window
	{
        /// <summary>
        /// Copies dt unchanged, with no time-zone conversion, unlike
        /// setSystemTimeToCurrentTimeSwitch; the time is built in the switch's own TimeFormat.
        /// </summary>
        public void SetPCTime(DateTime dt)
		{
			if (CurrentTimeSwitch == null)
				return;

			CurrentTimeSwitch.Date = new TelnoniaDate(dt);
			CurrentTimeSwitch.Time = new TelnoniaTime(dt, CurrentTimeSwitch.TimeFormat);
		}

		private void lblCheckForUpdates_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			if (AllTimeSwitches.Count > 0)
			{
				SetErrorDisplay("");

				// The label is set to "Checking..." through its dispatcher before the version
				// check runs.
				lblFirmwareVersion.Dispatcher.Invoke((Action<Label, string>)((p, v) => p.Content = v), lblFirmwareVersion, "Checking...");

				CheckFirmwareVersion();
			}
		}

		private void lblDownload_MouseDown(object sender, MouseButtonEventArgs e)
		{
			DownloadFirmware();
		}

		private void lblLatitudeWarning_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			lblLatitudeWarning.Visibility = Visibility.Hidden;
		}

		private void cmdClearLog_Click(object sender, RoutedEventArgs e)
		{
			txtCommunicationLog.Text = "";
			// Resetting this lets the next message reach the cleared log even if it matches the
			// last one logged.
			lastStatusMessage = "";
		}

		private void ckbSendDateTimeToTS_Checked(object sender, RoutedEventArgs e)
		{
			if (AllTimeSwitches.Count > 0)
			{
				CurrentTimeSwitch.SendDateTime = true;
			}
		}

		private void ckbSendDateTimeToTS_Unchecked(object sender, RoutedEventArgs e)
		{
			if (AllTimeSwitches.Count > 0)
			{
				CurrentTimeSwitch.SendDateTime = false;
			}
		}

		public void LogStatus(string statusMessage)
		{
			// Only consecutive duplicates are dropped; a repeat of an earlier, non-adjacent
			// message is still logged.
			if (lastStatusMessage == statusMessage)
				return;

			lastStatusMessage = statusMessage;
			// Produces lines such as "14:05: Connected", with hours and minutes only.
			string display = DateTime.Now.ToString("HH:mm: ") + statusMessage;

			// Both the append and the scroll go through the dispatcher, so LogStatus can be called
			// from threads other than the UI thread.
			this.Dispatcher.Invoke((Action<TextBox, string>)((p, v) => p.Text += v), txtCommunicationLog, display + "\r\n");
            txtCommunicationLog.Dispatcher.Invoke(new Action(() =>
            {
                txtCommunicationLog.ScrollToEnd();
            }));
        }

		private DateTime convertLocalTimeToTSTime(DateTime localDateTime, TelnoniaTimeSwitch localTS)
		{
			// The PC zone's UTC offset at the given local value, including daylight saving if it
			// applies then.
			TimeSpan currentTimeZoneOffset = TimeZone.CurrentTimeZone.GetUtcOffset(localDateTime);

			// The switch zone starts from its standard offset; the next step adds an hour when the
			// local value falls in the PC zone's daylight saving period.
			TimeSpan tsTimeZoneOffset = localTS.CurrentTimeZone.GetUtcOffsetStandardTime();

			// DaylightSavings only returns the offset for current date/time, not for the actual value which may be before/after.
			if (localDateTime.IsDaylightSavingTime())
				tsTimeZoneOffset = tsTimeZoneOffset.Add(TimeSpan.FromHours(1));

			// Example: local 10:00 at UTC-5 in daylight saving gives an offset of -4h; a switch
			// zone at standard UTC-8 plus 1h gives -7h; 10:00 + 4h - 7h = 07:00.
			return localDateTime.Add(-currentTimeZoneOffset).Add(tsTimeZoneOffset);
		}

		private void setSystemTimeToCurrentTimeSwitch()
		{
			DateTime value = convertLocalTimeToTSTime(DateTime.Now, CurrentTimeSwitch);

			CurrentTimeSwitch.Date = new TelnoniaDate(value);
			CurrentTimeSwitch.Time = new TelnoniaTime(value, CurrentTimeSwitch.TimeFormat);
		}

		private void sendDateTimeImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (AllTimeSwitches.Count == 0 || CurrentTimeSwitch == null)
				return;

            // A TimeSet command is created only when no command is active, so clicking again while
            // a send is running does nothing.
            if (CurrentTimeSwitch.Command == null || !((TimeSwitchCommand)CurrentTimeSwitch.Command).Active)
			{
				SetErrorDisplay("");
				DisplayConnectionStarter();
				// The converted date and time are stored on the switch before the command is built
				// from it.
				setSystemTimeToCurrentTimeSwitch();

				CurrentTimeSwitch.Command = new TimeSwitchCommand(CurrentTimeSwitch, Models.Enums.enmCommands.TimeSet, AllTimeSwitches, quadaDorListBox1.selectedTimeSwitchIndex, new TimeSwitchCommand.ProcessItemDelegate(ProcessItem), true);

				SetTimeSwitchCommandDisplay();
			}
        }

		public void updateExternalOverrideControl()
		{
            if (CurrentTimeSwitch == null)
                return;

			var overrides = CurrentTimeSwitch.ExternalOverrides;
			
			grdExternalOverrides.Visibility = Visibility.Visible;
			
			// Controls ExternalOverride1 to 8 are found by name. The first N, where N is the count
			// of overrides with InUse set, are shown and bound to overrides by position; the rest
			// are collapsed, disabled and cleared. With 3 in use, controls 1-3 show overrides[0]
			// to [2] and controls 4-8 are hidden.
			for (int i = 0; i < 8; i++)
			{
				int overrideIndexOneBased = i + 1;
				int externalOverridesInUseCount = overrides.Count(ovr => ovr.InUse);

				if (overrideIndexOneBased <= externalOverridesInUseCount)
				{
					(this.FindName("ExternalOverride" + overrideIndexOneBased) as ExternalOverrideControl).Visibility = System.Windows.Visibility.Visible;
					(this.FindName("ExternalOverride" + overrideIndexOneBased) as ExternalOverrideControl).IsEnabled = true;
					(this.FindName("ExternalOverride" + overrideIndexOneBased) as ExternalOverrideControl).ExternalOverride = overrides[i];
				}
				else
				{
					(this.FindName("ExternalOverride" + overrideIndexOneBased) as ExternalOverrideControl).Visibility = System.Windows.Visibility.Collapsed;
					(this.FindName("ExternalOverride" + overrideIndexOneBased) as ExternalOverrideControl).IsEnabled = false;
					(this.FindName("ExternalOverride" + overrideIndexOneBased) as ExternalOverrideControl).ClearComponent();
				}
			}

			ethernetCircuitsListView.Items.Refresh();
		}

		private void grdExternalOverrides_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			Trace.WriteLine("External overrides data context changed");
			vmOverrides.IsChecked = true;
			if (CurrentTimeSwitch != null)
			{
				updateExternalOverrideControl();
			}
			else
			{
				// With no current switch the whole override grid is collapsed.
				grdExternalOverrides.Visibility = Visibility.Collapsed;
			}
		}

		private void editCurrentTimeSwitch_Click(object sender, RoutedEventArgs e)
		{
			EditCurrentTimeSwitch(true);
		}

		private void EditCurrentTimeSwitch(bool isCancelEnabled)
		{
			// Editing is blocked while a command on the switch is still active. The wizard receives
			// the live switch object rather than a separate copy.
			if (currentTimeSwitch != null && (currentTimeSwitch.Command == null || !((TimeSwitchCommand)currentTimeSwitch.Command).Active))
			{
				grdPopUp.Visibility = Visibility.Visible;
				TelnoniaTimeSwitch timeSwitch = currentTimeSwitch;
				mnuMain.IsEnabled = false;
				var popup = new SetupWizard(timeSwitch, true, isCancelEnabled, true);
				popup.OnClose = new SetupWizard.OnCloseEvent(OnPopupClosed);
				ccPopUp.Content = popup;
			}
		}

		public bool IsValidTSName(TelnoniaTimeSwitches AllTimeSwitches, TelnoniaTimeSwitch originalTS, TelnoniaTimeSwitch destinationTS)
		{
			string s = "";
			// Rejects names made only of spaces, from the empty string up to ten spaces. It then
			// rejects a name used by any other switch; originalTS is skipped by reference, so a
			// switch may keep its own name.
			for (int j = 0; j < 11; j++)
			{
				if (destinationTS.Name == s)
				{
					return false;
				}
				s += " ";
			}
			foreach (TelnoniaTimeSwitch ts in AllTimeSwitches)
			{
				if (ts == originalTS)
					continue;
				if (ts.Name == destinationTS.Name)
				{
					return false;
				}
			}
			return true;
		}

		public void editATimeSwitch(TelnoniaTimeSwitch ts)
		{
			// Runs synchronously on the UI thread, so it can be called from other threads. The
			// wizard opens with cancel disabled and the duplicate-name error shown.
			this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, new System.Windows.Threading.DispatcherOperationCallback(delegate
			{
				grdPopUp.Visibility = Visibility.Visible;
				mnuMain.IsEnabled = false;
				var popup = new SetupWizard(ts, true, false, false)
				{
					lblHeader = { Content = "Time Switch Name Conflict" },
					lblDuplicateError = { Content = "Unique time switch name required", Visibility = Visibility.Visible },
					icnDuplicateError = { Visibility = Visibility.Visible },
					OnClose = new SetupWizard.OnCloseEvent(OnPopupClosed),
				};
				ccPopUp.Content = popup;
				return null;
			}), null);
		}

		private void quadaDorListBox1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			// Double-click, the edit image and the edit text block all open the wizard with cancel
			// enabled.
			editCurrentTimeSwitch_Click(this, null);
		}

		private void editCurrentTimeSwitchImage_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			editCurrentTimeSwitch_Click(this, null);
		}

		private void editCurrentTimeSwitchTextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			editCurrentTimeSwitch_Click(this, null);
		}

		private void OnPopupClosed()
		{
			mnuMain.IsEnabled = true;
		}

		/// <summary>
		/// These two calls bracket a time-switch change by setting and clearing
		/// doNotPropagate_CfgControls_Change. The post call must follow the pre call, or the flag
		/// stays set.
		/// </summary>
		private void MVFPreInitForTSChange()
		{
			doNotPropagate_CfgControls_Change = true;
		}

		private void MVFPostInitForTSChange()
		{
			doNotPropagate_CfgControls_Change = false;
		}

		private void ViewAnnualAstro_Click(object sender, RoutedEventArgs e)
		{
			TelnoniaState.CurrentSettings.ShowAnnualAstronomic = !TelnoniaState.CurrentSettings.ShowAnnualAstronomic;
		}

		private void Expander_PreviewGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			// Focus moving to a ToggleButton, such as an expander header, is marked handled so it
			// does not proceed; other focus changes pass through.
			e.Handled = e.NewFocus is System.Windows.Controls.Primitives.ToggleButton;
		}

		private void grdPopUp_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Keeps the menu enabled state tied to popup visibility, in addition to OnPopupClosed
			// re-enabling it.
			mnuMain.IsEnabled = grdPopUp.IsVisible == false;
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// An open popup cancels closing without a message. A communication lock cancels it
			// with a warning. Only when neither applies does the base handler run.
			if (IsPopupActive)
			{
				e.Cancel = true;
			}
			else if (HasCommunicationLocked)
			{
				e.Cancel = true;
				ShowWarningPopup(Properties.Resources.WarningActiveCommunication);
			}
			else
			{
				base.OnClosing(e);
			}
		}
	}
}

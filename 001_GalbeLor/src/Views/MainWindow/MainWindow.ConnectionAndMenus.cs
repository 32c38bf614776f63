/*
 * Handles the main window's actions for connecting to time switches, managing environment files
 * and running the window's own controls. An action button either asks for the unit password first
 * or builds a TimeSwitchCommand for the current switch. The command then reports circuit masks
 * back through CircuitInUse and CircuitsEnabled, which queue SetCircuitsInUse and
 * SetCircuitsEnabled on the UI dispatcher to update the switch's circuits and external overrides.
 * Environment menu items carry a file path in Tag; loading a file replaces AllTimeSwitches and the
 * day views only when the file holds at least one switch. The rest covers view-menu tab switching,
 * checks on the port text box, revealing the password, the minimum and maximum window size, and
 * advancing the clocks of auto-updating switches by one minute.
 */
using GalbeLor.BL;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.Settings.State;
using Microsoft.Win32;
using NLog;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;


namespace GalbeLor.Views.MainWindow
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Picks the action from the clicked button's Name. A disconnect, or a click made while
        /// ask4Password is false, goes straight to the command logic. Any other click only puts a
        /// password prompt in ccPopUp and returns.
        /// </summary>
        private void tsConnectionButtonHandler(object sender, RoutedEventArgs e)
        {
            if (AllTimeSwitches.Count == 0)
                return;
            String command = ((Button)sender).Name;
            String eventArg = e.RoutedEvent.ToString();
            TimeSwitchCommand tsc = null;

            if (!(command == "imgActionDisconnect" || ask4Password==false))
            {
                PopUps.EnterPassword ep = new PopUps.EnterPassword(sender, e, CurrentTimeSwitch.Password);
                ccPopUp.Content = ep;
            }
            else
            {
                // Setting ask4Password back to true means a skipped prompt covers one action only.
                // The next non-disconnect click shows the password popup again.
                ask4Password = true;
                ccPopUp.Content = null;
                TimeSwitchCommand.ProcessItemDelegate processItem;
                try
                {
                    // If CurrentTimeSwitch is null, or its Command is not a TimeSwitchCommand, the
                    // exception is swallowed and tsc stays null. The branches below treat a null
                    // tsc as "no command attached".
                    tsc = (TimeSwitchCommand)CurrentTimeSwitch.Command;
                    if (tsc != null)
                    {
                        // Points an existing command at the current index and at this window's
                        // circuit handlers, so its reports update the switch now selected.
                        tsc.CurrentTimeswitchIndex = CurrentTimeSwitchIndex;
                        tsc.OnCircuitEnabled = new TimeSwitchSession.CircuitEnabledDelegate(CircuitsEnabled);
                        tsc.OnCircuitInUse = new TimeSwitchSession.CircuitInUseDelegate(CircuitInUse);
                    }
                }
                catch (Exception)
                {

                }
                // Disconnect cancels the attached command. For TimeSet, FirmwareWrite and Write it
                // first asks for confirmation, and answering No returns with the command still
                // running. Other command types are cancelled without asking.
                if (command == "imgActionDisconnect")
                {
                    if (tsc != null)
                    {
                        switch (tsc._command)
                        {
                            case enmCommands.TimeSet:
                            case enmCommands.FirmwareWrite:
                            case enmCommands.Write:
                                {
                                    if (MessageBoxResult.No == ShowApplicationMessage(Properties.Resources.WarningAskForAbort, Properties.Resources.ApplicationName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxOptions.None))
                                    {
                                        return;
                                    }
                                    break;
                                }
                        }
                        tsc.CancelAsync();

                    }
                    else
                    {
                        SetErrorDisplay(Properties.Resources.MessageNoActiveTimeSwitch);
                    }
                }
                else
                {
                    processItem = new TimeSwitchCommand.ProcessItemDelegate(ProcessItem);
                    SetErrorDisplay("");
                    if (CurrentTimeSwitch != null)
                    {
                        if (tsc != null)
                        {
                            // A command that is still active leaves tsc non-null, so the "TIME
                            // SWITCH IN USE" branch below is taken. A finished command is disposed
                            // and detached so a new one can take its place.
                            if (!tsc.Active)//last command finished, release it
                            {
                                tsc.Dispose();
                                tsc = null;
                                CurrentTimeSwitch.Command = null;
                            }
                        }
                        if (tsc == null)
                        {
                            // A switch with an empty or null IPAddress gets "INVALID IP ADDRESS"
                            // and no command.
                            if (!String.IsNullOrEmpty(CurrentTimeSwitch.IPAddress))
                            {
                                enmCommands commandType;
                                switch (command)
                                {
                                    case "imgActionRemoteControl":
                                        commandType = enmCommands.RemoteControl;
                                        break;
                                    // Writing to the time switch is sent as a Write command. The
                                    // PC clock is copied into the current time switch before the
                                    // command is built.
                                    case "imgActionWriteToTS":
                                        commandType = enmCommands.Write;
                                        setSystemTimeToCurrentTimeSwitch();
                                        break;
                                    case "imgActionReadFromTS":
                                        commandType = enmCommands.Read;
                                        break;
                                    case "imgActionWriteFirmwareToTS":
                                        // If no firmware file is chosen, the status labels are
                                        // reset to a cancelled state and the handler returns
                                        // before any command exists.
                                        if (LoadFirmwareFilename())
                                        {
                                            commandType = enmCommands.FirmwareWrite;
                                        }
                                        else
                                        {
                                            SetErrorDisplay("NO FIRMWARE FILE SELECTED");
                                            lblProgress.Content = "";
                                            lblTsStatus.Content = "WRITE FIRMWARE TO TS CANCELED";
                                            LogStatus(lblTsStatus.Content.ToString());
                                            lblTsStatus.Foreground = System.Windows.Media.Brushes.Gray;
                                            UpdateDispatcher(lblTsStatus);
                                            SetTimeSwitchCommandDisplay();
                                            return;
                                        }
                                        break;
                                    case "imgActionDisconnect":
                                        throw new ApplicationException();
                                    // Any button name not listed above ends in an
                                    // ApplicationException rather than a command.
                                    default:
                                        throw new ApplicationException();
                                }
                                // Order of steps: show the connection display, build the command
                                // for the list box's selected index, hook the circuit callbacks,
                                // set the firmware file name (FirmwareWrite only), attach the
                                // command to CurrentTimeSwitch, then refresh the command display.
                                DisplayConnectionStarter();
                                CurrentTimeSwitch.VersionChecked = true;
                                tsc = new TimeSwitchCommand(CurrentTimeSwitch, commandType, AllTimeSwitches, quadaDorListBox1.selectedTimeSwitchIndex, processItem, true);
                                InitializeCircuitCommand(tsc);
                                if (commandType == enmCommands.FirmwareWrite)
                                    tsc.Filename = firmwareFilename;
                                CurrentTimeSwitch.Command = tsc;
                                SetTimeSwitchCommandDisplay();
                            }
                            else
                            {
                                SetErrorDisplay("INVALID IP ADDRESS");
                            }
                        }
                        else
                        {
                            SetErrorDisplay("TIME SWITCH IN USE");
                        }
                    }
                    else
                    {
                        SetErrorDisplay("TIME SWITCH NOT CONNECTED");
                    }
                }
            }
        }

        /// <summary>
        /// Hooks the same two circuit callbacks as the button handler. A null command is ignored.
        /// </summary>
        private void InitializeCircuitCommand(TimeSwitchCommand tsc)
        {
            if (tsc != null)
            {
                tsc.OnCircuitEnabled = new TimeSwitchSession.CircuitEnabledDelegate(CircuitsEnabled);
                tsc.OnCircuitInUse = new TimeSwitchSession.CircuitInUseDelegate(CircuitInUse);
            }
        }

        /// <summary>
        /// Uses BeginInvoke, so this returns at once and SetCircuitsInUse runs later on the
        /// Dispatcher's thread. That is the thread that owns the window's controls and bound
        /// objects.
        /// </summary>
        public void CircuitInUse(ushort circuitInUseValue, Int32 timeswitchIndex)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate (object obj)
            {
                SetCircuitsInUse(circuitInUseValue, timeswitchIndex);
                return null;
            }), null);
        }

        /// <summary>
        /// Turns a circuit-in-use bit mask into model state for the switch at timeswitchIndex. Bit
        /// x stands for circuit x+1. The switch also ends up with either 2 or 8 external overrides.
        /// </summary>
        private void SetCircuitsInUse(ushort circuitInUseValue, Int32 timeswitchIndex)
        {
            TelnoniaTimeSwitch its = allTimeSwitches[timeswitchIndex];
            Int32 inUseCircuitCount = 0;

            // Finds the highest set bit among the first MAX_CIRCUITS. For mask 5 (bits 0 and 2),
            // inUseCircuitCount ends at 3, not at the number of set bits.
            for (int x = 0; x < MAX_CIRCUITS; x++)
            {
                if ((((1 << x) & circuitInUseValue) != 0))
                {
                    inUseCircuitCount = x + 1;
                }
            }
            int originalCircuitCount = its.InUseCircuitCount;
            int circuitCount = inUseCircuitCount - originalCircuitCount;
            // Adds circuits numbered from the old count + 1 up to the new highest one, skipping
            // any position Peek reports as present. With an old count of 1 and mask 5, it adds
            // "CIRCUIT 2" and "CIRCUIT 3".
            if (circuitCount > 0)
            {
                for (int x = originalCircuitCount + 1; x <= inUseCircuitCount; x++)
                {
                    if (!its.Circuits.Peek((uint)(x - 1)))
                        its.Circuits.Add(new TelnoniaCircuit("CIRCUIT " + x.ToString(), x));
                }
            }

            // Writes IsInUse for every position below MAX_CIRCUITS. This relies on the Circuits
            // indexer answering for each of those positions.
            for (int x = 0; x < MAX_CIRCUITS; x++)
            {
                its.Circuits[x].IsInUse = ((1 << x) & circuitInUseValue) != 0;
            }
            originalCircuitCount = Math.Max(originalCircuitCount, its.InUseCircuitCount);

            int inUseCircuitCount2;
            // Counts the set flags rather than the highest bit. Mask 5 gives 2, not 3.
            inUseCircuitCount2 = its.Circuits.List.Count(circuit => circuit.IsInUse);

            // Two or fewer circuits in use means 2 external overrides; more means 8. Mask 5 gives
            // 2, and mask 0x0F (four circuits) gives 8.
            int config_val = (inUseCircuitCount2 <= 2) ? 2 : 8;
            int current = its.ExternalOverrides.Count;
            int need_to_change = config_val - current;

            // When growing, new overrides are appended with ExternalOverrideNumber and
            // SRecord_NumId_ equal to their list index. Going from 2 to 8 adds entries numbered 2
            // through 7.
            if (need_to_change > 0)
            {
                for (int ii = current; ii < config_val; ii++)
                {
                    var externalOverride = new TelnoniaExternalOverride();
                    externalOverride.ExternalOverrideNumber = ii;
                    externalOverride.SRecord_NumId_ = ii;
                    its.ExternalOverrides.Add(externalOverride);
                }
            }
            else if (need_to_change < 0)
            {
                // When shrinking, entries are removed from the end. Going from 8 to 2 removes
                // indices 7 down to 2 and keeps 0 and 1.
                for (int ii = current; ii > config_val; ii--)
                {
                    its.ExternalOverrides.RemoveAt(ii - 1);
                }
            }
            // Every override left in the list is an input the switch has.
            its.ExternalOverrides.ForEach(ovr => ovr.InUse = true);

            // The auto-update and snapshot radio buttons act on currentToolBoxTimeSwitch, which
            // this assignment sets.
            currentToolBoxTimeSwitch=its;
        }
        
        /// <summary>
        /// Queues SetCircuitsEnabled on the Dispatcher in the same way CircuitInUse queues its
        /// update.
        /// </summary>
        public void CircuitsEnabled(ushort circuitEnabledValue, Int32 timeswitchIndex)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate (object obj)
            {
                SetCircuitsEnabled(circuitEnabledValue, timeswitchIndex);
                return null;
            }), null);
        }

        /// <summary>
        /// Sets each circuit below MAX_CIRCUITS to Enable when its bit is set and Disable
        /// otherwise. Mask 0x0003 enables circuits 1 and 2 and disables the rest.
        /// </summary>
        private void SetCircuitsEnabled(ushort circuitEnabledValue, Int32 timeswitchIndex)
        {
            TelnoniaTimeSwitch its = allTimeSwitches[timeswitchIndex];
            int originalCircuitCount = its.Circuits.Count;
            
            for (int x = 0; x < MAX_CIRCUITS; x++)
            {
                its.Circuits[x].State = ((1 << x) & circuitEnabledValue) != 0 ? enmEnableDisable.Enable : enmEnableDisable.Disable;
            }
        }

        /// <summary>
        /// Acts like a radio group. It unchecks all eight view items, checks the clicked one, hides
        /// the four scale backgrounds, then selects the matching tab. The handler never reads e,
        /// which is why callers may pass null.
        /// </summary>
        private void View_Menu_Click(object sender, RoutedEventArgs e)
        {
            // With no time switches loaded, the click is ignored and the menu checks stay as they
            // were.
            if (AllTimeSwitches.Count == 0)
                return;
            MenuItem mi = (MenuItem)sender;
            vmDay.IsChecked = false;
            vmWeek.IsChecked = false;
            vmMonth.IsChecked = false;
            vmYear.IsChecked = false;
            vmTools.IsChecked = false;
            vmOverrides.IsChecked = false;
            vmLog.IsChecked = false;
            vmEthernet.IsChecked = false;
            mi.IsChecked = true;

            imgDayScaleBg.Visibility = Visibility.Collapsed;
            imgWeekScaleBg.Visibility = Visibility.Collapsed;
            imgMonthScaleBg.Visibility = Visibility.Collapsed;
            imgYearScaleBg.Visibility = Visibility.Collapsed;


            if (mi == vmDay) { tiToday.IsSelected = true; imgDayScaleBg.Visibility = Visibility.Visible; }
            if (mi == vmWeek) { tiToday.IsSelected = true; imgWeekScaleBg.Visibility = Visibility.Visible; }
            if (mi == vmMonth) { tiToday.IsSelected = true; imgMonthScaleBg.Visibility = Visibility.Visible; }
            if (mi == vmYear) { tiToday.IsSelected = true; imgYearScaleBg.Visibility = Visibility.Visible; }
            if (mi == vmTools) tiTools.IsSelected = true;
            if (mi == vmOverrides) tiOverrides.IsSelected = true;
            if (mi == vmLog) tiEventLog.IsSelected = true;
            if (mi == vmEthernet) tiEthernet.IsSelected = true;

            // For the four calendar views, the scale image's mouse-down handler is called directly
            // with a null event argument, so those handlers must not read it.
            if (mi == vmDay)
            {
                imgDayScale_MouseLeftButtonDown(imgDayScale, null);
            }
            else if (mi == vmMonth)
            {
                imgMonthScale_MouseLeftButtonDown(imgMonthScale, null);
            }
            else if (mi == vmWeek)
            {
                imgWeekScale_MouseLeftButtonDown(imgWeekScale, null);
            }
            else if (mi == vmYear)
            {
                imgYearScale_MouseLeftButtonDown(imgYearScale, null);
            }
        }

        /// <summary>
        /// Day, week, month and year raise the item's Click event, so every handler attached to it
        /// runs. The other four views call View_Menu_Click directly.
        /// </summary>
        private void ChangeToDayView()
        {
            vmDay.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
        }
        private void ChangeToWeekView()
        {
            vmWeek.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
        }
        private void ChangeToMonthView()
        {
            vmMonth.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
        }
        private void ChangeToYearView()
        {
            vmYear.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
        }
        private void ChangeToToolsView()
        {
            View_Menu_Click(vmTools, null);
        }
        private void ChangeToEOvrView()
        {
            View_Menu_Click(vmOverrides, null);
        }
        private void ChangeToEventLogView()
        {
            View_Menu_Click(vmLog, null);
        }
        private void ChangeToEthernetView()
        {
            View_Menu_Click(vmEthernet, null);
        }
        
        private void TimeSwitch_Menu_Click(object sender, RoutedEventArgs e)
        {

        }

        private void TimeSwitch_Menu_Load()
        {

        }

        /// <summary>
        /// Refused while communication is locked. Otherwise it checks only the clicked item and
        /// loads the file whose path is in Tag.
        /// </summary>
        private void Environment_Menu_Click(object sender, RoutedEventArgs e)
        {

            if (HasCommunicationLocked)
            {
                ShowWarningPopup(Properties.Resources.WarningActiveCommunication);
                return;
            }

            MenuItem mi = (MenuItem)sender;
            foreach (MenuItem item in EnvironmentMenu.Items)
            {
                if (item == mi)
                {
                    item.IsChecked = true;
                }
                else
                {
                    item.IsChecked = false;
                }
            }
            string path = mi.Tag.ToString();
            TelnoniaTimeSwitches tss = LoadEnvironment(path);
            // An item whose file loads no switches is removed from the menu. LoadEnvironment
            // leaves the current switches in place in that case.
            if (tss == null || tss.Count == 0)
            {
                EnvironmentMenu.Items.Remove(mi);
                ShowApplicationMessage(Properties.Resources.MessageBlankEnvironment, Properties.Resources.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxOptions.None);
            }

        }

        /// <summary>
        /// Lists every XML file in the GalbeLor documents folder as an environment. Tag holds the
        /// full path and is the key used for matching later.
        /// </summary>
        private void Environment_Menu_Load()
        {
            // The menu lists the GalbeLor subfolder of AppDocDirectory. SaveEnvironment points its
            // dialog at the same folder.
            String path = TelnoniaState.AppSettings.AppDocDirectory + "\\GalbeLor";

            if (Directory.Exists(path))
            {
                String[] files = Directory.GetFiles(path, "*.xml");

                foreach (String fullPath in files)
                {
                    MenuItem mi = new MenuItem();
                    mi.Tag = fullPath;
                    // Strips the folder, ".xml" and backslashes, so "...\GalbeLor\Plant_A.xml"
                    // becomes "Plant_A". The underscore is then doubled to "Plant__A", because WPF
                    // reads a single underscore in a menu header as an access-key marker.
                    mi.Header = fullPath.Replace(path, "").Replace(".xml", "").Trim("\\".ToCharArray());
                    mi.Header = mi.Header.ToString().Replace("_", "__");
                    mi.IsCheckable = true;
                    mi.Click += Environment_Menu_Click;
                    EnvironmentMenu.Items.Add(mi);
                }
            }

        }

        /// <summary>
        /// Starts at -2. NewEnvironment sets it to 0 before each DeleteTimeswitch call and to -1
        /// once its loop ends.
        /// </summary>
        public int timeSwitchToDelete = -2;
        private void Environment_Menu_New(object sender, RoutedEventArgs e)
        {
            if (HasCommunicationLocked)
            {
                ShowWarningPopup(Properties.Resources.WarningActiveCommunication);
                return;
            }

            // The event log is cleared before the switches are removed.
            cmdClearLog_Click(null, null);
            NewEnvironment();
        }

        private void NewEnvironment()
        {
            if (HasCommunicationLocked)
            {
                ShowWarningPopup(Properties.Resources.WarningActiveCommunication);
                return;
            }
            // The loop runs over a copy, so it makes one pass per switch present at the start,
            // whatever DeleteTimeswitch does to AllTimeSwitches. Each pass targets index 0.
            List<TelnoniaTimeSwitch> list = new List<TelnoniaTimeSwitch>();
            list.AddRange(AllTimeSwitches);

            foreach (var item in list)
            {
                timeSwitchToDelete = 0;
                DeleteTimeswitch();
            }
            timeSwitchToDelete = -1;
        }

        private void Environment_Menu_Save(object sender, RoutedEventArgs e)
        {
            SaveEnvironment();
        }
        private void SaveEnvironment()
        {
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.Filter = "TimeSwitch Environments|*.xml;";
            saveFile.Title = "Save TimeSwitch Environment";
            saveFile.DefaultExt = ".xml";
            // Opens in the folder the environment menu lists, while the documents folder is there.
            if (Directory.Exists(TelnoniaState.AppSettings.AppDocDirectory))
                saveFile.InitialDirectory = Directory.CreateDirectory(TelnoniaState.AppSettings.AppDocDirectory + "\\GalbeLor").FullName;

            // After saving, the file is checked in the menu. It is added as a new item only when
            // no existing item has the same path. A file that could not be written is reported
            // and left out of the menu.
            if (saveFile.ShowDialog().GetValueOrDefault())
            {
                bool found = false;
                if (!DataManager.SaveEnvironment(AllTimeSwitches, saveFile.FileName))
                {
                    ShowErrorPopup("The environment could not be saved.");
                    return;
                }
                MenuItem mi = new MenuItem();
                mi.Tag = saveFile.FileName;
                // The name is taken relative to the file's own folder, so a file saved outside
                // GalbeLor still gets just its file name as the header.
                mi.Header = saveFile.FileName.Replace(Path.GetDirectoryName(saveFile.FileName), "").Replace(".xml", "").Trim("\\".ToCharArray());
                mi.Header = mi.Header.ToString().Replace("_", "__");
                mi.IsCheckable = true;
                mi.IsChecked = true;
                mi.Click += Environment_Menu_Click;

                // Every item is unchecked, then the first one whose Tag equals the saved path (an
                // ordinal string comparison) is checked again. The new item is added only if no
                // such item was found.
                foreach (MenuItem item in EnvironmentMenu.Items)
                {
                    item.IsChecked = false;
                    if (!found)
                    {
                        if ((String)item.Tag == (String)mi.Tag)
                        {
                            item.IsChecked = true;
                            found = true;
                        }
                    }
                }

                if (!found)
                    EnvironmentMenu.Items.Add(mi);
            }
        }
        /// <summary>
        /// If the dialog was confirmed but no switches are loaded, a new one is added. A file that
        /// loads nothing leaves AllTimeSwitches untouched, so this happens only when the list was
        /// already empty.
        /// </summary>
        private void Environment_Menu_Open(object sender, RoutedEventArgs e)
        {
            OpenEnvironment();
            if (envOpened == true && AllTimeSwitches.Count == 0)
                btnAddNewTimeSwitch_Click(null, null);
        }

        private void OpenEnvironment()
        {
            if (HasCommunicationLocked)
            {
                ShowWarningPopup(Properties.Resources.WarningActiveCommunication);
                return;
            }

            cmdClearLog_Click(null, null);
            OpenFileDialog openFile = new OpenFileDialog();
            openFile.DefaultExt = ".xml";
            openFile.Filter = "TimeSwitch Environments (.xml)|*.xml";
            // envOpened keeps the dialog's nullable result, which Environment_Menu_Open reads
            // after this returns.
            envOpened = openFile.ShowDialog();
            if (envOpened.GetValueOrDefault())
            {
                TelnoniaTimeSwitches tss = LoadEnvironment(openFile.FileName);
                // Unlike saving, the file gets a menu entry only when it loads at least one
                // switch. Otherwise the blank-environment message is shown.
                if (tss != null && tss.Count > 0)
                {
                    
                    bool found = false;
                    MenuItem mi = new MenuItem();
                    mi.IsChecked = true;
                    mi.Tag = openFile.FileName;
                    mi.Header = openFile.FileName.Replace(Path.GetDirectoryName(openFile.FileName), "").Replace(".xml", "").Trim("\\".ToCharArray());
                    mi.Header = mi.Header.ToString().Replace("_", "__");
                    mi.IsCheckable = true;
                    mi.Click += Environment_Menu_Click;

                    foreach (MenuItem item in EnvironmentMenu.Items)
                    {
                        item.IsChecked = false;
                        if (!found)
                        {
                            if ((String)item.Tag == (String)mi.Tag)
                            {
                                item.IsChecked = true;
                                found = true;
                            }
                        }
                    }

                    if (!found)
                        EnvironmentMenu.Items.Add(mi);
                }
                else
                {
                    ShowApplicationMessage(Properties.Resources.MessageBlankEnvironment, Properties.Resources.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Exclamation, MessageBoxOptions.None);
                }
            }

        }

        /// <summary>
        /// Reads the file through DataManager, then applies the result with the overload below.
        /// </summary>
        private TelnoniaTimeSwitches LoadEnvironment(String path)
        {
            return LoadEnvironment(DataManager.LoadEnvironment(path, true));
        }

        /// <summary>
        /// Replaces the current set only for a non-null, non-empty result. It clears the switches
        /// and day views, builds day views for the new set, swaps the collection in and selects
        /// index 0. A null or empty result is returned with nothing changed.
        /// </summary>
        private TelnoniaTimeSwitches LoadEnvironment(TelnoniaTimeSwitches tss)
        {
            if (tss != null && tss.Count > 0)
            {
                AllTimeSwitches.Clear();
                ExistingDayViews.Clear();
                CreateDayViews(tss);
                AllTimeSwitches = tss;
                quadaDorListBox1.SetPrivateListIndex(0);

                if (tss.Count == 0)
                    showEventLogFromCurrentTimeSwitch(null);
            }
            return tss;
        }

        /// <summary>
        /// Disables editing and forces the text to 52300. Any other text is overwritten, and
        /// saved_port receives the same value.
        /// </summary>
        private void use_default_port_checked(object sender, RoutedEventArgs e)
        {
            tbxPort.IsEnabled = false;
            if (tbxPort.Text.Trim() != "52300")
                saved_port = tbxPort.Text = "52300";
        }
        /// <summary>
        /// Re-enables the box. If it still holds 52300, the text is focused and fully selected so
        /// that typing replaces it.
        /// </summary>
        private void use_default_port_unchecked(object sender, RoutedEventArgs e)
        {
            tbxPort.IsEnabled = true;
            if (tbxPort.Text == "52300")
            {
                tbxPort.Focus();
                tbxPort.SelectAll();
            }
        }
        /// <summary>
        /// Looks only at the first change. When it added characters, Handled is set from whether
        /// the character at that offset is a digit.
        /// </summary>
        private void tbxPort_TextChanged(object sender, TextChangedEventArgs e)
        {
            string text = (sender as TextBox).Text;
            int changedNumberIndex = 0;
            int addedCharactersCount = 0;
            int removedCharactersCount = 0;
            if (e.Changes.Count != 0)
            {
                changedNumberIndex = (e.Changes as ReadOnlyCollection<TextChange>)[0].Offset;
                addedCharactersCount = (e.Changes as ReadOnlyCollection<TextChange>)[0].AddedLength;
                removedCharactersCount = (e.Changes as ReadOnlyCollection<TextChange>)[0].RemovedLength;
            }
            if (addedCharactersCount != 0)
            {
                if (Char.IsDigit(text[changedNumberIndex]))
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }

            // Every change, including one made by the focus handlers below, is copied to the Port
            // of the switch selected in the list box.
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].Port = tbxPort.Text;
        }
        /// <summary>
        /// White marks the box as being edited. LostFocus restores grey.
        /// </summary>
        private void tbxPort_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            tbxPort.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }
        private void tbxPort_GotFocus(object sender, RoutedEventArgs e)
        {
            tbxPort.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }
        /// <summary>
        /// Empty or unparsable text leaves temp_port at 0 and is replaced with 52300. A value above
        /// 65535 is clamped, so "70000" becomes "65535". Both cases turn the background red.
        /// </summary>
        private void tbxPort_LostFocus(object sender, RoutedEventArgs e)
        {
            tbxPort.Background = new SolidColorBrush(Color.FromRgb(230, 231, 232));
            int temp_port = 0;
            if (String.IsNullOrEmpty(tbxPort.Text) || int.TryParse(tbxPort.Text, out temp_port) == false || temp_port == 0 || temp_port > 65535)
            {
                if (temp_port == 0)
                {
                    tbxPort.Text = "52300";
                }
                else
                {
                    tbxPort.Text = 0xFFFF.ToString();
                }
                tbxPort.Background = System.Windows.Media.Brushes.Red;
            }
            else
            {
                tbxPort.Background = new SolidColorBrush(Color.FromRgb(230, 231, 232));
            }
        }

        private void ckbDefaultPort_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void ckbDefaultPort_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// The password is shown only while the mouse button is held: the PasswordBox is swapped
        /// for the TextBox on press and back on release.
        /// </summary>
        private void lblShowPassword_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            pbUnitPassword.Visibility = Visibility.Collapsed;
            tbUnitPassword.Visibility = Visibility.Visible;
        }
        private void lblShowPassword_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            tbUnitPassword.Visibility = Visibility.Collapsed;
            pbUnitPassword.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Clearing the window's logical focus takes focus off the field that had it, such as
        /// tbxPort, so its LostFocus check runs.
        /// </summary>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Input.FocusManager.SetFocusedElement(this, null);
        }

        /// <summary>
        /// Only WM_GETMINMAXINFO is marked handled. Every other message leaves handled false, so
        /// WPF processes it as usual. The return value is always zero.
        /// </summary>
        static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case WM_GETMINMAXINFO:
                    {
                        WmGetMinMaxInfo(hwnd, lParam);
                        handled = true;
                        break;
                    }
            }
            return IntPtr.Zero;
        }

        /// <summary>
        /// The hook is added in SourceInitialized because the window's HWND exists from that point.
        /// </summary>
        private void win_SourceInitialized(object sender, EventArgs e)
        {
            IntPtr handle = (new System.Windows.Interop.WindowInteropHelper(this)).Handle;
            System.Windows.Interop.HwndSource.FromHwnd(handle).AddHook(new System.Windows.Interop.HwndSourceHook(WindowProc));
        }

        /// <summary>
        /// Rewrites the MINMAXINFO that lParam points to and copies it back with StructureToPtr. If
        /// no monitor is found, the structure is left as it was.
        /// </summary>
        private static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
            MINMAXINFO mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));

            int MONITOR_DEFAULTTONEAREST = 0x00000002;
            IntPtr monitor = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);

            if (monitor != IntPtr.Zero)
            {

                MONITORINFO monitorInfo = new MONITORINFO();
                // The maximized size uses the monitor's full rcMonitor rectangle. The primary
                // screen's maximized size is used when GetMonitorInfo fails.
                if (GetMonitorInfo(monitor, monitorInfo))
                {
                    mmi.ptMaxSize.x = monitorInfo.rcMonitor.Width;
                    mmi.ptMaxSize.y = monitorInfo.rcMonitor.Height;
                }
                else
                {
                    mmi.ptMaxSize.x = (int)SystemParameters.MaximizedPrimaryScreenWidth;
                    mmi.ptMaxSize.y = (int)SystemParameters.MaximizedPrimaryScreenHeight;
                }

                // The user cannot drag the window smaller than 1024 x 768 or larger than the
                // maximized size.
                mmi.ptMinTrackSize.x = 1024;
                mmi.ptMinTrackSize.y = 768;

                mmi.ptMaxTrackSize.x = mmi.ptMaxSize.x;
                mmi.ptMaxTrackSize.y = mmi.ptMaxSize.y;

                Marshal.StructureToPtr(mmi, lParam, false);
            }
        }

        /// <summary>
        /// Both radio handlers do nothing while currentToolBoxTimeSwitch is null.
        /// </summary>
        private void rdBtnAutoUpdate_Checked(object sender, RoutedEventArgs e)
        {
            if (currentToolBoxTimeSwitch != null)
            {
                currentToolBoxTimeSwitch.AutoUpdate = true;
            }
        }

        private void rdBtnSnapshotMode_Checked(object sender, RoutedEventArgs e)
        {
            if (currentToolBoxTimeSwitch != null)
            {
                currentToolBoxTimeSwitch.AutoUpdate =false;
            }
        }

        /// <summary>
        /// Advances by one minute every switch with AutoUpdate set, except those whose Name equals
        /// the given switch's Name. Missing date parts are filled from the PC clock before parsing.
        /// </summary>
        public void UpdateRestOftimeSwitches(TelnoniaTimeSwitch timeSwitchToNotUpdate)
        {
            foreach (var item in AllTimeSwitches)
            {
                if (item.Name != timeSwitchToNotUpdate.Name && item.AutoUpdate)
                {
                    if (String.IsNullOrEmpty(item.Date.Day))
                    {
                        item.Date.Day = DateTime.Now.Day.ToString();
                    }
                    if (String.IsNullOrEmpty(item.Date.Month))
                    {
                        item.Date.Month = DateTime.Now.ToString("MMMM");
                    }
                    if (String.IsNullOrEmpty(item.Date.Year))
                    {
                        item.Date.Year = DateTime.Now.Year.ToString();
                    }
                    DateTime dt = GetTimeSwitchDateTime(item);
                    dt = dt.AddMinutes(1);
                    item.Date.Year = dt.Year.ToString();
                    item.Date.Month = dt.ToString("MMMM");
                    item.Date.Day = dt.Day.ToString();
                    // With an empty AM field the hour is written in 24-hour form. Otherwise " h"
                    // is used and its space removed, because a lone "h" would be read as a
                    // standard format string. For example, 11:59 PM on 31 December becomes 12:00
                    // AM on 1 January of the next year, with Hour "12" and AM "AM".
                    item.Time.Hour = String.IsNullOrEmpty(item.Time.AM) ?
                        dt.ToString("HH")
                        : dt.ToString(" h").Replace(" ", "");
                    // Minutes are written without zero padding, so 12:00 stores Minute "0".
                    item.Time.Minute = dt.Minute.ToString();
                    item.Time.AM = String.IsNullOrEmpty(item.Time.AM) ? String.Empty : dt.ToString("tt", System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        /// <summary>
        /// Returns the DateTime of a time switch.
        /// </summary>
        /// <param name="timeSwitch"></param>
        /// <returns></returns>
        public System.DateTime GetTimeSwitchDateTime(TelnoniaTimeSwitch timeSwitch)
        {
            int day;

            // A null switch yields the current PC time. Values that fail to convert throw
            // FormatException or ArgumentOutOfRangeException to the caller.
            DateTime dt = DateTime.Now;

            if (timeSwitch != null)
            {
                // A non-numeric day has its last two characters dropped ("21st" becomes 21). Hours
                // map as 12 AM to 0, 3 PM to 15 and 12 PM to 12, and an empty AM field is taken as
                // 24-hour. Colons are stripped from the minute, so ":05" becomes 5.
                dt = new DateTime(Convert.ToInt32(timeSwitch.Date.Year), timeSwitch.Date.GetMonth(),
                                 int.TryParse(timeSwitch.Date.Day,out day)? day:Convert.ToInt32(timeSwitch.Date.Day.Substring(0, timeSwitch.Date.Day.Length - 2)),
                                    (timeSwitch.Time.AM == "AM" && Convert.ToInt16(timeSwitch.Time.Hour) == 12) ? 0 :
                                    (timeSwitch.Time.AM == "PM" && Convert.ToInt16(timeSwitch.Time.Hour) != 12) ? Convert.ToInt16(timeSwitch.Time.Hour) + 12 : Convert.ToInt16(timeSwitch.Time.Hour)
                                    , Convert.ToInt32(timeSwitch.Time.Minute.Replace(":", "")), 0);
            }
            return dt;
        }

        /// <summary>
        /// Starts a TimeSet command only when no command is attached or the attached one is no
        /// longer active.
        /// </summary>
        private void SetPresentationTime()
        {

            if (CurrentTimeSwitch.Command == null || !((TimeSwitchCommand)CurrentTimeSwitch.Command).Active)
            {

                DisplayConnectionStarter();

                // A finished command is disposed before its replacement is attached.
                if (CurrentTimeSwitch.Command != null)
                    ((TimeSwitchCommand)CurrentTimeSwitch.Command).Dispose();
                // The TimeSet command is built with the same list, selected index and ProcessItem
                // callback as the commands in the button handler.
                CurrentTimeSwitch.Command = new TimeSwitchCommand(CurrentTimeSwitch, enmCommands.TimeSet, AllTimeSwitches, quadaDorListBox1.selectedTimeSwitchIndex, new TimeSwitchCommand.ProcessItemDelegate(ProcessItem), true);

                SetTimeSwitchCommandDisplay();
            }
        }

    }
}

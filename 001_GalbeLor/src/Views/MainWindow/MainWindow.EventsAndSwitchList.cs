/*
 * Handles the main window's creation and deletion of events, holidays and time switches, the
 * loading of time-switch programs from files, and several left-panel configuration controls.
 * Create and delete requests show pop-ups in ccPopUp over grdPopUp. The item a confirmation pop-up
 * refers to waits in EventToDelete, HolidayToDelete or timeSwitchToDelete until DeleteEvent,
 * DeleteHoliday or DeleteTimeswitch runs. Each deletion changes CurrentTimeSwitch.EventHolidayList
 * or AllTimeSwitches, records undo data where shown, and then rebuilds the visible scale view.
 * File loading runs on a BackgroundWorker, and selection changes keep ExistingDayViews indexed in
 * step with AllTimeSwitches.
 */
#region Includes
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using GalbeLor.BL;
using GalbeLor.Views.MainWindow.Scale.DayView;
using GalbeLor.Models;
using GalbeLor.Basics;
using GalbeLor.Basics.Enums;
using GalbeLor.Models.Settings.State;
using GalbeLor.PopUps;
using GalbeLor.Models.Enums;
using GalbeLor.Models.UndoRedo;
using System.ComponentModel;
using System.Collections.Generic;
using GalbeLor.Views.MainWindow.Scale.WeekView;
using System.IO;
using GalbeLor.Views.MainWindow.Scale.MonthView;
using GalbeLor.Views.MainWindow.Scale.YearView;
using Point = System.Drawing.Point;
using Color = System.Windows.Media.Color;
using System.Diagnostics;
using GalbeLor.CustomControls;

#endregion

namespace GalbeLor.Views.MainWindow
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Control Events
        /// <summary>
        /// Opens the event setup pop-up only when at least one time switch exists and the current
        /// switch has circuits; the &amp;&amp; means Circuits is read only when the list is not
        /// empty. Any other case shows the no-time-switch error pop-up.
        /// </summary>
        private void CreateNewEvent()
        {
            if (AllTimeSwitches.Count > 0 && CurrentTimeSwitch.Circuits.Count > 0)
            {
                int count;
           
                count = CurrentTimeSwitch.GetAllEvents().Count;

                // The current switch must hold fewer than 4000 events in total: with 3999 one more
                // may be created, while at 4000 the limit message appears instead.
                if (count < 4000)
                {
                    // show pop-up
                    grdPopUp.Visibility = Visibility.Visible;
                    // The pop-up is given the current switch's holidays, and its NewHoliday event
                    // is routed to MainWindow_NewHoliday before the user can act on it.
                    ccPopUp.Content = new EventSetup(this, currentTimeSwitch.GetAllHolidays());
                    (ccPopUp.Content as EventSetup).NewHoliday += MainWindow_NewHoliday;
                }
                else
                {
                    ShowErrorPopup("Events limit is reached.");
                }
            }
            else
            {
                ShowErrorPopup(Properties.Resources.MessageNoTimeSwitch);
            }
        }

        /// <summary>
        /// previousContainer is the pop-up that asked for a new holiday. When it is non-null, it is
        /// kept in mPreviousPopup and HolidaySetup(true) replaces it inside the pop-up area, which
        /// is already visible. When it is null, the holiday is pre-filled from a month or year view
        /// selection that has a start day, or starts blank. The holiday count must stay below 99,
        /// so 98 existing holidays still allow one more.
        /// </summary>
        private void CreateNewHoliday(object previousContainer)
        {
           
            if (AllTimeSwitches.Count > 0 && CurrentTimeSwitch.Circuits.Count > 0)
            {
                int count = CurrentTimeSwitch.GetAllHolidays().Count;
                if (count < 99)
                {
                    if (previousContainer != null)
                    {
                        mPreviousPopup = previousContainer;

                        // show pop-up

                        ccPopUp.Content = null;
                        ccPopUp.Content = new HolidaySetup(true);
                    }
                    else
                    {
                        // A month view selection from startday to endday pre-fills a holiday named
                        // HOLIDAYS1, which is passed to HolidaySetup as its third argument.
                        if (ccScale.Content is MonthView && monthView.startday != null)
                        {
                            TelnoniaHoliday newh = new TelnoniaHoliday("HOLIDAYS1", monthView.startday, monthView.endday);
                            grdPopUp.Visibility = Visibility.Visible;
                            
                            ccPopUp.Content = new HolidaySetup(0, false, newh);
                        }
                        else if (ccScale.Content is YearView && yearView.startday != null)
                        {
                            // A year view selection with no end day is given endday = startday, so
                            // the pre-filled holiday covers exactly one day.
                            if (yearView.endday == null)
                            {
                                yearView.endday = yearView.startday;
                            }
                            TelnoniaHoliday newh = new TelnoniaHoliday("HOLIDAYS1", yearView.startday, yearView.endday);
                            grdPopUp.Visibility = Visibility.Visible;

                            ccPopUp.Content = new HolidaySetup(0, false, newh);
                        }
                        else
                        {
                            // show pop-up
                            grdPopUp.Visibility = Visibility.Visible;
                            ccPopUp.Content = new HolidaySetup();
                        }
                    }
                }
                else
                {
                    ShowErrorPopup("Holidays limit is reached.");
                }

            }
            else
            {
                ShowErrorPopup(Properties.Resources.MessageNoTimeSwitch);
            }
        }
        
        #region Event and Holiday delete/new 
        private void btnNewEvent_Click(object sender, RoutedEventArgs e)
        {
            CreateNewEvent();
        }

        private void btnNewHoliday_Click(object sender, RoutedEventArgs e)
        {
            // Null means no calling pop-up, so the holiday is started from the calendar selection
            // or left blank.
            CreateNewHoliday(null);
        }

        /// <summary>
        /// Raised by an event or holiday setup pop-up. The sender is kept in mPreviousPopup, and
        /// the item being edited is stored for the later delete. The pop-up is then replaced by a
        /// confirmation that shows the item's name. A sender of any other type only updates
        /// mPreviousPopup.
        /// </summary>
        void MainWindow_DeleteEventHoliday(object sender, EventArgs e)
        {
            mPreviousPopup = sender;

            if(sender is EventSetup)
            {
                EventToDelete = (sender as EventSetup).editedEvent; 
                    ccPopUp.Content = new ConfirmTimeswitchDelete((sender as EventSetup).editedEvent.Name, enmConfirmDelete.Event);
            }
            else if (sender is HolidaySetup)
            {
                HolidayToDelete = (sender as HolidaySetup).editedHoliday;
                    ccPopUp.Content = new ConfirmTimeswitchDelete((sender as HolidaySetup).editedHoliday.Name, enmConfirmDelete.Holiday);
            }
        }

        /// <summary>
        /// Removes a holiday from the current switch, then records an undo step, refreshes the
        /// settings' holiday list and rebuilds the active scale view. The sender must be a
        /// TelnoniaEventHoliday that is present in EventHolidayList, because the index is found by
        /// a linear Equals search that stops at the first match.
        /// </summary>
        public void DeleteHoliday(object sender)
        {
           
            // Find index toDelete
            int indexToDelete;
            for (indexToDelete = 0; indexToDelete < CurrentTimeSwitch.EventHolidayList.Count; indexToDelete++)
                if (((sender as TelnoniaEventHoliday)).Equals(CurrentTimeSwitch.EventHolidayList[indexToDelete]))
                    break;

          
            DayView_DirtyBit = true;
            // Every event that runs during holidays loses its link to the deleted holiday. Links
            // are matched by Name, not by reference.
            foreach (TelnoniaEventHoliday eh in CurrentTimeSwitch.EventHolidayList)
            {
                if (eh is TelnoniaEvent)
                {
                    TelnoniaEvent item = eh as TelnoniaEvent;

                    if (item.DuringHoliday == enmYesNo.Yes)
                    {
                        foreach (TelnoniaHoliday holiday in item.Holidays)
                        {
                            if (holiday.Name.Equals((((CurrentTimeSwitch.EventHolidayList[indexToDelete] as TelnoniaHoliday)).Name)))
                            {
                                // The break that follows Remove ends the foreach over
                                // item.Holidays, so the list is not enumerated again after it has
                                // changed. Only the first holiday with that name is unlinked from
                                // each event.
                                item.Holidays.Remove(holiday);
                                break;
                            }
                        }

                        // An event whose holiday list has just become empty is set to
                        // DuringHoliday No, so no event stays holiday-bound with no holidays.
                        if (item.Holidays.Count == 0)
                        {
                            item.DuringHoliday = enmYesNo.No;
                        }
                    }
                }
            }


            // The item is removed before the memento is recorded, and the memento receives both
            // the removed index and the item.
            CurrentTimeSwitch.EventHolidayList.RemoveAt(indexToDelete);
            UndoRedoManager.Do(new RemoveEventHolidayMemento(indexToDelete, sender as TelnoniaEventHoliday));
            UpdateEventHolidayList();

            // Update holiday events on the events screen
            TelnoniaState.CurrentSettings.HolidayList = currentTimeSwitch.GetAllHolidays();

            // The active view is rebuilt by clearing ccScale and replaying its scale button
            // handler with null event arguments. For the month and year views, the selection
            // border is then cleared on the view that has just been placed.
            if (ccScale.Content is DayView)
            {
                DayView_DirtyBit = true;
                ccScale.Content = "";
                imgDayScale_MouseLeftButtonDown(imgDayScale, null);
            }
            else if (ccScale.Content is WeekView)
            {
                ccScale.Content = "";
                imgWeekScale_MouseLeftButtonDown(imgWeekScale, null);
            }
            else if (ccScale.Content is MonthView)
            {
                ccScale.Content = "";
                imgMonthScale_MouseLeftButtonDown(imgMonthScale, null);
                (ccScale.Content as MonthView).ClearBorder();
                (ccScale.Content as MonthView).selectedon = false;
            }
            else if (ccScale.Content is YearView)
            {
                ccScale.Content = "";
                imgYearScale_MouseLeftButtonDown(imgYearScale, null);
                (ccScale.Content as YearView).ClearAllCalendarsBorder();
            }
        }

        /// <summary>
        /// Uses the same search, removal and undo record as DeleteHoliday but leaves holiday links
        /// alone, and refreshes the scales in place. Returns the position the event held; for
        /// example, 2 when it was the third item in EventHolidayList.
        /// </summary>
        public int DeleteEvent(object sender)
        {
            int indexToDelete;

            for (indexToDelete = 0; indexToDelete < CurrentTimeSwitch.EventHolidayList.Count; indexToDelete++)
                if (((sender as TelnoniaEventHoliday)).Equals(CurrentTimeSwitch.EventHolidayList[indexToDelete]))
                    break;

            
            DayView_DirtyBit = true;

            CurrentTimeSwitch.EventHolidayList.RemoveAt(indexToDelete);
            UndoRedoManager.Do(new RemoveEventHolidayMemento(indexToDelete, sender as TelnoniaEventHoliday));

            UpdateEventHolidayList();
            RefreshScales();
            return indexToDelete;
        }

        #endregion

        private void imgScanUsb_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            //Open USB drive here
            Open();
        }


        private void Open()
        {
            // Lets the user pick a .nvd file. Its folder becomes AppDocDirectory even if the FAT32
            // check then rejects the file.
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.DefaultExt = ".nvd";  // Default file extension  
            dlg.Filter = "Time Switch Programs|*.nvd;";     // Filter files by extension  

            // Show open file dialog box  
            bool? result = dlg.ShowDialog();

            // Process open file dialog box results   
            if (result == true)
            {
                // Open document   
                _log.Info("Opening NVD file: {0}...", dlg.FileName);
                TelnoniaState.AppSettings.AppDocDirectory = Path.GetDirectoryName(dlg.FileName);

                if (!DiskDriveManager.IsDiskDriveFat32(dlg.FileName))
                {
                    ShowErrorPopup("Please use FAT32 memory sticks.");
                    return;
                }

                // prepare to read the selected file
                mnuMain.IsEnabled = false;
                _log.Info("Reading SRec from NVD file: {0}...", dlg.FileName);
                NVDfileName = dlg.FileName;
                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;
                worker.DoWork +=
                    new DoWorkEventHandler(Work);
                worker.RunWorkerCompleted +=
                    new RunWorkerCompletedEventHandler(WorkCompleted);
                worker.ProgressChanged += new ProgressChangedEventHandler(ProgressChecker);
                worker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on the worker thread. Any exception from SrecReader is logged and swallowed, and
        /// the finally block always sets Result, to the parsed switch or to null; WorkCompleted
        /// reads null as a failed read.
        /// </summary>
        private void Work(object sender, DoWorkEventArgs e)
        {
            TelnoniaTimeSwitch ts = null;
            try
            {
                ts = SrecReader.ReadSrecFromFile(NVDfileName, true);
                _log.Info("SRec read complete from NVD file: {0}.", NVDfileName);
            }
            catch
            {
                _log.Info("Failed to read NVD file: {0}.", NVDfileName);
            }
            finally
            {
                e.Result = ts;
            }
        }

        private void ProgressChecker(object sender, ProgressChangedEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;

            string action = string.Empty;
            string additionalInfo = string.Empty;
        }

        /// <summary>
        /// Runs when the worker finishes and enables the menu again. A loaded switch gets its file
        /// path, is prepared by SetupWizard.NVDFileSetupTS, is marked for a day-view redraw, is
        /// appended to AllTimeSwitches and becomes current.
        /// </summary>
        private void WorkCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            mnuMain.IsEnabled = true;

            TelnoniaTimeSwitch ts = e.Result as TelnoniaTimeSwitch;

            if (ts != null)
            {
                ts.SavedFilePath = NVDfileName;

                SetupWizard.NVDFileSetupTS(ts);

                _log.Info("NVD file {0} opened.", NVDfileName);

                ts.DayView_DirtyBit = true;

                TelnoniaTimeSwitches tmpList = AllTimeSwitches;
                tmpList.Add(ts);

                // The changed list is assigned back through the AllTimeSwitches property, so its
                // setter runs after the Add.
                AllTimeSwitches = tmpList;

                CurrentTimeSwitch = ts;

                // The list box is pointed at the new last index; for example, 2 when two switches
                // were already loaded.
                quadaDorListBox1.selectedTimeSwitchIndex = AllTimeSwitches.Count - 1;
                quadaDorListBox1.SetPrivateListIndex(AllTimeSwitches.Count - 1);

                //Calculate Sunrise/Sunset for imported NVD file here.
                UpdateEventHolidaysDateTimes(TelnoniaState.CurrentSettings.CurrentDate.Year);
            }
            else
            {
                ShowErrorPopup("Could not read NVD file");
            }
        }


        /// <summary>
        /// Fills dataGrid16 with the event log decoded from the switch's sysinfo, or with an empty
        /// list when ts is null. The assignment is queued on the dispatcher with BeginInvoke, so
        /// the catch block covers the queuing call rather than the lambda that runs later.
        /// </summary>
        private void showEventLogFromCurrentTimeSwitch(TelnoniaTimeSwitch ts)
        {
            try
            {
                dataGrid16.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        dataGrid16.ItemsSource = ts != null ? NVDEventLoader.LoadNVDEventLog16List(ts.sysinfo) : new List<NVDEventLog16>();
                    }));
            }
            catch (Exception ex)
            {
                ShowApplicationMessage(ex.ToString(), Properties.Resources.ErrorCaption, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion

        /// <summary>
        /// The environment file name is set before MenuItem_SaveSettings runs and before the save. The
        /// workspace is written to that file in the GalbeLor folder under the user's
        /// ApplicationData.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            TelnoniaState.AppSettings.AppLastEnvironment = "ET90000PCApplicationEnvironment.xml";

            MenuItem_SaveSettings(null, null);

            // The folder path ends with a separator, so combining it with the file name gives
            // GalbeLor\ET90000PCApplicationEnvironment.xml under ApplicationData. Closing is not
            // cancelled here.
            string folderPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "GalbeLor\\");

            string filePath = Path.Combine(folderPath, TelnoniaState.AppSettings.AppLastEnvironment);
            DataManager.SaveEnvironment(AllTimeSwitches, filePath);
        }

        #region Click Events

        #region Left Panel
        /// <summary>
        /// Turns automatic daylight saving off for the switch selected in the list box, on both the
        /// switch and its SolarInfo, and disables the pickers for the DST start and end. Sunrise
        /// and sunset are recalculated for the current date. DayView_Refresh is set only while
        /// doNotPropagate_CfgControls_Change is false, so a change made while that flag is set
        /// updates only the model.
        /// </summary>
        private void rdBtnNo_Checked(object sender, RoutedEventArgs e)
        {
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
            {
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].SolarInfo.AutoDST = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AutoDST = enmYesNo.No;
                cmbEndMonth.IsEnabled = false;
                cmbEndWeek.IsEnabled = false;
                cmbStartMonth.IsEnabled = false;
                cmbStartWeek.IsEnabled = false;
                lblEndSun.IsEnabled = false;
                lblEndWeekOf.IsEnabled = false;
                lblStartSun.IsEnabled = false;
                lblStartWeekOf.IsEnabled = false;

                CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
                if (!doNotPropagate_CfgControls_Change) DayView_Refresh = true;
            }
        }
        /// <summary>
        /// The same as rdBtnNo_Checked with Yes and the pickers enabled, except that it sets
        /// DayView_DirtyBit rather than DayView_Refresh.
        /// </summary>
        private void rdBtnYes_Checked(object sender, RoutedEventArgs e)
        {
            if (AllTimeSwitches.Count > 0 && quadaDorListBox1.selectedTimeSwitchIndex != -1)
            {
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].SolarInfo.AutoDST = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].AutoDST = enmYesNo.Yes;
                cmbEndMonth.IsEnabled = true;
                cmbEndWeek.IsEnabled = true;
                cmbStartMonth.IsEnabled = true;
                cmbStartWeek.IsEnabled = true;
                lblEndSun.IsEnabled = true;
                lblEndWeekOf.IsEnabled = true;
                lblStartSun.IsEnabled = true;
                lblStartWeekOf.IsEnabled = true;

                CalculateSunriseSunset(TelnoniaState.CurrentSettings.CurrentDate);
                if (!doNotPropagate_CfgControls_Change) DayView_DirtyBit = true;
            }
        }

        /// <summary>
        /// Pressing the time-zone combo collapses its first item and hides the latitude warning.
        /// </summary>
        private void cmbTimeZone_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            (cmbTimeZone.Items.GetItemAt(0) as ComboBoxItem).Visibility = Visibility.Collapsed;
            lblLatitudeWarning.Visibility = Visibility.Hidden;
        }

        #region Toolbox
        /// <summary>
        /// Makes the list box selection the current time switch and shows that switch's event log.
        /// With no selection or no switches, the tool-box switch is cleared and the index falls
        /// back to 0.
        /// </summary>
        private void quadaDorListBox1_SelectionChanged(object sender, EventArgs e)
        {
            DataLog.Trace("itlb       (change) --------> ");
            Debug.WriteLine("quadaDorListBox1_SelectionChanged ->" + CurrentTimeSwitch?.Name + "   " + CurrentTimeSwitchIndex.ToString());

            if (quadaDorListBox1.selectedTimeSwitchIndex != -1 && AllTimeSwitches.Count > 0)
            {
                CurrentTimeSwitchIndex = quadaDorListBox1.selectedTimeSwitchIndex;
                CurrentToolBoxTimeSwitch = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex];
                CurrentTimeSwitch = AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex];
                showEventLogFromCurrentTimeSwitch(CurrentTimeSwitch);
            }
            else
            {
                CurrentToolBoxTimeSwitch = null;
                quadaDorListBox1.selectedTimeSwitchIndex = 0;
                CurrentTimeSwitchIndex = quadaDorListBox1.selectedTimeSwitchIndex;
            }

            // Each switch from the current index to the end has its TimeSwitchCommand told its
            // position in AllTimeSwitches. Null switches and null commands are skipped.
            for (int i=CurrentTimeSwitchIndex; i < AllTimeSwitches.Count; ++i)
            {
                TelnoniaTimeSwitch timeSwitch = AllTimeSwitches[i];
                if (timeSwitch != null)
                {
                    TimeSwitchCommand tscmd = (TimeSwitchCommand)timeSwitch.Command;
                    if (tscmd != null)
                    {
                        tscmd.CurrentTimeswitchIndex = i;
                    }
                }
            }

            Debug.WriteLine("quadaDorListBox1_SelectionChanged ->" + CurrentTimeSwitch.Name + "   " + CurrentTimeSwitchIndex.ToString());

            // The event screen should be reset every time the timeswitch changes
            searchControl1.ClearCaption();
            quadaDorListBox1.Refresh();



            // On the first call, a DayView is created and wired to the window's handlers only if
            // none exists; otherwise the view at the current index is reused. Later calls create a
            // view only when ExistingDayViews has no entry at that index, and insert it there so
            // positions match AllTimeSwitches. For example, with 2 views and index 2, a third view
            // is added.
            if (firstTime)
            {
                if (ExistingDayViews.Count == 0)
                {
                    dayView = new DayView();
                    dayView.mW = this;
                    dayView.ClickOnHolidayName += dayview_ClickOnHolidayName;
                    dayView.NextDay += dayView_NextDay;
                    // Only the view created on this first call gets the switch's sunrise and
                    // sunset copied in here.
                    dayView.dayTimeSunLightControl1.Sunrise = CurrentTimeSwitch.SolarInfo.Sunrise;
                    dayView.dayTimeSunLightControl1.Sunset = CurrentTimeSwitch.SolarInfo.Sunset;
                    dayView.OnCircuitEdit += dayView_OnCircuitEdit;
                    dayView.ShowConfirmation += dayView_ShowConfirmation;
                    dayView.OnZoneEdit += dayView_OnZoneEdit;
                    dayView.OnZoneDelete += dayView_OnZoneDelete;
                    dayView.OnTimeShiftConfirm += dayView_OnTimeShiftConfirm;
                    dayView.OnEventEdit += eventHolidayContainerControl1_EditItem;
                    dayView.OnError += dayView_OnError;
                    (dayView.FindName("dayTimeSunLightControl1") as DayTimeSunLightControl).DisplayedDateFormat = enmTimeFormat.Hour24;
                    ExistingDayViews.Add(dayView);

                    ccScale.Content = dayView;
                }
                else
                {
                    dayView = ExistingDayViews[CurrentTimeSwitchIndex];
                    ccScale.Content = dayView;
                }
                firstTime = false;
            }
            else
            {
                if (ExistingDayViews.Count <= CurrentTimeSwitchIndex)
                {
                    dayView = new DayView();
                    dayView.mW = this;
                    dayView.ClickOnHolidayName += dayview_ClickOnHolidayName;
                    dayView.NextDay += dayView_NextDay;
                    dayView.OnCircuitEdit += dayView_OnCircuitEdit;
                    dayView.ShowConfirmation += dayView_ShowConfirmation;
                    dayView.OnZoneEdit += dayView_OnZoneEdit;
                    dayView.OnZoneDelete += dayView_OnZoneDelete;
                    dayView.OnTimeShiftConfirm += dayView_OnTimeShiftConfirm;
                    dayView.OnEventEdit += eventHolidayContainerControl1_EditItem;
                    dayView.OnError += dayView_OnError;
                    (dayView.FindName("dayTimeSunLightControl1") as DayTimeSunLightControl).DisplayedDateFormat = enmTimeFormat.Hour24;

                    try
                    {
                        // Insert throws if the index is greater than the list's Count. The catch
                        // logs both counts and then rethrows the exception.
                        ExistingDayViews.Insert(CurrentTimeSwitchIndex, dayView);
                    }
                    catch (Exception ex)
                    {
                        DataLog.Log("MW::quadaDorListBox1_SelectionChanged: ExistingDayViews.Insert: Exception: DV Cnt = " + ExistingDayViews.Count.ToString() + ": TS Idx = " + CurrentTimeSwitchIndex.ToString());
                        throw ex;
                    }
                }
                else
                {
                    if (ExistingDayViews.Count > CurrentTimeSwitchIndex) dayView = ExistingDayViews[CurrentTimeSwitchIndex];
                }

                // Week and month views are replaced by defaultView, and the window's Loaded event
                // is raised again to rebuild the display. Otherwise, the switch's own day view is
                // reused with refreshed scales and events.
                if (ccScale.Content is WeekView)
                {
                    ccScale.Content = defaultView;
                    this.RaiseEvent(new RoutedEventArgs(LoadedEvent));
                }
                else if (ccScale.Content is MonthView)
                {
                    ccScale.Content = defaultView;
                    this.RaiseEvent(new RoutedEventArgs(LoadedEvent));
                }
                else if (ExistingDayViews.Count > CurrentTimeSwitchIndex)
                {
                    dayView = ExistingDayViews[CurrentTimeSwitchIndex];
                    RefreshScales();
                    ReShowDayEvents();
                }
                else
                {
                    this.RaiseEvent(new RoutedEventArgs(LoadedEvent));
                }
            }
        }

        private void ShowCircuitsInEthernetTab()
        {
            return;
        }

        /// <summary>
        /// Asks for confirmation before deleting the switch selected in the list box. While
        /// IsCurrentLocked is true, the warning from the active-communication resource is shown
        /// instead.
        /// </summary>
        void quadaDorListBox1_OnItemDelete()
        {
            DataLog.Trace("itlb (onitemdelete) --------> ");
            if (!IsCurrentLocked)
            {
                timeSwitchToDelete = quadaDorListBox1.selectedTimeSwitchIndex;
                if (timeSwitchToDelete != -1)
                {
                    grdPopUp.Visibility = Visibility.Visible;
                    ccPopUp.Content = new ConfirmTimeswitchDelete(CurrentToolBoxTimeSwitch.Name, enmConfirmDelete.Timeswitch);
                }
            }
            else
            {
                ShowWarningPopup(Properties.Resources.WarningActiveCommunication);
            }
        }

        /// <summary>
        /// Deletes the switch at timeSwitchToDelete, which quadaDorListBox1_OnItemDelete sets. When
        /// no switch is current or the current one is locked, it resets that index to -1 and
        /// returns false. Otherwise it returns true, even when the index is -1.
        /// </summary>
        public bool DeleteTimeswitch()
        {
            if (currentTimeSwitch == null || IsCurrentLocked)
            {
                timeSwitchToDelete = -1;
                return false;
            }

            bool isSwitchDeleted = true;
            int savedTimeswitchToDelete = timeSwitchToDelete;

            if (timeSwitchToDelete != -1)
            {
                if (AllTimeSwitches[timeSwitchToDelete] != null)
                {
                    // A running command is cancelled, and the switch's circuits are replaced by an
                    // empty list, before the switch is removed. The DayView at the same index is
                    // removed as well, so both lists stay aligned.
                    if (AllTimeSwitches[timeSwitchToDelete].Command != null)
                    {
                        ((TimeSwitchCommand)AllTimeSwitches[timeSwitchToDelete].Command).CancelAsync();
                    }
                }

                AllTimeSwitches[timeSwitchToDelete].Circuits = new CCircuitList();

                allTimeSwitches.RemoveAt(timeSwitchToDelete);

                ExistingDayViews.RemoveAt(timeSwitchToDelete);
            }

            // Assigning through the property runs its setter after the RemoveAt on the backing
            // field.
            AllTimeSwitches = allTimeSwitches;
            // With no switches left, the scale, the event list, the current switch and its index,
            // and the event log are all cleared.
            if (allTimeSwitches.Count == 0)
            {
                ccScale.Content = defaultView;
                eventHolidayContainerControl1.ClearEvents();

                CurrentToolBoxTimeSwitch = null;
                CurrentTimeSwitch = null;
                CurrentTimeSwitchIndex = -1;

                showEventLogFromCurrentTimeSwitch(null);
            }
            else if (allTimeSwitches.Count != 0)
            {
                // Otherwise, the selection moves to the same index, clamped to the new last index:
                // deleting index 3 of 4 selects index 2.
                if (savedTimeswitchToDelete > allTimeSwitches.Count - 1) savedTimeswitchToDelete = allTimeSwitches.Count - 1;

                quadaDorListBox1.SetPrivateListIndex(savedTimeswitchToDelete);
            }

            quadaDorListBox1.Refresh();
            return isSwitchDeleted;
        }
        #endregion

        #region Config

        #region Stagger Time
        /// <summary>
        /// Marks the event handled. Nothing changes while no switches exist or none is selected.
        /// When the combo has no selected item, the item whose content equals the tool-box switch's
        /// StaggerTime is selected. Setting SelectedItem raises this handler again, and that call
        /// reaches the final branch.
        /// </summary>
        private void cmbStagger_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;
            if (AllTimeSwitches.Count <= 0 || quadaDorListBox1.selectedTimeSwitchIndex == -1)
            {
                Debug.Assert(true, "Invalid Stagger Time: " + (AllTimeSwitches.Count <= 0).ToString() + ", " + (quadaDorListBox1.selectedTimeSwitchIndex == -1).ToString() + ", " + (cmbStagger.SelectedItem == null).ToString());
            }
            else if (cmbStagger.SelectedItem == null || cmbStagger.SelectedIndex == -1)
            {
                string str = currentToolBoxTimeSwitch.StaggerTime;
                for (int i = 0; i < cmbStagger.Items.Count; i++)
                {
                    var cb = cmbStagger.Items[i];
                    if ((cb as ComboBoxItem).Content.Equals(str))
                    {
                        cmbStagger.SelectedItem = cb;
                        break;
                    }
                }
            }
            else
            {
                // A chosen item is written to the selected switch's StaggerTime as text, but only
                // while doNotPropagate_CfgControls_Change is false.
                if (doNotPropagate_CfgControls_Change) return;
                AllTimeSwitches[quadaDorListBox1.selectedTimeSwitchIndex].StaggerTime = (cmbStagger.SelectedItem as ComboBoxItem).Content.ToString();
                if (!doNotPropagate_CfgControls_Change) DayView_Refresh = true;
            }
        }
        #endregion

        #region IP Address
        /// <summary>
        /// Clicking or focusing the IP box resets its background to white, which clears the grey or
        /// red colour set when it last lost focus.
        /// </summary>
        private void tbxIPAddress_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            txtIPaddress.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }

        private void txtIPaddress_GotFocus(object sender, RoutedEventArgs e)
        {
            txtIPaddress.Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
        }

        private void tbxIPAddress_LostFocus(object sender, RoutedEventArgs e)
        {
            if (KeyboardInputManager.MaskedTextBoxIsValid(sender, "127.0.0.1"))
            {
                txtIPaddress.Background = new SolidColorBrush(Color.FromRgb(0xE6, 0xE7, 0xE8));
            }
            else
            {
                txtIPaddress.Background = Brushes.Red;
            }
            //Restore IP-Address
            lblIpAddress.Content = currentToolBoxTimeSwitch.IPAddress;
        }

        #endregion

        #endregion

        #endregion

        #endregion

    }
}

/*
 * Shows one week of the current time switch: a scrolling grid gets one zone control per zone and
 * one circuit control per in-use circuit, all read from the ancestor MainWindow's
 * CurrentTimeSwitch. The child controls' edit, delete and confirmation events are re-raised
 * through this control's own events, and double-clicks and drag-and-drop go back to the
 * MainWindow. SetWeekDates derives the Sunday-to-Saturday range around the settings' current date,
 * and ShowHolidays uses that range to tint each day column. Building the rows needs the control to
 * sit under a MainWindow, because they are found through Parent.
 */
using GalbeLor.Common;
using GalbeLor.CustomControls;
using GalbeLor.Models;
using GalbeLor.Models.Settings.State;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Threading;
using Enums = GalbeLor.Models.Enums;

namespace GalbeLor.Views.MainWindow.Scale.WeekView
{
    /// <summary>
    /// Interaction logic for WeekView.xaml
    /// </summary>
    public partial class WeekView : UserControl
    {
        /// <summary>
        /// Written only by SetWeekDates: weekStart is the Sunday and weekEnd the Saturday of the
        /// week holding CurrentDate, and both keep CurrentDate's time of day.
        /// </summary>
        public DateTime weekStart;
        public DateTime weekEnd;
        public WeekView()
        {
            InitializeComponent();
            // The rows are rebuilt each time the control is loaded, so every zone and circuit
            // control is created anew from the current time switch.
            Loaded += UserControl_Loaded;
        }

        /// <summary>
        /// BeginInvoke queues the update on this control's dispatcher at Normal priority, so the
        /// call returns before _circuit_update has run.
        /// </summary>
        public void Refresh()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new DispatcherOperationCallback(delegate
           {
               _circuit_update();
               return null;
           }), null);
        }
        public void _circuit_update()
        {
            // Covers every child of the grid. Circuit rows re-read their status. For each zone
            // row, every disabled circuit inside it is forced to Unselected, so it cannot stay
            // selected.
            for (int i = 0; i < grdScroller.Children.Count; i++)
            {

                if (grdScroller.Children[i] is CircuitControl)
                {

                    ((CircuitControl)grdScroller.Children[i])._set_status();
                }

                if (grdScroller.Children[i] is ZoneControl)
                {
                    foreach (var circuit in ((grdScroller.Children[i] as ZoneControl).ControlContent.Circuits))
                    {

                        if (circuit.State == Enums.enmEnableDisable.Disable)
                        {

                            circuit.SelectionState = Enums.enmSelection.Unselected;
                        }
                        else
                        {

                            circuit.SelectionState = circuit.SelectionState;
                        }
                    }

                }


            }
        }
        /// <summary>
        /// Parent is null while the control is detached, and then nothing is built. Otherwise the
        /// rows are rebuilt and the MainWindow is told to show the week scale.
        /// </summary>
        public void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

            if (Parent == null)	return;
            UpdateScrollRegions();
            MainWindow mainwindow = Parent.FindAncestor<MainWindow>();
            mainwindow.ShowWeekScale_MouseLeftButtonDown();
        }

        public event EventHandler OnEventEdit;

        private void circuit_OnEventEdit(object sender, EventArgs e)
        {
            // Forwards the child control as sender, with null EventArgs.
            OnEventEdit(sender, null);
        }

        /// <summary>
        /// Handles double-clicks from both zone and circuit rows. It marks the MainWindow's day
        /// view dirty, reruns its tab date handler and raises LoadedEvent on the window, so the
        /// window's Loaded handlers run again.
        /// </summary>
        private void circuit_OnDoubleClick(object sender, EventArgs e)
        {
            if (Parent != null)
            {
                MainWindow mainwindow = Parent.FindAncestor<MainWindow>();
                mainwindow.DayView_DirtyBit = true;
                mainwindow.lblTabDate_Loaded(null, null);                
                mainwindow.RaiseEvent(new RoutedEventArgs(Control.LoadedEvent));
            }
        }

        /// <summary>
        /// The zone is found by comparing the sender's ControlContent with each zone of the time
        /// switch. num keeps the index, because foreach gives none. On a match the dragged circuit
        /// is added to that zone and the whole view is rebuilt. If several zones compare equal,
        /// each one gets the circuit and a rebuild.
        /// </summary>
        public void zone_OnDragAndDrop(object sender, EventArgs e)
        {
            MainWindow mainwindow = Parent.FindAncestor<MainWindow>();
            ZoneControl z = sender as ZoneControl;
            int num = 0;
            foreach (TelnoniaZone zone in mainwindow.CurrentTimeSwitch.Zones)
            {
                if (z.ControlContent.Equals(zone))
                {
                    mainwindow.CurrentTimeSwitch.Zones[num].Circuits.Add(z.DraggedCircuit);
                    UserControl_Loaded(null, null);
                }
                num++;
            }
        }

        public event EventHandler OnZoneDelete;

        private void zone_OnZoneDelete(object sender, EventArgs e)
        {
            OnZoneDelete(sender, null);
        }

        public event EventHandler OnZoneEdit;

        private void zone_OnZoneEdit(object sender, EventArgs e)
        {
            OnZoneEdit(sender, null);
        }

        public event EventHandler ShowConfirmation;
        /// <summary>
        /// Unlike the other forwarders, this one passes the original EventArgs on to subscribers.
        /// </summary>
        public void zone_ShowConfirmation(object sender, EventArgs e)
        {     
            ShowConfirmation(sender, e);
        }

        public event EventHandler OnCircuitEdit;
        /// <summary>
        /// Raised by circuit rows and forwarded as OnCircuitEdit with null EventArgs.
        /// </summary>
        public void circuit_OnItemEdit(object sender, EventArgs e)
        {
            OnCircuitEdit(sender, null);
        }

        /// <summary>
        /// Scrolls to the top and throws away all existing rows before building new ones. Zones are
        /// added before circuits, so zone controls come first in the grid's children.
        /// </summary>
        public void UpdateScrollRegions()
        {
            svScroller.ScrollToTop();
            grdScroller.Children.Clear();
            if (grdScroller.Children.Count == 0)
            {
                MainWindow mainwindow = Parent.FindAncestor<MainWindow>();
                foreach (TelnoniaZone zone in mainwindow.CurrentTimeSwitch.Zones)
                {
                    // Each zone control is given the time switch's full circuit list. Its circuit
                    // deletions go straight to the MainWindow's handler rather than through this
                    // control.
                    ZoneControl zoneControl = new ZoneControl(mainwindow.CurrentTimeSwitch.Circuits);

                    zoneControl.IsWeekViewChild = true;
                    zoneControl.ControlContent = zone;
                    zoneControl.OnCircuitDelete += mainwindow.znCtrl_OnCircuitDelete;
                    zoneControl.ShowConfirmation += zone_ShowConfirmation;
                    zoneControl.OnZoneEdit += zone_OnZoneEdit;
                    zoneControl.OnZoneDelete += zone_OnZoneDelete;
                    zoneControl.OnDragAndDrop += zone_OnDragAndDrop;
                    zoneControl.OnDoubleClick += circuit_OnDoubleClick;
                    zoneControl.OnEventEdit += circuit_OnEventEdit;
                    grdScroller.Children.Add(zoneControl);
                }
                foreach (TelnoniaCircuit circuit in mainwindow.CurrentTimeSwitch.Circuits)
                {
                    // As in the day view, only circuits in use get a row.
                    if (!circuit.IsInUse) continue;
                    CircuitControl circuitControl = new CircuitControl(true);
                    circuitControl.ControlContent = circuit;
                    circuitControl.OnItemEdit += circuit_OnItemEdit;
                    circuitControl.OnDoubleClick += circuit_OnDoubleClick;
                    circuitControl.OnEventEdit += circuit_OnEventEdit;
                    grdScroller.Children.Add(circuitControl);
                }
            }
        }
               
        /// <summary>
        /// Clears the holiday tints first, so a week change leaves no colours from the previous
        /// week. Each case steps back to Sunday and forward to Saturday. For example, a Wednesday
        /// CurrentDate gives Wednesday minus 3 days for weekStart and plus 3 days for weekEnd. The
        /// default case leaves both fields unchanged.
        /// </summary>
        public void SetWeekDates()
        {
            ClearHolidays();

            switch (TelnoniaState.CurrentSettings.CurrentDate.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    weekStart = TelnoniaState.CurrentSettings.CurrentDate;
                    weekEnd = TelnoniaState.CurrentSettings.CurrentDate.AddDays(6);
                    break;

                case DayOfWeek.Monday:
                    weekStart = TelnoniaState.CurrentSettings.CurrentDate.Subtract(new TimeSpan(1, 0, 0, 0));
                    weekEnd = TelnoniaState.CurrentSettings.CurrentDate.AddDays(5);
                    break;

                case DayOfWeek.Tuesday:
                    weekStart = TelnoniaState.CurrentSettings.CurrentDate.Subtract(new TimeSpan(2, 0, 0, 0));
                    weekEnd = TelnoniaState.CurrentSettings.CurrentDate.AddDays(4);
                    break;

                case DayOfWeek.Wednesday:
                    weekStart = TelnoniaState.CurrentSettings.CurrentDate.Subtract(new TimeSpan(3, 0, 0, 0));
                    weekEnd = TelnoniaState.CurrentSettings.CurrentDate.AddDays(3);
                    break;

                case DayOfWeek.Thursday:
                    weekStart = TelnoniaState.CurrentSettings.CurrentDate.Subtract(new TimeSpan(4, 0, 0, 0));
                    weekEnd = TelnoniaState.CurrentSettings.CurrentDate.AddDays(2);
                    break;

                case DayOfWeek.Friday:
                    weekStart = TelnoniaState.CurrentSettings.CurrentDate.Subtract(new TimeSpan(5, 0, 0, 0));
                    weekEnd = TelnoniaState.CurrentSettings.CurrentDate.AddDays(1);
                    break;

                case DayOfWeek.Saturday:
                    weekStart = TelnoniaState.CurrentSettings.CurrentDate.Subtract(new TimeSpan(6, 0, 0, 0));
                    weekEnd = TelnoniaState.CurrentSettings.CurrentDate;
                    break;

                default:
                    break;
            }
            // The sunlight control is given only the Sunday start.
            weekTimeSunLightControl1.WeekStart = weekStart;
        }

        /// <summary>
        /// Resets all seven day columns to white, which ShowHolidays relies on for days that no
        /// holiday covers.
        /// </summary>
        internal void ClearHolidays()
        {
            grdSun.Background = Brushes.White;
            grdMon.Background = Brushes.White;
            grdTue.Background = Brushes.White;
            grdWed.Background = Brushes.White;
            grdThu.Background = Brushes.White;
            grdFri.Background = Brushes.White;
            grdSat.Background = Brushes.White;
        }

        /// <summary>
        /// Starts from the Sunday that SetWeekDates computes and checks seven consecutive days. An
        /// empty list leaves all seven columns white.
        /// </summary>
        public void ShowHolidays(List<TelnoniaHoliday> holidays)
        {
            SetWeekDates();

            DateTime currentDay = weekStart;

            for (int i = 1; i < 8; i++)
            {
                bool isHoliday = false;
                bool isAtLeastOneHolidayEnabled = false;
                // Both flags only move from false to true, so a later holiday cannot undo an
                // earlier match. For example, a disabled and an enabled holiday both covering
                // Tuesday give isHoliday and isAtLeastOneHolidayEnabled both true, so Tuesday gets
                // the enabled colour.
                holidays.ForEach(h =>
                {
                    bool coversDay = h.IsDayHoliday(currentDay);

                    if (!isHoliday)
                    {
                        isHoliday = coversDay;
                    }

                    if (!isAtLeastOneHolidayEnabled)
                    {
                        isAtLeastOneHolidayEnabled = coversDay && (h.HolidayState == Enums.enmEnableDisable.Enable);
                    }
                });

                if (isHoliday)
                {
                    FillDay(currentDay, isAtLeastOneHolidayEnabled);
                }

                currentDay = currentDay.AddDays(1);                          
            }
        }

        /// <summary>
        /// Uses the enabled holiday colour when any covering holiday is enabled, otherwise the
        /// disabled colour. The column is chosen by the date's DayOfWeek, not by its position in
        /// the loop.
        /// </summary>
        private void FillDay(DateTime currentDay, bool isAtLeastOneHolidayEnabled)
        {
            Brush backgroundColor = isAtLeastOneHolidayEnabled ? TelnoniaState.AppSettings.HolidayBackColor : TelnoniaState.AppSettings.HolidayDisabledBackColor;

            switch (currentDay.DayOfWeek)
            {
                case DayOfWeek.Sunday:
                    grdSun.Background = backgroundColor;
                    break;

                case DayOfWeek.Monday:
                    grdMon.Background = backgroundColor;
                    break;

                case DayOfWeek.Tuesday:
                    grdTue.Background = backgroundColor;
                    break;

                case DayOfWeek.Wednesday:
                    grdWed.Background = backgroundColor;
                    break;

                case DayOfWeek.Thursday:
                    grdThu.Background = backgroundColor;
                    break;

                case DayOfWeek.Friday:
                    grdFri.Background = backgroundColor;
                    break;

                case DayOfWeek.Saturday:
                    grdSat.Background = backgroundColor;
                    break;

                default:
                    break;
            }
        }
    }
}

/*
 * Runs a popup that creates a zone or edits an existing one: the user types a name, picks enable
 * or disable, and ticks circuits whose checkboxes are filled from the current time switch when the
 * control loads. The constructors set editMode and editedZone, which the load, save and cancel
 * handlers all read. On save, the name is checked against every zone of the time switch, then
 * written with the mode and circuits into editedZone. Save then builds a new ZoneControl with
 * CircuitControls wired to the current day or week view and the main window, and puts it into the
 * view grid and the Zones list. Edit mode replaces the old control in place; new mode inserts it.
 * Save and cancel both end by hiding the main window's grdPopUp and removing this control from its
 * parent.
 */
using GalbeLor.BL;
using GalbeLor.CustomControls;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Views.MainWindow;
using GalbeLor.Views.MainWindow.Scale.DayView;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GalbeLor.PopUps
{
    /// <summary>
    /// Interaction logic for NameOfZone.xaml
    /// </summary>
    public partial class NameOfZone : UserControl
    {
        private MainWindow _main = null;
        /// <summary>
        /// The object that save writes into. In new mode it is a fresh TelnoniaZone. In edit mode
        /// it is the edited control's own ControlContent, so the change is made in place.
        /// </summary>
        public TelnoniaZone editedZone;
        /// <summary>
        /// In edit mode this is the control being replaced. Save uses it to find the control's
        /// position in the grid and to let the zone keep its own name.
        /// </summary>
        private ZoneControl editedZoneControl;
        /// <summary>
        /// Decides three things: which duplicate-name rule save uses, whether SetCircuits pre-ticks
        /// checkboxes, and whether save replaces an existing control or inserts a new one.
        /// </summary>
        private bool editMode;

        public NameOfZone(MainWindow main)
        {
            InitializeComponent();

            // Reads main.CurrentTimeSwitch, so the main window must already have a current time
            // switch when the popup is built.
            editedZoneControl = new ZoneControl(main.CurrentTimeSwitch.Circuits);

            this.Width = 290;
            this.Height = 350;

            // The new zone object is shared by editedZone and editedZoneControl.ControlContent, so filling in
            // editedZone on save also fills in the control's content.
            editedZone = editedZoneControl.ControlContent = new TelnoniaZone();

            _main = main;
            editMode = false;
        }

        /// <summary>
        /// Runs the other constructor first, which builds a throwaway ZoneControl and TelnoniaZone.
        /// Both are then replaced, so editedZone becomes the edited zone's own content object and save
        /// changes it in place.
        /// </summary>
        public NameOfZone(ZoneControl zone, MainWindow main)
            :this(main)
        {

            editMode = true;
            editedZoneControl = zone;
            lblHeader.Content = zone.ControlContent.Name;
            tbxZoneName.Text = zone.ControlContent.Name;
            // Any mode other than Disable shows as Enable.
            if (editedZoneControl.ControlContent.Mode == enmEnableDisable.Disable) rbDisable.IsChecked = true; else rbEnable.IsChecked = true;
            editedZone = zone.ControlContent;
        }

        /// <summary>
        /// Swaps the button image under the label that raised the event to its hover image. The
        /// sender is told apart by its Name, lblCancel or lblSave, and a sender with any other name
        /// changes nothing.
        /// </summary>
        private void Image_MouseEnter(object sender, MouseEventArgs e)
        {
            if ((sender as FrameworkElement).Name == "lblCancel") imgBtnCancel.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/GalbeLor.CustomControls;component/Images/BtnNumberOfCircuit2.png", UriKind.Relative));
            else if ((sender as FrameworkElement).Name == "lblSave") imgBtnSave.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/GalbeLor.CustomControls;component/Images/BtnNumberOfCircuit2.png", UriKind.Relative));
        }

        /// <summary>
        /// Undoes Image_MouseEnter by setting the same button image back to its first picture.
        /// </summary>
        private void Image_MouseLeave(object sender, MouseEventArgs e)
        {
            if ((sender as FrameworkElement).Name == "lblCancel") imgBtnCancel.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/GalbeLor.CustomControls;component/Images/BtnNumberOfCircuit1.png", UriKind.Relative));
            else if ((sender as FrameworkElement).Name == "lblSave") imgBtnSave.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("/GalbeLor.CustomControls;component/Images/BtnNumberOfCircuit1.png", UriKind.Relative));
        }

        private void tbxNameOfZone_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Turns the box white while it is being typed in. tbxNameOfZone_LostFocus turns it
            // grey again.
            tbxZoneName.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255));
        }

        private void tbxNameOfZone_LostFocus(object sender, RoutedEventArgs e)
        {
            // An empty name becomes the fixed default "ZONE 1". If another zone already has that
            // name, the duplicate check in save rejects it.
            if (tbxZoneName.Text == "")
            {
                tbxZoneName.Text = "ZONE 1";
            }
            tbxZoneName.Background = new SolidColorBrush(System.Windows.Media.Color.FromRgb(230, 231, 232));
        }

        /// <summary>
        /// Cancel writes nothing to editedZone. In edit mode the zone therefore stays exactly as it
        /// was.
        /// </summary>
        private void lblCancel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            (_main.FindName("grdPopUp") as Grid).Visibility = System.Windows.Visibility.Collapsed;
            // Removes this popup by clearing the parent's content. This relies on the parent being
            // a content host that shows this control as its Content.
            this.Parent.SetValue(ContentProperty, null);
        }

        /// <summary>
        /// Save runs in this order: duplicate check, write the fields, build and wire a new
        /// control, place it in the view and in Zones (and in events when editing), refresh the
        /// view, then close. A duplicate name returns before any state changes.
        /// </summary>
        private void lblSave_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

            // Names are compared exactly with ==, so case matters. Example: editing "Hall" and
            // saving as "Hall" passes. Saving it as "Garden" while another zone is named "Garden"
            // shows the duplicate error and stops.
            foreach (TelnoniaZone z in _main.CurrentTimeSwitch.Zones)
            {
                if (editMode)
                {
                    if (tbxZoneName.Text == z.Name && tbxZoneName.Text != editedZoneControl.ControlContent.Name)
                    {
                        icnDuplicateError.Visibility = System.Windows.Visibility.Visible;
                        lblDuplicateError.Visibility = System.Windows.Visibility.Visible;
                        return;
                    }
                }
                else
                {
                    if (tbxZoneName.Text == z.Name)
                    {
                        icnDuplicateError.Visibility = System.Windows.Visibility.Visible;
                        lblDuplicateError.Visibility = System.Windows.Visibility.Visible;
                        return;
                    }
                }
            }

            _main.DayView_DirtyBit = true;

            // The name, mode and circuits are written to editedZone only after the duplicate check
            // has passed.
            editedZone.Name = tbxZoneName.Text;

            // Only an explicit true on rbEnable gives Enable. False or null gives Disable.
            if (rbEnable.IsChecked == true) editedZone.Mode = enmEnableDisable.Enable;
            else editedZone.Mode = enmEnableDisable.Disable;
            // The new circuit list replaces the zone's old one completely. It holds only the
            // circuits ticked now.
            editedZone.Circuits = GetCircuits();

            // A new ZoneControl is always built around editedZone, even when editing. The old control
            // is swapped out further down.
            ZoneControl newZoneControl = new ZoneControl(_main.CurrentTimeSwitch.Circuits);
            newZoneControl.ControlContent = editedZone;

            // Which handlers get wired depends on the view in ccScale. The day view gets
            // time-shift, confirmation and drag-and-drop from the new zone. The week view gets
            // only confirmation. Any other view gets only the main-window handlers further down.
            if (_main.ccScale.Content is DayView)
            {
                // Removed first so a view that already has the main window's handler keeps one.
                (_main.ccScale.Content as DayView).OnCircuitEdit -= _main.dayView_OnCircuitEdit;
                (_main.ccScale.Content as DayView).OnCircuitEdit += _main.dayView_OnCircuitEdit;
                (_main.ccScale.Content as DayView).OnZoneEdit -= _main.dayView_OnZoneEdit;
                (_main.ccScale.Content as DayView).OnZoneEdit += _main.dayView_OnZoneEdit;
                // From here on, the new zone control raises its time-shift, confirmation and
                // drag-and-drop events to the day view now on screen.
                newZoneControl.OnTimeShiftStart += (_main.ccScale.Content as DayView).circuit_OnTimeShiftStart;
                newZoneControl.OnTimeShiftEnd += (_main.ccScale.Content as DayView).circuit_OnTimeShiftEnd;
                newZoneControl.ShowConfirmation += (_main.ccScale.Content as DayView).zone_ShowConfirmation;
                newZoneControl.OnDragAndDrop += (_main.ccScale.Content as DayView).zone_OnDragAndDrop;

            }
            else if (_main.ccScale.Content is Views.MainWindow.Scale.WeekView.WeekView)
            {
                (_main.ccScale.Content as Views.MainWindow.Scale.WeekView.WeekView).OnCircuitEdit -= _main.dayView_OnCircuitEdit;
                (_main.ccScale.Content as Views.MainWindow.Scale.WeekView.WeekView).OnCircuitEdit += _main.dayView_OnCircuitEdit;
                (_main.ccScale.Content as Views.MainWindow.Scale.WeekView.WeekView).OnZoneEdit -= _main.dayView_OnZoneEdit;
                (_main.ccScale.Content as Views.MainWindow.Scale.WeekView.WeekView).OnZoneEdit += _main.dayView_OnZoneEdit;
                newZoneControl.ShowConfirmation += (_main.ccScale.Content as Views.MainWindow.Scale.WeekView.WeekView).zone_ShowConfirmation;

            }
            // These main-window handlers are attached whatever view is shown.
            newZoneControl.OnZoneEdit += _main.dayView_OnZoneEdit;
            newZoneControl.OnZoneDelete += _main.dayView_OnZoneDelete;
            newZoneControl.OnTimeShiftConfirm += _main.dayView_OnTimeShiftConfirm;
            newZoneControl.OnError += _main.dayView_OnError;
            newZoneControl.OnEventEdit += _main.eventHolidayContainerControl1_EditItem;

            // CircuitControls are built only for circuits in use. Example: if the zone holds
            // circuits 2 and 5 and circuit 5 is not in use, the zone gets one CircuitControl, for
            // circuit 2.
            List<CircuitControl> circuitControls = new List<CircuitControl>();
            foreach (TelnoniaCircuit c in editedZone.Circuits)
            {
                if (!c.IsInUse) continue;
                CircuitControl circuitControl = new CircuitControl();
                circuitControl.ControlContent = c;

                // Most events of each circuit go to its parent zone control. Only time-shift
                // confirm goes straight to the main window.
                circuitControl.ShowConfirmation += newZoneControl.circuit_ShowConfirmation;

                circuitControl.OnTimeShiftConfirm += _main.dayView_OnTimeShiftConfirm;

                circuitControl.OnSizeChanged += newZoneControl.circuit_OnSizeChanged;
                circuitControl.OnDoubleClick += newZoneControl.circuit_OnDoubleClick;
                circuitControl.OnTimeShiftStart += newZoneControl.circuit_OnTimeShiftStart;
                circuitControl.OnTimeShiftEnd += newZoneControl.circuit_OnTimeShiftEnd;
                circuitControl.OnEventEdit += newZoneControl.circuit_OnEventEdit;
                circuitControl.OnError += newZoneControl.circuit_OnError;

                circuitControls.Add(circuitControl);
            }

            // The list is handed over only after every circuit control has been wired.
            newZoneControl.CircuitsList = circuitControls;
            newZoneControl.OnCircuitDelete += _main.znCtrl_OnCircuitDelete;

            // Edit mode swaps the old control for the new one at the same index. Zones and the
            // events that reference this zone are then updated.
            if (editMode)
            {

                // cn counts only ZoneControl children. It is then used as an index into
                // grdScroller.Children and into Zones, so it is only right while the zone controls
                // sit first in the grid and in the same order as Zones. If no child equals
                // editedZoneControl, cn ends up at the last zone and that zone is replaced.
                int cn = -1;
                if (_main.ccScale.Content is DayView)
                {
                    foreach (UIElement zn in (_main.ccScale.Content as DayView).grdScroller.Children)
                    {
                        if (zn is ZoneControl)
                        {
                            cn++;
                            if ((zn as ZoneControl).Equals(editedZoneControl))
                            {
                                break;
                            }
                        }
                    }
                    (_main.ccScale.Content as DayView).grdScroller.Children.RemoveAt(cn);
                    (_main.ccScale.Content as DayView).grdScroller.Children.Insert(cn, newZoneControl);

                }
                else
                {
                    foreach (UIElement zn in (_main.ccScale.Content as Views.MainWindow.Scale.WeekView.WeekView).grdScroller.Children)
                    {
                        if (zn is ZoneControl)
                        {
                            cn++;
                            if ((zn as ZoneControl).Equals(editedZoneControl))
                            {
                                break;
                            }
                        }
                    }
                    (_main.ccScale.Content as Views.MainWindow.Scale.WeekView.WeekView).grdScroller.Children.RemoveAt(cn);
                    (_main.ccScale.Content as Views.MainWindow.Scale.WeekView.WeekView).grdScroller.Children.Insert(cn, newZoneControl);

                }

                // The same index cn is used for Zones. The object put back is editedZone, which is
                // the content the old control held.
                _main.CurrentTimeSwitch.Zones.RemoveAt(cn);
                _main.CurrentTimeSwitch.Zones.Insert(cn, newZoneControl.ControlContent);

                // In each event, the zone with the same SRecord_NumId_ is removed and editedZone
                // is appended. Its position in that event's zone list can therefore move to the
                // end. The break stops enumeration right after the list has been changed, so only
                // the first match in each event is replaced.
                foreach (TelnoniaEventHoliday eh in _main.CurrentTimeSwitch.EventHolidayList)
                {
                    if (eh is TelnoniaEvent)
                    {
                        foreach (TelnoniaZone ez in (eh as TelnoniaEvent).Zones)
                        {
                            if (ez.SRecord_NumId_ == editedZone.SRecord_NumId_)
                            {
                                (eh as TelnoniaEvent).Zones.Remove(ez);
                                (eh as TelnoniaEvent).Zones.Add(newZoneControl.ControlContent);
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // The new zone goes just before the last InUseCircuitCount children. Example: with
                // 10 children and 4 circuits in use, it is inserted at index 6. With any other
                // view there is no insert, but the zone is still added to Zones.
                if (_main.ccScale.Content is DayView)
                    (_main.ccScale.Content as DayView).grdScroller.Children.Insert((_main.ccScale.Content as DayView).grdScroller.Children.Count - _main.CurrentTimeSwitch.InUseCircuitCount, newZoneControl);
                else if (_main.ccScale.Content is Views.MainWindow.Scale.WeekView.WeekView)
                    (_main.ccScale.Content as Views.MainWindow.Scale.WeekView.WeekView).grdScroller.Children.Insert((_main.ccScale.Content as Views.MainWindow.Scale.WeekView.WeekView).grdScroller.Children.Count - _main.CurrentTimeSwitch.InUseCircuitCount, newZoneControl);
                _main.CurrentTimeSwitch.Zones.Add(editedZone);
            }

            
            // Rebuilds the view on screen. The day view is rebuilt by calling the main window's
            // day-scale click handler with a null event. The week view is rebuilt by running its
            // Loaded handler again with null arguments.
            if (_main.ccScale.Content is DayView)
                _main.imgDayScale_MouseLeftButtonDown(_main.imgDayScale, null);
            else if (_main.ccScale.Content is Views.MainWindow.Scale.WeekView.WeekView)
            {
                (_main.ccScale.Content as Views.MainWindow.Scale.WeekView.WeekView).UserControl_Loaded(null, null);
            }

            (_main.FindName("grdPopUp") as Grid).Visibility = Visibility.Collapsed;
            // Called after the zone lists are up to date, so the external override control reads
            // the new state.
            _main.updateExternalOverrideControl();
            this.Parent.SetValue(ContentProperty, null);


        }

        /// <summary>
        /// Returns a new TelnoniaZone with the same id, name, circuits, mode and collapsed flag as
        /// the given zone. Its Circuits is the same list reference, not a copy.
        /// </summary>
        public TelnoniaZone CloneZone(TelnoniaZone ZoneForCloning)
        {
            TelnoniaZone CalculatedZone = new TelnoniaZone();
            CalculatedZone.SRecord_NumId_ = ZoneForCloning.SRecord_NumId_;
            CalculatedZone.Name = ZoneForCloning.Name;
            CalculatedZone.Circuits = ZoneForCloning.Circuits;
            CalculatedZone.Mode = ZoneForCloning.Mode;
            CalculatedZone.IsColapsed = ZoneForCloning.IsColapsed;
            return CalculatedZone;
        }

        /// <summary>
        /// Checkbox N stands for the switch's circuit number N, as SetCircuits fills them. The
        /// result keeps circuit order, and with nothing ticked it is empty rather than null.
        /// </summary>
        private CCircuitList GetCircuits()
        {
            CCircuitList list = new CCircuitList();
            if (ckbCN01.IsChecked == true) list.Add(CircuitNumbered(1));
            if (ckbCN02.IsChecked == true) list.Add(CircuitNumbered(2));
            if (ckbCN03.IsChecked == true) list.Add(CircuitNumbered(3));
            if (ckbCN04.IsChecked == true) list.Add(CircuitNumbered(4));
            if (ckbCN05.IsChecked == true) list.Add(CircuitNumbered(5));
            if (ckbCN06.IsChecked == true) list.Add(CircuitNumbered(6));
            if (ckbCN07.IsChecked == true) list.Add(CircuitNumbered(7));
            if (ckbCN08.IsChecked == true) list.Add(CircuitNumbered(8));
            if (ckbCN09.IsChecked == true) list.Add(CircuitNumbered(9));
            if (ckbCN10.IsChecked == true) list.Add(CircuitNumbered(10));
            if (ckbCN11.IsChecked == true) list.Add(CircuitNumbered(11));
            if (ckbCN12.IsChecked == true) list.Add(CircuitNumbered(12));
            if (ckbCN13.IsChecked == true) list.Add(CircuitNumbered(13));
            if (ckbCN14.IsChecked == true) list.Add(CircuitNumbered(14));
            if (ckbCN15.IsChecked == true) list.Add(CircuitNumbered(15));
            if (ckbCN16.IsChecked == true) list.Add(CircuitNumbered(16));
            // Circuits come out in checkbox order, 1 to 16, whatever order they were ticked in.
            return list;
        }

        /// <summary>
        /// Returns the first circuit of the current time switch with this number, or null when none
        /// has it.
        /// </summary>
        private TelnoniaCircuit CircuitNumbered(int circuitNumber)
        {
            foreach (TelnoniaCircuit c in _main.CurrentTimeSwitch.Circuits)
            {
                if (c.CircuitNumber == circuitNumber) return c;
            }
            return null;
        }

        /// <summary>
        /// Shows, names and enables one checkbox for each in-use circuit whose number is from 1 to
        /// 16. Circuits that are not in use, or have a number outside that range, leave their
        /// checkbox as it was. A box is ticked only in edit mode, and only when the zone already
        /// holds that circuit.
        /// </summary>
        private void SetCircuits(TelnoniaTimeSwitch its)
        {
            foreach (TelnoniaCircuit c in its.Circuits)
            {
                bool isAccessible = c.IsInUse;
                // Stays -1 unless the zone holds a circuit with the same number, so the tick
                // condition below fails for circuits outside the zone.
                int circNum = -1;
                // A new zone's Circuits may still be null. In that case nothing is looked up and
                // no box is ticked.
                if (editedZone.Circuits != null)
                {
                    foreach (TelnoniaCircuit cz in editedZone.Circuits)
                    {
                        if (c.CircuitNumber == cz.CircuitNumber)
                        {
                            circNum = cz.CircuitNumber;
                            break;
                        }
                    }
                }

                if (isAccessible)
                {
                    // Circuit number minus one picks the checkbox. Example: circuit 3 gives case
                    // 2, which is ckbCN03. A zone holding circuits 3 and 7, both in use, in edit
                    // mode ticks ckbCN03 and ckbCN07. Every other in-use box is shown unticked.
                    switch (c.CircuitNumber - 1)
                    {
                        case 0:
                            ckbCN01.IsEnabled = isAccessible;
                            ckbCN01.Content = c.Name;
                            // In new mode editMode is false, so every box starts unticked.
                            ckbCN01.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            ckbCN01.Visibility = Visibility.Visible;
                            break;
                        case 1:
                            ckbCN02.Visibility = Visibility.Visible;
                            ckbCN02.Content = c.Name;
                            ckbCN02.IsEnabled = isAccessible;
                            ckbCN02.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                        case 2:
                            ckbCN03.Visibility = Visibility.Visible;
                            ckbCN03.Content = c.Name;
                            ckbCN03.IsEnabled = isAccessible;
                            ckbCN03.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                        case 3:
                            ckbCN04.Visibility = Visibility.Visible;
                            ckbCN04.Content = c.Name;
                            ckbCN04.IsEnabled = isAccessible;
                            ckbCN04.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                        case 4:
                            ckbCN05.Visibility = Visibility.Visible;
                            ckbCN05.Content = c.Name;
                            ckbCN05.IsEnabled = isAccessible;
                            ckbCN05.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                        case 5:
                            ckbCN06.Visibility = Visibility.Visible;
                            ckbCN06.Content = c.Name;
                            ckbCN06.IsEnabled = isAccessible;
                            ckbCN06.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                        case 6:
                            ckbCN07.Visibility = Visibility.Visible;
                            ckbCN07.Content = c.Name;
                            ckbCN07.IsEnabled = isAccessible;
                            ckbCN07.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                        case 7:
                            ckbCN08.Visibility = Visibility.Visible;
                            ckbCN08.Content = c.Name;
                            ckbCN08.IsEnabled = isAccessible;
                            ckbCN08.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                        case 8:
                            ckbCN09.Visibility = Visibility.Visible;
                            ckbCN09.Content = c.Name;
                            ckbCN09.IsEnabled = isAccessible;
                            ckbCN09.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                        case 9:
                            ckbCN10.Visibility = Visibility.Visible;
                            ckbCN10.Content = c.Name;
                            ckbCN10.IsEnabled = isAccessible;
                            ckbCN10.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                        case 10:
                            ckbCN11.Visibility = Visibility.Visible;
                            ckbCN11.Content = c.Name;
                            ckbCN11.IsEnabled = isAccessible;
                            ckbCN11.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                        case 11:
                            ckbCN12.Visibility = Visibility.Visible;
                            ckbCN12.Content = c.Name;
                            ckbCN12.IsEnabled = isAccessible;
                            ckbCN12.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                        case 12:
                            ckbCN13.Visibility = Visibility.Visible;
                            ckbCN13.Content = c.Name;
                            ckbCN13.IsEnabled = isAccessible;
                            ckbCN13.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                        case 13:
                            ckbCN14.Visibility = Visibility.Visible;
                            ckbCN14.Content = c.Name;
                            ckbCN14.IsEnabled = isAccessible;
                            ckbCN14.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                        case 14:
                            ckbCN15.Visibility = Visibility.Visible;
                            ckbCN15.Content = c.Name;
                            ckbCN15.IsEnabled = isAccessible;
                            ckbCN15.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                        case 15:
                            ckbCN16.Visibility = Visibility.Visible;
                            ckbCN16.Content = c.Name;
                            ckbCN16.IsEnabled = isAccessible;
                            ckbCN16.IsChecked = (isAccessible && editMode && circNum == c.CircuitNumber) ? true : false;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Filled in on Loaded rather than in a constructor, so editMode and editedZone already hold
        /// their final values from the edit constructor.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Built from the switch's live circuit list, so names and in-use state are current
            // each time the popup loads.
            SetCircuits(_main.CurrentTimeSwitch);
        }

        private void tbxZoneName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Passes every text change on to KeyboardInputManager, with the sender and arguments
            // unchanged.
            KeyboardInputManager.TextBoxTextChanged(sender, e);
        }
    }
}

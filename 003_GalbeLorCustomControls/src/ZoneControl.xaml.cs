using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

using GalbeLor.Models;
using GalbeLor.Models.Enums;
using GalbeLor.Models.Settings.State;

namespace GalbeLor.CustomControls
{
    /// <summary>
    /// Interaction logic for ZoneControl.xaml. A zone row: its header (name, collapse, edit,
    /// delete) and one CircuitControl per circuit in the zone. A circuit row dragged onto it is
    /// offered to the host through OnDragAndDrop.
    /// </summary>
    public partial class ZoneControl : UserControl
    {
        #region Fields

        private TelnoniaZone controlContent;
        /// <summary>
        /// The time switch's circuits: a zone's circuit is shown through the switch's circuit of the
        /// same number, which carries the live state.
        /// </summary>
        private CCircuitList timeSwitchCircuits;
        private List<CircuitControl> circuitsList = new List<CircuitControl>();
        private bool isWeekViewChild;

        #endregion

        #region Ctor

        public ZoneControl(CCircuitList timeSwitchCircuits)
        {
            InitializeComponent();

            this.timeSwitchCircuits = timeSwitchCircuits;
        }

        #endregion

        #region Events

        public event EventHandler OnCircuitDelete;
        public event EventHandler ShowConfirmation;
        public event EventHandler OnZoneEdit;
        public event EventHandler OnZoneDelete;
        public event EventHandler OnDragAndDrop;
        public event EventHandler OnSizeChanged;
        public event EventHandler OnTimeShiftConfirm;
        public event EventHandler OnError;
        public event EventHandler OnTimeShiftStart;
        public event EventHandler OnTimeShiftEnd;
        public event EventHandler OnEventEdit;
        public event EventHandler OnDoubleClick;

        #endregion

        #region Properties

        /// <summary>
        /// The zone shown. Setting it builds a row for each in-use circuit of the zone; the rows then
        /// follow the zone's circuit list as it changes.
        /// </summary>
        public TelnoniaZone ControlContent
        {
            get { return controlContent; }
            set
            {
                if (controlContent != null && controlContent.Circuits != null)
                    CollectionChangedEventManager.RemoveHandler(controlContent.Circuits, Circuits_CollectionChanged);

                controlContent = value;
                lblName.Text = controlContent.Name;
                brdHeader.Background = (controlContent.Mode == enmEnableDisable.Enable) ? TelnoniaState.AppSettings.ZoneBackColor : TelnoniaState.AppSettings.ZoneDisabledBackColor;
                ShowCollapsed();

                if (controlContent.Circuits != null)
                    CollectionChangedEventManager.AddHandler(controlContent.Circuits, Circuits_CollectionChanged);
                BuildCircuits();
            }
        }

        /// <summary>
        /// The circuit rows. A list set here replaces the rows; its rows are wired by the caller.
        /// </summary>
        public List<CircuitControl> CircuitsList
        {
            get { return circuitsList; }
            set
            {
                circuitsList = value;
                spCircuits.Children.Clear();
                foreach (CircuitControl circuit in circuitsList)
                {
                    circuit.Zone = this;
                    spCircuits.Children.Add(circuit);
                }
            }
        }

        /// <summary>
        /// The circuit last dropped on this zone; read it in OnDragAndDrop.
        /// </summary>
        public TelnoniaCircuit DraggedCircuit { get; private set; }

        /// <summary>
        /// True when the zone is shown in the week view: its rows are week rows.
        /// </summary>
        public bool IsWeekViewChild
        {
            get { return isWeekViewChild; }
            set
            {
                isWeekViewChild = value;
                if (controlContent != null)
                    BuildCircuits();
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Clears the events of every circuit row of the zone. isWeek tells which view the zone is
        /// shown in; each row clears in its own mode (day bars or week grid).
        /// </summary>
        public void ClearEvents(bool isWeek)
        {
            foreach (CircuitControl circuit in circuitsList)
                circuit.ClearEvents();
        }

        /// <summary>
        /// A row (the sender, a CircuitControl) asks to take its circuit out of the zone:
        /// ShowConfirmation is raised with that row as sender. On yes the host calls the row's
        /// RemoveFromZone.
        /// </summary>
        public void circuit_ShowConfirmation(object sender, EventArgs e)
        {
            ShowConfirmation?.Invoke(sender, e);
        }

        public void circuit_OnSizeChanged(object sender, EventArgs e)
        {
            OnSizeChanged?.Invoke(sender, e);
        }

        public void circuit_OnDoubleClick(object sender, EventArgs e)
        {
            OnDoubleClick?.Invoke(sender, e);
        }

        public void circuit_OnTimeShiftStart(object sender, EventArgs e)
        {
            OnTimeShiftStart?.Invoke(sender, e);
        }

        public void circuit_OnTimeShiftEnd(object sender, EventArgs e)
        {
            OnTimeShiftEnd?.Invoke(sender, e);
        }

        public void circuit_OnEventEdit(object sender, EventArgs e)
        {
            OnEventEdit?.Invoke(sender, e);
        }

        public void circuit_OnError(object sender, EventArgs e)
        {
            OnError?.Invoke(sender, e);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Takes the circuit out of the zone: OnCircuitDelete goes out with the zone as sender and a
        /// RoutedEventArgs whose OriginalSource is the zone's circuit.
        /// </summary>
        internal void RemoveCircuit(TelnoniaCircuit circuit)
        {
            OnCircuitDelete?.Invoke(controlContent, new RoutedEventArgs(null, ZoneCircuit(circuit)));
        }

        /// <summary>
        /// The switch's circuit with the same number as the given one, or the given one if the switch
        /// has none.
        /// </summary>
        private TelnoniaCircuit SwitchCircuit(TelnoniaCircuit circuit)
        {
            if (timeSwitchCircuits != null)
            {
                foreach (TelnoniaCircuit switchCircuit in timeSwitchCircuits)
                {
                    if (switchCircuit.CircuitNumber == circuit.CircuitNumber)
                        return switchCircuit;
                }
            }
            return circuit;
        }

        /// <summary>
        /// The zone's own circuit with the same number as the given one, or the given one.
        /// </summary>
        private TelnoniaCircuit ZoneCircuit(TelnoniaCircuit circuit)
        {
            foreach (TelnoniaCircuit zoneCircuit in controlContent.Circuits)
            {
                if (zoneCircuit.CircuitNumber == circuit.CircuitNumber)
                    return zoneCircuit;
            }
            return circuit;
        }

        private void BuildCircuits()
        {
            circuitsList = new List<CircuitControl>();
            spCircuits.Children.Clear();
            if (controlContent.Circuits == null)
                return;

            foreach (TelnoniaCircuit circuit in controlContent.Circuits)
                AddCircuitRow(circuit);
        }

        /// <summary>
        /// Adds a row for the circuit when it is in use, wired to this zone's events.
        /// </summary>
        private void AddCircuitRow(TelnoniaCircuit zoneCircuit)
        {
            TelnoniaCircuit circuit = SwitchCircuit(zoneCircuit);
            if (!circuit.IsInUse)
                return;

            CircuitControl row = new CircuitControl(isWeekViewChild);
            row.ControlContent = circuit;
            row.Zone = this;
            row.ShowConfirmation += new EventHandler(circuit_ShowConfirmation);
            row.OnTimeShiftConfirm += new EventHandler(circuit_OnTimeShiftConfirm);
            row.OnSizeChanged += new EventHandler(circuit_OnSizeChanged);
            row.OnDoubleClick += new EventHandler(circuit_OnDoubleClick);
            row.OnTimeShiftStart += new EventHandler(circuit_OnTimeShiftStart);
            row.OnTimeShiftEnd += new EventHandler(circuit_OnTimeShiftEnd);
            row.OnEventEdit += new EventHandler(circuit_OnEventEdit);
            row.OnError += new EventHandler(circuit_OnError);

            circuitsList.Add(row);
            spCircuits.Children.Add(row);
        }

        private void ShowCollapsed()
        {
            spCircuits.Visibility = controlContent.IsColapsed ? Visibility.Collapsed : Visibility.Visible;
            btnCollapse.Content = controlContent.IsColapsed ? "+" : "-";
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Circuits added to or taken out of the zone get or lose their row.
        /// </summary>
        private void Circuits_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                BuildCircuits();
                return;
            }

            if (e.OldItems != null)
            {
                foreach (TelnoniaCircuit circuit in e.OldItems)
                {
                    CircuitControl row = circuitsList.Find(c => c.ControlContent.CircuitNumber == circuit.CircuitNumber);
                    if (row != null)
                    {
                        circuitsList.Remove(row);
                        spCircuits.Children.Remove(row);
                    }
                }
            }

            if (e.NewItems != null)
            {
                foreach (TelnoniaCircuit circuit in e.NewItems)
                    AddCircuitRow(circuit);
            }
        }

        private void circuit_OnTimeShiftConfirm(object sender, EventArgs e)
        {
            OnTimeShiftConfirm?.Invoke(sender, e);
        }

        private void btnCollapse_Click(object sender, RoutedEventArgs e)
        {
            controlContent.IsColapsed = !controlContent.IsColapsed;
            ShowCollapsed();
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            OnZoneEdit?.Invoke(this, EventArgs.Empty);
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            OnZoneDelete?.Invoke(this, EventArgs.Empty);
        }

        private void UserControl_DragOver(object sender, DragEventArgs e)
        {
            e.Effects = e.Data.GetDataPresent(typeof(TelnoniaCircuit)) ? DragDropEffects.Copy : DragDropEffects.None;
            e.Handled = true;
        }

        private void UserControl_Drop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(typeof(TelnoniaCircuit)))
                return;

            DraggedCircuit = e.Data.GetData(typeof(TelnoniaCircuit)) as TelnoniaCircuit;
            e.Handled = true;
            OnDragAndDrop?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}

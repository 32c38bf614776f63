/*
 * Holds one circuit's number, slot, pulse settings, name and states, raising PropertyChanged with
 * the property's name whenever the name, in-use flag, state or any of the three selection values
 * is set, so bound views refresh; the numbers, activation mode and pulse time change silently.
 */
using System;
using System.ComponentModel;
using GalbeLor.Basics;
using GalbeLor.Models.Enums;

namespace GalbeLor.Models
{
    /// <summary>
    /// One output circuit of a time switch. SRecord_NumId_ is its slot 0-15 and CircuitNumber the
    /// 1-based number shown to the user. Changes to the states and the name are announced, so
    /// toggles bound to a circuit follow it.
    /// </summary>
    [Serializable]
    public class TelnoniaCircuit : INotifyPropertyChanged
    {
        private string name;
        private bool isInUse;
        private enmEnableDisable state;
        private enmSelection selectionState;
        private enmSelection connectionSelectionState;
        private enmSelection request;

        /// <summary>
        /// The handlers are left out of serialization, so a deserialized circuit starts with none.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public TelnoniaCircuit()
        {
            // A circuit built without a number keeps slot -1 until one is set.
            SRecord_NumId_ = -1;
            Name = string.Empty;
            PulseOn = new TelnoniaTime();
        }

        public TelnoniaCircuit(string name, int circuitNumber) : this()
        {
            Name = name;
            CircuitNumber = circuitNumber;
            // Runs after the parameterless constructor's defaults: circuit 1 goes to slot 0,
            // circuit 16 to slot 15.
            SRecord_NumId_ = circuitNumber - 1;
        }

        public int SRecord_NumId_ { get; set; }
        public int CircuitNumber { get; set; }
        public enmPulse ManualActivationMode { get; set; }
        public TelnoniaTime PulseOn { get; set; }

        public string Name
        {
            get { return name; }
            // The event is raised on every set, even when the value is unchanged.
            set { name = value; OnPropertyChanged("Name"); }
        }
        public bool IsInUse
        {
            get { return isInUse; }
            set { isInUse = value; OnPropertyChanged("IsInUse"); }
        }
        public enmEnableDisable State
        {
            get { return state; }
            set { state = value; OnPropertyChanged("State"); }
        }
        public enmSelection SelectionState
        {
            get { return selectionState; }
            set { selectionState = value; OnPropertyChanged("SelectionState"); }
        }
        public enmSelection ConnectionSelectionState
        {
            get { return connectionSelectionState; }
            set { connectionSelectionState = value; OnPropertyChanged("ConnectionSelectionState"); }
        }
        public enmSelection Request
        {
            get { return request; }
            set { request = value; OnPropertyChanged("Request"); }
        }

        private void OnPropertyChanged(string propertyName)
        {
            // No handler may be attached yet, as during construction or after deserialization, so
            // the event is checked for null before raising.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

using System;
using GalbeLor.Basics;
using GalbeLor.Models.Enums;

namespace GalbeLor.Models
{
    /// <summary>
    /// An external override input of the switch and the circuits and zones it forces.
    /// ExternalOverrideNumber is its 0-based position in the switch's list.
    /// </summary>
    [Serializable]
    public class TelnoniaExternalOverride
    {
        public TelnoniaExternalOverride()
        {
            SRecord_NumId_ = -1;
            Circuits = new CCircuitList();
            Zones = new CZoneList();
            InUse = true;
        }

        public int ExternalOverrideNumber { get; set; }
        public int SRecord_NumId_ { get; set; }
        public enmPulse ActivationMode { get; set; }
        public enmOverrideType OverrideType { get; set; }
        /// <summary>
        /// The pulse length; null for a maintained contact.
        /// </summary>
        public TelnoniaTime PulseOn { get; set; }
        public CCircuitList Circuits { get; set; }
        public CZoneList Zones { get; set; }

        /// <summary>
        /// True when the switch has this override input; the Overrides tab shows only these.
        /// </summary>
        public bool InUse { get; set; }
    }
}

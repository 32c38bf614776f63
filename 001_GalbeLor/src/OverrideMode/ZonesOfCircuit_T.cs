using System.Collections.Generic;

namespace GalbeLor.Models.OverrideMode
{
    /// <summary>
    /// A circuit and the numbers of the enabled zones that hold it.
    /// </summary>
    public class ZonesOfCircuit_T
    {
        public TelnoniaCircuit circuit;
        public List<int> zoneNumbers = new List<int>();

        public ZonesOfCircuit_T(TelnoniaCircuit circuit)
        {
            this.circuit = circuit;
        }
    }
}

/*
 * FixedOn is 0 and is the default; the PulseOn member's Description reads "Pulsed-On".
 */
using System.ComponentModel;

namespace GalbeLor.Models.Enums
{
    public enum enmPulse
    {
        [Description(@"Fixed-On")]
        FixedOn = 0,

        [Description("Pulsed-On")]
        PulseOn
    }
}

/*
 * OnOff (2) stands for either state, as its "On and/or Off" description says.
 */
using System.ComponentModel;

namespace GalbeLor.Models.Enums
{
    public enum enmOnOff
    {
        [Description("On")]
        On = 0,
        [Description("Off")]
        Off,
        [Description("On and/or Off")]
        OnOff
    }
}

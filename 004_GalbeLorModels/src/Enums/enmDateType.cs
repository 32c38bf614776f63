/*
 * Distinguishes a specific calendar date (0, the default) from a relative date.
 */
using System.ComponentModel;

namespace GalbeLor.Models.Enums
{
    public enum enmDateType
    {
        [Description(@"Specific Date")]
        SpecificDate = 0,

        [Description("Relative Date")]
        RelativeDate
    }
}

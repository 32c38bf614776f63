/*
 * Event list filters with display text. None is 0 and is described as "All Events", so a default
 * value is the choice labeled that way. The values run from 0 through 6 in declared order.
 */
using System.ComponentModel;

namespace GalbeLor.Models.Enums
{
    public enum enmEventFilter
    {
        [Description(@"All Events")]
        None = 0,

        [Description(@"Events active during a Holiday")]
        EventActiveDuringHoliday,

        [Description(@"Events during disabled Holidays")]
        EventDuringHolidayDisabled,

        [Description("Regular Events")]
        EventRegular,

        [Description("Disabled Events")]
        EventDisabled,

        [Description("Holidays")]
        Holiday,

        [Description("Astro Events that Lockout")]
        AstroLockout
    }
}

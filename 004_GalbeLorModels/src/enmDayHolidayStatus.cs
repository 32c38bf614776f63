/*
 * NonHoliday is 0, so a default value means a non-holiday day; HolidayDisabled and HolidayEnabled
 * follow as 1 and 2.
 */
namespace GalbeLor.Models
{
    public enum enmDayHolidayStatus
    {
        NonHoliday = 0,
        HolidayDisabled,
        HolidayEnabled
    }
}

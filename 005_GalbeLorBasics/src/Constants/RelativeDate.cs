using System;

namespace GalbeLor.Basics.Constants
{
    public static class RelativeDate
    {
        private static readonly string[] Weeks = { "First", "Second", "Third", "Fourth" };

        /// <summary>
        /// The date at 00:00 of a DST rule in the given year: the first to fourth or the last
        /// Sunday of the rule's month. A week text not listed counts as "First".
        /// </summary>
        public static DateTime GetAbsoluteDate(TelnoniaDate date, int year)
        {
            int month = date.GetMonth();
            if (date.Week == "Last")
            {
                DateTime last = new DateTime(year, month, DateTime.DaysInMonth(year, month));
                return last.AddDays(-(int)last.DayOfWeek);
            }
            DateTime first = new DateTime(year, month, 1);
            first = first.AddDays((7 - (int)first.DayOfWeek) % 7);
            return first.AddDays(7 * Math.Max(0, Array.IndexOf(Weeks, date.Week)));
        }
    }
}

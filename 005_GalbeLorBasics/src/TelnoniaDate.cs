using System;
using System.Text.RegularExpressions;
using GalbeLor.Basics.Constants;

namespace GalbeLor.Basics
{
    /// <summary>
    /// A date as the switch's rules store it. A specific date has Day "1".."31", the English
    /// month name and the year; a relative rule has Day "1st".."Last"/"Each", Week a weekday or
    /// "Day"/"Weekend"/"Weekday"/"Week" and Month a month name, "Month" or "Year"; a DST rule has
    /// Week "First".."Last" and the month.
    /// </summary>
    [Serializable]
    public class TelnoniaDate : IComparable
    {
        public string Day { get; set; }
        public string Week { get; set; }
        public string Month { get; set; }
        public string Year { get; set; }

        public TelnoniaDate()
        {
            Day = "";
            Week = "";
            Month = "";
            Year = "";
        }

        public TelnoniaDate(DateTime date)
        {
            Day = date.Day.ToString();
            Week = "";
            Month = SpecificDate.Month[date.Month - 1];
            Year = date.Year.ToString();
        }

        public TelnoniaDate(string day, string week, string month, string year)
        {
            Day = day;
            Week = week;
            Month = month;
            Year = year;
        }

        /// <summary>
        /// The month number 1-12 of the month name, 0 when it is not a month name.
        /// </summary>
        public int GetMonth()
        {
            return Array.IndexOf(SpecificDate.Month, Month) + 1;
        }

        /// <summary>
        /// The specific date at 00:00, without the leap-day check: 29 February of a common year
        /// gives 1 March. A suffix after the day's digits ("5th") is ignored.
        /// </summary>
        public DateTime GetDate()
        {
            return GetSpecificDate(false, true);
        }

        /// <summary>
        /// The specific date. With checkLeapDate a day the month lacks in that year (29 February
        /// of a common year) becomes the month's last day; without it the date runs on into the
        /// next month. A start date is taken at 00:00, an end date at 23:59:59.
        /// </summary>
        public DateTime GetSpecificDate(bool checkLeapDate, bool isStartDate)
        {
            int year = Convert.ToInt32(Year);
            int month = GetMonth();
            int day = DayNumber();
            DateTime date = checkLeapDate
                ? new DateTime(year, month, Math.Min(day, DateTime.DaysInMonth(year, month)))
                : new DateTime(year, month, 1).AddDays(day - 1);
            return isStartDate ? date : date.AddDays(1).AddSeconds(-1);
        }

        public int CompareTo(object obj)
        {
            return GetDate().CompareTo(((TelnoniaDate)obj).GetDate());
        }

        private int DayNumber()
        {
            return Convert.ToInt32(Regex.Match(Day ?? "", @"\d+").Value);
        }
    }
}

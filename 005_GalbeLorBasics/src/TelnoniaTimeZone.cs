using System;

namespace GalbeLor.Basics
{
    /// <summary>
    /// The switch's time zone, stored by name; TimeZone is its number 1-8 from east to west, as
    /// the solar engine and the switch number them.
    /// </summary>
    [Serializable]
    public class TelnoniaTimeZone
    {
        public static readonly string[] Names = { "Newfoundland Labrador", "Atlantic", "Eastern", "Central", "Mountain", "Pacific", "Alaska", "Hawaii" };

        public string Name { get; set; }

        public TelnoniaTimeZone()
        {
            Name = "Eastern";
        }

        /// <summary>
        /// 1 (Newfoundland Labrador) to 8 (Hawaii), 0 for a name not listed.
        /// </summary>
        public int TimeZone
        {
            get { return Array.IndexOf(Names, Name) + 1; }
        }

        /// <summary>
        /// The standard-time offset from UTC: Newfoundland -3:30, Atlantic -4:00 ... Hawaii -10:00.
        /// </summary>
        public TimeSpan GetUtcOffsetStandardTime()
        {
            return TimeZone == 1 ? new TimeSpan(-3, -30, 0) : TimeSpan.FromHours(-(TimeZone + 2));
        }
    }
}

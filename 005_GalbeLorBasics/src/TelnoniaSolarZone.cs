using System;
using GalbeLor.Basics.Enums;

namespace GalbeLor.Basics
{
    /// <summary>
    /// What the sun times of a switch are calculated from (location, time zone, DST rule,
    /// correction) and the results of the last calculation.
    /// </summary>
    [Serializable]
    public class TelnoniaSolarZone
    {
        public TelnoniaAstroAdjustment AstroAdjustment { get; set; }
        public TelnoniaCustomLocation CustomLocation { get; set; }
        public enmYesNo AutoDST { get; set; }
        public TelnoniaTimeZone CurrentTimeZone { get; set; }
        public TelnoniaDate DSTStartDate { get; set; }
        public TelnoniaDate DSTEndDate { get; set; }
        public enmTimeFormat TimeFormat { get; set; }
        public DateTime Sunrise { get; set; }
        public DateTime Sunset { get; set; }
        public DateTime EarliestSunrise { get; set; }
        public DateTime LatestSunrise { get; set; }
        public DateTime EarliestSunset { get; set; }
        public DateTime LatestSunset { get; set; }
        public bool DirtyFlag { get; set; }

        public TelnoniaSolarZone()
        {
            AstroAdjustment = new TelnoniaAstroAdjustment();
            CustomLocation = new TelnoniaCustomLocation();
            CurrentTimeZone = new TelnoniaTimeZone();
            DSTStartDate = new TelnoniaDate("", "Second", "March", "");
            DSTEndDate = new TelnoniaDate("", "First", "November", "");
            DirtyFlag = true;
        }

        /// <summary>
        /// Sets Sunrise, Sunset, the raw sun times in AstroAdjustment and the year's earliest and
        /// latest times for the given day.
        /// </summary>
        public void CalculateSunriseSunset(DateTime date)
        {
            new SolarEventsCalculation(this, date).UpdateDawnDusk(date);
        }
    }
}

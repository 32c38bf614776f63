/*
 * Derives a location's daily sunrise and sunset and its yearly earliest and latest times through a
 * SolarEventsCalculationEngine, which the constructor builds from the zone's coordinates, DST
 * dates and time zone. The engine and CurrentDate are shared state. UpdateDawnDusk rebuilds the
 * engine when the year changes, stores the date, copies the engine's result into the zone, then
 * refreshes the yearly extremes. The parameterless CalculateLatestEarliest works on the year of
 * the last stored date.
 */
using System;
using System.Globalization;

namespace GalbeLor.Basics
{
   /// <summary>
   /// Writes sunrise, sunset and the year's extreme times into the given TelnoniaSolarZone, which
   /// it keeps and changes in place.
   /// </summary>
   public class SolarEventsCalculation
    {

        private SolarEventsCalculationEngine engine;

        private readonly TelnoniaSolarZone SolarLocation;

        private DateTime CurrentDate;
        
     /// <summary>
     /// Latitude and longitude are parsed as en-US floats, so a comma decimal such as "52,5" throws
     /// FormatException whatever the machine's culture.
     /// </summary>
     public SolarEventsCalculation(TelnoniaSolarZone solarLocation, DateTime currentDate)
       {
            SolarLocation = solarLocation;
            CurrentDate = currentDate;
            // DST start and end are resolved here for currentDate's year; an update in another year
            // builds a new engine for that year.
            engine = new SolarEventsCalculationEngine(double.Parse(solarLocation.CustomLocation.Latitude, NumberStyles.Float, new CultureInfo("en-US")), double.Parse(solarLocation.CustomLocation.Longitude, NumberStyles.Float, new CultureInfo("en-US")), Constants.RelativeDate.GetAbsoluteDate(solarLocation.DSTStartDate, currentDate.Year), Constants.RelativeDate.GetAbsoluteDate(solarLocation.DSTEndDate, currentDate.Year), solarLocation.AutoDST == Enums.enmYesNo.Yes, solarLocation.CurrentTimeZone.TimeZone);
       }

        public void UpdateDawnDusk( DateTime currentDate)
        {
            if (currentDate.Year != CurrentDate.Year)
                engine = new SolarEventsCalculation(SolarLocation, currentDate).engine;
            CurrentDate = currentDate;
            SolarEventsCalculationEngine.CalculateDawnDuskResult result = engine.CalculateDawnDusk(CurrentDate);
            SolarLocation.Sunrise = result.Sunrise;
            // Seconds are dropped and the date comes from CurrentDate, so a sunrise of 06:42:37
            // becomes 06:42 on the requested day.
            SolarLocation.AstroAdjustment.SunRise = new TelnoniaTime(new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day, result.Sunrise.Hour, result.Sunrise.Minute, 0), SolarLocation.TimeFormat);
            SolarLocation.Sunset = result.Sunset;
            SolarLocation.AstroAdjustment.SunSet = new TelnoniaTime(new DateTime(CurrentDate.Year, CurrentDate.Month, CurrentDate.Day, result.Sunset.Hour, result.Sunset.Minute, 0), SolarLocation.TimeFormat);
            CalculateLatestEarliest(CurrentDate);
        }

        public void CalculateLatestEarliest()
        {
            SolarEventsCalculationEngine.CalculateLatestEarliestResult result = engine.CalculateLatestEarliest(CurrentDate.Year);
            SolarLocation.EarliestSunset = result.EarliestSunset;
            SolarLocation.LatestSunset = result.LatestSunset;
            SolarLocation.LatestSunrise = result.LatestSunrise;
            SolarLocation.EarliestSunrise = result.EarliestSunrise;
        }
        /// <summary>
        /// Takes only the year from currentDate and, unlike UpdateDawnDusk, leaves the engine and
        /// CurrentDate unchanged.
        /// </summary>
        public void CalculateLatestEarliest(DateTime currentDate)
        {
            SolarEventsCalculationEngine.CalculateLatestEarliestResult result = engine.CalculateLatestEarliest(currentDate.Year);
            SolarLocation.EarliestSunset = result.EarliestSunset;
            SolarLocation.LatestSunset = result.LatestSunset;
            SolarLocation.LatestSunrise = result.LatestSunrise;
            SolarLocation.EarliestSunrise = result.EarliestSunrise;
        }
   }
  
}

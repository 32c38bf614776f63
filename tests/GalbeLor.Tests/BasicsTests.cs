/*
 * Checks the solar, date and time helpers against known values. A zone set up for New York must
 * give sunrise and sunset near the equinox times. Daylight saving must shift those times by
 * exactly one hour, and the year's extreme times must be recomputed for a later year. Newfoundland
 * must sit half an hour ahead of Atlantic, DST rules must resolve to dates, and the date and time
 * types must split a DateTime into display strings. NewYork builds a fresh zone for each use, so
 * changing one zone never affects another.
 */
using System;
using GalbeLor.Basics;
using GalbeLor.Basics.Constants;
using GalbeLor.Basics.Enums;
using Xunit;

namespace GalbeLor.Tests
{
    public class BasicsTests
    {
        // New York City: 40.71 N, 74.01 W (longitude positive west), Eastern time.
        private static TelnoniaSolarZone NewYork(enmYesNo autoDST)
        {
            // AutoDST decides whether the one-hour shift tested below is applied; Hour24 is the
            // default here and the first test overrides it.
            var zone = new TelnoniaSolarZone { AutoDST = autoDST, TimeFormat = enmTimeFormat.Hour24 };
            zone.CustomLocation.Latitude = "40.71";
            zone.CustomLocation.Longitude = "74.01";
            zone.CurrentTimeZone.Name = "Eastern";
            // The DST rule gives only week and month, leaving day and year empty;
            // RelativeDate.GetAbsoluteDate supplies the year when the rule is resolved, as tested
            // below.
            zone.DSTStartDate = new TelnoniaDate("", "Second", "March", "");
            zone.DSTEndDate = new TelnoniaDate("", "First", "November", "");
            return zone;
        }

        /// <summary>
        /// Math.Abs makes the tolerance symmetric: for an expected 06:59, an actual 06:54 passes
        /// with minutes = 6 because 5 &lt;= 6.
        /// </summary>
        private static void Near(DateTime expected, DateTime actual, int minutes)
        {
            Assert.True(Math.Abs((actual - expected).TotalMinutes) <= minutes, "expected " + expected + ", got " + actual);
        }

        [Fact]
        public void SunriseAndSunsetNearTheEquinoxWithAndWithoutDST()
        {
            // 20 March 2024 in New York: sunrise 06:59 EDT, sunset 19:12 EDT (05:59 and 18:12 EST); the
            // switch's tables give the geometric times, a few minutes inside those.
            var day = new DateTime(2024, 3, 20);
            var dst = NewYork(enmYesNo.Yes);
            // Hour12 makes the adjustment's copies of the sun times use 12-hour strings, so the
            // sunset hour is checked as Hour - 12 with "PM".
            dst.TimeFormat = enmTimeFormat.Hour12;
            // The sunset correction is set before the calculation so the assertion below can show
            // that CalculateSunriseSunset keeps it.
            dst.AstroAdjustment.CorrectionSunSet = "Before (-)";
            dst.AstroAdjustment.AdjustSunSet = "15";
            dst.CalculateSunriseSunset(day);
            Near(new DateTime(2024, 3, 20, 6, 59, 0), dst.Sunrise, 6);
            Near(new DateTime(2024, 3, 20, 19, 12, 0), dst.Sunset, 6);
            // The raw sun times go into the adjustment in the zone's time format; its correction stays.
            Assert.Equal(new[] { dst.Sunrise.Hour.ToString(), (dst.Sunset.Hour - 12).ToString(), "PM", "Before (-)", "15" },
                new[] { dst.AstroAdjustment.SunRise.Hour, dst.AstroAdjustment.SunSet.Hour, dst.AstroAdjustment.SunSet.AM, dst.AstroAdjustment.CorrectionSunSet, dst.AstroAdjustment.AdjustSunSet });

            var standard = NewYork(enmYesNo.No);
            standard.CalculateSunriseSunset(day);
            // Only AutoDST differs between the zones; 20 March 2024 falls after the second Sunday
            // of March (the 10th), so DST is in force.
            Assert.Equal(TimeSpan.FromHours(1), dst.Sunrise - standard.Sunrise);
            Assert.Equal(TimeSpan.FromHours(1), dst.Sunset - standard.Sunset);

            // The year's extremes: the earliest sunrise is in June, the latest sunset in June/July.
            Assert.Equal(2024, dst.EarliestSunrise.Year);
            Assert.Equal(6, dst.EarliestSunrise.Month);
            Assert.InRange(dst.LatestSunset.Month, 6, 7);
            // A new SolarEventsCalculation over the same zone, given 1 January 2025, moves the
            // zone's EarliestSunrise into 2025, so the extremes are written back onto the zone
            // passed in.
            new SolarEventsCalculation(dst, day).CalculateLatestEarliest(new DateTime(2025, 1, 1));
            Assert.Equal(2025, dst.EarliestSunrise.Year);
        }

        [Fact]
        public void NewfoundlandIsHalfAnHourAheadOfAtlantic()
        {
            var atlantic = NewYork(enmYesNo.No);
            atlantic.CurrentTimeZone.Name = "Atlantic";
            var newfoundland = NewYork(enmYesNo.No);
            newfoundland.CurrentTimeZone.Name = "Newfoundland Labrador";
            atlantic.CalculateSunriseSunset(new DateTime(2024, 3, 20));
            newfoundland.CalculateSunriseSunset(new DateTime(2024, 3, 20));
            // Both zones share coordinates, so only the half-hour offset separates them and a
            // one-minute tolerance is enough.
            Near(atlantic.Sunrise.AddMinutes(30), newfoundland.Sunrise, 1);
            // Both parts of the offset are negative to make -3:30; new TimeSpan(-3, 30, 0) would
            // give -2:30.
            Assert.Equal(new TimeSpan(-3, -30, 0), newfoundland.CurrentTimeZone.GetUtcOffsetStandardTime());
            Assert.Equal(TimeSpan.FromHours(-4), atlantic.CurrentTimeZone.GetUtcOffsetStandardTime());
        }

        [Fact]
        public void DstRulesGiveTheNthOrLastSundayAtMidnight()
        {
            var second = new TelnoniaDate("", "Second", "March", "");
            var last = new TelnoniaDate("", "Last", "October", "");
            // 1 March 2024 is a Friday, so the first Sunday is the 3rd and the second the 10th.
            Assert.Equal(new DateTime(2024, 3, 10), RelativeDate.GetAbsoluteDate(second, 2024));
            // March 2026 begins on a Sunday.
            Assert.Equal(new DateTime(2026, 3, 8), RelativeDate.GetAbsoluteDate(second, 2026));
            // 31 October 2024 is a Thursday, so the last Sunday is four days earlier, the 27th.
            Assert.Equal(new DateTime(2024, 10, 27), RelativeDate.GetAbsoluteDate(last, 2024));
            // May 2026 ends on a Sunday.
            Assert.Equal(new DateTime(2026, 5, 31), RelativeDate.GetAbsoluteDate(new TelnoniaDate("", "Last", "May", ""), 2026));
        }

        [Fact]
        public void DateAndTimeFromADateTimeInBothFormats()
        {
            var afternoon = new DateTime(2024, 2, 9, 15, 7, 5);
            var date = new TelnoniaDate(afternoon);
            Assert.Equal("9", date.Day);
            Assert.Equal("February", date.Month);
            Assert.Equal("2024", date.Year);
            Assert.Equal(2, date.GetMonth());
            Assert.Equal(new DateTime(2024, 2, 9), date.GetDate());
            // The day "5th" carries an ordinal suffix and still resolves to the 5th.
            Assert.Equal(new DateTime(2024, 2, 5), new TelnoniaDate("5th", "", "February", "2024").GetDate());

            var t12 = new TelnoniaTime(afternoon, enmTimeFormat.Hour12);
            // 15:07:05 in 12-hour form gives an unpadded hour 3, zero-padded minutes and seconds,
            // and "PM".
            Assert.Equal(new[] { "3", "07", "05", "PM" }, new[] { t12.Hour, t12.Minute, t12.Second, t12.AM });
            var midnight = new TelnoniaTime(new DateTime(2024, 2, 9, 0, 30, 0), enmTimeFormat.Hour12);
            // Hour 0 is shown as 12 AM.
            Assert.Equal(new[] { "12", "AM" }, new[] { midnight.Hour, midnight.AM });
            var t24 = new TelnoniaTime(new DateTime(2024, 2, 9, 9, 7, 5), enmTimeFormat.Hour24);
            // The 24-hour form pads the hour to two digits and leaves AM empty.
            Assert.Equal(new[] { "09", "07", "05", "" }, new[] { t24.Hour, t24.Minute, t24.Second, t24.AM });
        }

        [Fact]
        public void SpecificDateRoundsTheLeapDayOnlyWhenAsked()
        {
            var leapDay = new TelnoniaDate("29", "", "February", "2023");
            // 2023 has no 29 February: a true first argument gives 28 February and a false one
            // gives 1 March, while the second argument picks midnight (true) or 23:59:59 (false).
            Assert.Equal(new DateTime(2023, 2, 28), leapDay.GetSpecificDate(true, true));
            Assert.Equal(new DateTime(2023, 2, 28, 23, 59, 59), leapDay.GetSpecificDate(true, false));
            Assert.Equal(new DateTime(2023, 3, 1), leapDay.GetSpecificDate(false, true));
        }
    }
}

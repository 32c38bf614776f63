using System;
using System.Globalization;
using GalbeLor.Basics.Enums;

namespace GalbeLor.Basics
{
    /// <summary>
    /// A time of day as the switch stores it: hour, minute and second as text, and "AM"/"PM" for
    /// the 12-hour format (empty for 24 hours). Astro events also keep the sun event and the
    /// direction of their offset here.
    /// </summary>
    [Serializable]
    public class TelnoniaTime : ICloneable
    {
        public string Hour { get; set; }
        public string Minute { get; set; }
        public string Second { get; set; }
        public string AM { get; set; }
        public enmAstroTimeType TimeType { get; set; }
        public enmAstroAdjustment Adjustment { get; set; }

        public TelnoniaTime()
        {
            Hour = "0";
            Minute = "0";
            Second = "0";
            AM = "";
        }

        /// <summary>
        /// Hour12 gives the hour without a leading zero and "AM"/"PM"; Hour24 gives "HH" and an
        /// empty AM.
        /// </summary>
        public TelnoniaTime(DateTime time, enmTimeFormat timeFormat)
        {
            if (timeFormat == enmTimeFormat.Hour12)
            {
                Hour = time.ToString(" h", CultureInfo.InvariantCulture).Trim();
                AM = time.ToString("tt", CultureInfo.InvariantCulture);
            }
            else
            {
                Hour = time.ToString("HH", CultureInfo.InvariantCulture);
                AM = "";
            }
            Minute = time.ToString("mm", CultureInfo.InvariantCulture);
            Second = time.ToString("ss", CultureInfo.InvariantCulture);
        }

        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}

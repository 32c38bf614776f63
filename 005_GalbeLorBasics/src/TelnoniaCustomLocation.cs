using System;

namespace GalbeLor.Basics
{
    /// <summary>
    /// The location the sun times are calculated for, latitude and longitude as the text boxes
    /// hold them (en-US decimals), and the time zone as hours west of UTC.
    /// </summary>
    [Serializable]
    public class TelnoniaCustomLocation
    {
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        public int TimeZone { get; set; }

        public TelnoniaCustomLocation()
        {
            Latitude = "0";
            Longitude = "0";
        }
    }
}

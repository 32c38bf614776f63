/*
 * Serializable location record with country, state, quadrant and coordinate strings, plus compass
 * integers, a time zone and a list of state coordinate entries. The parameterless constructor
 * fills in fixed defaults. The three-argument constructor leaves Latitude and Longitude null, and
 * the five-argument one sets all five.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GalbeLor.Models.Structures;

namespace GalbeLor.Models
{
    [Serializable]
    public class TelnoniaLocation
    {
        public TelnoniaLocation()
        {
            //default constructor
            Country = "USA States";
            State = "Alabama";
            Quadrant = "Center";
            Latitude = "32.4";
            Longitude = "86.5";
        }
        public TelnoniaLocation(string country, string state, string quadrant)
        {
            Country = country;
            State = state;
            Quadrant = quadrant;
        }
        public TelnoniaLocation(string country, string state, string quadrant, string latitude, string longitude)
        {
            Country = country;
            State = state;
            Quadrant = quadrant;
            Latitude = latitude;
            Longitude = longitude;
        }
        public string Country { get; set; }
        public string State { get; set; }
        public string Abbr { get; set; }
        public string Quadrant { get; set; }
        public int QuadrantList { get; set; }
        public int N;
        public int S;
        public int E;
        public int W;
        public int TimeZone { get; set; }
        public string Latitude { get; set; }
        public string Longitude { get; set; }
        /// <summary>
        /// Initialised at declaration, so every constructor starts with an empty list rather than
        /// null.
        /// </summary>
        public List<structStateLatLong> stateLongLat = new List<structStateLatLong>();

    }
}

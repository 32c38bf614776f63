/*
 * Holds the working data of one configuration: circuit, zone and holiday lists, the current date,
 * a time format, a selected time switch, sunrise and sunset times and an astronomic display flag.
 * The three lists are created empty on first read, so a reader gets an empty list, never null,
 * even after null has been assigned.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using GalbeLor.Basics.Enums;

namespace GalbeLor.Models.Settings
{
    public class TelnoniaSettings
    {
        private List<TelnoniaCircuit> circuitList;
        private List<TelnoniaZone> zoneList;
        private List<TelnoniaHoliday> holidayList;

        public TelnoniaSettings()
        {
            // Taken from the local clock at construction; a caller or deserializer can overwrite
            // it afterwards.
            CurrentDate = DateTime.Now;
        }
        /// <summary>
        /// TimeFormat, the time switch, Sunrise and Sunset are not initialized here and keep their
        /// type defaults until they are set.
        /// </summary>
        public enmTimeFormat TimeFormat { get; set; }

        public DateTime CurrentDate { get; set; }
        public TelnoniaTimeSwitch CurrentToolBoxTimeSwitch { get; set; }
        public List<TelnoniaCircuit> CircuitList
        {
            get
            {
                if (circuitList == null) circuitList = new List<TelnoniaCircuit>();
                return circuitList;
            }
            set { circuitList = value; }
        }
        public List<TelnoniaZone> ZoneList
        {
            get
            {
                if (zoneList == null) zoneList = new List<TelnoniaZone>();
                return zoneList;
            }
            set { zoneList = value; }
        }
        public List<TelnoniaHoliday> HolidayList
        {
            get
            {
                if (holidayList == null)
                {
                    holidayList = new List<TelnoniaHoliday>();
                }
                return holidayList;
            }
            set { holidayList = value; }
        }
        public DateTime Sunrise { get; set; }
        public DateTime Sunset { get; set; }
        public bool ShowAnnualAstronomic { get; set; }

    }
}

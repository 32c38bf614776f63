using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using GalbeLor.Basics;
using GalbeLor.Basics.Enums;
using GalbeLor.Models.Enums;

namespace GalbeLor.Models
{
    /// <summary>
    /// One time switch: its identity and network settings, clock, DST, location and astro
    /// settings, its 16 circuits, zones, external overrides, and its events and holidays.
    /// </summary>
    [Serializable]
    public class TelnoniaTimeSwitch
    {
        private const int MaxCircuits = 16;

        public TelnoniaTimeSwitch()
        {
            Name = string.Empty;
            Password = string.Empty;
            PasswordED = enmEnableDisable.Disable;
            AstroLockout = enmYesNo.No;
            Date = new TelnoniaDate();
            Time = new TelnoniaTime();
            Location = new TelnoniaLocation();
            // The sun calculation shares the switch's own location, time zone, DST rule and
            // adjustment.
            SolarInfo = new TelnoniaSolarZone();
            DSTStartDate = SolarInfo.DSTStartDate;
            DSTEndDate = SolarInfo.DSTEndDate;
            CurrentTimeZone = SolarInfo.CurrentTimeZone;
            CustomLocation = SolarInfo.CustomLocation;
            AstroAdjustment = SolarInfo.AstroAdjustment;
            IPAddress = "127.0.0.1";
            SubnetMask = "255.255.255.0";
            DefaultGateway = "127.0.0.1";
            Port = "52300";
            StaggerTime = "1 sec";
            FWRVersion = string.Empty;
            sysinfo = string.Empty;
            SavedFilePath = string.Empty;
            Circuits = new CCircuitList();
            for (int number = 1; number <= MaxCircuits; number++)
                Circuits.Add(new TelnoniaCircuit("CIRCUIT " + number, number));
            Zones = new CZoneList();
            ExternalOverrides = new CExternalOverrideList();
            EventHolidayList = new CEventHolidayList();
            EventList = new CEventList();
            EventHList = new CHolidayList();
            SelectedCircuits = new List<string>();
        }

        public string Name { get; set; }
        /// <summary>
        /// The switch's password, asked for at its keypad and on an Ethernet connection.
        /// </summary>
        public string Password { get; set; }
        public enmEnableDisable PasswordED { get; set; }
        public enmTimeFormat TimeFormat { get; set; }
        public enmYesNo AutoDST { get; set; }
        public enmYesNo AstroLockout { get; set; }
        public enmAstroLocationType AstroLocationType { get; set; }
        public TelnoniaDate Date { get; set; }
        public TelnoniaTime Time { get; set; }
        public TelnoniaDate DSTStartDate { get; set; }
        public TelnoniaDate DSTEndDate { get; set; }
        public TelnoniaTimeZone CurrentTimeZone { get; set; }
        public TelnoniaLocation Location { get; set; }
        public TelnoniaCustomLocation CustomLocation { get; set; }
        public TelnoniaAstroAdjustment AstroAdjustment { get; set; }
        public string IPAddress { get; set; }
        public string SubnetMask { get; set; }
        public string DefaultGateway { get; set; }
        public string Port { get; set; }
        /// <summary>
        /// The text of an output stagger choice; its first word is the number the switch stores.
        /// </summary>
        public string StaggerTime { get; set; }
        public string FWRVersion { get; set; }
        /// <summary>
        /// The tail of the memory image (event log, reset log, program control) as hex text,
        /// kept from the last read so a write puts it back.
        /// </summary>
        public string sysinfo { get; set; }
        public bool SendDateTime { get; set; }
        public bool AutoUpdate { get; set; }
        public bool VersionChecked { get; set; }
        public bool DayView_DirtyBit { get; set; }
        public string SavedFilePath { get; set; }
        /// <summary>
        /// Names of the circuits the month view shows.
        /// </summary>
        public List<string> SelectedCircuits { get; set; }
        public CCircuitList Circuits { get; set; }
        public CZoneList Zones { get; set; }
        public CExternalOverrideList ExternalOverrides { get; set; }
        /// <summary>
        /// Saved through EventList and EventHList, which the environment is split into and
        /// rebuilt from.
        /// </summary>
        public CEventList EventList { get; set; }
        public CHolidayList EventHList { get; set; }

        [XmlIgnore]
        public CEventHolidayList EventHolidayList { get; set; }
        [XmlIgnore]
        public TelnoniaSolarZone SolarInfo { get; set; }
        /// <summary>
        /// The Ethernet command running for this switch, if any.
        /// </summary>
        [XmlIgnore]
        public object Command { get; set; }

        public int InUseCircuitCount
        {
            get { return Circuits.Count(c => c.IsInUse); }
        }

        public TimeSpan GlobalAstroOffsetSunrise
        {
            get { return TelnoniaEvent.CorrectionOffset(AstroAdjustment.CorrectionSunRise, AstroAdjustment.AdjustSunRise); }
        }

        public TimeSpan GlobalAstroOffsetSunset
        {
            get { return TelnoniaEvent.CorrectionOffset(AstroAdjustment.CorrectionSunSet, AstroAdjustment.AdjustSunSet); }
        }

        public TimeSpan GetGlobalAstroOffsetSunrise()
        {
            return GlobalAstroOffsetSunrise;
        }

        public TimeSpan GetGlobalAstroOffsetSunset()
        {
            return GlobalAstroOffsetSunset;
        }

        /// <summary>
        /// The events in record-number order, the order the switch's memory holds them in.
        /// </summary>
        public CEventList GetAllEvents()
        {
            CEventList events = EventHolidayList.FindAllTelnoniaEvents();
            events.Sort((a, b) => a.SRecord_NumId_.CompareTo(b.SRecord_NumId_));
            return events;
        }

        public CHolidayList GetAllHolidays()
        {
            return EventHolidayList.FindAllTelnoniaHolidays();
        }

        /// <summary>
        /// The events with an occurrence in the named month of their expanded year.
        /// </summary>
        public List<TelnoniaEvent> GetEventsByMonth(string month)
        {
            int monthNumber = Array.IndexOf(Basics.Constants.SpecificDate.Month, month) + 1;
            return GetAllEvents().FindAll(e => e.StartTime.Exists(d => d.Month == monthNumber));
        }
    }
}

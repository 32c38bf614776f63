/*
 * Decodes a time switch's memory image, held as a hex string with two characters per byte, into a
 * new TelnoniaTimeSwitch. ReadSrecFromFile checks each S-record line and copies its S3 data over a
 * blank image, then hands that image to FromBody. FromBody cuts the image into fixed-size records
 * for the system, circuit, override, zone, event and holiday tables and passes each record to a
 * Read method. The Read methods decode fields at TelnoniaSRecord offsets through the shared Byte,
 * Number, Text and Bits helpers, which count offsets in hex characters, not bytes. The records
 * name circuits, zones and holidays by number, so placeholder objects are built that
 * RelinkReferences later replaces.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GalbeLor.Basics;
using GalbeLor.Basics.Constants;
using GalbeLor.Basics.Enums;
using GalbeLor.Models;
using GalbeLor.Models.Constants;
using GalbeLor.Models.Enums;

namespace GalbeLor.BL
{
    /// <summary>
    /// Reads a time switch back from its memory image: the inverse of SrecWriter.GenerateSrecBody.
    /// Offsets come from TelnoniaSRecord and every value is decoded the way SrecWriter encodes it.
    /// </summary>
    public static class SrecReader
    {
        /// <summary>
        /// Lookup tables indexed by a stored byte; Item turns an index outside a table into an
        /// empty string instead of throwing.
        /// </summary>
        private static readonly string[] Countries = { "Canada", "Mexico", "USA States", "USA Territories" };
        private static readonly string[] Quadrants = { "Center", "South East", "South", "South West", "East", "West", "North East", "North", "North West" };
        private static readonly string[] Weeks = { "First", "Second", "Third", "Fourth", "Last" };
        private static readonly string[] DayTypes = { "Day", "Weekend", "Weekday", "Week", "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };

        /// <summary>
        /// Reads an .nvd file. Each line must be an S3 data record, or an S0, S5-S9 record that
        /// carries no memory, whose count matches its length and whose data lies in the image;
        /// with verifyChecksums its checksum must match too. The S3 data fills the image over the
        /// blank one. A line that breaks a rule, or a file without S3 records, throws a
        /// FormatException.
        /// </summary>
        public static TelnoniaTimeSwitch ReadSrecFromFile(string filePath, bool verifyChecksums)
        {
            // Addresses that no S3 record covers keep the blank image's content.
            char[] body = SrecWriter.BlankSrec.ToCharArray();
            bool hasData = false;
            foreach (string fileLine in File.ReadLines(filePath))
            {
                string line = fileLine.Trim();
                if (line.Length == 0) continue;
                // The count byte (characters 2-3) counts the bytes after it (address, data and
                // checksum), so a line is 4 + 2 × count characters long: count 0x15 = 21 gives 46.
                // The length test comes first, so Byte never reads past a short line.
                if (line.Length < 6 || line[0] != 'S' || "0356789".IndexOf(line[1]) < 0 || line.Length != 4 + 2 * Byte(line, 2))
                    throw new FormatException("Not an S-record: " + line);
                // The checksum is computed over count, address and data, that is, everything
                // between the type and the last two characters, and compared case-insensitively.
                if (verifyChecksums && !string.Equals(SrecWriter.GetCheckSum(line.Substring(2, line.Length - 4)), line.Substring(line.Length - 2), StringComparison.OrdinalIgnoreCase))
                    throw new FormatException("Wrong checksum: " + line);
                // Only S3 records carry memory; the other accepted types are checked above and
                // then skipped.
                if (line[1] != '3') continue;

                // An S3 line has 14 characters of overhead (type 2, count 2, address 8, checksum
                // 2), so a 46-character line holds 32 data characters, 16 bytes. A count below 5
                // makes this negative.
                int dataLength = line.Length - 14;
                // The record holds a byte address; doubling it gives the character offset in the
                // hex image, so address 0x100 lands at character 512.
                long address = Convert.ToInt64(line.Substring(4, 8), 16) * 2;
                if (dataLength < 0 || address + dataLength > body.Length)
                    throw new FormatException("Outside the memory image: " + line);
                // The hex text is copied as it stands, and a later record overwrites an earlier
                // one at the same addresses.
                line.CopyTo(12, body, (int)address, dataLength);
                hasData = true;
            }
            // A file of only header or termination records would otherwise yield the blank image.
            if (!hasData)
                throw new FormatException("No S3 records in " + filePath);
            return FromBody(new string(body));
        }

        /// <summary>
        /// Decodes a whole memory image (524288 hex characters) into a new time switch. Events,
        /// zones and overrides refer to the switch's own circuits, zones and holidays, and the
        /// event log and program control at the end of the image are kept in sysinfo.
        /// </summary>
        public static TelnoniaTimeSwitch FromBody(string body)
        {
            // Every record offset below assumes the full image length, so a shorter body would
            // fail partway through Substring.
            if (body == null || body.Length != SrecWriter.BlankSrec.Length)
                throw new FormatException("A memory image has " + SrecWriter.BlankSrec.Length + " hex characters");

            TelnoniaTimeSwitch ts = new TelnoniaTimeSwitch();
            // The image stores no year, so every decoded date is given the current year.
            string year = DateTime.Today.Year.ToString();
            ReadSystem(Record(body, TelnoniaSRecord.AddressOfSystemEEPROM1, TelnoniaSRecord.SizeOfSystem, 0), ts);

            // Circuits are numbered from 1, so slot 0 becomes circuit 1.
            for (int slot = 0; slot < 16; slot++)
                ts.Circuits.Add(ReadCircuit(Record(body, TelnoniaSRecord.AddressOfCircuitsEEPROM1, TelnoniaSRecord.SizeOfCircuit, slot), slot));
            // All 8 override slots are read, and the loop below marks the trailing ones as unused.
            for (int slot = 0; slot < 8; slot++)
                ts.ExternalOverrides.Add(ReadExternalOverride(Record(body, TelnoniaSRecord.AddressOfExtInOverridesEEPROM1, TelnoniaSRecord.SizeOfExtInOverride, slot), slot));
            // With up to 2 circuits in use the switch has 2 override inputs, else 8 (as SetCircuitsInUse sizes the list).
            foreach (TelnoniaExternalOverride externalOverride in ts.ExternalOverrides.Skip(ts.InUseCircuitCount <= 2 ? 2 : 8))
                externalOverride.InUse = false;
            for (int slot = 0; slot < 16; slot++)
            {
                // Unused slots give null and are skipped, so a list position need not match its
                // slot; SRecord_NumId_ keeps the slot.
                TelnoniaZone zone = ReadZone(Record(body, TelnoniaSRecord.AddressOfZonesEEPROM1, TelnoniaSRecord.SizeOfZone, slot), slot);
                if (zone != null) ts.Zones.Add(zone);
            }

            List<TelnoniaEvent> events = new List<TelnoniaEvent>();
            // The 4000 event slots span two memory areas: slots 0-2239 come from the first table,
            // and slot 2240 on restarts at record 0 of the second. Slot 3999 is record 1759 there.
            for (int slot = 0; slot < 4000; slot++)
            {
                string record = slot < 2240
                    ? Record(body, TelnoniaSRecord.AddressOfEventsEEPROM1, TelnoniaSRecord.SizeOfEvent, slot)
                    : Record(body, TelnoniaSRecord.AddressOfEventsEEPROM2, TelnoniaSRecord.SizeOfEvent, slot - 2240);
                TelnoniaEvent telnoniaEvent = ReadEvent(record, slot, ts.TimeFormat, year);
                if (telnoniaEvent != null) events.Add(telnoniaEvent);
            }
            List<TelnoniaHoliday> holidays = new List<TelnoniaHoliday>();
            for (int slot = 0; slot < 99; slot++)
            {
                TelnoniaHoliday holiday = ReadHoliday(Record(body, TelnoniaSRecord.AddressOfHolidaysEEPROM1, TelnoniaSRecord.SizeOfHoliday, slot), slot, year);
                if (holiday != null) holidays.Add(holiday);
            }
            // Events come first in EventHolidayList, then holidays.
            ts.EventHolidayList.AddRange(events);
            ts.EventHolidayList.AddRange(holidays);

            // The records name circuits, zones and holidays by number; point them at the switch's own.
            DataManager.RelinkReferences(ts);
            // DuringHoliday is derived from whether the holiday bitmap had any bit set.
            foreach (TelnoniaEvent telnoniaEvent in events)
                telnoniaEvent.DuringHoliday = telnoniaEvent.Holidays.Count > 0 ? enmYesNo.Yes : enmYesNo.No;

            // Everything from the log area to the end of the image is kept as sysinfo, which
            // NVDEventLoader.LoadNVDEventLog16List splits into log records.
            ts.sysinfo = body.Substring((int)TelnoniaSRecord.AddressOfLogEEPROM2);
            return ts;
        }

        private static void ReadSystem(string record, TelnoniaTimeSwitch ts)
        {
            ts.Name = Text(record, TelnoniaSRecord.RAddressOfSystem_Name, TelnoniaSRecord.SizeOfSystem_Name);
            // Only a stored 1 enables the password; any other value disables it.
            ts.PasswordED = Byte(record, TelnoniaSRecord.RAddressOfSystem_Password_Enabled) == 1 ? enmEnableDisable.Enable : enmEnableDisable.Disable;
            ts.Password = Text(record, TelnoniaSRecord.RAddressOfSystem_Password, TelnoniaSRecord.SizeOfSystem_Password);
            // The chained assignment gives the switch and its SolarInfo the same format: 0 means
            // 12-hour and any other value 24-hour.
            ts.TimeFormat = ts.SolarInfo.TimeFormat = Byte(record, TelnoniaSRecord.RAddressOfSystem_TimeFormatDisplay) == 0 ? enmTimeFormat.Hour12 : enmTimeFormat.Hour24;
            ts.AutoDST = ts.SolarInfo.AutoDST = Byte(record, TelnoniaSRecord.RAddressOfSystem_DST_Enabled) == 1 ? enmYesNo.Yes : enmYesNo.No;
            int timeZone = Byte(record, TelnoniaSRecord.RAddressOfSystem_timeZone);
            // Time zones are stored from 1; 0 or a value beyond the name table leaves the current
            // name unchanged.
            if (timeZone >= 1 && timeZone <= TelnoniaTimeZone.Names.Length)
                ts.CurrentTimeZone.Name = TelnoniaTimeZone.Names[timeZone - 1];

            ReadDSTDate(record, TelnoniaSRecord.RAddressOfSystem_DSTStart_, ts.DSTStartDate);
            ReadDSTDate(record, TelnoniaSRecord.RAddressOfSystem_DSTEnd_, ts.DSTEndDate);

            // Times are seconds after midnight, added to DateTime.MinValue so only the time of day
            // matters: 23400 gives 06:30.
            ts.AstroAdjustment.SunRise = new TelnoniaTime(DateTime.MinValue.AddSeconds(Number(record, TelnoniaSRecord.RAddressOfSystem_AstroDawn, 4)), enmTimeFormat.Hour24);
            ts.AstroAdjustment.SunSet = new TelnoniaTime(DateTime.MinValue.AddSeconds(Number(record, TelnoniaSRecord.RAddressOfSystem_AstroDusk, 4)), enmTimeFormat.Hour24);
            // Offsets are signed bytes: 0xF6 reads as -10, giving "Before (-)" with adjustment
            // "10"; 0 gives "---".
            int dawnOffset = (sbyte)Byte(record, TelnoniaSRecord.RAddressOfSystem_AstroDawnOfs);
            int duskOffset = (sbyte)Byte(record, TelnoniaSRecord.RAddressOfSystem_AstroDuskOfs);
            ts.AstroAdjustment.CorrectionSunRise = dawnOffset > 0 ? "After (+)" : dawnOffset < 0 ? "Before (-)" : "---";
            ts.AstroAdjustment.AdjustSunRise = Math.Abs(dawnOffset).ToString();
            ts.AstroAdjustment.CorrectionSunSet = duskOffset > 0 ? "After (+)" : duskOffset < 0 ? "Before (-)" : "---";
            ts.AstroAdjustment.AdjustSunSet = Math.Abs(duskOffset).ToString();

            // Only a stored 1 selects a custom latitude and longitude; any other value selects an
            // astro zone.
            ts.AstroLocationType = Byte(record, TelnoniaSRecord.RAddressOfSystem_AstroCustomLL) == 1 ? enmAstroLocationType.CustomLL : enmAstroLocationType.AstroZone;
            ts.CustomLocation.Latitude = Degrees(record, TelnoniaSRecord.RAddressOfSystem_AstroLatx10);
            ts.CustomLocation.Longitude = Degrees(record, TelnoniaSRecord.RAddressOfSystem_AstroLongx10);
            uint location = TelnoniaSRecord.RAddressOfSystem_AstroLocation_;
            int stateCode = Byte(record, location + TelnoniaSRecord.RDSAddressOf_AstroState);
            // There is no reverse table, so each known state is encoded with
            // SrecWriter.LocationToHex and its state byte (characters 2-3) is compared with the
            // stored code. The first match in USA, territory, Canada, Mexico order wins, and no
            // match gives an empty state.
            string state = States.USAStates.Concat(States.USATerritoriesStates).Concat(States.CanadaStates).Concat(States.MexicoStates)
                .FirstOrDefault(s => SrecWriter.LocationToHex(new TelnoniaLocation("", s, "")).Substring(2, 2) == SrecWriter.IntegerToHex(stateCode));
            // Country and quadrant are indexes into the tables above, and the location reuses the
            // custom latitude and longitude read just before.
            ts.Location = new TelnoniaLocation(Item(Countries, Byte(record, location + TelnoniaSRecord.RDSAddressOf_AstroCountry)), state ?? string.Empty,
                Item(Quadrants, Byte(record, location + TelnoniaSRecord.RDSAddressOf_AstroQuadrant)), ts.CustomLocation.Latitude, ts.CustomLocation.Longitude);

            // Each address is four consecutive bytes joined with dots, first byte first.
            ts.IPAddress = Address(record, TelnoniaSRecord.RAddressOfSystem_IP_Address);
            ts.SubnetMask = Address(record, TelnoniaSRecord.RAddressOfSystem_IP_Mask);
            ts.DefaultGateway = Address(record, TelnoniaSRecord.RAddressOfSystem_IP_Gateway);
            // The stagger byte is a count of seconds, kept as text with " sec".
            ts.StaggerTime = Byte(record, TelnoniaSRecord.RAddressOfSystem_StaggerTime) + " sec";
            ts.AstroLockout = Byte(record, TelnoniaSRecord.RAddressOfSystem_AstroLockout) == 1 ? enmYesNo.Yes : enmYesNo.No;
        }

        /// <summary>
        /// Fills the DST date in place: the switch shares it with SolarInfo.
        /// </summary>
        private static void ReadDSTDate(string record, uint at, TelnoniaDate date)
        {
            // The week byte indexes Weeks from 0, so 4 gives "Last".
            date.Month = MonthText(Byte(record, at + TelnoniaSRecord.RDSAddressOf_DSTDateMonth));
            date.Week = Item(Weeks, Byte(record, at + TelnoniaSRecord.RDSAddressOf_DSTDateWeekOfMonth));
        }

        private static TelnoniaCircuit ReadCircuit(string record, int slot)
        {
            int flags = Byte(record, TelnoniaSRecord.RAddressOfCircuit_Flags);
            uint activation = TelnoniaSRecord.RAddressOfCircuit_ActivationSetting_;
            TelnoniaCircuit circuit = new TelnoniaCircuit(Text(record, TelnoniaSRecord.RAddressOfCircuit_Name, TelnoniaSRecord.SizeOfCircuit_Name), slot + 1);
            // Flag bit 0 marks the circuit in use and bit 1 enables it.
            circuit.IsInUse = (flags & 1) != 0;
            circuit.State = (flags & 2) != 0 ? enmEnableDisable.Enable : enmEnableDisable.Disable;
            // Mode 2 is pulse and any other value fixed; the pulse length is read in either case.
            circuit.ManualActivationMode = Byte(record, activation) == 2 ? enmPulse.PulseOn : enmPulse.FixedOn;
            circuit.PulseOn = Duration(record, activation);
            return circuit;
        }

        private static TelnoniaExternalOverride ReadExternalOverride(string record, int slot)
        {
            uint activation = TelnoniaSRecord.RAddressOfExtInOverride_ActivationSetting_;
            int mode = Byte(record, activation);
            // Overrides keep their slot number from 0, unlike circuits.
            TelnoniaExternalOverride externalOverride = new TelnoniaExternalOverride { ExternalOverrideNumber = slot, SRecord_NumId_ = slot };
            // The low two bits hold the activation mode and bits 4-5 the override type, so 0x12
            // gives a momentary pulse override.
            externalOverride.ActivationMode = (mode & 0x03) == 0x02 ? enmPulse.PulseOn : enmPulse.FixedOn;
            externalOverride.OverrideType = (mode & 0x30) == 0x10 ? enmOverrideType.Momentary : enmOverrideType.Maintained;
            // Outside pulse mode the stored duration is not read, and PulseOn keeps its default.
            if (externalOverride.ActivationMode == enmPulse.PulseOn)
                externalOverride.PulseOn = Duration(record, activation);
            // Circuit bit k becomes a nameless placeholder for circuit k + 1, while zones are
            // named by their bit number from 0; RelinkReferences resolves both.
            foreach (int bit in Bits(Number(record, TelnoniaSRecord.RAddressOfExtInOverride_Circuits, 2)))
                externalOverride.Circuits.Add(new TelnoniaCircuit(string.Empty, bit + 1));
            foreach (int bit in Bits(Number(record, TelnoniaSRecord.RAddressOfExtInOverride_Zones, 2)))
                externalOverride.Zones.Add(new TelnoniaZone { SRecord_NumId_ = bit });
            return externalOverride;
        }

        private static TelnoniaZone ReadZone(string record, int slot)
        {
            int flags = Byte(record, TelnoniaSRecord.RAddressOfZone_Flags);
            // Flag bit 0 clear marks an empty slot.
            if ((flags & 1) == 0) return null;
            TelnoniaZone zone = new TelnoniaZone { SRecord_NumId_ = slot, ZoneNumber = slot, Circuits = new CCircuitList() };
            zone.Name = Text(record, TelnoniaSRecord.RAddressOfZone_Name, TelnoniaSRecord.SizeOfZone_Name);
            zone.Mode = (flags & 2) != 0 ? enmEnableDisable.Enable : enmEnableDisable.Disable;
            foreach (int bit in Bits(Number(record, TelnoniaSRecord.RAddressOfZone_Circuits, 2)))
                zone.Circuits.Add(new TelnoniaCircuit(string.Empty, bit + 1));
            return zone;
        }

        private static TelnoniaEvent ReadEvent(string record, int slot, enmTimeFormat timeFormat, string year)
        {
            int flags = Byte(record, TelnoniaSRecord.RAddressOfEvent_Flags);
            if ((flags & 1) == 0) return null;
            TelnoniaEvent telnoniaEvent = new TelnoniaEvent { SRecord_NumId_ = slot };
            telnoniaEvent.Name = Text(record, TelnoniaSRecord.RAddressOfEvent_Name, TelnoniaSRecord.SizeOfEvent_Name);
            // Flag bits: 0x02 enabled, 0x04 switches on, 0x08 clock time (else astronomic), 0x10
            // specific date (else relative).
            telnoniaEvent.EventState = (flags & 0x02) != 0 ? enmEnableDisable.Enable : enmEnableDisable.Disable;
            telnoniaEvent.CircuitBehavior = (flags & 0x04) != 0 ? enmOnOff.On : enmOnOff.Off;
            telnoniaEvent.TimeType = (flags & 0x08) != 0 ? enmTimeType.ChronoTime : enmTimeType.AstronomicTime;
            telnoniaEvent.DateType = (flags & 0x10) != 0 ? enmDateType.SpecificDate : enmDateType.RelativeDate;

            if (telnoniaEvent.TimeType == enmTimeType.ChronoTime)
            {
                // The fixed time is seconds after midnight, as in ReadSystem, shown in the
                // switch's time format.
                telnoniaEvent.Time = new TelnoniaTime(DateTime.MinValue.AddSeconds(Number(record, TelnoniaSRecord.RAddressOfEvent_FixedTime, 4)), timeFormat);
                // Clock minutes are kept as the event editor's time box shows them (":MM").
                telnoniaEvent.Time.Minute = ":" + telnoniaEvent.Time.Minute;
            }
            else
            {
                // The astro offset is a signed byte of minutes; type byte 1 means sunset and any
                // other value sunrise.
                int offset = (sbyte)Byte(record, TelnoniaSRecord.RAddressOfEvent_AstroOfsMins);
                telnoniaEvent.Time.TimeType = Byte(record, TelnoniaSRecord.RAddressOfEvent_AstroType) == 1 ? enmAstroTimeType.Sunset : enmAstroTimeType.Sunrise;
                telnoniaEvent.Time.Adjustment = offset > 0 ? enmAstroAdjustment.After : offset < 0 ? enmAstroAdjustment.Before : enmAstroAdjustment.None;
                telnoniaEvent.Time.Minute = Math.Abs(offset).ToString();
            }

            // The same 0x10 flag that set DateType chooses which date layout to decode.
            telnoniaEvent.Date = telnoniaEvent.DateType == enmDateType.SpecificDate
                ? ReadSpecificDate(record, TelnoniaSRecord.RAddressOfEvent_SpecificDate_, year)
                : ReadRelativeDate(record, TelnoniaSRecord.RAddressOfEvent_RelativeDate_, year);

            // Holiday id k is bit k of the bitmap; only 99 holidays exist.
            for (int id = 0; id < 99; id++)
                if ((Byte(record, TelnoniaSRecord.RAddressOfEvent_Holidays + (uint)(id / 8) * 2) & (1 << (id % 8))) != 0)
                    telnoniaEvent.Holidays.Add(new TelnoniaHoliday { SRecord_NumId_ = id });
            // Event circuits and zones are placeholders like those of overrides, numbered the same
            // way.
            foreach (int bit in Bits(Number(record, TelnoniaSRecord.RAddressOfEvent_Circuits, 2)))
                telnoniaEvent.Circuits.Add(new TelnoniaCircuit(string.Empty, bit + 1));
            foreach (int bit in Bits(Number(record, TelnoniaSRecord.RAddressOfEvent_Zones, 2)))
                telnoniaEvent.Zones.Add(new TelnoniaZone { SRecord_NumId_ = bit });

            uint activation = TelnoniaSRecord.RAddressOfEvent_ActivationSetting_;
            telnoniaEvent.Pulse = Byte(record, activation) == 2 ? enmPulse.PulseOn : enmPulse.FixedOn;
            // The duration is read whether or not the event pulses.
            telnoniaEvent.CircuitBehaviorTime = Duration(record, activation);
            // The pulse's minutes and seconds too, as its time boxes show them (":MM", ":SS").
            telnoniaEvent.CircuitBehaviorTime.Minute = Convert.ToInt32(telnoniaEvent.CircuitBehaviorTime.Minute).ToString(":00");
            telnoniaEvent.CircuitBehaviorTime.Second = Convert.ToInt32(telnoniaEvent.CircuitBehaviorTime.Second).ToString(":00");
            return telnoniaEvent;
        }

        private static TelnoniaHoliday ReadHoliday(string record, int slot, string year)
        {
            int flags = Byte(record, TelnoniaSRecord.RAddressOfHoliday_Flags);
            if ((flags & 1) == 0) return null;
            string name = Text(record, TelnoniaSRecord.RAddressOfHoliday_Name, TelnoniaSRecord.SizeOfHoliday_Name);
            TelnoniaHoliday holiday;
            // Flag 0x10 marks a start and end date range; without it the holiday is a relative
            // date with a length in days.
            if ((flags & 0x10) != 0)
                holiday = new TelnoniaHoliday(name, ReadSpecificDate(record, TelnoniaSRecord.RAddressOfHoliday_SpecificDateStart_, year),
                    ReadSpecificDate(record, TelnoniaSRecord.RAddressOfHoliday_SpecificDateEnd_, year));
            else
            {
                // The length becomes text: 0 gives an empty string, 1 "1 day" and 5 "5 days".
                int length = Number(record, TelnoniaSRecord.RAddressOfHoliday_RelativeDate_ + TelnoniaSRecord.RDSAddressOf_RelativeDateLen, 2);
                holiday = new TelnoniaHoliday(name, ReadRelativeDate(record, TelnoniaSRecord.RAddressOfHoliday_RelativeDate_, year),
                    length == 0 ? string.Empty : length == 1 ? "1 day" : length + " days");
            }
            holiday.SRecord_NumId_ = slot;
            holiday.HolidayState = (flags & 2) != 0 ? enmEnableDisable.Enable : enmEnableDisable.Disable;
            return holiday;
        }

        /// <summary>
        /// Month and day of a specific date, in the given year (the image holds no year).
        /// </summary>
        private static TelnoniaDate ReadSpecificDate(string record, uint at, string year)
        {
            // A specific date has no day type, so that part is an empty string.
            return new TelnoniaDate(Byte(record, at + TelnoniaSRecord.RDSAddressOf_SpecificDateDOM).ToString(), string.Empty,
                MonthText(Byte(record, at + TelnoniaSRecord.RDSAddressOf_SpecificDateMonth)), year);
        }

        /// <summary>
        /// A relative date: day 0 is "Each", 367 "Last", others the ordinal ("2nd"); the day type
        /// and the month ("Year", a month name or "Month") as SrecWriter numbers them.
        /// </summary>
        private static TelnoniaDate ReadRelativeDate(string record, uint at, string year)
        {
            int day = Number(record, at + TelnoniaSRecord.RDSAddressOf_RelativeDateNum, 2);
            // Days whose tens digit is 1 always take "th", so 11-13 and 112 do; otherwise the last
            // digit decides: 21 gives "21st" and 22 "22nd".
            string dayText = day == 0 ? "Each" : day == 367 ? "Last"
                : day + ((day % 100) / 10 == 1 ? "th" : day % 10 == 1 ? "st" : day % 10 == 2 ? "nd" : day % 10 == 3 ? "rd" : "th");
            return new TelnoniaDate(dayText, Item(DayTypes, Byte(record, at + TelnoniaSRecord.RDSAddressOf_RelativeDateIntraMonth)),
                MonthText(Byte(record, at + TelnoniaSRecord.RDSAddressOf_RelativeDateMonth)), year);
        }

        private static string MonthText(int month)
        {
            // 0 and 13 are the "Year" and "Month" markers; 1-12 index the month names and any
            // other value gives an empty string.
            if (month == 0) return "Year";
            if (month == 13) return "Month";
            return Item(SpecificDate.Month, month - 1);
        }

        /// <summary>
        /// The pulse length (hour, minute, second bytes) after the mode byte of an activation setting.
        /// </summary>
        private static TelnoniaTime Duration(string record, uint activation)
        {
            // The duration's hour, minute and second bytes sit at fixed offsets inside the
            // activation setting.
            uint at = activation + TelnoniaSRecord.RDSAddressOf_PulseDuration;
            return new TelnoniaTime
            {
                Hour = Byte(record, at + TelnoniaSRecord.RDSAddressOf_PulseDurationHr).ToString(),
                Minute = Byte(record, at + TelnoniaSRecord.RDSAddressOf_PulseDurationMin).ToString(),
                Second = Byte(record, at + TelnoniaSRecord.RDSAddressOf_PulseDurationSec).ToString()
            };
        }

        private static string Degrees(string record, uint at)
        {
            // A signed 16-bit value in tenths of a degree: 427 gives "42.7", and 0xFC55 reads as
            // -939 and gives "-93.9". The invariant culture keeps the dot as separator.
            return ((short)Number(record, at, 2) / 10.0).ToString("0.0", CultureInfo.InvariantCulture);
        }

        private static string Address(string record, uint at)
        {
            // Bytes sit two characters apart in the hex string, hence the step of i × 2.
            return string.Join(".", Enumerable.Range(0, 4).Select(i => Byte(record, at + (uint)i * 2)));
        }

        private static string Item(string[] items, int index)
        {
            return index >= 0 && index < items.Length ? items[index] : string.Empty;
        }

        private static string Record(string body, uint address, uint size, int slot)
        {
            // Slot n starts n record sizes after the table's start, all in hex characters.
            return body.Substring((int)(address + size * (uint)slot), (int)size);
        }

        internal static int Byte(string hex, uint at)
        {
            // One byte is two hex characters starting at character offset at; a character that is
            // not hex throws FormatException.
            return Convert.ToInt32(hex.Substring((int)at, 2), 16);
        }

        /// <summary>
        /// An unsigned little-endian number of the given byte count.
        /// </summary>
        internal static int Number(string hex, uint at, int bytes)
        {
            // The hex text is reversed byte by byte before parsing, so "E803" reads as 0x03E8,
            // which is 1000.
            return (int)Convert.ToUInt32(SrecWriter.StringByteReflect(hex.Substring((int)at, 2 * bytes)), 16);
        }

        /// <summary>
        /// ASCII text of at most length hex characters, ending at the first NUL.
        /// </summary>
        internal static string Text(string hex, uint at, uint length)
        {
            StringBuilder text = new StringBuilder();
            // The offset advances two characters per byte and length counts characters, so a
            // length of 32 gives at most 16 letters.
            for (uint i = 0; i < length && Byte(hex, at + i) != 0; i += 2)
                text.Append((char)Byte(hex, at + i));
            return text.ToString();
        }

        /// <summary>
        /// The numbers of the set bits of a 16-bit mask, lowest first.
        /// </summary>
        internal static IEnumerable<int> Bits(int mask)
        {
            // Only bits 0-15 are tested: mask 0x0005 gives 0 and 2, which callers turn into
            // circuits 1 and 3.
            return Enumerable.Range(0, 16).Where(bit => (mask & (1 << bit)) != 0);
        }
    }
}

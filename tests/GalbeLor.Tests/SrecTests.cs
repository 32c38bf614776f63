/*
 * Tests the NVD memory image. SrecWriter turns a TelnoniaTimeSwitch into S3 records, SrecReader
 * rebuilds a switch from them, and TelnoniaSRecord gives field offsets into the hex body text. The
 * round-trip test fills in settings, circuits, a zone, holidays, events and external overrides. It
 * then writes a file, checks each line's length byte, address and checksum, and reads it back.
 * After the read it checks that the links between events, zones, circuits and holidays point at
 * the newly read objects. The other tests work on the body string through GenerateSrecBody and
 * FromBody, covering field widths, name cutting, malformed lines and the NVDEventLoader log
 * records kept in sysinfo.
 */
using System;
using System.IO;
using System.Linq;
using GalbeLor.BL;
using GalbeLor.Basics;
using GalbeLor.Basics.Enums;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using Xunit;

namespace GalbeLor.Tests
{
    public class SrecTests
    {
        private static TelnoniaTimeSwitch Switch(DateTime date)
        {
            // Only Date is set; every other field keeps its constructor default.
            return new TelnoniaTimeSwitch { Date = new TelnoniaDate(date) };
        }

        private static string Write(TelnoniaTimeSwitch ts)
        {
            // A Guid in the name keeps temporary files from different tests from colliding.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".nvd");
            SrecWriter.WriteSrecToFile(ts, path);
            return path;
        }

        private static string Time(TelnoniaTime time)
        {
            // Joins hour, minute and second with spaces; a time with only Minute "2" and Second
            // "30" set reads back as "0 2 30".
            return string.Join(" ", time.Hour, time.Minute, time.Second);
        }

        [Fact]
        public void ASwitchWrittenToAnNvdFileReadsBackOntoItsOwnObjects()
        {
            var ts = Switch(new DateTime(2024, 7, 1));
            ts.Name = "Plant 7";
            ts.Password = "1234";
            ts.PasswordED = enmEnableDisable.Enable;
            ts.TimeFormat = enmTimeFormat.Hour12;
            ts.DSTEndDate.Week = "Last";
            ts.DSTEndDate.Month = "October";
            ts.CurrentTimeZone.Name = "Pacific";
            ts.Location = new TelnoniaLocation("USA States", "Ohio", "North East");
            ts.AstroLocationType = enmAstroLocationType.CustomLL;
            ts.CustomLocation.Latitude = "40.5";
            ts.CustomLocation.Longitude = "-82.3";
            ts.AstroAdjustment.SunRise = new TelnoniaTime { Hour = "6", Minute = "30", AM = "AM" };
            ts.AstroAdjustment.SunSet = new TelnoniaTime { Hour = "7", Minute = "45", AM = "PM" };
            ts.AstroAdjustment.CorrectionSunRise = "Before (-)";
            ts.AstroAdjustment.AdjustSunRise = "15";
            ts.AstroAdjustment.CorrectionSunSet = "After (+)";
            ts.AstroAdjustment.AdjustSunSet = "20";
            ts.IPAddress = "127.0.0.5";
            ts.SubnetMask = "255.255.0.0";
            ts.StaggerTime = "5 sec";
            ts.AstroLockout = enmYesNo.Yes;
            // 64000 '0' characters plus 1024 'A' characters make 65024 characters, and the whole
            // string is compared after the read.
            ts.sysinfo = new string('0', 64000) + new string('A', 1024);
            ts.Circuits[0].Name = "Lights";
            ts.Circuits[0].IsInUse = true;
            ts.Circuits[2].Name = "Pump";
            ts.Circuits[2].IsInUse = true;
            ts.Circuits[2].State = enmEnableDisable.Disable;
            ts.Circuits[2].ManualActivationMode = enmPulse.PulseOn;
            ts.Circuits[2].PulseOn = new TelnoniaTime { Minute = "2", Second = "30" };
            var yard = new TelnoniaZone { Name = "Yard", Circuits = new CCircuitList { ts.Circuits[0], ts.Circuits[2] } };
            ts.Zones.Add(yard);
            var xmas = new TelnoniaHoliday("Xmas", new TelnoniaDate("24", "", "December", "2024"), new TelnoniaDate("26", "", "December", "2024"));
            // A relative-date holiday with a length of "1 day", written in the disabled state.
            var labor = new TelnoniaHoliday("Labor", new TelnoniaDate("1st", "Monday", "September", "2024"), "1 day") { HolidayState = enmEnableDisable.Disable };
            var open = new TelnoniaEvent { Name = "Open", Date = new TelnoniaDate("15", "", "March", "2024"), Time = new TelnoniaTime { Hour = "1", Minute = "30", AM = "PM" } };
            open.Circuits.Add(ts.Circuits[0]);
            open.Zones.Add(yard);
            // An astronomic event on a relative date: sunset with a 30-minute Before adjustment,
            // circuit behaviour Off with a pulse, tied to the Xmas holiday.
            var dusk = new TelnoniaEvent { Name = "Dusk", TimeType = enmTimeType.AstronomicTime, DateType = enmDateType.RelativeDate, EventState = enmEnableDisable.Disable,
                CircuitBehavior = enmOnOff.Off, Pulse = enmPulse.PulseOn, Date = new TelnoniaDate("Last", "Friday", "Month", ""), CircuitBehaviorTime = new TelnoniaTime { Hour = "1", Minute = "15" } };
            dusk.Time = new TelnoniaTime { TimeType = enmAstroTimeType.Sunset, Adjustment = enmAstroAdjustment.Before, Minute = "30" };
            dusk.Circuits.Add(ts.Circuits[2]);
            dusk.Holidays.Add(xmas);
            foreach (TelnoniaEventHoliday item in new TelnoniaEventHoliday[] { xmas, labor, open, dusk })
                ts.EventHolidayList.Add(item);
            var pulse = new TelnoniaExternalOverride { ExternalOverrideNumber = 0, ActivationMode = enmPulse.PulseOn, OverrideType = enmOverrideType.Maintained, PulseOn = new TelnoniaTime { Minute = "5" } };
            pulse.Circuits.Add(ts.Circuits[2]);
            pulse.Zones.Add(yard);
            // Only the number is set here; it reads back as FixedOn and Momentary with a null
            // PulseOn.
            var fixedOn = new TelnoniaExternalOverride { ExternalOverrideNumber = 1 };
            fixedOn.Circuits.Add(ts.Circuits[0]);
            ts.ExternalOverrides.Add(pulse);
            ts.ExternalOverrides.Add(fixedOn);

            string path = Write(ts);
            string[] lines = File.ReadAllLines(path);
            // 8192 lines of 32 data bytes each make 262144 bytes in the image.
            Assert.Equal(8192, lines.Length);
            for (int i = 0; i < lines.Length; i++)
            {
                // The 76 hex digits after "S3" are 38 bytes: one count byte, four address bytes,
                // 32 data bytes and one checksum byte.
                Assert.Matches("^S3[0-9A-F]{76}$", lines[i]);
                byte[] bytes = Enumerable.Range(0, 38).Select(b => Convert.ToByte(lines[i].Substring(2 + 2 * b, 2), 16)).ToArray();
                // 0x25 = 37 = 4 address bytes + 32 data bytes + 1 checksum byte.
                Assert.Equal(0x25, bytes[0]);
                Assert.Equal(i * 32, (bytes[1] << 24) | (bytes[2] << 16) | (bytes[3] << 8) | bytes[4]);
                // All 38 bytes, checksum included, sum to 0xFF mod 256, so the checksum is the
                // ones' complement of the sum of the other bytes.
                Assert.Equal(0xFF, bytes.Sum(b => b) & 0xFF);
            }

            TelnoniaTimeSwitch read = SrecReader.ReadSrecFromFile(path, true);
            File.Delete(path);
            Assert.Equal(new[] { "Plant 7", "1234", "Pacific", "Last October", "USA States/Ohio/North East", "40.5 -82.3", "127.0.0.5 255.255.0.0 127.0.0.1", "5 sec", "06:30 19:45", "Before (-) 15 After (+) 20" },
                new[] { read.Name, read.Password, read.CurrentTimeZone.Name, read.DSTEndDate.Week + " " + read.DSTEndDate.Month, read.Location.Country + "/" + read.Location.State + "/" + read.Location.Quadrant,
                    read.CustomLocation.Latitude + " " + read.CustomLocation.Longitude, read.IPAddress + " " + read.SubnetMask + " " + read.DefaultGateway, read.StaggerTime,
                    read.AstroAdjustment.SunRise.Hour + ":" + read.AstroAdjustment.SunRise.Minute + " " + read.AstroAdjustment.SunSet.Hour + ":" + read.AstroAdjustment.SunSet.Minute,
                    string.Join(" ", read.AstroAdjustment.CorrectionSunRise, read.AstroAdjustment.AdjustSunRise, read.AstroAdjustment.CorrectionSunSet, read.AstroAdjustment.AdjustSunSet) });
            Assert.Equal(new object[] { enmEnableDisable.Enable, enmTimeFormat.Hour12, enmYesNo.Yes, enmAstroLocationType.CustomLL, enmYesNo.Yes },
                new object[] { read.PasswordED, read.TimeFormat, read.AutoDST, read.AstroLocationType, read.AstroLockout });
            Assert.Equal(ts.sysinfo, read.sysinfo);

            // All 16 circuits come back; the untouched circuit at index 1 gets the default name
            // "CIRCUIT 2".
            Assert.Equal(16, read.Circuits.Count);
            Assert.Equal(new[] { "Lights", "CIRCUIT 2", "Pump" }, read.Circuits.Take(3).Select(c => c.Name));
            Assert.Equal(new[] { true, false, true }, read.Circuits.Take(3).Select(c => c.IsInUse));
            Assert.Equal(enmEnableDisable.Disable, read.Circuits[2].State);
            Assert.Equal(enmPulse.PulseOn, read.Circuits[2].ManualActivationMode);
            Assert.Equal("0 2 30", Time(read.Circuits[2].PulseOn));
            TelnoniaZone readYard = Assert.Single(read.Zones);
            Assert.Equal("Yard", readYard.Name);
            // The zone's circuits are the read switch's own circuit objects, not copies.
            Assert.Equal(new[] { read.Circuits[0], read.Circuits[2] }, readYard.Circuits);

            CHolidayList holidays = read.GetAllHolidays();
            Assert.Equal(new[] { "Xmas 24 December 26 December Enable", "Labor 1st Monday September 1 day Disable" }, holidays.Select(h => h.DateType == enmDateType.SpecificDate
                ? string.Join(" ", h.Name, h.StartDate.Day, h.StartDate.Month, h.EndDate.Day, h.EndDate.Month, h.HolidayState)
                : string.Join(" ", h.Name, h.StartDate.Day, h.StartDate.Week, h.StartDate.Month, h.Length, h.HolidayState)));

            CEventList events = read.GetAllEvents();
            Assert.Equal(new[] { "Open 15 March 1 :30 00 PM Enable On FixedOn", "Dusk Last Friday Month Sunset Before 30 Disable Off PulseOn 1 :15 :00" }, new[]
            {
                string.Join(" ", events[0].Name, events[0].Date.Day, events[0].Date.Month, Time(events[0].Time), events[0].Time.AM, events[0].EventState, events[0].CircuitBehavior, events[0].Pulse),
                string.Join(" ", events[1].Name, events[1].Date.Day, events[1].Date.Week, events[1].Date.Month, events[1].Time.TimeType, events[1].Time.Adjustment, events[1].Time.Minute,
                    events[1].EventState, events[1].CircuitBehavior, events[1].Pulse, Time(events[1].CircuitBehaviorTime))
            });
            Assert.Equal(new[] { enmTimeType.ChronoTime, enmTimeType.AstronomicTime }, events.Select(e => e.TimeType).ToArray());
            Assert.Same(read.Circuits[0], Assert.Single(events[0].Circuits));
            Assert.Same(readYard, Assert.Single(events[0].Zones));
            Assert.Same(read.Circuits[2], Assert.Single(events[1].Circuits));
            Assert.Same(holidays[0], Assert.Single(events[1].Holidays));
            Assert.Equal(new[] { enmYesNo.No, enmYesNo.Yes }, events.Select(e => e.DuringHoliday).ToArray());

            // Eight override slots come back although only two were added; the unused ones report
            // InUse false.
            Assert.Equal(8, read.ExternalOverrides.Count);
            TelnoniaExternalOverride readPulse = read.ExternalOverrides[0], readFixed = read.ExternalOverrides[1];
            Assert.Equal(new object[] { enmPulse.PulseOn, enmOverrideType.Maintained, "0 5 0", enmPulse.FixedOn, enmOverrideType.Momentary, null },
                new object[] { readPulse.ActivationMode, readPulse.OverrideType, Time(readPulse.PulseOn), readFixed.ActivationMode, readFixed.OverrideType, readFixed.PulseOn });
            Assert.Same(read.Circuits[2], Assert.Single(readPulse.Circuits));
            Assert.Same(readYard, Assert.Single(readPulse.Zones));
            Assert.Same(read.Circuits[0], Assert.Single(readFixed.Circuits));
            Assert.False(read.ExternalOverrides[2].InUse);
        }

        [Fact]
        public void ABodyGeneratedWithoutAFileUsesItsOwnSwitchsYearAndLocation()
        {
            // A 2020 switch is written first, so the body below shows that the earlier write's
            // year and location do not carry over.
            File.Delete(Write(Switch(new DateTime(2020, 1, 1))));
            var summer = Switch(new DateTime(2031, 7, 1));
            summer.Location = new TelnoniaLocation("Canada", "NFLND Labrador", "Center");

            string body = SrecWriter.GenerateSrecBody(summer);

            // The offset is a position in the hex text; "01" is the DST-active byte for a July
            // 2031 date.
            Assert.Equal("01", body.Substring((int)(TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_DST_Active), 2));
            Assert.Equal("NFLND Labrador", SrecReader.FromBody(body).Location.State);
        }

        [Fact]
        public void NamesLongerThanTheirFieldsAreCutToElevenCharacters()
        {
            var ts = Switch(new DateTime(2024, 7, 1));
            // A 12-character password is cut to its first 11 characters, as the names below are.
            ts.Password = "LETMEIN12345";
            ts.IPAddress = "10.1.2.3";
            ts.Zones.Add(new TelnoniaZone { Name = "Floodlights at the gate", Circuits = new CCircuitList() });
            ts.EventHolidayList.Add(new TelnoniaEvent { Name = "Floodlights on", Date = new TelnoniaDate("15", "", "March", "2024"), Time = new TelnoniaTime { Hour = "6", Minute = "30", AM = "PM" } });
            ts.EventHolidayList.Add(new TelnoniaHoliday("Independence Day of the USA", new TelnoniaDate("4", "", "July", "2024"), new TelnoniaDate("4", "", "July", "2024")));

            string body = SrecWriter.GenerateSrecBody(ts);
            TelnoniaTimeSwitch read = SrecReader.FromBody(body);

            Assert.Equal(new[] { "LETMEIN1234", "10.1.2.3", "Floodlights", "Floodlights", "Independenc" },
                new[] { read.Password, read.IPAddress, read.Zones.Single().Name, read.GetAllEvents().Single().Name, read.GetAllHolidays().Single().Name });
            // The first event's astro bytes stay blank: a clock event does not write them.
            Assert.Equal("0000", body.Substring((int)TelnoniaSRecord.RAddressOfEvent_AstroType, 4));
            // A character above U+00FF takes more than two hex digits; the field keeps its size.
            ts.Zones[0].Name = "\u0141azienka";
            // Only the length is checked: the body keeps the same size when a name contains a
            // character outside Latin-1.
            Assert.Equal(body.Length, SrecWriter.GenerateSrecBody(ts).Length);
        }

        [Fact]
        public void TheLayoutPassesItsSelfTestAndPlacesTheStaggerTime()
        {
            Assert.True(TelnoniaSRecord.TestSizesAndAddresses());
            var ts = Switch(new DateTime(2024, 7, 1));
            ts.StaggerTime = "5 sec";
            ts.AstroLockout = enmYesNo.Yes;
            // "5 sec" is stored as the byte 05 at the stagger-time offset in the body text.
            Assert.Equal("05", SrecWriter.GenerateSrecBody(ts).Substring(TelnoniaSRecord.AddressOfStaggerTime, 2));
        }

        [Fact]
        public void AMalformedNvdLineIsRefused()
        {
            string path = Write(Switch(new DateTime(2024, 1, 1)));
            string[] lines = File.ReadAllLines(path);
            // The last two hex digits, the checksum, are replaced with a value sure to differ, so
            // the line fails its checksum.
            lines[100] = lines[100].Substring(0, 76) + (lines[100].EndsWith("00") ? "01" : "00");
            File.WriteAllLines(path, lines);

            Assert.Throws<FormatException>(() => SrecReader.ReadSrecFromFile(path, true));

            // Cutting the line to 74 characters drops a whole byte, and the reader refuses it even
            // when the second argument is false.
            lines[100] = lines[100].Substring(0, 74);
            File.WriteAllLines(path, lines);
            Assert.Throws<FormatException>(() => SrecReader.ReadSrecFromFile(path, false));
            File.Delete(path);
        }

        [Fact]
        public void TheEventLogListsTheStoredRecordsOfSysinfo()
        {
            // Each record is 64 hex digits, which is 32 bytes; the expected output shows this one
            // decoding to index 0, PUMP, event 3, circuits 1,3, zone 2 and source 1.
            string pump = "01" + "50554D50" + new string('0', 14) + "0300" + "0500" + "00000000" + "0200" + "0100" + "D8BD0000" + "0C1F18" + "00";
            string bell = "03" + "42454C4C" + new string('0', 14) + "0700" + "0200" + "00000000" + "0000" + "0000" + "10000000" + "010118" + "00";
            // Four all-zero records follow the first one, so the second record has index 5; the
            // F-filled rest pads the text to 65024 characters and adds no entries.
            string sysinfo = pump + new string('0', 4 * 64) + bell + new string('F', 65024 - 6 * 64);

            var log = NVDEventLoader.LoadNVDEventLog16List(sysinfo);

            Assert.Equal(new[] { "0 12/31/24 13:30:00 PUMP 3 1,3 2 1", "5 01/01/24 00:00:16 BELL 7 2  0" },
                log.Select(e => string.Join(" ", e.Index, e.Date, e.Time, e.EventName, e.EventNumber, e.Circuits, e.Zones, e.Source)));
            // Empty sysinfo text gives an empty list, not an exception.
            Assert.Empty(NVDEventLoader.LoadNVDEventLog16List(""));
        }
    }
}

/*
 * Builds fixed-length hex strings for one event, circuit, external override, zone or holiday
 * record of an S-record programming file. Each Code method starts from a static template of hex
 * digits and overwrites fields at fixed character offsets with Remove/Insert, two hex characters
 * per byte. Multi-byte numbers are formatted most significant byte first and then passed through
 * StringByteReflect, so they land low byte first in the record. Text fields from the model, such
 * as month, day, week names and time parts, become numbers through the String...ToInt and DV_
 * helpers. Strings are immutable, so the templates are never changed and each call starts from the
 * same blank record.
 */
using GalbeLor.Models;
using System;
using System.Text;

namespace GalbeLor.BL
{
    /// <summary>
    /// Takes a set of database objects and writes them into the Telnonia Edit 
    /// circuit programmer string file representation - SREC file.
    /// All parameters required by equipment should be provided by the database
    /// - i.e. unavailable hardware variables should not be specified.
    /// </summary>
    public static partial class SrecWriter
    {/*** ALL DATA BI-ENDIAN ENCODED IN THIS CODE, AFTER ROM'D BACK TO FRONT IS HARD CODED AS AN ARRAY OF
         7 CIRCUITS, 7 CIRCUIT SETTINGS, 23 EVENTS, 23 EVENT SETTINGS, ETC., ETC. AS HEX STRINGS ***/
        private static string BlankEvent =
            "0000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000100000000";
        /// <summary>
        /// Template for the 12-byte external override record. CodeExternalOverride writes
        /// characters 0-3, 12-17, and 18-23 for pulses only, so characters 4-11 always stay zero.
        /// </summary>
        private static string BlankExternalOverride =
            "000000000000000000000000"; //PX11026 20

        /// <summary>
        /// SRecWriter Methodology
        /// </summary>
        /// <remarks>
        /// In general all data from spreadsheet/database is read by calls to the database, reformated
        /// and a string is built up which when writen to file is converted to an SRECord file. The record
        /// string is composed of a starting command word + command dependent data stream + checksum byte
        /// pairs (S2xxxxxxxxxxxxxxxxxxxxsscc). The number bytes (xx) = sss between the start of the string
        /// and until the beginning checksum byte pairs (cc).
        /// </remarks>
        private static string CodeEvent(TelnoniaEvent telnoniaEvent)
        {
            // The event record is 112 hex characters (56 bytes), which the assert further down
            // checks. Field offsets used below: flags at 0, name at 2, astronomic time at 24,
            // local time at 28, specific date at 36, relative date at 42, holidays at 54, circuit
            // mask at 86, zone mask at 98, pulse at 102.
            string dataEncoded = SrecWriter.BlankEvent;
            // Index 0 of flagBits is the most significant bit and index 7 the least. Bit 0 starts
            // set, so the flag byte is never zero. Example: enabled, On, ChronoTime, SpecificDate
            // gives "00011111", which is 0x1F.
            string flagBits = "00000001";

            //Set event type properties
            if (telnoniaEvent.EventState == Models.Enums.enmEnableDisable.Enable)
            {
                flagBits = flagBits.Remove(6, 1).Insert(6, "1");
            }

            if (telnoniaEvent.CircuitBehavior == Models.Enums.enmOnOff.On)
            {
                flagBits = flagBits.Remove(5, 1).Insert(5, "1");
            }

            if (telnoniaEvent.TimeType == Models.Enums.enmTimeType.ChronoTime)
            {
                flagBits = flagBits.Remove(4, 1).Insert(4, "1");
            }

            // Exactly one of the two date bits is set. SpecificDate gives 0x10, and every other
            // date type gives 0x20, so a relative-date event with no other flags set encodes as
            // 0x21.
            if (telnoniaEvent.DateType == Models.Enums.enmDateType.SpecificDate)
            {
                flagBits = flagBits.Remove(3, 1).Insert(3, "1");
            }
            else
            {
                flagBits = flagBits.Remove(2, 1).Insert(2, "1");
            }

            // The flag byte overwrites the first two characters of the template.
            dataEncoded = dataEncoded.Remove(0, 2).Insert(0, BinaryToHex2Digits(flagBits));
            
            // Each name character becomes two hex digits written from position 2. The name is
            // padded or cut to 11 characters, so it ends before the time field at position 24.
            dataEncoded = dataEncoded.Remove(2, 22).Insert(2, NameToHex(telnoniaEvent.Name, 11));

            //Set time parameters
            
            if (telnoniaEvent.TimeType == Models.Enums.enmTimeType.AstronomicTime)// Astro
            {
                // Astronomic events use two bytes: the base at 24 (01 for sunset, 00 otherwise)
                // and a signed minute offset at 26. The local-time seconds field at 28 keeps its
                // template zeros.
                if (telnoniaEvent.Time.TimeType == Basics.Enums.enmAstroTimeType.Sunset)
                {
                    dataEncoded = dataEncoded.Remove(24, 2).Insert(24, "01");
                }
                else
                {
                    dataEncoded = dataEncoded.Remove(24, 2).Insert(24, "00");
                }
                if (telnoniaEvent.Time.Adjustment == Basics.Enums.enmAstroAdjustment.After)
                {
                    // The minute string must parse as an integer. Values from 0 to 255 give
                    // exactly two digits, so the record length stays fixed.
                    dataEncoded = dataEncoded.Remove(26, 2).Insert(26, SrecWriter.DecimalToHex(telnoniaEvent.Time.Minute));
                }
                else if (telnoniaEvent.Time.Adjustment == Basics.Enums.enmAstroAdjustment.Before)
                {
                    int minutes = Math.Abs(Convert.ToInt16(telnoniaEvent.Time.Minute));
                    // A "before" offset is stored as a two's-complement byte. For 15 minutes, 256
                    // - 15 = 241, which gives "F1". Math.Abs makes "-15" and "15" encode the same
                    // way. For 0, IntegerToHex masks 256 down to "00".
                    dataEncoded = dataEncoded.Remove(26, 2).Insert(26, SrecWriter.IntegerToHex(256 - minutes));
                }
                else
                {
                    dataEncoded = dataEncoded.Remove(26, 2).Insert(26, "00");
                }
            }
            else // Local Time
            {
                // DV_Minute turns an empty minute into "0" and removes colons before the parse.
                int minute = Convert.ToInt16(SrecWriter.DV_Minute(telnoniaEvent.Time.Minute));

                //convert hour from 12 to 24 based then convert to seconds
                int hourInt;
                // Converts a 12-hour clock to 24-hour: 3 PM becomes 15, 12 PM stays 12, 12 AM
                // becomes 0. Any AM value other than "PM", or "AM" with 12, keeps the hour
                // unchanged.
                if (telnoniaEvent.Time.AM == "PM")
                    if (Convert.ToInt16(telnoniaEvent.Time.Hour) != 12)
                        hourInt = Convert.ToInt16(telnoniaEvent.Time.Hour) + 12;
                    else
                        hourInt = Convert.ToInt16(telnoniaEvent.Time.Hour);
                else
                    if (telnoniaEvent.Time.AM == "AM" & Convert.ToInt16(telnoniaEvent.Time.Hour) == 12)
                        hourInt = 0;
                    else
                        hourInt = Convert.ToInt16(telnoniaEvent.Time.Hour);

                // The time is stored as seconds since midnight in four bytes, low byte first.
                // Example: 3:30 PM gives 15*3600 + 30*60 = 55800 = 0x0000D9F8, written as
                // "F8D90000".
                dataEncoded = dataEncoded.Remove(28, 8).Insert(28, SrecWriter.StringByteReflect(SrecWriter.IntegerToHex(Convert.ToInt16(hourInt) * 3600 + minute * 60, 8)));
            }

            //Set date parameters
            if (telnoniaEvent.DateType == Models.Enums.enmDateType.SpecificDate)
            {
                // A specific date fills three single bytes (month at 36, day at 38, day type at
                // 40) and leaves the relative-date fields at 42-53 as zeros. The day type is
                // always 0.
                int monthInt = SrecWriter.StringMonthToInt(telnoniaEvent.Date.Month);
                int dayInt = SrecWriter.StringDayToInt(telnoniaEvent.Date.Day);
                int dayTypeInt = 0; // Day, Weekend, etc.
                dataEncoded = dataEncoded.Remove(36,2).Insert(36, SrecWriter.IntegerToHex(monthInt));
                dataEncoded = dataEncoded.Remove(38, 2).Insert(38, SrecWriter.IntegerToHex(dayInt));
                dataEncoded = dataEncoded.Remove(40, 2).Insert(40, SrecWriter.IntegerToHex(dayTypeInt));
            }
            else
            {
                int dayInt = 0; // Day of Month - 1=First, ... 0=Each, 367=Last
                // "Each" and "Last" are matched exactly here. Any other text goes through
                // StringDayToInt, which turns "1st" into 1.
                if (telnoniaEvent.Date.Day == "Each")
                {
                    dayInt = 0;
                }
                else if (telnoniaEvent.Date.Day == "Last")
                {
                    dayInt = 367;
                }
                else
                {
                    dayInt = SrecWriter.StringDayToInt(telnoniaEvent.Date.Day);
                }
                int dayTypeInt = SrecWriter.StringDayTypeToInt(telnoniaEvent.Date.Week); // Day, Weekend, Monday, Tuesday, etc.
                int monthInt = SrecWriter.StringMonthToInt(telnoniaEvent.Date.Month);
                int weekTypeInt = 1;
                // The day is a 16-bit value stored low byte first. Example: 367 is 0x016F, written
                // as "6F01". Day type goes to 46 and month to 48.
                dataEncoded = dataEncoded.Remove(42, 4).Insert(42, SrecWriter.StringByteReflect(SrecWriter.IntegerToHex(dayInt, 4)));
                dataEncoded = dataEncoded.Remove(46, 2).Insert(46, SrecWriter.IntegerToHex(dayTypeInt));
                dataEncoded = dataEncoded.Remove(48, 2).Insert(48, SrecWriter.IntegerToHex(monthInt));
                // The week type is always 1 and is written as the two bytes "0100".
                dataEncoded = dataEncoded.Remove(50, 4).Insert(50, SrecWriter.StringByteReflect(SrecWriter.IntegerToHex(weekTypeInt, 4)));
            }

            //Set holiday selections from most significant bit of 32 bits from most significant byte of the 4 byte word corresponding to holiday
            string holidayList = "00000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";

            // Each holiday's SRecord_NumId_ counts bits from the right end of the 104-bit list, so
            // id 0 sets the last character. Ids must fall between 0 and 103, or Remove throws. A
            // duplicate id only sets the same bit again.
            if (telnoniaEvent.Holidays.Count != 0)
            {
                foreach (TelnoniaHoliday holiday in telnoniaEvent.Holidays)
                {
                    int bitIndex = holiday.SRecord_NumId_;
                    holidayList = holidayList.Remove(holidayList.Length - 1 - bitIndex, 1).Insert(holidayList.Length - 1 - bitIndex, "1");
                }
            }

            // 104 bits make 13 bytes, which is 26 hex characters (positions 54-79).
            int holidayHexInt = holidayList.Length / 8;
            string holidayHex = "";
            for (int i = 0; i < holidayHexInt; i++)
            {
                // Chunks are read left to right and each is prepended, so the rightmost chunk
                // (bits 0-7) becomes the first byte, giving a 13-byte low-byte-first value.
                // Example: holiday id 0 gives "01" followed by 24 zeros.
                holidayHex = SrecWriter.BinaryToHex(holidayList.Substring(i * 8, 8), false) + holidayHex;
            }
            dataEncoded = dataEncoded.Remove(54, holidayHexInt * 2).Insert(54, holidayHex);

            // Both checks run only in debug builds and confirm that no field write changed the
            // string lengths.
            System.Diagnostics.Debug.Assert(holidayList.Length == 104, "CODING TEST: string length violation");
            System.Diagnostics.Debug.Assert(dataEncoded.Length == 112, "CODING TEST: string length violation");

            //PX10948 START
            string circuitList = "0000000000000000";
            // CircuitNumber runs from 1 to 16 and maps to bits 0 to 15. Example: circuits 1 and 3
            // give binary ...0101 = 0x0005, which is written as "0500". A number outside 1-16
            // makes Remove throw.
            if (telnoniaEvent.Circuits.Count != 0)
            {
                foreach (TelnoniaCircuit circuit in telnoniaEvent.Circuits)
                {
                    int bitIndex = circuit.CircuitNumber - 1;
                    circuitList = circuitList.Remove(circuitList.Length - 1 - bitIndex, 1).Insert(circuitList.Length - 1 - bitIndex, "1");
                }
            }
            dataEncoded = dataEncoded.Remove(86, 4).Insert(86, SrecWriter.StringByteReflect(SrecWriter.BinaryToHex4Digits(circuitList)));

            string zoneList = "0000000000000000";
            if (telnoniaEvent.Zones.Count != 0)
            {
                foreach (TelnoniaZone zone in telnoniaEvent.Zones)
                {
                    // Zones use SRecord_NumId_ directly as the bit index, so valid ids run from 0
                    // to 15.
                    int bitIndex = zone.SRecord_NumId_;
                    zoneList = zoneList.Remove(zoneList.Length - 1 - bitIndex, 1).Insert(zoneList.Length - 1 - bitIndex, "1");
                }
            }
            dataEncoded = dataEncoded.Remove(98, 4).Insert(98, SrecWriter.StringByteReflect(SrecWriter.BinaryToHex4Digits(zoneList)));//PX10948 END

            // Timed-Pulse (vs. Solid-On)
            if (telnoniaEvent.Pulse == Models.Enums.enmPulse.PulseOn)
            {
                // Pulse mode writes 02 and then hours, minutes and seconds as one byte each at
                // 104, 106 and 108. Empty minutes or seconds become 0 through DV_Minute and
                // DV_Second.
                dataEncoded = dataEncoded.Remove(102, 2).Insert(102, "02"); //PX11027 20
                dataEncoded = dataEncoded.Remove(104, 2).Insert(104, SrecWriter.DecimalToHex(telnoniaEvent.CircuitBehaviorTime.Hour));
                dataEncoded = dataEncoded.Remove(106, 2).Insert(106, SrecWriter.DecimalToHex(SrecWriter.DV_Minute(telnoniaEvent.CircuitBehaviorTime.Minute)));
                dataEncoded = dataEncoded.Remove(108, 2).Insert(108, SrecWriter.DecimalToHex(SrecWriter.DV_Second(telnoniaEvent.CircuitBehaviorTime.Second)));
            }
            else
            {
                // Solid-on writes 01 and leaves the three duration bytes at their template zeros.
                dataEncoded = dataEncoded.Remove(102, 2).Insert(102, "01"); //PX10804
            }
            
            return dataEncoded;
        }

        /// <summary>
        /// Encodes one circuit record starting from the BlankCircuit template: a flag byte, a
        /// 10-byte name, a manual activation mode byte, and for pulse mode, an
        /// hours/minutes/seconds duration.
        /// </summary>
        private static string CodeCircuit(TelnoniaCircuit telnoniaCircuit, uint circuitNumber)
        {
            string dataEncoded = SrecWriter.BlankCircuit;
            // Bits 0 and 1 start set (0x03). Not in use clears bit 0 and disabled clears bit 1, so
            // an in-use but disabled circuit gives 0x01, and an unused, disabled circuit gives
            // 0x00.
            string flagBits = "00000011";

            if (telnoniaCircuit.IsInUse == false)
            {
                flagBits = flagBits.Remove(7, 1).Insert(7, "0");
            }

            if (telnoniaCircuit.State == Models.Enums.enmEnableDisable.Disable)
            {
                flagBits = flagBits.Remove(6, 1).Insert(6, "0");
            }

            dataEncoded = dataEncoded.Remove(0, 2).Insert(0, BinaryToHex2Digits(flagBits));

            // StringToHex gives two characters per ordinary character. The result is cut to 20 hex
            // characters (10 characters) or padded with "00" bytes. Example: "Pump" becomes
            // "50756D70" followed by six "00" pairs, which is 20 characters.
            String hexName = StringToHex(telnoniaCircuit.Name);
            //SREC workaround - protect end of data just in case
            if (hexName.Length > 20)
            {
                hexName = hexName.Remove(20);
            }
            //SREC workaround - complete the string
            if (hexName.Length < 20)
            {
                // The loop counts bytes already present, from hexName.Length / 2 up to 10, so it
                // appends exactly the missing pairs.
                for (int i = hexName.Length / 2; i < 10; i++) hexName += "00";
            }
            dataEncoded = dataEncoded.Remove(2, 20).Insert(2, hexName);

            //=================== ManualActivation: - Device requires ezECU-1130 at this time
            if (telnoniaCircuit.ManualActivationMode == Models.Enums.enmPulse.FixedOn)
            {
                // DataLog.Trace is called for every circuit in FixedOn mode before the mode byte
                // is written.
                DataLog.Trace("ManualActivationMode == enmPulse.FixedOn value 00 not 01 ??");
                dataEncoded = dataEncoded.Remove(24, 2).Insert(24, "01");
            }
            else
            {
                // Any mode other than FixedOn writes 02 and the pulse duration bytes at 26, 28 and
                // 30. FixedOn leaves those positions as they are in the template.
                dataEncoded = dataEncoded.Remove(24, 2).Insert(24, "02");
                //Encode time command
                dataEncoded = dataEncoded.Remove(26, 2).Insert(26, SrecWriter.DecimalToHex(telnoniaCircuit.PulseOn.Hour));
                dataEncoded = dataEncoded.Remove(28, 2).Insert(28, SrecWriter.DecimalToHex(SrecWriter.DV_Minute(telnoniaCircuit.PulseOn.Minute))); 
                dataEncoded = dataEncoded.Remove(30, 2).Insert(30, SrecWriter.DecimalToHex(SrecWriter.DV_Second(telnoniaCircuit.PulseOn.Second)));
            }
            return dataEncoded;
        }

        /// <summary>
        /// Encodes an external override as 12 bytes: circuit mask at 0, zone mask at 12, mode byte
        /// at 16, and for pulse activation, a duration at 18-23.
        /// </summary>
        private static string CodeExternalOverride(TelnoniaExternalOverride telnoniaExternalOverride) //PX11026 20
        {
            string dataEncoded = SrecWriter.BlankExternalOverride;

            //Set circuit list
            string circuitList = "0000000000000000";
            for (int i = 0; i < telnoniaExternalOverride.Circuits.Count; i++)
            {
                TelnoniaCircuit circuit = telnoniaExternalOverride.Circuits[i];
                // Here the circuit bit comes from SRecord_NumId_, which ranges from 0 to 15,
                // rather than from CircuitNumber - 1 as in CodeEvent and CodeZone.
                int bitIndex = circuit.SRecord_NumId_;
                if (telnoniaExternalOverride.Circuits[i] == null)
                {
                    System.Diagnostics.Debug.Assert(true, "In SRecWriter, null in List violation: ExtOvr.Circuits: " + i);
                }
                else
                {
                    circuitList = circuitList.Remove(circuitList.Length - 1 - bitIndex, 1).Insert(circuitList.Length - 1 - bitIndex, "1"); //PX10948
                }

            }
            // Example: circuit ids 0 and 15 set the last and first characters, giving 0x8001,
            // which is written as "0180".
            dataEncoded = dataEncoded.Remove(0, 4).Insert(0, SrecWriter.StringByteReflect(SrecWriter.BinaryToHex4Digits(circuitList)));

            //Set zone list
            string zoneList = "0000000000000000";
            for (int i = 0; i < telnoniaExternalOverride.Zones.Count; i++)
            {
                TelnoniaZone zone = telnoniaExternalOverride.Zones[i]; //PX11026 20
                int bitIndex = zone.SRecord_NumId_;
                if (telnoniaExternalOverride.Zones[i] == null)
                {
                    System.Diagnostics.Debug.Assert(true, "In SRecWriter, null in List violation: ExtOvr.Zones: " + i);
                }
                else
                {
                    zoneList = zoneList.Remove(zoneList.Length - 1 - bitIndex, 1).Insert(zoneList.Length - 1 - bitIndex, "1"); //PX10948
                }
                
            }
            dataEncoded = dataEncoded.Remove(12, 4).Insert(12, SrecWriter.StringByteReflect(SrecWriter.BinaryToHex4Digits(zoneList)));

            //Set override mode
            string overrideMode = "00000000";
            // The low two bits hold the activation mode (FixedOn 01, otherwise 10), and bits 4-5
            // hold the override type (Momentary 01, otherwise 10). Example: FixedOn with Momentary
            // gives "00010001" = 0x11. PulseOn with any other type gives 0x22.
            if (telnoniaExternalOverride.ActivationMode == Models.Enums.enmPulse.FixedOn) //PX11026 20
                overrideMode = overrideMode.Remove(6, 2).Insert(6, "01");
            else
                overrideMode = overrideMode.Remove(6, 2).Insert(6, "10");

            if (telnoniaExternalOverride.OverrideType == Models.Enums.enmOverrideType.Momentary)
                overrideMode = overrideMode.Remove(2, 2).Insert(2, "01");
            else
                overrideMode = overrideMode.Remove(2, 2).Insert(2, "10");
            dataEncoded = dataEncoded.Remove(16, 2).Insert(16, BinaryToHex2Digits(overrideMode));

            //Set override duration
            if (telnoniaExternalOverride.ActivationMode == Models.Enums.enmPulse.PulseOn) //PX11026 20
            {
                dataEncoded = dataEncoded.Remove(18, 2).Insert(18, SrecWriter.DecimalToHex(telnoniaExternalOverride.PulseOn.Hour));
                dataEncoded = dataEncoded.Remove(20, 2).Insert(20, SrecWriter.DecimalToHex(SrecWriter.DV_Minute(telnoniaExternalOverride.PulseOn.Minute)));
                dataEncoded = dataEncoded.Remove(22, 2).Insert(22, SrecWriter.DecimalToHex(SrecWriter.DV_Second(telnoniaExternalOverride.PulseOn.Second)));
            }

            return dataEncoded;
        }

        /// <summary>
        /// Builds a 20-byte zone record from a literal of zeros: a flag byte, an 11-character name
        /// and a 16-bit circuit mask at 24. The remaining bytes stay zero.
        /// </summary>
        private static string CodeZone(TelnoniaZone telnoniaZone)
        {
            string dataEncoded = "0000000000000000000000000000000000000000";
            string flagBits = "00000001"; //hard-coded to always "End this Zone at end of next date"

            //Set event type properties
            if (telnoniaZone.Mode == Models.Enums.enmEnableDisable.Enable)
            {
                // Enabling sets bit 1, so an enabled zone encodes as 0x03 and a disabled zone as
                // 0x01.
                flagBits = flagBits.Remove(6, 1).Insert(6, "1");
            }

            dataEncoded = dataEncoded.Remove(0, 2).Insert(0, BinaryToHex2Digits(flagBits));

            // The zone name is padded or cut to 11 characters from position 2, so it ends before
            // the circuit mask at position 24.
            dataEncoded = dataEncoded.Remove(2, 22).Insert(2, NameToHex(telnoniaZone.Name, 11));
            

            string circuitList = "0000000000000000"; //representing 16 circuits in the list, position 1 represents circuit #1 in event (int bits MS->LS)
            StringBuilder circuitBuilder = new StringBuilder(circuitList);
            for (int i = 0; i < telnoniaZone.Circuits.Count; i++)
            {
                TelnoniaCircuit circuit = telnoniaZone.Circuits[i];
                // CircuitNumber 1 to 16 maps to bits 0 to 15, counted from the right end of
                // circuitList.
                int bitIndex = circuit.CircuitNumber - 1;
                if (telnoniaZone.Circuits[i] == null)
                {
                    System.Diagnostics.Debug.Assert(true, "In SRecWriter, null in List violation: Zones.Circuits: " + i);
                }
                else
                {
                    // Replace acts only on the single character at the computed position. An
                    // already set bit is left as "1", so duplicate circuits have no further
                    // effect. Example: circuit 16 sets position 0, giving "8000", which is written
                    // as "0080".
                    circuitBuilder.Replace("0", "1", circuitList.Length - 1 - bitIndex, 1); 
                }
            }
            circuitList = circuitBuilder.ToString(); //PX10948 NEXT LINE
            dataEncoded = dataEncoded.Remove(24, 4).Insert(24, SrecWriter.StringByteReflect(SrecWriter.BinaryToHex4Digits(circuitList)));

            return dataEncoded;
        }

        /// <summary>
        /// Encodes a 24-byte holiday record over a fixed template: a flag byte, an 11-character
        /// name, then either specific start and end dates (24-35) or a relative start day, week,
        /// month and length (36-47).
        /// </summary>
        private static string CodeHoliday(TelnoniaHoliday telnoniaHoliday)
        {
            string dataEncoded = "100000000000000000000000010100010100010000010100";
            string flagBits = "00000001";
            // A negative SRecord_NumId_ clears bit 0 and skips the other flags, so the flag byte
            // is 0x00. The name and date fields are still written.
            if (telnoniaHoliday.SRecord_NumId_ < 0)
            {
                flagBits = flagBits.Remove(7, 1).Insert(7, "0");
            }
            else
            {
                if (telnoniaHoliday.HolidayState == Models.Enums.enmEnableDisable.Enable)
                {
                    flagBits = flagBits.Remove(6, 1).Insert(6, "1");
                }
                // SpecificDate puts 01 in bits 4-5 and RelativeDate puts 10, so an enabled
                // specific-date holiday gives "00010011" = 0x13. Any other date type clears bit 0,
                // and in debug builds the assert below fires.
                if (telnoniaHoliday.DateType == Models.Enums.enmDateType.SpecificDate)
                {
                    flagBits = flagBits.Remove(2, 2).Insert(2, "01");
                }
                else if (telnoniaHoliday.DateType == Models.Enums.enmDateType.RelativeDate)
                {
                    flagBits = flagBits.Remove(2, 2).Insert(2, "10");
                }
                else
                {
                    flagBits = flagBits.Remove(7, 1).Insert(7, "0");
                    System.Diagnostics.Debug.Assert(false, "NVD Record requires one and only one date type be specified");
                }
            }
            dataEncoded = dataEncoded.Remove(0, 2).Insert(0, BinaryToHex2Digits(flagBits));

            dataEncoded = dataEncoded.Remove(2, 22).Insert(2, NameToHex(telnoniaHoliday.Name, 11));
            
            // Any DateType other than SpecificDate, including the unflagged case above, fills the
            // relative fields. Fields of the branch that is not taken keep their template values.
            if (telnoniaHoliday.DateType == Models.Enums.enmDateType.SpecificDate)
            {   //inactive holidays have zero values in fields (xx)_151_(xx) but valid hex digits
                // set start date values
                int monthStartInt = SrecWriter.StringMonthToInt(telnoniaHoliday.StartDate.Month);
                // Start and end each take three bytes: month, day, and a day type that is always
                // 0.
                int dayStartInt = SrecWriter.StringDayToInt(telnoniaHoliday.StartDate.Day);
                int dayTypeStartInt = 0; //- never specified by UI
                dataEncoded = dataEncoded.Remove(24, 2).Insert(24, SrecWriter.IntegerToHex(monthStartInt));
                dataEncoded = dataEncoded.Remove(26, 2).Insert(26, SrecWriter.IntegerToHex(dayStartInt));
                dataEncoded = dataEncoded.Remove(28, 2).Insert(28, SrecWriter.IntegerToHex(dayTypeStartInt));
                // set end date values
                int monthEndInt = SrecWriter.StringMonthToInt(telnoniaHoliday.EndDate.Month);
                int dayEndInt = SrecWriter.StringDayToInt(telnoniaHoliday.EndDate.Day);
                int dayTypeEndInt = 0; //- never specified by UI
                dataEncoded = dataEncoded.Remove(30, 2).Insert(30, SrecWriter.IntegerToHex(monthEndInt));
                dataEncoded = dataEncoded.Remove(32, 2).Insert(32, SrecWriter.IntegerToHex(dayEndInt));
                dataEncoded = dataEncoded.Remove(34, 2).Insert(34, SrecWriter.IntegerToHex(dayTypeEndInt));
            }
            else
            {
                // set start date values
                int dayStartInt = SrecWriter.StringDayToInt(telnoniaHoliday.StartDate.Day);
                // The relative start day is a 16-bit value stored low byte first. Example: "Last"
                // becomes 367, written as "6F01".
                dataEncoded = dataEncoded.Remove(36, 4).Insert(36, SrecWriter.StringByteReflect(SrecWriter.IntegerToHex (dayStartInt, 4)));
                int weekStartInt = SrecWriter.StringDayTypeToInt(telnoniaHoliday.StartDate.Week);
                dataEncoded = dataEncoded.Remove(40, 2).Insert(40, SrecWriter.IntegerToHex(weekStartInt));
                int monthStartInt = SrecWriter.StringMonthToInt(telnoniaHoliday.StartDate.Month);
                dataEncoded = dataEncoded.Remove(42, 2).Insert(42, SrecWriter.IntegerToHex(monthStartInt));
                // set end date values
                int lengthInt = SrecWriter.StringDayToInt(telnoniaHoliday.Length);
                dataEncoded = dataEncoded.Remove(44, 4).Insert(44, SrecWriter.StringByteReflect(SrecWriter.IntegerToHex (lengthInt, 4)));
            }
            return dataEncoded;
        }

        /// <summary>
        /// Reverses the order of the two-character pairs. Example: "016F" becomes "6F01", and
        /// "0000D9F8" becomes "F8D90000". An odd length trips the assert in debug builds.
        /// Otherwise, the last Substring gets a start of -1 and throws.
        /// </summary>
        public static string StringByteReflect(string reflectString)
        {
            // StringByteReflect - reverses the byte order of a hex string, converting host to device format
            string modifiedString = "";
            System.Diagnostics.Debug.Assert(reflectString.Length % 2 == 0, "endian conversion requires even number of characters");
            for (int i = 0; i < reflectString.Length; i += 2)
            {
                // Pairs are taken from the end toward the start. Trim removes any whitespace
                // inside a pair.
                modifiedString = modifiedString + reflectString.Substring(reflectString.Length - i - 2, 2).Trim();
            }
            return modifiedString;
        }

        /// <summary>
        /// The same Remove/Insert overwrite the Code methods use, with the uint arguments cast to
        /// int.
        /// </summary>
        private static string ReplaceInString(string original, uint index, uint count, String sub)
        {
            return original.Remove((int)index, (int)count).Insert((int)index, sub);
        }

        /// <summary>
        /// Concatenates original reps times. A reps of 0 returns an empty string.
        /// </summary>
        private static string RepeatString(string original, uint reps)
        {
            string retString = "";
            for (uint i = 0; i < reps; i++)
            {
                retString += original;
            }
            return retString;
        }

        /// <summary>
        /// Parses a decimal string and formats it as at least two uppercase hex digits. Example:
        /// "45" gives "2D", and an empty string gives "00". Values above 255 give more than two
        /// digits.
        /// </summary>
        public static string DecimalToHex(string decimalNumber)
        {
            if (decimalNumber == "") decimalNumber = "00";//PX10804
            int hexInteger = int.Parse(decimalNumber);
            return hexInteger.ToString("X2");
        }
        /// <summary>
        /// Two and four digits mask the value first, so 300 gives "2C", -15 gives "F1" and 367
        /// gives "016F". Eight digits are not masked, so -1 gives "FFFFFFFF". Any other digit count
        /// throws ArgumentException.
        /// </summary>
        public static string IntegerToHex(int theInteger, uint digits = 2)
        {
            string conversion;
            switch (digits)
            {
                case 2:
                    conversion = "X2";
                    theInteger &= 0xff;
                    break;
                case 4:
                    conversion = "X4";
                    theInteger &= 0xffff;
                    break;
                case 8:
                    conversion = "X8";
                    break;
                default:
                    throw new System.ArgumentException("IntegerToHex conversion X" + digits + " not supported");
            }
            return theInteger.ToString(conversion);
        }

        /// <summary>
        /// Pads the name with NUL characters to 11, so "AB" gives "4142" followed by 18 zeros.
        /// Names longer than 11 characters are not cut and give longer output.
        /// </summary>
        private static string NameToHex10Digits(string name)
        {
            for (int i = name.Length; i < 11; i++)
            {
                name += "\0";
            }
            return StringToHex(name);
        }

        /// <summary>
        /// Parses up to 32 binary digits. X2 sets a minimum width, so values over 8 bits give more
        /// than two characters. BinaryToHex4Digits follows the same rule with four.
        /// </summary>
        public static string BinaryToHex2Digits(string binaryString)
        {
            return String.Format("{0:X2}", System.Convert.ToInt32(binaryString, 2));
        }

        public static string BinaryToHex4Digits(string binaryString)
        {
            return String.Format("{0:X4}", System.Convert.ToInt32(binaryString, 2));
        }

        /// <summary>
        /// Converts each 8-bit chunk to two hex digits. With EndianReflect set, each chunk is
        /// prepended, which reverses the byte order. Example: "0000000100000010" gives "0102", or
        /// "0201" when reflected.
        /// </summary>
        private static string BinaryToHex(string theBinaryString, Boolean EndianReflect = false)
                {
                    if (theBinaryString.Length % 8 != 0) throw new System.ArgumentException("the input string's length must be a multiple of 8 (" + theBinaryString.Length + ")");
                    int numOfBytes = theBinaryString.Length / 8;
                    string hexString = "";
                    for (int i = 0; i < numOfBytes; i++)
                    {
                        if (!EndianReflect)
                            hexString += String.Format("{0:X2}", System.Convert.ToInt32(theBinaryString.Substring(i * 8, 8), 2));
                        else hexString = String.Format("{0:X2}", System.Convert.ToInt32(theBinaryString.Substring(i * 8, 8), 2)) + hexString;
                    }
                    return hexString;
                }
            
        /// <summary>
        /// Writes each character's code as at least two hex digits, so "A" gives "41". Characters
        /// above 0xFF give three or four digits, and an empty string gives an empty string.
        /// </summary>
        public static string StringToHex(string asciiString)
        {
            string hex = "";
            foreach (char c in asciiString)
            {
                int charCode = c;
                hex += String.Format("{0:X2}", charCode);
            }
            return hex;
        }

        /// <summary>
        /// Matching is exact and case-sensitive. "Year" gives 0 and "Month" gives 13, and unknown
        /// text also gives 0, the same as "Year".
        /// </summary>
        public static int StringMonthToInt(string month)
        {
            int monthInt = 0;
            switch (month)
            {
                case "Year":
                    monthInt = 0;
                    break;
                case "January":
                    monthInt = 1;
                    break;
                case "February":
                    monthInt = 2;
                    break;
                case "March":
                    monthInt = 3;
                    break;
                case "April":
                    monthInt = 4;
                    break;
                case "May":
                    monthInt = 5;
                    break;
                case "June":
                    monthInt = 6;
                    break;
                case "July":
                    monthInt = 7;
                    break;
                case "August":
                    monthInt = 8;
                    break;
                case "September":
                    monthInt = 9;
                    break;
                case "October":
                    monthInt = 10;
                    break;
                case "November":
                    monthInt = 11;
                    break;
                case "December":
                    monthInt = 12;
                    break;
                case "Month":
                    monthInt = 13;
                    break;
                default:
                    break;
            }
            return monthInt;
        }

        /// <summary>
        /// Unknown text gives 0, the same as "Day".
        /// </summary>
        private static int StringDayTypeToInt(string dayType)
        {
            int dayTypeInt = 0;
            switch (dayType)
            {
                case "Day":
                    dayTypeInt = 0;
                    break;
                case "Weekend":
                    dayTypeInt = 1;
                    break;
                case "Weekday":
                    dayTypeInt = 2;
                    break;
                case "Week":
                    dayTypeInt = 3;
                    break;
                case "Sunday":
                    dayTypeInt = 4;
                    break;
                case "Monday":
                    dayTypeInt = 5;
                    break;
                case "Tueday":
                    dayTypeInt = 6;
                    break;
                 case "Thuesday":
                    dayTypeInt = 6;
                    break;
                case "Tuesday":
                    dayTypeInt = 6;
                    break;
                case "Wednesday":
                    dayTypeInt = 7;
                    break;
                case "Thursday":
                    dayTypeInt = 8;
                    break;
                case "Friday":
                    dayTypeInt = 9;
                    break;
                case "Saturday":
                    dayTypeInt = 10;
                    break;
                default:
                    break;
            }
            return dayTypeInt;
        }

        /// <summary>
        /// Normalizes ordinal text before mapping it. Note that Replace removes every occurrence,
        /// not just the suffix. Examples: "1st" gives 1, "22nd" gives 22, "First" becomes "fir" and
        /// gives 1, "Last" becomes "la" and gives 367, and "3 days" gives 3.
        /// </summary>
        public static int StringDayToInt(string day)
        {
            int dayInt = 0;
            day = day.ToLower();
            day = day.Replace(" ", "");
            if (day.EndsWith("st")) day = day.Replace("st", "");
            if (day.EndsWith("th")) day = day.Replace("th", "");
            if (day.EndsWith("nd")) day = day.Replace("nd", "");
            if (day.EndsWith("rd")) day = day.Replace("rd", "");
            if (day.EndsWith("day")) day = day.Replace("day", "");
            if (day.EndsWith("days")) day = day.Replace("days", "");
            // Words that stay longer than three characters after stripping, such as "second" which
            // becomes "seco", return 0.
            if (day.Length > 3) return 0;
            switch (day)
            {
                case "fir":
                    dayInt = 1;
                    break;
                case "each":
                    dayInt = 0;
                    break;
                case "la":
                    dayInt = 367;
                    break;
                default:
                    // A short non-numeric remainder such as "ab" makes Convert.ToInt16 throw
                    // FormatException. An empty string returns 0.
                    if (day.Length == 3) dayInt = Convert.ToInt16(day.Substring(0, 3));
                    if (day.Length == 2) dayInt = Convert.ToInt16(day.Substring(0, 2));
                    if (day.Length == 1) dayInt = Convert.ToInt16(day.Substring(0, 1));
                    break;
            }
            return dayInt;
        }
        
        /// <summary>
        /// "First" through "Fifth" give 0 to 4 and "Last" gives 5. Unknown text gives 0, the same
        /// as "First".
        /// </summary>
        private static int StringWeekToInt(string week)
        {
            int weekInt = 0;
            switch (week)
            {
                case "First":
                    weekInt = 0;
                    break;
                case "Second":
                    weekInt = 1;
                    break;
                case "Third":
                    weekInt = 2;
                    break;
                case "Fourth":
                    weekInt = 3;
                    break;
                case "Fifth":
                    weekInt = 4;
                    break;
                case "Last":
                    weekInt = 5;
                    break;
                default:
                    weekInt = 0;
                    break;
            }
            return weekInt;
        }

        /// <summary>
        /// Null or empty gives "0". Every colon is removed, so ":30" gives "30" and "1:5" gives
        /// "15". The result is still a string, which callers parse. DV_Minute works the same way.
        /// </summary>
        private static string DV_Second(string s)
        {
            string result;
            if (!String.IsNullOrEmpty(s))
                result = s;
            else
                result = "0";

            result = result.Replace(":", "");// patch to fix data input problems with wrong delimiters

            return result;
        }
        private static string DV_Minute(string s)
        {
            string result;
            if (!String.IsNullOrEmpty(s))
                result = s;
            else
                result = "0";

            result = result.Replace(":", "");// patch to fix data input problems with wrong delimiters

            return result;
        }

        /// <summary>
        /// Convert.ToInt32 returns 0 for a null string, so null counts as an integer. Text that
        /// does not parse or overflows Int32 logs the message and stack trace through DataLog.Log
        /// and returns false.
        /// </summary>
        public static bool IsInteger(string theValue)
        {
            try
            {
                Convert.ToInt32(theValue);
                return true;
            }
            catch (Exception e)
            {
                DataLog.Log(e.Message);
                DataLog.Log(e.StackTrace);
                return false;
            }
        }
    }
}

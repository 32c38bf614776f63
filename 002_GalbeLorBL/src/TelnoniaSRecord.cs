/*
 * Lays out the contents of two memory regions, EEPROM1 and EEPROM2, of 131072 bytes each, with
 * every size and address counted in characters at two characters per byte. Field sizes are built
 * from small shared pieces such as names, dates, pulse durations and activation settings. These
 * are summed into record sizes, chained into relative field offsets, and then chained into
 * absolute region addresses. Each static readonly field is computed from fields declared above it,
 * so the order of declaration is also the order of evaluation. TestSizesAndAddresses checks the
 * computed sizes, row counts and addresses against expected numbers and prints each mismatch to
 * the console. GetInstance hands out one shared object, but every other member is static.
 */
using System;
namespace GalbeLor.BL
{
    public class TelnoniaSRecord
    {
        /// <summary>
        /// Holds the shared object; it stays null until the first call to GetInstance.
        /// </summary>
        private static TelnoniaSRecord instance;
        /// <summary>
        /// Because it is private, GetInstance is the only way for outside code to obtain an object
        /// of this class.
        /// </summary>
        private TelnoniaSRecord()
        {
        }
        /// <summary>
        /// Creates the object on the first call and returns that same object on every later call.
        /// No member reads instance state, so callers can use the static members directly just as
        /// well.
        /// </summary>
        public static TelnoniaSRecord GetInstance()
        {
            if (instance == null)
                instance = new TelnoniaSRecord();
            return (instance);
        }
        /// <summary>
        /// Turns a byte count into a character count by doubling it. Every size and offset in this
        /// class goes through it, so all of them are in characters; for example, the 11-byte name
        /// becomes 22. The largest input used here is 131072.
        /// </summary>
        public static uint sizeOfInSRecord(uint theByteSize)
        {
            return (theByteSize * 2);
        }
        /// <summary>
        /// C# runs static initializers in the order they are written, so each field may only use
        /// fields declared above it. A field moved above one it reads would see 0 there. This one
        /// is a single byte of an IPv4 address, 2 characters.
        /// </summary>
        public static readonly uint SizeOf_IP_Sub = sizeOfInSRecord(1);
        /// <summary>
        /// Four such bytes make 8 characters, and this width is reused for every IPv4 address, mask
        /// and gateway below.
        /// </summary>
        public static readonly uint SizeOf_IP_v4Format = SizeOf_IP_Sub * 4;
        /// <summary>
        /// 11 bytes, 22 characters. It is shared by the names in the system, remote system, event,
        /// circuit, remote circuit, zone, holiday and log records, and by the system password.
        /// </summary>
        public static readonly uint SizeOf_Name = sizeOfInSRecord(11);
        public static readonly uint SizeOf_SpecificDateMonth = sizeOfInSRecord(1);
        public static readonly uint SizeOf_SpecificDateDOM = sizeOfInSRecord(1);
        public static readonly uint SizeOf_SpecificDateYear = sizeOfInSRecord(1);
        /// <summary>
        /// Month, day of month and year, one byte each: 3 bytes, 6 characters.
        /// </summary>
        public static readonly uint SizeOf_SpecificDate = (SizeOf_SpecificDateMonth + SizeOf_SpecificDateDOM + SizeOf_SpecificDateYear);
        public static readonly uint SizeOf_RelativeDateNum = sizeOfInSRecord(2);
        public static readonly uint SizeOf_RelativeDateIntraMonth = sizeOfInSRecord(1);
        public static readonly uint SizeOf_RelativeDateMonth = sizeOfInSRecord(1);
        public static readonly uint SizeOf_RelativeDateLen = sizeOfInSRecord(2);
        /// <summary>
        /// 2 + 1 + 1 + 2 = 6 bytes, 12 characters.
        /// </summary>
        public static readonly uint SizeOf_RelativeDate = (SizeOf_RelativeDateNum + SizeOf_RelativeDateIntraMonth + SizeOf_RelativeDateMonth + SizeOf_RelativeDateLen);
        public static readonly uint SizeOf_PulseDurationHr = sizeOfInSRecord(1);
        public static readonly uint SizeOf_PulseDurationMin = sizeOfInSRecord(1);
        public static readonly uint SizeOf_PulseDurationSec = sizeOfInSRecord(1);
        /// <summary>
        /// Hours, minutes and seconds, one byte each: 6 characters.
        /// </summary>
        public static readonly uint SizeOf_PulseDuration = (SizeOf_PulseDurationHr + SizeOf_PulseDurationMin + SizeOf_PulseDurationSec);
        public static readonly uint SizeOf_ActivationMode = sizeOfInSRecord(1);
        /// <summary>
        /// One mode byte followed by the 3-byte pulse duration gives 4 bytes, 8 characters. Events,
        /// circuits, remote circuits and external input overrides all use it.
        /// </summary>
        public static readonly uint SizeOf_ActivationSetting = (SizeOf_ActivationMode + SizeOf_PulseDuration);
        /// <summary>
        /// The RDSAddressOf offsets start again at 0 for each sub-structure, so they are relative
        /// to wherever that sub-structure sits inside a record. Here the month is at 0, the day of
        /// month at 2 and the year at 4 characters.
        /// </summary>
        public static readonly uint RDSAddressOf_SpecificDateMonth = 0;
        public static readonly uint RDSAddressOf_SpecificDateDOM = RDSAddressOf_SpecificDateMonth + SizeOf_SpecificDateMonth;
        public static readonly uint RDSAddressOf_SpecificDateYear = RDSAddressOf_SpecificDateDOM + SizeOf_SpecificDateDOM;
        /// <summary>
        /// The relative date parts sit at 0, 4, 6 and 8 characters; the first and last parts are
        /// two bytes wide.
        /// </summary>
        public static readonly uint RDSAddressOf_RelativeDateNum = 0;
        public static readonly uint RDSAddressOf_RelativeDateIntraMonth = RDSAddressOf_RelativeDateNum + SizeOf_RelativeDateNum;
        public static readonly uint RDSAddressOf_RelativeDateMonth = RDSAddressOf_RelativeDateIntraMonth + SizeOf_RelativeDateIntraMonth;
        public static readonly uint RDSAddressOf_RelativeDateLen = RDSAddressOf_RelativeDateMonth + SizeOf_RelativeDateMonth;
        /// <summary>
        /// Pulse hours, minutes and seconds sit at 0, 2 and 4 characters.
        /// </summary>
        public static readonly uint RDSAddressOf_PulseDurationHr = 0;
        public static readonly uint RDSAddressOf_PulseDurationMin = RDSAddressOf_PulseDurationHr + SizeOf_PulseDurationHr;
        public static readonly uint RDSAddressOf_PulseDurationSec = RDSAddressOf_PulseDurationMin + SizeOf_PulseDurationMin;
        /// <summary>
        /// Offsets nest: the pulse duration sits at 2 inside an activation setting. Its seconds
        /// field is therefore 2 + 4 = 6 characters from the start of the setting.
        /// </summary>
        public static readonly uint RDSAddressOf_ActivationMode = 0;
        public static readonly uint RDSAddressOf_PulseDuration = RDSAddressOf_ActivationMode + SizeOf_ActivationMode;
        public static readonly uint SizeOf_DSTDateMonth = sizeOfInSRecord(1);
        public static readonly uint SizeOf_DSTDateWeekOfMonth = sizeOfInSRecord(1);

        /// <summary>
        /// Month plus week of month, 4 characters, with the parts at 0 and 2. The system record
        /// uses it for both DST start and DST end.
        /// </summary>
        public static readonly uint SizeOf_DSTDate = (SizeOf_DSTDateMonth + SizeOf_DSTDateWeekOfMonth);
        public static readonly uint RDSAddressOf_DSTDateMonth = 0;
        public static readonly uint RDSAddressOf_DSTDateWeekOfMonth = RDSAddressOf_DSTDateMonth + SizeOf_DSTDateMonth;

        public static readonly uint SizeOf_AstroCountry = sizeOfInSRecord(1);
        public static readonly uint SizeOf_AstroState = sizeOfInSRecord(1);
        public static readonly uint SizeOf_AstroQuadrant = sizeOfInSRecord(1);
        /// <summary>
        /// Country, state and quadrant bytes, 6 characters, at offsets 0, 2 and 4.
        /// </summary>
        public static readonly uint SizeOf_AstroLocation = (SizeOf_AstroCountry + SizeOf_AstroState + SizeOf_AstroQuadrant);
        public static readonly uint RDSAddressOf_AstroCountry = 0;
        public static readonly uint RDSAddressOf_AstroState = RDSAddressOf_AstroCountry + SizeOf_AstroCountry;
        public static readonly uint RDSAddressOf_AstroQuadrant = RDSAddressOf_AstroState + SizeOf_AstroState;
        public static readonly uint SizeOf_RemoteFlags = sizeOfInSRecord(1);
        public static readonly uint SizeOf_RemoteIP_Address = SizeOf_IP_v4Format;
        public static readonly uint SizeOf_RemoteName = SizeOf_Name;
        /// <summary>
        /// Flags, IPv4 address and name: 1 + 4 + 11 = 16 bytes, 32 characters. The system record
        /// reserves room for 16 of these.
        /// </summary>
        public static readonly uint SizeOf_RemoteSystem = (SizeOf_RemoteFlags + SizeOf_RemoteIP_Address + SizeOf_RemoteName);
        public static readonly uint RDSAddressOf_RemoteFlags = 0;
        public static readonly uint RDSAddressOf_RemoteIP_Address = RDSAddressOf_RemoteFlags + SizeOf_RemoteFlags;
        public static readonly uint RDSAddressOf_RemoteName = RDSAddressOf_RemoteIP_Address + SizeOf_RemoteIP_Address;
        /// <summary>
        /// This offset, 10 + 22 = 32, lands just past the name. It equals SizeOf_RemoteSystem, the
        /// point where the following remote system begins.
        /// </summary>
        public static readonly uint RDSAddressOf_Remote = RDSAddressOf_RemoteName + SizeOf_RemoteName;
        public static readonly uint SizeOfEvent_Flags = sizeOfInSRecord(1);
        public static readonly uint SizeOfEvent_Name = SizeOf_Name;
        public static readonly uint SizeOfEvent_AstroType = sizeOfInSRecord(1);
        public static readonly uint SizeOfEvent_AstroOfsMins = sizeOfInSRecord(1);
        public static readonly uint SizeOfEvent_FixedTime = sizeOfInSRecord(4);
        public static readonly uint SizeOfEvent_SpecificDate = SizeOf_SpecificDate;
        public static readonly uint SizeOfEvent_RelativeDate = SizeOf_RelativeDate;
        public static readonly uint SizeOfEvent_Holidays = sizeOfInSRecord(16);
        public static readonly uint SizeOfEvent_Circuits = sizeOfInSRecord(2);
        public static readonly uint SizeOfEvent_RemoteCircuits = sizeOfInSRecord(4);
        public static readonly uint SizeOfEvent_Zones = sizeOfInSRecord(2);
        public static readonly uint SizeOfEvent_ActivationSetting = SizeOf_ActivationSetting;
        public static readonly uint SizeOfEvent_Padding = sizeOfInSRecord(1);
        /// <summary>
        /// 1 + 11 + 1 + 1 + 4 + 3 + 6 + 16 + 2 + 4 + 2 + 4 + 1 = 56 bytes, 112 characters, and the
        /// test expects exactly 56. At that size, 4 events fill seven 32-byte rows, so 2240 and
        /// 1760 events both come out to whole rows.
        /// </summary>
        public static readonly uint SizeOfEvent = (SizeOfEvent_Flags + SizeOfEvent_Name + SizeOfEvent_AstroType + SizeOfEvent_AstroOfsMins + SizeOfEvent_FixedTime + SizeOfEvent_SpecificDate + SizeOfEvent_RelativeDate + SizeOfEvent_Holidays + SizeOfEvent_Circuits + SizeOfEvent_RemoteCircuits + SizeOfEvent_Zones + SizeOfEvent_ActivationSetting + SizeOfEvent_Padding);
        /// <summary>
        /// Each event offset is the previous offset plus the previous field's size, counted in
        /// characters from the start of one event. Inserting or resizing a field therefore shifts
        /// every offset after it.
        /// </summary>
        public static readonly uint RAddressOfEvent_Flags = 0;
        public static readonly uint RAddressOfEvent_Name = RAddressOfEvent_Flags + SizeOfEvent_Flags;
        public static readonly uint RAddressOfEvent_AstroType = RAddressOfEvent_Name + SizeOfEvent_Name;
        public static readonly uint RAddressOfEvent_AstroOfsMins = RAddressOfEvent_AstroType + SizeOfEvent_AstroType;
        public static readonly uint RAddressOfEvent_FixedTime = RAddressOfEvent_AstroOfsMins + SizeOfEvent_AstroOfsMins;
        /// <summary>
        /// The specific date starts at 36. Adding the RDSAddressOf offsets above locates its parts;
        /// for example, its year is at 36 + 4 = 40.
        /// </summary>
        public static readonly uint RAddressOfEvent_SpecificDate_ = RAddressOfEvent_FixedTime + SizeOfEvent_FixedTime;
        public static readonly uint RAddressOfEvent_RelativeDate_ = RAddressOfEvent_SpecificDate_ + SizeOfEvent_SpecificDate;
        /// <summary>
        /// Holidays start at 54 and are 16 bytes wide; circuits follow at 86, remote circuits at 90
        /// and zones at 98.
        /// </summary>
        public static readonly uint RAddressOfEvent_Holidays = RAddressOfEvent_RelativeDate_ + SizeOfEvent_RelativeDate;
        public static readonly uint RAddressOfEvent_Circuits = RAddressOfEvent_Holidays + SizeOfEvent_Holidays;
        public static readonly uint RAddressOfEvent_RemoteCircuits = RAddressOfEvent_Circuits + SizeOfEvent_Circuits;
        public static readonly uint RAddressOfEvent_Zones = RAddressOfEvent_RemoteCircuits + SizeOfEvent_RemoteCircuits;
        /// <summary>
        /// The activation setting is at 102, so its pulse duration is at 102 + 2 = 104.
        /// </summary>
        public static readonly uint RAddressOfEvent_ActivationSetting_ = RAddressOfEvent_Zones + SizeOfEvent_Zones;
        /// <summary>
        /// Padding at 110 takes the last 2 characters and ends the event at 112.
        /// </summary>
        public static readonly uint RAddressOfEvent_Padding = RAddressOfEvent_ActivationSetting_ + SizeOfEvent_ActivationSetting;
        public static readonly uint SizeOfSystem_NVVersion = sizeOfInSRecord(1);
        public static readonly uint SizeOfSystem_Name = SizeOf_Name;
        public static readonly uint SizeOfSystem_Password_Enabled = sizeOfInSRecord(1);
        public static readonly uint SizeOfSystem_Password = SizeOf_Name;
        public static readonly uint SizeOfSystem_TimeFormatDisplay = sizeOfInSRecord(1);
        public static readonly uint SizeOfSystem_DST_Enabled = sizeOfInSRecord(1);
        public static readonly uint SizeOfSystem_DST_Active = sizeOfInSRecord(1);
        public static readonly uint SizeOfSystem_timeZone = sizeOfInSRecord(1);
        public static readonly uint SizeOfSystem_DSTStart = SizeOf_DSTDate;
        public static readonly uint SizeOfSystem_DSTEnd = SizeOf_DSTDate;
        public static readonly uint SizeOfSystem_AstroLocation = SizeOf_AstroLocation;
        public static readonly uint SizeOfSystem_AstroDawn = sizeOfInSRecord(4);
        public static readonly uint SizeOfSystem_AstroDusk = sizeOfInSRecord(4);
        public static readonly uint SizeOfSystem_AstroDawnOfs = sizeOfInSRecord(1);
        public static readonly uint SizeOfSystem_AstroDuskOfs = sizeOfInSRecord(1);
        public static readonly uint SizeOfSystem_AstroCustomLL = sizeOfInSRecord(1);
        public static readonly uint SizeOfSystem_AstroLatx10 = sizeOfInSRecord(2);
        public static readonly uint SizeOfSystem_AstroLongx10 = sizeOfInSRecord(2);
        public static readonly uint SizeOfSystem_IP_Address = SizeOf_IP_v4Format;
        public static readonly uint SizeOfSystem_IP_Mask = SizeOf_IP_v4Format;
        public static readonly uint SizeOfSystem_IP_Gateway = SizeOf_IP_v4Format;
        /// <summary>
        /// 16 remote systems of 16 bytes each give 256 bytes, the largest part of the system
        /// record.
        /// </summary>
        public static readonly uint SizeOfSystem_RemoteSystems = SizeOf_RemoteSystem * 16;
        /// <summary>
        /// A 125-byte block, 250 characters, the second largest part of the system record.
        /// </summary>
        public static readonly uint SizeOfSystem_numActiveEvents = sizeOfInSRecord(125);
        public static readonly uint SizeOfSystem_LCDContrastSetting = sizeOfInSRecord(1);
        public static readonly uint SizeOfSystem_StaggerTime = sizeOfInSRecord(1);
        public static readonly uint SizeOfSystem_AstroLockout = sizeOfInSRecord(1);
        public static readonly uint SizeOfSystem_Padding = sizeOfInSRecord(2);
        /// <summary>
        /// The 27 parts add up to 448 bytes, 896 characters, which the test checks. 448 bytes is
        /// exactly 14 rows of 32 bytes.
        /// </summary>
        public static readonly uint SizeOfSystem = (SizeOfSystem_NVVersion + SizeOfSystem_Name + SizeOfSystem_Password_Enabled + SizeOfSystem_Password + SizeOfSystem_TimeFormatDisplay + SizeOfSystem_DST_Enabled + SizeOfSystem_DST_Active + SizeOfSystem_timeZone + SizeOfSystem_DSTStart + SizeOfSystem_DSTEnd + SizeOfSystem_AstroLocation + SizeOfSystem_AstroDawn + SizeOfSystem_AstroDusk + SizeOfSystem_AstroDawnOfs + SizeOfSystem_AstroDuskOfs + SizeOfSystem_AstroCustomLL + SizeOfSystem_AstroLatx10 + SizeOfSystem_AstroLongx10 + SizeOfSystem_IP_Address + SizeOfSystem_IP_Mask + SizeOfSystem_IP_Gateway + SizeOfSystem_RemoteSystems + SizeOfSystem_numActiveEvents + SizeOfSystem_LCDContrastSetting + SizeOfSystem_StaggerTime + SizeOfSystem_AstroLockout + SizeOfSystem_Padding);
        /// <summary>
        /// Offsets into the system record, in characters. For example, the name starts at 2 and the
        /// password at 26 (byte 13).
        /// </summary>
        public static readonly uint RAddressOfSystem_NVVersion = 0;
        public static readonly uint RAddressOfSystem_Name = RAddressOfSystem_NVVersion + SizeOfSystem_NVVersion;
        public static readonly uint RAddressOfSystem_Password_Enabled = RAddressOfSystem_Name + SizeOfSystem_Name;
        public static readonly uint RAddressOfSystem_Password = RAddressOfSystem_Password_Enabled + SizeOfSystem_Password_Enabled;
        public static readonly uint RAddressOfSystem_TimeFormatDisplay = RAddressOfSystem_Password + SizeOfSystem_Password;
        public static readonly uint RAddressOfSystem_DST_Enabled = RAddressOfSystem_TimeFormatDisplay + SizeOfSystem_TimeFormatDisplay;
        public static readonly uint RAddressOfSystem_DST_Active = RAddressOfSystem_DST_Enabled + SizeOfSystem_DST_Enabled;
        public static readonly uint RAddressOfSystem_timeZone = RAddressOfSystem_DST_Active + SizeOfSystem_DST_Active;
        /// <summary>
        /// DST start is at 56 characters (byte 28) and DST end at 60; the week of month of each DST
        /// date sits 2 further in.
        /// </summary>
        public static readonly uint RAddressOfSystem_DSTStart_ = RAddressOfSystem_timeZone + SizeOfSystem_timeZone;
        public static readonly uint RAddressOfSystem_DSTEnd_ = RAddressOfSystem_DSTStart_ + SizeOfSystem_DSTStart;
        /// <summary>
        /// The astro location is at 64, which puts its quadrant at 64 + 4 = 68.
        /// </summary>
        public static readonly uint RAddressOfSystem_AstroLocation_ = RAddressOfSystem_DSTEnd_ + SizeOfSystem_DSTEnd;
        public static readonly uint RAddressOfSystem_AstroDawn = RAddressOfSystem_AstroLocation_ + SizeOfSystem_AstroLocation;
        public static readonly uint RAddressOfSystem_AstroDusk = RAddressOfSystem_AstroDawn + SizeOfSystem_AstroDawn;
        public static readonly uint RAddressOfSystem_AstroDawnOfs = RAddressOfSystem_AstroDusk + SizeOfSystem_AstroDusk;
        public static readonly uint RAddressOfSystem_AstroDuskOfs = RAddressOfSystem_AstroDawnOfs + SizeOfSystem_AstroDawnOfs;
        public static readonly uint RAddressOfSystem_AstroCustomLL = RAddressOfSystem_AstroDuskOfs + SizeOfSystem_AstroDuskOfs;
        public static readonly uint RAddressOfSystem_AstroLatx10 = RAddressOfSystem_AstroCustomLL + SizeOfSystem_AstroCustomLL;
        public static readonly uint RAddressOfSystem_AstroLongx10 = RAddressOfSystem_AstroLatx10 + SizeOfSystem_AstroLatx10;
        public static readonly uint RAddressOfSystem_IP_Address = RAddressOfSystem_AstroLongx10 + SizeOfSystem_AstroLongx10;
        public static readonly uint RAddressOfSystem_IP_Mask = RAddressOfSystem_IP_Address + SizeOfSystem_IP_Address;
        public static readonly uint RAddressOfSystem_IP_Gateway = RAddressOfSystem_IP_Mask + SizeOfSystem_IP_Mask;
        /// <summary>
        /// Remote systems begin at 124 characters (byte 62). With 16 entries of 32 characters
        /// packed into that span, entry k starts at 124 + 32k. With RDSAddressOf_RemoteName, the
        /// name of entry 1 is at 124 + 32 + 10 = 166.
        /// </summary>
        public static readonly uint RAddressOfSystem_RemoteSystems_ = RAddressOfSystem_IP_Gateway + SizeOfSystem_IP_Gateway;
        /// <summary>
        /// At 636 characters (byte 318), 125 bytes wide.
        /// </summary>
        public static readonly uint RAddressOfSystem_numActiveEvents = RAddressOfSystem_RemoteSystems_ + SizeOfSystem_RemoteSystems;
        public static readonly uint RAddressOfSystem_LCDContrastSetting = RAddressOfSystem_numActiveEvents + SizeOfSystem_numActiveEvents;
        /// <summary>
        /// At 888 characters (byte 444). Adding the EEPROM1 address of the system record, 250880,
        /// gives 251768, the value held in AddressOfStaggerTime.
        /// </summary>
        public static readonly uint RAddressOfSystem_StaggerTime = RAddressOfSystem_LCDContrastSetting + SizeOfSystem_LCDContrastSetting;
        public static readonly uint RAddressOfSystem_AstroLockout = RAddressOfSystem_StaggerTime + SizeOfSystem_StaggerTime;
        /// <summary>
        /// Padding at 892 fills the last 2 bytes, so the record ends at 896.
        /// </summary>
        public static readonly uint RAddressOfSystem_Padding = RAddressOfSystem_AstroLockout + SizeOfSystem_AstroLockout;
        public static readonly uint SizeOfCircuit_Flags = sizeOfInSRecord(1);
        public static readonly uint SizeOfCircuit_Name = SizeOf_Name;
        public static readonly uint SizeOfCircuit_ActivationSetting = SizeOf_ActivationSetting;
        /// <summary>
        /// 1 + 11 + 4 = 16 bytes, 32 characters, so 16 circuits fill 8 rows.
        /// </summary>
        public static readonly uint SizeOfCircuit = (SizeOfCircuit_Flags + SizeOfCircuit_Name + SizeOfCircuit_ActivationSetting);
        public static readonly uint RAddressOfCircuit_Flags = 0;
        public static readonly uint RAddressOfCircuit_Name = RAddressOfCircuit_Flags + SizeOfCircuit_Flags;
        /// <summary>
        /// The activation setting is at 24 characters, right after the 22-character name.
        /// </summary>
        public static readonly uint RAddressOfCircuit_ActivationSetting_ = RAddressOfCircuit_Name + SizeOfCircuit_Name;
        public static readonly uint SizeOfRemoteCircuit_Flags = sizeOfInSRecord(1);
        public static readonly uint SizeOfRemoteCircuit_Name = SizeOf_Name;
        public static readonly uint SizeOfRemoteCircuit_ActivationSetting = SizeOf_ActivationSetting;
        /// <summary>
        /// Same layout and 16-byte size as a circuit, so each offset below matches the circuit
        /// offset of the same name.
        /// </summary>
        public static readonly uint SizeOfRemoteCircuit = (SizeOfRemoteCircuit_Flags + SizeOfRemoteCircuit_Name + SizeOfRemoteCircuit_ActivationSetting);
        public static readonly uint RAddressOfRemoteCircuit_Flags = 0;
        public static readonly uint RAddressOfRemoteCircuit_Name = RAddressOfRemoteCircuit_Flags + SizeOfRemoteCircuit_Flags;
        public static readonly uint RAddressOfRemoteCircuit_ActivationSetting_ = RAddressOfRemoteCircuit_Name + SizeOfRemoteCircuit_Name;
        public static readonly uint SizeOfExtInOverride_Circuits = sizeOfInSRecord(2);
        public static readonly uint SizeOfExtInOverride_RemoteCircuits = sizeOfInSRecord(4);
        public static readonly uint SizeOfExtInOverride_Zones = sizeOfInSRecord(2);
        public static readonly uint SizeOfExtInOverride_ActivationSetting = SizeOf_ActivationSetting;
        /// <summary>
        /// 2 + 4 + 2 + 4 = 12 bytes, 24 characters. The circuit, remote circuit and zone fields
        /// have the same widths as in an event.
        /// </summary>
        public static readonly uint SizeOfExtInOverride = (SizeOfExtInOverride_Circuits + SizeOfExtInOverride_RemoteCircuits + SizeOfExtInOverride_Zones + SizeOfExtInOverride_ActivationSetting);
        public static readonly uint RAddressOfExtInOverride_Circuits = 0;
        public static readonly uint RAddressOfExtInOverride_RemoteCircuits = RAddressOfExtInOverride_Circuits + SizeOfExtInOverride_Circuits;
        public static readonly uint RAddressOfExtInOverride_Zones = RAddressOfExtInOverride_RemoteCircuits + SizeOfExtInOverride_RemoteCircuits;
        /// <summary>
        /// Offsets are 0, 4, 12 and 16 characters.
        /// </summary>
        public static readonly uint RAddressOfExtInOverride_ActivationSetting_ = RAddressOfExtInOverride_Zones + SizeOfExtInOverride_Zones;
        public static readonly uint SizeOfZone_Flags = sizeOfInSRecord(1);
        public static readonly uint SizeOfZone_Name = SizeOf_Name;
        public static readonly uint SizeOfZone_Circuits = sizeOfInSRecord(2);
        public static readonly uint SizeOfZone_RemoteCircuits = sizeOfInSRecord(4);
        public static readonly uint SizeOfZone_Padding = sizeOfInSRecord(2);
        /// <summary>
        /// 1 + 11 + 2 + 4 + 2 = 20 bytes, 40 characters.
        /// </summary>
        public static readonly uint SizeOfZone = (SizeOfZone_Flags + SizeOfZone_Name + SizeOfZone_Circuits + SizeOfZone_RemoteCircuits + SizeOfZone_Padding);
        public static readonly uint RAddressOfZone_Flags = 0;
        public static readonly uint RAddressOfZone_Name = RAddressOfZone_Flags + SizeOfZone_Flags;
        public static readonly uint RAddressOfZone_Circuits = RAddressOfZone_Name + SizeOfZone_Name;
        public static readonly uint RAddressOfZone_RemoteCircuits = RAddressOfZone_Circuits + SizeOfZone_Circuits;
        /// <summary>
        /// Padding at 36 ends the zone at 40.
        /// </summary>
        public static readonly uint RAddressOfZone_Padding = RAddressOfZone_RemoteCircuits + SizeOfZone_RemoteCircuits;
        public static readonly uint SizeOfHoliday_Flags = sizeOfInSRecord(1);
        public static readonly uint SizeOfHoliday_Name = SizeOf_Name;
        public static readonly uint SizeOfHoliday_SpecificDateStart = SizeOf_SpecificDate;
        public static readonly uint SizeOfHoliday_SpecificDateEnd = SizeOf_SpecificDate;
        public static readonly uint SizeOfHoliday_RelativeDate = SizeOf_RelativeDate;
        /// <summary>
        /// 1 + 11 + 3 + 3 + 6 = 24 bytes, 48 characters.
        /// </summary>
        public static readonly uint SizeOfHoliday = (SizeOfHoliday_Flags + SizeOfHoliday_Name + SizeOfHoliday_SpecificDateStart + SizeOfHoliday_SpecificDateEnd + SizeOfHoliday_RelativeDate);
        public static readonly uint RAddressOfHoliday_Flags = 0;
        public static readonly uint RAddressOfHoliday_Name = RAddressOfHoliday_Flags + SizeOfHoliday_Flags;
        /// <summary>
        /// The start date is at 24, the end date at 30 and the relative date at 36 characters.
        /// </summary>
        public static readonly uint RAddressOfHoliday_SpecificDateStart_ = RAddressOfHoliday_Name + SizeOfHoliday_Name;
        public static readonly uint RAddressOfHoliday_SpecificDateEnd_ = RAddressOfHoliday_SpecificDateStart_ + SizeOfHoliday_SpecificDateStart;
        public static readonly uint RAddressOfHoliday_RelativeDate_ = RAddressOfHoliday_SpecificDateEnd_ + SizeOfHoliday_SpecificDateEnd;

        /// <summary>
        /// 1624 bytes, exactly what is left of EEPROM1 after the holidays: 131072 - 129448 = 1624.
        /// </summary>
        public static readonly uint SizeOfReserved_1 = sizeOfInSRecord(1624);
        /// <summary>
        /// A fixed number, not chained from the sizes above. It matches the byte address that the
        /// test doubles for Reserved 1.
        /// </summary>
        public static readonly uint RAddressOfReserved1_ = 129448;

        public static readonly uint SizeOfLogRecord_Flags = sizeOfInSRecord(1);
        public static readonly uint SizeOfLogRecord_EventName = SizeOf_Name;
        public static readonly uint SizeOfLogRecord_EventNumber = sizeOfInSRecord(2);
        public static readonly uint SizeOfLogRecord_Circuits = sizeOfInSRecord(2);
        public static readonly uint SizeOfLogRecord_RemoteCircuits = sizeOfInSRecord(4);
        public static readonly uint SizeOfLogRecord_Zones = sizeOfInSRecord(2);
        public static readonly uint SizeOfLogRecord_Source = sizeOfInSRecord(2);
        public static readonly uint SizeOfLogRecord_Time = sizeOfInSRecord(4);
        public static readonly uint SizeOfLogRecord_Date = SizeOf_SpecificDate;
        public static readonly uint SizeOfLogRecord_Padding = sizeOfInSRecord(1);
        /// <summary>
        /// 1 + 11 + 2 + 2 + 4 + 2 + 2 + 4 + 3 + 1 = 32 bytes, so the 1000 records, the reset log,
        /// Reserved 2 and PgmCntl end exactly at the end of EEPROM2.
        /// </summary>
        public static readonly uint SizeOfLogRecord = (SizeOfLogRecord_Flags + SizeOfLogRecord_EventName + SizeOfLogRecord_EventNumber + SizeOfLogRecord_Circuits + SizeOfLogRecord_RemoteCircuits + SizeOfLogRecord_Zones + SizeOfLogRecord_Source + SizeOfLogRecord_Time + SizeOfLogRecord_Date + SizeOfLogRecord_Padding);
        /// <summary>
        /// Log record offsets in characters: event name 2, event number 24, circuits 28, remote
        /// circuits 32, zones 40, source 44, time 48, date 56, padding 62.
        /// </summary>
        public static readonly uint RAddressOfLogRecord_Flags = 0;
        public static readonly uint RAddressOfLogRecord_EventName = RAddressOfLogRecord_Flags + SizeOfLogRecord_Flags;
        public static readonly uint RAddressOfLogRecord_EventNumber = RAddressOfLogRecord_EventName + SizeOfLogRecord_EventName;
        public static readonly uint RAddressOfLogRecord_Circuits = RAddressOfLogRecord_EventNumber + SizeOfLogRecord_EventNumber;
        public static readonly uint RAddressOfLogRecord_RemoteCircuits = RAddressOfLogRecord_Circuits + SizeOfLogRecord_Circuits;
        public static readonly uint RAddressOfLogRecord_Zones = RAddressOfLogRecord_RemoteCircuits + SizeOfLogRecord_RemoteCircuits;
        public static readonly uint RAddressOfLogRecord_Source = RAddressOfLogRecord_Zones + SizeOfLogRecord_Zones;
        public static readonly uint RAddressOfLogRecord_Time = RAddressOfLogRecord_Source + SizeOfLogRecord_Source;
        /// <summary>
        /// The date sub-structure at 56 puts its year at 56 + 4 = 60.
        /// </summary>
        public static readonly uint RAddressOfLogRecord_Date_ = RAddressOfLogRecord_Time + SizeOfLogRecord_Time;
        public static readonly uint RAddressOfLogRecord_Padding = RAddressOfLogRecord_Date_ + SizeOfLogRecord_Date;

        /// <summary>
        /// An 8-byte record with no field breakdown here; 50 of them take 400 bytes.
        /// </summary>
        public static readonly uint SizeOfResetLogRecord = sizeOfInSRecord(8);

        /// <summary>
        /// 75 bytes; together with the 37-byte PgmCntl block it completes EEPROM2.
        /// </summary>
        public static readonly uint SizeOfReserved_2 = sizeOfInSRecord(75);

        public static readonly uint SizeOfPgmCntl_ApplicationState = sizeOfInSRecord(1);
        public static readonly uint SizeOfPgmCntl_FirmwareFile = sizeOfInSRecord(15);
        public static readonly uint SizeOfPgmCntl_NVDFile = sizeOfInSRecord(15);
        public static readonly uint SizeOfPgmCntl_Result = sizeOfInSRecord(1);
        public static readonly uint SizeOfPgmCntl_TargetIPAddress = SizeOf_IP_v4Format;
        public static readonly uint SizeOfPgmCntl_ProdTestCtl = sizeOfInSRecord(1);
        /// <summary>
        /// 1 + 15 + 15 + 1 + 4 + 1 = 37 bytes, 74 characters.
        /// </summary>
        public static readonly uint SizeOfPgmCntl = (SizeOfPgmCntl_ApplicationState + SizeOfPgmCntl_FirmwareFile + SizeOfPgmCntl_NVDFile + SizeOfPgmCntl_Result + SizeOfPgmCntl_TargetIPAddress + SizeOfPgmCntl_ProdTestCtl);
        public static readonly uint RAddressOfPgmCntl_ApplicationState = 0;
        public static readonly uint RAddressOfPgmCntl_FirmwareFile = RAddressOfPgmCntl_ApplicationState + SizeOfPgmCntl_ApplicationState;
        public static readonly uint RAddressOfPgmCntl_NVDFile = RAddressOfPgmCntl_FirmwareFile + SizeOfPgmCntl_FirmwareFile;
        public static readonly uint RAddressOfPgmCntl_Result = RAddressOfPgmCntl_NVDFile + SizeOfPgmCntl_NVDFile;
        public static readonly uint RAddressOfPgmCntl_TargetIPAddress = RAddressOfPgmCntl_Result + SizeOfPgmCntl_Result;
        /// <summary>
        /// Offsets are 0, 2, 32, 62, 64 and 72 characters, so the target IPv4 address spans
        /// characters 64 to 71.
        /// </summary>
        public static readonly uint RAddressOfPgmCntl_ProdTestCtl = RAddressOfPgmCntl_TargetIPAddress + SizeOfPgmCntl_TargetIPAddress;
        /// <summary>
        /// 2240 events of 56 bytes give 125440 bytes. With the 1760 events in EEPROM2, the map
        /// holds 4000 events in total.
        /// </summary>
        public static readonly uint SizeOfEventsEEPROM1 = SizeOfEvent * 2240;
        public static readonly uint SizeOfSystemEEPROM1 = SizeOfSystem;
        public static readonly uint SizeOfCircuitsEEPROM1 = SizeOfCircuit * 16;
        public static readonly uint SizeOfRemoteCircuitsEEPROM1 = SizeOfRemoteCircuit * 32;
        public static readonly uint SizeOfExtInOverridesEEPROM1 = SizeOfExtInOverride * 8;
        public static readonly uint SizeOfZonesEEPROM1 = SizeOfZone * 16;
        /// <summary>
        /// 99 holidays of 24 bytes give 2376 bytes, which is not a whole number of rows: 74 rows
        /// plus 8 bytes.
        /// </summary>
        public static readonly uint SizeOfHolidaysEEPROM1 = SizeOfHoliday * 99;
        public static readonly uint SizeOfReserved1EEPROM1 = SizeOfReserved_1;
        /// <summary>
        /// The EEPROM1 regions are laid end to end from address 0, each at the previous address
        /// plus the previous size. In bytes: system 125440, circuits 125888, remote circuits
        /// 126144, overrides 126656, zones 126752, holidays 127072, reserved 129448; here they are
        /// held doubled, as characters.
        /// </summary>
        public static readonly uint AddressOfEventsEEPROM1 = 0;
        public static readonly uint AddressOfSystemEEPROM1 = AddressOfEventsEEPROM1 + SizeOfEventsEEPROM1;
        public static readonly uint AddressOfCircuitsEEPROM1 = AddressOfSystemEEPROM1 + SizeOfSystemEEPROM1;
        public static readonly uint AddressOfRemoteCircuitsEEPROM1 = AddressOfCircuitsEEPROM1 + SizeOfCircuitsEEPROM1;
        public static readonly uint AddressOfExtInOverridesEEPROM1 = AddressOfRemoteCircuitsEEPROM1 + SizeOfRemoteCircuitsEEPROM1;
        public static readonly uint AddressOfZonesEEPROM1 = AddressOfExtInOverridesEEPROM1 + SizeOfExtInOverridesEEPROM1;
        public static readonly uint AddressOfHolidaysEEPROM1 = AddressOfZonesEEPROM1 + SizeOfZonesEEPROM1;
        public static readonly uint AddressOfReserved1EEPROM1 = AddressOfHolidaysEEPROM1 + SizeOfHolidaysEEPROM1;
        /// <summary>
        /// 1760 events give 98560 bytes, which is 3080 whole rows.
        /// </summary>
        public static readonly uint SizeOfEventsEEPROM2 = SizeOfEvent * 1760;
        /// <summary>
        /// 1000 log records of 32 bytes give 32000 bytes.
        /// </summary>
        public static readonly uint SizeOfLogEEPROM2 = SizeOfLogRecord * 1000;
        public static readonly uint SizeOfResetLogEEPROM2 = SizeOfResetLogRecord * 50;
        public static readonly uint SizeOfReserved2EEPROM2 = SizeOfReserved_2;
        public static readonly uint SizeOfPgmCntlEEPROM2 = SizeOfPgmCntl;
        /// <summary>
        /// EEPROM2 starts at byte 131072, right where EEPROM1 ends. Its addresses therefore
        /// continue one shared address space instead of restarting at 0.
        /// </summary>
        public static readonly uint AddressOfEventsEEPROM2 = sizeOfInSRecord(131072);
        public static readonly uint AddressOfLogEEPROM2 = AddressOfEventsEEPROM2 + SizeOfEventsEEPROM2;
        /// <summary>
        /// In bytes: log 229632, reset log 261632, reserved 2 262032, PgmCntl 262107. The 37 bytes
        /// of PgmCntl then end at 262144, twice 131072.
        /// </summary>
        public static readonly uint AddressOfResetLogEEPROM2 = AddressOfLogEEPROM2 + SizeOfLogEEPROM2;
        public static readonly uint AddressOfReserved2EEPROM2 = AddressOfResetLogEEPROM2 + SizeOfResetLogEEPROM2;
        public static readonly uint AddressOfPgmCntlEEPROM2 = AddressOfReserved2EEPROM2 + SizeOfReserved2EEPROM2;

        /// <summary>
        /// Holds 251768 characters, equal to AddressOfSystemEEPROM1 (250880) plus
        /// RAddressOfSystem_StaggerTime (888). Unlike the fields above, it is a writable int and is
        /// not derived from them. If the layout changes, it has to be updated by hand.
        /// </summary>
        public static int AddressOfStaggerTime = 251768;

        /// <summary>
        /// Compares one computed size with its expected value, both in characters. On a mismatch it
        /// prints the name and both numbers and returns false; otherwise it returns true.
        /// </summary>
        private static bool TestSizeOfStructures(string srecStructureName, uint sizeActual, uint sizeExpected)
        {
            if (sizeActual != sizeExpected)
            {
                Console.WriteLine("SizeOf {0} Structure is {1} != {2}", srecStructureName, sizeActual, sizeExpected);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks a region's length against an expected count of whole 32-byte rows plus leftover
        /// bytes. If either count differs, it prints one line and returns false.
        /// </summary>
        private static bool TestSizeOfRowsAndRemainder(string srecObjectName, uint numActual, uint rowCntExpected, uint remCntExpected)
        {
            // A row is 32 bytes, which is 64 characters, so numActual must be given in characters.
            // The row count keeps only whole rows, and the remainder is what is left over, in
            // bytes. Example: Events EEPROM1 is 250880 characters, giving 3920 rows and nothing
            // left over.
            uint rowSizeElems = 32 * sizeOfInSRecord(1);
            // Example: holidays are 2376 bytes, 4752 characters. 4752 / 64 = 74 rows, and 4752 %
            // 64 = 16 characters, which divided by 2 leaves 8 bytes, matching the expected 74 and
            // 8.
            uint rowCntActual = numActual / rowSizeElems;
            uint remCntActual = numActual % rowSizeElems / sizeOfInSRecord(1);

            bool isRowCountSame = (rowCntActual == rowCntExpected);
            bool isRemCountSame = (remCntActual == remCntExpected);

            // The signs show in the message which of the two counts differed. The line is printed
            // even when only one of them is off.
            string rowSign = isRowCountSame ? " = " : " != ";
            string remSign = isRemCountSame ? " = " : " != ";

            if (isRowCountSame == false || isRemCountSame == false)
            {
                Console.WriteLine("Row Count for {0} is {1}{2}{3}.  Partial Row Count for {0} is {4}{5}{6}", srecObjectName, rowCntActual, rowSign, rowCntExpected, remCntActual, remSign, remCntExpected);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works like TestSizeOfStructures, but for an absolute address in characters.
        /// </summary>
        private static bool TestAddress(string srecObjectName, uint addressActual, uint addressExpected)
        {
            if (addressActual != addressExpected)
            {
                Console.WriteLine("AddressOf {0} Structure is {1} != {2}", srecObjectName, addressActual, addressExpected);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs every check without stopping at the first failure, so one call prints every
        /// mismatch, and returns true only if all checks pass. Expected numbers are written in
        /// bytes and doubled with sizeOfInSRecord before the comparison.
        /// </summary>
        public static bool TestSizesAndAddresses()
        {
            bool pass = true;
            // Each record check compares the summed parts with one expected byte count. A field
            // resized without a matching change to padding elsewhere in the record fails here
            // first.
            if (!TestSizeOfStructures("Event", SizeOfEvent, sizeOfInSRecord(56)))
                pass = false;
            if (!TestSizeOfStructures("System", SizeOfSystem, sizeOfInSRecord(448)))
                pass = false;
            if (!TestSizeOfStructures("Circuit", SizeOfCircuit, sizeOfInSRecord(16)))
                pass = false;
            if (!TestSizeOfStructures("Remote Circuit", SizeOfRemoteCircuit, sizeOfInSRecord(16)))
                pass = false;
            if (!TestSizeOfStructures("External Input Override Event", SizeOfExtInOverride, sizeOfInSRecord(12)))
                pass = false;
            if (!TestSizeOfStructures("Zone", SizeOfZone, sizeOfInSRecord(20)))
                pass = false;
            if (!TestSizeOfStructures("Holiday", SizeOfHoliday, sizeOfInSRecord(24)))
                pass = false;
            if (!TestSizeOfStructures("Log Record", SizeOfLogRecord, sizeOfInSRecord(32)))
                pass = false;
            if (!TestSizeOfStructures("Reset Log Record", SizeOfResetLogRecord, sizeOfInSRecord(8)))
                pass = false;
            if (!TestSizeOfStructures("PgmCntl", SizeOfPgmCntl, sizeOfInSRecord(37)))
                pass = false;

            // Checks the event total directly as well as by rows below: 2240 × 56 = 125440 bytes.
            if (SizeOfEventsEEPROM1 != sizeOfInSRecord(125440))
            {
                pass = false;
                Console.WriteLine("SizeOf Events EEPROM1 is {0} != 125440 * 2", SizeOfEventsEEPROM1);
            }

            // Each expected row count times 32 plus its remainder gives the region's byte size;
            // for example, the system region is 14 × 32 = 448.
            if (!TestSizeOfRowsAndRemainder("Events EEPROM1", SizeOfEventsEEPROM1, 3920, 0))
                pass = false;

            if (!TestSizeOfRowsAndRemainder("System EEPROM1", SizeOfSystemEEPROM1, 14, 0))
                pass = false;

            if (!TestSizeOfRowsAndRemainder("Circuits EEPROM1", SizeOfCircuitsEEPROM1, 8, 0))
                pass = false;

            if (!TestSizeOfRowsAndRemainder("Remote Circuits EEPROM1", SizeOfRemoteCircuitsEEPROM1, 16, 0))
                pass = false;

            if (!TestSizeOfRowsAndRemainder("External Input Override Events EEPROM1", SizeOfExtInOverridesEEPROM1, 3, 0))
                pass = false;

            if (!TestSizeOfRowsAndRemainder("Zones EEPROM1", SizeOfZonesEEPROM1, 10, 0))
                pass = false;

            // Only holidays, Reserved 1, the reset log, Reserved 2 and PgmCntl are expected to end
            // part way through a row.
            if (!TestSizeOfRowsAndRemainder("Holidays EEPROM1", SizeOfHolidaysEEPROM1, 74, 8))
                pass = false;

            // 1624 = 50 × 32 + 24. These 24 leftover bytes and the 8 left over by the holidays
            // make one full row, so EEPROM1 ends on a row boundary.
            if (!TestSizeOfRowsAndRemainder("Reserved 1 EEPROM1", SizeOfReserved1EEPROM1, 50, 24))
                pass = false;

            if (!TestSizeOfRowsAndRemainder("Events EEPROM2", SizeOfEventsEEPROM2, 3080, 0))
                pass = false;

            if (!TestSizeOfRowsAndRemainder("Log EEPROM2", SizeOfLogEEPROM2, 1000, 0))
                pass = false;

            // The reset log is 400 = 12 × 32 + 16 bytes.
            if (!TestSizeOfRowsAndRemainder("Reset Log EEPROM2", SizeOfResetLogEEPROM2, 12, 16))
                pass = false;

            // 75 = 2 × 32 + 11.
            if (!TestSizeOfRowsAndRemainder("Reserved 2 EEPROM2", SizeOfReserved2EEPROM2, 2, 11))
                pass = false;

            // 37 = 32 + 5. The leftovers 16 + 11 + 5 = 32 make up one row, so EEPROM2 also ends on
            // a row boundary.
            if (!TestSizeOfRowsAndRemainder("Pgm Cntl EEPROM2", SizeOfPgmCntlEEPROM2, 1, 5))
                pass = false;

            // Summed in characters; in bytes this is 125440 + 448 + 256 + 512 + 96 + 320 + 2376 +
            // 1624 = 131072.
            uint sumEEPROM1 = SizeOfEventsEEPROM1 + SizeOfSystemEEPROM1 + SizeOfCircuitsEEPROM1 + SizeOfRemoteCircuitsEEPROM1 + SizeOfExtInOverridesEEPROM1 + SizeOfZonesEEPROM1 + SizeOfHolidaysEEPROM1 + SizeOfReserved1EEPROM1;
            // Uses SizeOfReserved_2 and SizeOfPgmCntl, which hold the same values as their EEPROM2
            // fields. In bytes: 98560 + 32000 + 400 + 75 + 37 = 131072.
            uint sumEEPROM2 = SizeOfEventsEEPROM2 + SizeOfLogEEPROM2 + SizeOfResetLogEEPROM2 + SizeOfReserved_2 + SizeOfPgmCntl;

            // Each EEPROM must total exactly 131072 bytes (0x20000), which is 262144 characters.
            if (sumEEPROM1 != sizeOfInSRecord(131072))
            {
                pass = false;
                Console.WriteLine("SizeOf EEPROM1 is {0} != 0x20000 * 2", sumEEPROM1);
            }
            if (sumEEPROM2 != sizeOfInSRecord(131072))
            {
                pass = false;
                Console.WriteLine("SizeOf EEPROM2 is {0} != 0x20000 * 2", sumEEPROM2);
            }

            // Absolute EEPROM1 addresses, checked against byte addresses doubled into characters.
            // Each address is chained from the sizes before it, so a size error early in the chain
            // shows up in every later address.
            if (!TestAddress("Events EEPROM1", AddressOfEventsEEPROM1, sizeOfInSRecord(0)))
                pass = false;
            if (!TestAddress("System EEPROM1", AddressOfSystemEEPROM1, sizeOfInSRecord(125440)))
                pass = false;
            if (!TestAddress("Circuits EEPROM1", AddressOfCircuitsEEPROM1, sizeOfInSRecord(125888)))
                pass = false;
            if (!TestAddress("Remote Circuits EEPROM1", AddressOfRemoteCircuitsEEPROM1, sizeOfInSRecord(126144)))
                pass = false;
            if (!TestAddress("External Input Override Events EEPROM1", AddressOfExtInOverridesEEPROM1, sizeOfInSRecord(126656)))
                pass = false;
            if (!TestAddress("Zones EEPROM1", AddressOfZonesEEPROM1, sizeOfInSRecord(126752)))
                pass = false;
            if (!TestAddress("Holidays EEPROM1", AddressOfHolidaysEEPROM1, sizeOfInSRecord(127072)))
                pass = false;
            if (!TestAddress("Reserved 1 EEPROM1", AddressOfReserved1EEPROM1, sizeOfInSRecord(129448)))
                pass = false;

            // EEPROM2 addresses are checked in the same shared address space, starting at byte
            // 131072.
            if (!TestAddress("Events EEPROM2", AddressOfEventsEEPROM2, sizeOfInSRecord(131072)))
                pass = false;
            if (!TestAddress("Log EEPROM2", AddressOfLogEEPROM2, sizeOfInSRecord(229632)))
                pass = false;
            if (!TestAddress("Reset Log EEPROM2", AddressOfResetLogEEPROM2, sizeOfInSRecord(261632)))
                pass = false;
            if (!TestAddress("Reserved 2 EEPROM2", AddressOfReserved2EEPROM2, sizeOfInSRecord(262032)))
                pass = false;
            if (!TestAddress("Pgm Cntl EEPROM2", AddressOfPgmCntlEEPROM2, sizeOfInSRecord(262107)))
                pass = false;

            return (pass);
        }
    }
}

/*
 * Turns a TelnoniaTimeSwitch into a hex-digit memory image of the time switch and writes that
 * image as Motorola S-record text. The static constructor builds BlankSrec, a default image made
 * of blank events, zeroed system bytes, holiday templates, an F-filled Reserved 1 area and zero
 * fill. GenerateSrecBody starts from BlankSrec and patches in system settings, events with
 * per-group enabled counts, circuits, remote circuits, external overrides, zones, holidays and
 * optional sysinfo, each at an address and width taken from TelnoniaSRecord. WriteSrecToFile cuts
 * the finished 524288-digit image into 8192 S3 lines of 32 bytes, each closed by a GetCheckSum
 * byte. The small ...ToHex helpers turn model values into fixed-width hex fields, and several of
 * them map unrecognised values to zero.
 */
using System;
using System.Collections.Generic;
using GalbeLor.Models;
using System.Diagnostics;
using GalbeLor.Models.Enums;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using GalbeLor.Basics;
using GalbeLor.Basics.Enums;
using GalbeLor.Models.Settings.State;
using GalbeLor.Basics.Constants;

namespace GalbeLor.BL
{
    /// <summary>
    /// This class is used to write SREC file from TelnoniaTimeSwitch object.
    /// </summary>
    public static partial class SrecWriter
    {
        /// <summary>
        /// Only WriteSrecToFile assigns this field, and it does so before the body is generated.
        /// Calling GenerateSrecBody directly leaves it unchanged, so TimeSwitch reports the switch
        /// of the most recent file write, not of the most recent body.
        /// </summary>
        private static TelnoniaTimeSwitch timeSwitch;
        public static TelnoniaTimeSwitch TimeSwitch
        {
            get { return SrecWriter.timeSwitch; }
        }

        /// <summary>
        /// These template records are hex-digit strings built once by the static constructor. The
        /// circuit, external-circuit and remote templates are copied per slot, and a one- or
        /// two-digit ASCII number is patched in after the name prefix. BlankZone is written
        /// unchanged.
        /// </summary>
        private static string BlankCircuit;
        private static string BlankRemote;
        /// <summary>
        /// BlankSrec is the starting image for every GenerateSrecBody call. Strings are immutable
        /// and each ReplaceInString result is assigned to a local, so one call's writes never leak
        /// into the next call.
        /// </summary>
        internal static string BlankSrec;
        private static string BlankExternalCircuit;
        private static string BlankZone;

        /// <summary>
        /// Builds the blank records and the blank memory image once. A blank circuit, remote
        /// circuit or remote system is not in use and carries a name prefix that the blank passes
        /// number ("CIRCUIT 1"); a blank holiday is the CodeHoliday template with its flags
        /// cleared; the factory data of Reserved 1 reads FF.
        /// </summary>
        static SrecWriter()
        {
            // "CIRCUIT " has eight characters, so "00" plus its hex is 18 digits (nine bytes).
            // That is the offset the blank writers reach with sizeOfInSRecord(9) when they write
            // the number digits over the leading bytes of "000000".
            BlankCircuit = "00" + StringToHex("CIRCUIT ") + "000000" + "01000000";
            BlankExternalCircuit = "00" + StringToHex("EXT CCT ") + "000000" + "01000000";
            // BlankRemote puts five zero bytes before the seven-character "REMOTE " prefix. The
            // prefix's hex is 14 digits, the same 14 that RemoteSystemsToHex adds to
            // RDSAddressOf_RemoteName when it places the number.
            BlankRemote = "00" + "00000000" + StringToHex("REMOTE ") + "00000000";
            // SizeOfZone is used here directly as a count of hex digits, which is how the sizes
            // passed to ReplaceInString are measured throughout.
            BlankZone = new string('0', (int)TelnoniaSRecord.SizeOfZone);
            string blankHoliday = "00" + new string('0', 22) + "010100010100010000010100";

            // 262144 bytes give the 524288-digit image that GenerateSrecBody asserts at the end.
            // It is also exactly the 8192 lines of 32 bytes that WriteSrecToFile emits.
            int imageLength = (int)TelnoniaSRecord.sizeOfInSRecord(262144);
            StringBuilder image = new StringBuilder(imageLength);
            // Sections are built in image order: 2240 blank events, a zeroed system area reaching
            // up to the holidays, 99 holiday templates, Reserved 1 as F digits, 1760 more blank
            // events, then zeros to full length. 2240 plus 1760 gives the 4000 event slots that
            // GenerateSrecBody fills.
            image.Insert(0, BlankEvent, 2240);
            image.Append('0', (int)(TelnoniaSRecord.AddressOfHolidaysEEPROM1 - TelnoniaSRecord.AddressOfSystemEEPROM1));
            image.Insert(image.Length, blankHoliday, 99);
            image.Append('F', (int)TelnoniaSRecord.SizeOfReserved1EEPROM1);
            image.Insert(image.Length, BlankEvent, 1760);
            // Everything appended so far must fit within imageLength. A negative count here makes
            // Append throw, and the type initializer then fails.
            image.Append('0', imageLength - image.Length);
            BlankSrec = image.ToString();
        }

        #pragma warning disable 1572
        /// <summary>
        /// The SREC file is organized into a number of 32 byte (64 character) sections.
        ///   Each line will contain 32 bytes, so SrecBody needs to contain duplicated instances of "S30625000000"
        ///     enough to finish out a block of 16K bytes.
        /// Write SREC file from the passed TelnoniaTimeSwitch object
        /// </summary>
        /// <param name="filePath">The path name to write</param>
        /// <param name="telnoniaTimeSwitch">TimeSwitch object is the source telnonia object</param>

        #pragma warning restore 1572
            public static void WriteSrecToFile(TelnoniaTimeSwitch telnoniaTimeSwitch, string filePath)
            {


            try
            {
                // The switch is stored first, so TimeSwitch already points at it even if
                // generation or writing throws afterwards.
                timeSwitch = telnoniaTimeSwitch;

                string sRecordMark = "S";
                string sRecordType = "3";
                // 0x25 is 37 bytes: four address bytes, 32 data bytes and one checksum byte, as an
                // S3 record with a 32-byte data field requires.
                string sByteCount = "25";
                string sDataBlock;
                string sCheckSum;
                String SrecBody;


                /// number of bytes per line in SREC file
                int iLoc = 0;
                // iLoc counts bytes, but the body holds two hex digits per byte. That is why the
                // Substring offset and length below are both doubled.
                int iSectionSize = 32;

                // A null or empty path falls back to new.nvd in the application document folder.
                if (string.IsNullOrEmpty(filePath))
                    filePath = TelnoniaState.AppSettings.AppDocDirectory + @"\" + "new.nvd";

                SrecBody = GenerateSrecBody(telnoniaTimeSwitch);

                using (StreamWriter sw = new StreamWriter(filePath))
                {
                    // 8192 lines of 32 bytes cover the 262144-byte image exactly. iLoc runs from 0
                    // to 0x3FFE0 and is printed as the eight-digit address; for example, the third
                    // line carries 00000040.
                    for (int i = 1; i <= 8192; i++)
                    {
                        try
                        {
                            // If the body is shorter than a line needs, the exception is logged
                            // and that line is written with an empty data field but still declares
                            // byte count 25.
                            sDataBlock = SrecBody.Substring(iLoc * 2, iSectionSize * 2);
                        }
                        catch (Exception ex)
                        {
                            DataLog.Log(ex.Message);
                            DataLog.Log(ex.StackTrace);
                            sDataBlock = "";
                        }
                        // The checksum covers the byte count, address and data, not the "S3"
                        // prefix. For example, a first line of all-zero data sums to 0x25 and gets
                        // checksum DA.
                        sCheckSum = GetCheckSum(sByteCount + iLoc.ToString("X8") + sDataBlock);
                        sw.WriteLine(sRecordMark + sRecordType + sByteCount + iLoc.ToString("X8") + sDataBlock + sCheckSum);
                        iLoc += iSectionSize;
                    }
                    sw.Close();
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }

        #pragma warning disable 1572
        #pragma warning disable 1573
        /// <summary>
        /// This method takes TelnoniaTimeSwitch object and convert it into telnonia time switch memory format.
        /// </summary>
        /// <param name="telnoniaTimeSwitch">TelnoniaTimeSwitch object</param>
        /// <returns>An telnonia expected integer as string format</returns>
        #pragma warning restore 1573
        #pragma warning restore 1572

        public static string GenerateSrecBody(TelnoniaTimeSwitch telnoniaTimeSwitch)
        {
            // Each write below returns a new string that replaces the working image. Any field not
            // written keeps its BlankSrec value.
            string telnoniaTimeSwitchData = BlankSrec;

            List<TelnoniaEvent> events = new List<TelnoniaEvent>();
            events = telnoniaTimeSwitch.GetAllEvents();

            // System fields sit at AddressOfSystemEEPROM1 plus a relative offset. Their order
            // matters only where ranges overlap, as the active-event counters do: they are zeroed
            // here and overwritten after the event loop.
            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_NVVersion,
                                                       TelnoniaSRecord.SizeOfSystem_NVVersion, "02");

            // The name always occupies 11 bytes; NameToHex pads or cuts it to fit.
            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_Name,
                                                       TelnoniaSRecord.SizeOfSystem_Name,
                                                       NameToHex(telnoniaTimeSwitch.Name, 11));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_Password_Enabled,
                                                       TelnoniaSRecord.SizeOfSystem_Password_Enabled,
                                                       PasswordEnableDisableToHex(telnoniaTimeSwitch.PasswordED));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_Password,
                                                       TelnoniaSRecord.SizeOfSystem_Password,
                                                       PasswordToHex(telnoniaTimeSwitch.Password));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_TimeFormatDisplay,
                                                       TelnoniaSRecord.SizeOfSystem_TimeFormatDisplay,
                                                       TimeFormatToHex(telnoniaTimeSwitch.TimeFormat));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_DST_Enabled,
                                                       TelnoniaSRecord.SizeOfSystem_DST_Enabled,
                                                       DSTEnableDisableToHex(telnoniaTimeSwitch.AutoDST));

            // Whether DST is active is judged against the switch's own Date, not the computer
            // clock.
            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_DST_Active,
                                                       TelnoniaSRecord.SizeOfSystem_DST_Active,
                                                       DSTActiveFlagToHex(telnoniaTimeSwitch.AutoDST, telnoniaTimeSwitch.DSTStartDate, telnoniaTimeSwitch.DSTEndDate, telnoniaTimeSwitch.Date));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                      TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_timeZone,
                                                      TelnoniaSRecord.SizeOfSystem_timeZone,
                                                      TimeZoneToHex(telnoniaTimeSwitch.CurrentTimeZone));

            // Each DST date field holds a month byte followed by a week byte, as produced by
            // DSTDateToHex.
            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_DSTStart_,
                                                       TelnoniaSRecord.SizeOfSystem_DSTStart,
                                                       DSTDateToHex(telnoniaTimeSwitch.DSTStartDate));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_DSTEnd_,
                                                       TelnoniaSRecord.SizeOfSystem_DSTEnd,
                                                       DSTDateToHex(telnoniaTimeSwitch.DSTEndDate));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_AstroLocation_,
                                                       TelnoniaSRecord.SizeOfSystem_AstroLocation,
                                                       LocationToHex(telnoniaTimeSwitch.Location));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_AstroDawn,
                                                       TelnoniaSRecord.SizeOfSystem_AstroDawn,
                                                       AstroAdjustmentToHex(telnoniaTimeSwitch.AstroAdjustment.SunRise));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_AstroDusk,
                                                       TelnoniaSRecord.SizeOfSystem_AstroDusk,
                                                       AstroAdjustmentToHex(telnoniaTimeSwitch.AstroAdjustment.SunSet));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_AstroDawnOfs,
                                                       TelnoniaSRecord.SizeOfSystem_AstroDawnOfs,
                                                       AstroAdjustmentShiftToHex(telnoniaTimeSwitch.AstroAdjustment.AdjustSunRise, telnoniaTimeSwitch.AstroAdjustment.CorrectionSunRise));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_AstroDuskOfs,
                                                       TelnoniaSRecord.SizeOfSystem_AstroDuskOfs,
                                                       AstroAdjustmentShiftToHex(telnoniaTimeSwitch.AstroAdjustment.AdjustSunSet, telnoniaTimeSwitch.AstroAdjustment.CorrectionSunSet));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_AstroCustomLL,
                                                       TelnoniaSRecord.SizeOfSystem_AstroCustomLL,
                                                       AstroCustomLocation(telnoniaTimeSwitch.AstroLocationType));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_AstroLatx10,
                                                       TelnoniaSRecord.SizeOfSystem_AstroLatx10,
                                                       CustomAdjustmentToHex(telnoniaTimeSwitch.CustomLocation.Latitude));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_AstroLongx10,
                                                       TelnoniaSRecord.SizeOfSystem_AstroLongx10,
                                                       CustomAdjustmentToHex(telnoniaTimeSwitch.CustomLocation.Longitude));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_IP_Address,
                                                       TelnoniaSRecord.SizeOfSystem_IP_Address,
                                                       NetworkMaskToHex(telnoniaTimeSwitch.IPAddress));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_IP_Mask,
                                                       TelnoniaSRecord.SizeOfSystem_IP_Mask,
                                                       NetworkMaskToHex(telnoniaTimeSwitch.SubnetMask));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_IP_Gateway,
                                                       TelnoniaSRecord.SizeOfSystem_IP_Gateway,
                                                       NetworkMaskToHex(telnoniaTimeSwitch.DefaultGateway));

            // The remote-systems block is 16 blank remote records, numbered 1 to 16, concatenated
            // into one string.
            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_RemoteSystems_,
                                                       TelnoniaSRecord.SizeOfSystem_RemoteSystems,
                                                       RemoteSystemsToHex());

            ///Reset the number of activated events
            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_numActiveEvents,
                                                       TelnoniaSRecord.SizeOfSystem_numActiveEvents,
                                                       RepeatString("00", 125));

            // The contrast byte is always 1F, whatever the switch object holds.
            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_LCDContrastSetting,
                                                       TelnoniaSRecord.SizeOfSystem_LCDContrastSetting, "1F");

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_StaggerTime,
                                                       TelnoniaSRecord.SizeOfSystem_StaggerTime,
                                                       StaggerTime(telnoniaTimeSwitch.StaggerTime));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_AstroLockout,
                                                       TelnoniaSRecord.SizeOfSystem_AstroLockout,
                                                       AstroLockout(telnoniaTimeSwitch.AstroLockout));

            telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                       TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_Padding,
                                                       TelnoniaSRecord.SizeOfSystem_Padding,
                                                       "0000");

            ///  For each event
            const uint COUNT_OF_EVENT_MEMORY = 4000;
            // The 4000 event slots are split into 125 groups of 32. Each group has one counter
            // byte for its enabled events.
            const int ARRAY_LEN = 32;
            int[] bitstatus = new int[COUNT_OF_EVENT_MEMORY / ARRAY_LEN];
            string eventCode;

            for (int i = 0; i < COUNT_OF_EVENT_MEMORY / ARRAY_LEN; i++) bitstatus[i] = 0;
            Debug.Assert((COUNT_OF_EVENT_MEMORY % ARRAY_LEN) == 0);

            // Events are used in the order GetAllEvents returns them, and a list position becomes
            // the slot number. No sort happens here.
            List<TelnoniaEvent> sortedEvents = new List<TelnoniaEvent>(telnoniaTimeSwitch.GetAllEvents());
            // The list must hold at most 4000 events. A 4001st event would index counter 125,
            // which is outside the array, and throw.
            for (uint i = 0; i < sortedEvents.Count; i++)
            {
                TelnoniaEvent eventObject = sortedEvents[(int)i];
                uint iEvent = i;

                // Example: enabled events at positions 5 and 40 increment counters 0 and 1.
                // Disabled events are still written but not counted.
                if (eventObject.EventState == enmEnableDisable.Enable) bitstatus[iEvent / ARRAY_LEN]++;

                eventCode = CodeEvent(eventObject);

                // The first 2240 positions go to the EEPROM1 event area. Later ones restart at
                // slot 0 of EEPROM2, so position 2245 lands in EEPROM2 slot 5, matching the 2240
                // and 1760 split in BlankSrec.
                if (iEvent < 2240)
                    telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                               TelnoniaSRecord.AddressOfEventsEEPROM1 + TelnoniaSRecord.SizeOfEvent * iEvent,
                                                               TelnoniaSRecord.SizeOfEvent,
                                                               eventCode);
                else
                    telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                               TelnoniaSRecord.AddressOfEventsEEPROM2 + TelnoniaSRecord.SizeOfEvent * (iEvent - 2240),
                                                               TelnoniaSRecord.SizeOfEvent,
                                                               eventCode);
            }

            // Each counter is one byte at consecutive byte offsets from numActiveEvents,
            // overwriting the 125 zero bytes written earlier. A fully enabled group of 32 writes
            // "20".
            for (uint i = 0; i < (COUNT_OF_EVENT_MEMORY / ARRAY_LEN); i++)
            {
                telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                           TelnoniaSRecord.AddressOfSystemEEPROM1 + TelnoniaSRecord.RAddressOfSystem_numActiveEvents + TelnoniaSRecord.sizeOfInSRecord(i),
                                                           2, IntegerToHex(bitstatus[i], 2));
            }

            ///Circuits 1~16
            ///Starting off with all blank circuits
            telnoniaTimeSwitchData = WriteBlankCircuits(telnoniaTimeSwitchData);
            ///Overwrite the blank circuits with existing circuits
            telnoniaTimeSwitchData = OverwriteBlankCircuitsWithExistingCircuits(telnoniaTimeSwitch, telnoniaTimeSwitchData);

            ///Starting off with 32 blank external override circuits
            telnoniaTimeSwitchData = WriteBlankExternalCircuits(telnoniaTimeSwitchData);

            // Exactly eight override slots are written. List entries are used in order, and
            // missing entries are filled with new overrides whose number is the loop index, so
            // every slot gets a record.
            for (uint i = 0; i < 8; i++)
            {
                TelnoniaExternalOverride externalOverride;
                if (i < telnoniaTimeSwitch.ExternalOverrides.Count)
                {
                    externalOverride = telnoniaTimeSwitch.ExternalOverrides[(int)i];
                }
                else
                {
                    externalOverride = new TelnoniaExternalOverride();
                    externalOverride.ExternalOverrideNumber = (int)i;//make this zero based for the SREC file type
                }

                // The slot comes from the override's own ExternalOverrideNumber, not its list
                // position. Two overrides carrying the same number fall into one slot, and the
                // later write wins.
                uint externalOverrideIndex = (uint)externalOverride.ExternalOverrideNumber;

                // Both branches write the same CodeExternalOverride record. An override with no
                // circuits or zones only adds a trace entry.
                if (externalOverride.Circuits.Count + externalOverride.Zones.Count > 0)
                {
                    telnoniaTimeSwitchData =
                        ReplaceInString(telnoniaTimeSwitchData,
                                        TelnoniaSRecord.AddressOfExtInOverridesEEPROM1 + TelnoniaSRecord.SizeOfExtInOverride * externalOverrideIndex,
                                        TelnoniaSRecord.SizeOfExtInOverride,
                                        CodeExternalOverride(externalOverride));
                }
                else
                {
                    DataLog.Trace("External override assigned to no circuit or zone");
                    telnoniaTimeSwitchData =
                        ReplaceInString(telnoniaTimeSwitchData,
                                        TelnoniaSRecord.AddressOfExtInOverridesEEPROM1 + TelnoniaSRecord.SizeOfExtInOverride * externalOverrideIndex,
                                        TelnoniaSRecord.SizeOfExtInOverride,
                                        CodeExternalOverride(externalOverride));
                }
            }

            ///write 16 SREC zones in case fewer than 16 exist
            for (uint i = 0; i < 16; i++)
            {
                // All 16 zone slots are cleared first, so slots that no zone claims end up blank
                // rather than keeping earlier content.
                telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                           TelnoniaSRecord.AddressOfZonesEEPROM1 + TelnoniaSRecord.SizeOfZone * i,
                                                           TelnoniaSRecord.SizeOfZone,
                                                           BlankZone);
            }
            for (uint i = 0; i < telnoniaTimeSwitch.Zones.Count; i++)
            {
                TelnoniaZone zone = telnoniaTimeSwitch.Zones[(int)i];
                // A zone is placed by its SRecord_NumId_. Duplicated ids overwrite each other, and
                // the later zone in the list wins.
                uint iZone = (uint)zone.SRecord_NumId_;

                telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                           TelnoniaSRecord.AddressOfZonesEEPROM1 + TelnoniaSRecord.SizeOfZone * iZone,
                                                           TelnoniaSRecord.SizeOfZone,
                                                           CodeZone(zone));
            }

            ///NO BLANKS. CODE THEM ALL: list holidays
            List<TelnoniaHoliday> holidays = new List<TelnoniaHoliday>(telnoniaTimeSwitch.GetAllHolidays());

            // Holidays are placed by SRecord_NumId_ with no clearing pass. Slots that no holiday
            // claims keep the 99 holiday templates from BlankSrec.
            for (uint i = 0; i < holidays.Count; i++)
            {
                TelnoniaHoliday holidayObject = holidays[(int)i];
                uint iHoliday = (uint)holidayObject.SRecord_NumId_;

                telnoniaTimeSwitchData = ReplaceInString(telnoniaTimeSwitchData,
                                                           TelnoniaSRecord.AddressOfHolidaysEEPROM1 + TelnoniaSRecord.SizeOfHoliday * iHoliday,
                                                           TelnoniaSRecord.SizeOfHoliday,
                                                           CodeHoliday(holidayObject));
            }

            ///Reserved(sysinfo), we do not want to overwrite the REserved1 section, fore fear of wiping out interesting data like frequency or serial number
            if (telnoniaTimeSwitch.sysinfo.Length == 65024)
                telnoniaTimeSwitchData =
                    ReplaceInString(telnoniaTimeSwitchData, TelnoniaSRecord.AddressOfLogEEPROM2, 65024, telnoniaTimeSwitch.sysinfo);

            // The image must keep BlankSrec's 524288 digits, so every write above has to replace
            // exactly as many digits as it removes. sysinfo is copied into the LogEEPROM2 area
            // only when it is exactly 65024 digits long; otherwise that area keeps its blank
            // content.
            Debug.Assert(telnoniaTimeSwitchData.Length == (8192 * 32 * 2), "output length != 524288: " + telnoniaTimeSwitchData.Length);
            return telnoniaTimeSwitchData;
        }

        private static string WriteReserved1(string output)
        {
            //36,864
            for (uint i = 0; i < TelnoniaSRecord.SizeOfReserved_1 - 1; i++)
            {
                output = ReplaceInString(output, TelnoniaSRecord.RAddressOfReserved1_ * 2 + i, 2, "FF");
            }

            return output;
        }

        /// <summary>
        /// Writes 32 blank records into the remote-circuit area, named "EXT CCT " plus the slot
        /// number 1 to 32 written as ASCII digits.
        /// </summary>
        private static string WriteBlankExternalCircuits(string output)
        {
            for (uint i = 0; i < 32; i++)
            {
                int[] j = new int[2];
                if (i < 9)
                {
                    j[0] = ((int)i + 1) + '0';
                    // For slots 1 to 9, one byte after the prefix gets the digit's ASCII code: i =
                    // 0 gives '1', whose code is 0x31, written as "31".
                    string intCode = ReplaceInString(BlankExternalCircuit, TelnoniaSRecord.sizeOfInSRecord(9), TelnoniaSRecord.sizeOfInSRecord(1),
                        IntegerToHex(j[0], 2));

                    output = ReplaceInString(output,
                        TelnoniaSRecord.AddressOfRemoteCircuitsEEPROM1 + TelnoniaSRecord.SizeOfRemoteCircuit * i,
                        TelnoniaSRecord.SizeOfRemoteCircuit,
                        intCode);
                }
                else
                {
                    // i stops at 31, so the '3' branch covers only i = 29 to 31, giving names 30
                    // to 32. Example: i = 20 gives tens '2' and units (21 % 10) = '1', so the name
                    // reads "EXT CCT 21".
                    if (i < 19)
                        j[0] = '1';
                    else if (i < 29)
                        j[0] = '2';
                    else if (i < 40)
                        j[0] = '3';
                    j[1] = ((int)(i + 1) % 10) + '0';

                    string intCode = ReplaceInString(BlankExternalCircuit, TelnoniaSRecord.sizeOfInSRecord(9), TelnoniaSRecord.sizeOfInSRecord(2),
                        IntegerToHex(j[0], 2) + IntegerToHex(j[1], 2));

                    output = ReplaceInString(output,
                    TelnoniaSRecord.AddressOfRemoteCircuitsEEPROM1 + TelnoniaSRecord.SizeOfRemoteCircuit * i,
                    TelnoniaSRecord.SizeOfRemoteCircuit,
                    intCode);
                }

            }

            return output;
        }

        /// <summary>
        /// A circuit's slot is its position in Circuits, and CodeCircuit receives that same index.
        /// Slots beyond the list keep the blank records written by WriteBlankCircuits.
        /// </summary>
        private static string OverwriteBlankCircuitsWithExistingCircuits(TelnoniaTimeSwitch telnoniaTimeSwitch, string output)
        {
            //---circuits: use the existing circuits
            //each of 16 circuits is 48 bytes, 96 characters
            for (uint i = 0; i < telnoniaTimeSwitch.Circuits.Count; i++)
            {
                string intCode;

                TelnoniaCircuit circuit = telnoniaTimeSwitch.Circuits[(int)i];
                uint iCircuit = i;

                intCode = CodeCircuit(circuit, iCircuit);

                output = ReplaceInString(output,
                        TelnoniaSRecord.AddressOfCircuitsEEPROM1 + TelnoniaSRecord.SizeOfCircuit * iCircuit,
                        TelnoniaSRecord.SizeOfCircuit,
                        intCode);
            }

            return output;
        }

        /// <summary>
        /// Fills the 16 circuit slots with BlankCircuit copies named "CIRCUIT 1" to "CIRCUIT 16" in
        /// ASCII digits.
        /// </summary>
        private static string WriteBlankCircuits(string output)
        {
            for (uint i = 0; i < 16; i++)
            {
                int[] j = new int[2];
                if (i < 9)
                {
                    j[0] = ((int)i + 1) + '0';
                    string intCode = ReplaceInString(BlankCircuit, TelnoniaSRecord.sizeOfInSRecord(9), TelnoniaSRecord.sizeOfInSRecord(1),
                        IntegerToHex(j[0], 2));

                    output = ReplaceInString(output,
                        TelnoniaSRecord.AddressOfCircuitsEEPROM1 + TelnoniaSRecord.SizeOfCircuit * i,
                        TelnoniaSRecord.SizeOfCircuit,
                        intCode);
                }
                else
                {
                    // In this branch i runs from 9 to 15, so the tens digit is always '1'. The
                    // units digit is (i + 1) % 10; for example, i = 12 gives "13".
                    j[0] = '1';
                    //2017.05.05 - Fix issue in FilePro that two-digits circuits all get the same circuit number
                    j[1] = ((int)(i + 1) % 10) + '0';

                    string intCode = ReplaceInString(BlankCircuit, TelnoniaSRecord.sizeOfInSRecord(9), TelnoniaSRecord.sizeOfInSRecord(2),
                        IntegerToHex(j[0], 2) + IntegerToHex(j[1], 2));

                    output = ReplaceInString(output,
                    TelnoniaSRecord.AddressOfCircuitsEEPROM1 + TelnoniaSRecord.SizeOfCircuit * i,
                    TelnoniaSRecord.SizeOfCircuit,
                    intCode);
                }

            }

            return output;
        }

        #pragma warning disable 1572
        /// <summary>
        /// Calculate the SREC data record CheckSum
        /// </summary>
        /// <param name="data">Data line for SREC</param>
        /// <returns>Returns in x/S1 formatted hex Data record CheckSum</returns> 
        #pragma warning restore 1572

        public static string GetCheckSum(string data)
        {
            // Bytes are summed two hex digits at a time. An odd trailing digit is ignored because
            // the loop stops at Length - 2.
            int sum = 0;
            string strCheckSum;
            for (int i = 0; i <= data.Length - 2; i += 2)
            {
               sum += (int)HexString2Integer(data.Substring(i, 2));
            }

            // The last two of four digits are the low byte only while the sum stays below 0x10000.
            // A 37-byte line sums to at most 37 × 255 = 9435.
            strCheckSum = sum.ToString("X4");
            strCheckSum = strCheckSum.Substring(2, 2);

            // The low byte is subtracted from FF, giving the ones' complement S-records use. For
            // example, 0x25 becomes DA.
            return (0xFF - (int)HexString2Integer(strCheckSum)).ToString("X2");
        }




        #region Private methods

        /// <summary>
        /// Convert.ToInt64 with base 16 throws FormatException on any digit outside 0-9 and A-F.
        /// </summary>
        private static long HexString2Integer(string hexString)
        {
            return Convert.ToInt64(hexString, 16);
        }

       
        /// <summary>
        /// Example: "Main" gives "4D61696E" followed by 14 zeros from seven NUL characters, 22
        /// digits in all. A null name throws when Length is read, which is why PasswordToHex
        /// replaces null first.
        /// </summary>
        private static string NameToHex(string theName, int dstLen = 11)
        {

            //http://stackoverflow.com/questions/6025124/how-to-convert-integer-value-to-java-byte
            string theNameInHex;
            //The format of x2 seems to be the only computer I can find to convert any string to hex/asci
            //version of hex uses A-F, This version uses bytes 0x30 - 0x9A

            int len = theName.Length;
            // Shorter names are padded with NUL characters up to dstLen. The hex is cut to dstLen
            // * 2 digits, so longer names are cut and the field keeps its size.
            for (; len < dstLen; len++)
            {
                theName += "\0"; // (char)0x00;
            }

            theNameInHex = "";
            foreach (var character in theName)
            {
                int charCode = character;
                // X2 is a minimum width, so a character above U+00FF gives four digits. That
                // shifts the following characters toward the final cut.
                theNameInHex += String.Format("{0:X2}", charCode);
            }

            return theNameInHex.Substring(0, dstLen * 2);
        }

        private static string PasswordEnableDisableToHex(enmEnableDisable passwordED)
        {
            return passwordED == enmEnableDisable.Enable ? "01" : "00";
        }

        /// <summary>
        /// Default password is "".
        /// For an empty password, return "0000000000000000000000"
        /// </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        private static string PasswordToHex(string password)
        {
            // Null becomes empty so that NameToHex can read Length and pad the field to 11 NUL
            // bytes.
            if (password == null) password = "";
            return NameToHex(password, 11);
        }

        private static string TimeFormatToHex(enmTimeFormat timeFormat)
        {
            // Every format other than Hour12 is encoded as 01.
            return timeFormat == enmTimeFormat.Hour12 ? "00" : "01";
        }
        private static string DSTEnableDisableToHex(enmYesNo DST)
        {
            return DST == enmYesNo.Yes ? "01" : "00";
        }
        private static string DSTActiveFlagToHex(enmYesNo DST, TelnoniaDate DSTStart, TelnoniaDate DSTEnd, TelnoniaDate TSTime)
        {
            // When DST is off, the dates are not parsed at all.
            if (DST == enmYesNo.No) return "00";

            // Year goes through Convert.ToInt32 and month and day through their helpers. An
            // impossible date makes the DateTime constructor throw.
            DateTime TSDate = new DateTime(Convert.ToInt32(TSTime.Year), StringMonthToInt(TSTime.Month), StringDayToInt(TSTime.Day));
            // The DST dates are taken in the year of TSTime, the switch's own date.
            DateTime StartDST = RelativeDate.GetAbsoluteDate(DSTStart, TSDate.Year);
            DateTime EndDST = RelativeDate.GetAbsoluteDate(DSTEnd, TSDate.Year);
            // Both comparisons are strict, so the start day and end day themselves give "00". A
            // range whose end falls before its start in that year never gives "01".
            return (TSDate > StartDST && EndDST > TSDate) ? "01" : "00";
        }


        /// <summary>
        /// Example: "Central" gives 4, written as "04". Any unlisted name gives "00".
        /// </summary>
        private static string TimeZoneToHex(TelnoniaTimeZone timeZone)
        {
            int tZVal = 0;
            switch (timeZone.Name)
            {
                case "Newfoundland Labrador": tZVal = 1; break;
                case "Atlantic": tZVal = 2; break;
                case "Eastern": tZVal = 3; break;
                case "Central": tZVal = 4; break;
                case "Mountain": tZVal = 5; break;
                case "Pacific": tZVal = 6; break;
                case "Alaska": tZVal = 7; break;
                case "Hawaii": tZVal = 8; break;
                default: break;
            }
            return IntegerToHex(tZVal, 2);
        }

        /// <summary>
        /// The result is the month byte, then the week byte; for example, the second week of March
        /// gives "0301". An unknown week encodes as First (0), and an unknown month encodes as 0.
        /// </summary>
        private static string DSTDateToHex(TelnoniaDate date)
        {
            int iDateWeekVal;
            switch (date.Week)
            {
                case "First": iDateWeekVal = 0; break;
                case "Second": iDateWeekVal = 1; break;
                case "Third": iDateWeekVal = 2; break;
                case "Fourth": iDateWeekVal = 3; break;
                case "Last": iDateWeekVal = 4; break;
                default: iDateWeekVal = 0; break;
            }

            int iDateMonthVal;
            switch (date.Month)
            {
                case "January": iDateMonthVal = 1; break;
                case "February": iDateMonthVal = 2; break;
                case "March": iDateMonthVal = 3; break;
                case "April": iDateMonthVal = 4; break;
                case "May": iDateMonthVal = 5; break;
                case "June": iDateMonthVal = 6; break;
                case "July": iDateMonthVal = 7; break;
                case "August": iDateMonthVal = 8; break;
                case "September": iDateMonthVal = 9; break;
                case "October": iDateMonthVal = 10; break;
                case "November": iDateMonthVal = 11; break;
                case "December": iDateMonthVal = 12; break;
                default: iDateMonthVal = 0; break;
            }

            return IntegerToHex(iDateMonthVal, 2) + IntegerToHex(iDateWeekVal, 2);
        }

        /// <summary>
        /// Returns three bytes: country, state or province, then quadrant. Example: Canada,
        /// Ontario, Center gives 0, 61 and 0, which is "003D00". An unlisted state keeps 0, the
        /// same code as Alabama.
        /// </summary>
        internal static string LocationToHex(TelnoniaLocation location)
        {
            
            // WARNING! This should always match the data reflection in the TelnoniaState object.
            //      The state object has the most current version of these bindings.  Do not simply
            //      replicate them here!


            int countryInHex = 0;

            switch (location.Country)
            {
                case "Canada": countryInHex = 0; break;
                case "Mexico": countryInHex = 1; break;
                case "USA States": countryInHex = 2; break;
                case "USA Territories": countryInHex = 3; break;
                default: countryInHex = 0; break;
            }

            int locationInHex = 0;

            switch (location.State)
            {
                /// === USA States ===
                case "Alabama": locationInHex = 0; break;
                case "Alaska": locationInHex = 1; break;
                case "Arizona": locationInHex = 2; break;
                case "Arkansas": locationInHex = 3; break;
                case "California": locationInHex = 4; break;
                case "Colorado": locationInHex = 5; break;
                case "Connecticut": locationInHex = 6; break;
                case "DC": locationInHex = 7; break;
                case "Delaware": locationInHex = 8; break;
                case "Florida": locationInHex = 9; break;
                case "Georgia": locationInHex = 10; break;
                case "Hawaii": locationInHex = 11; break;
                case "Idaho": locationInHex = 12; break;
                case "Illinois": locationInHex = 13; break;
                case "Indiana": locationInHex = 14; break;
                case "Iowa": locationInHex = 15; break;
                case "Kansas": locationInHex = 16; break;
                case "Kentucky": locationInHex = 17; break;
                case "Louisiana": locationInHex = 18; break;
                case "Maine": locationInHex = 19; break;
                case "Maryland": locationInHex = 20; break;
                case "Massachusetts": locationInHex = 21; break;
                case "Michigan": locationInHex = 22; break;
                case "Minnesota": locationInHex = 23; break;
                case "Mississippi": locationInHex = 24; break;
                case "Missouri": locationInHex = 25; break;
                case "Montana": locationInHex = 26; break;
                case "Nebraska": locationInHex = 27; break;
                case "Nevada": locationInHex = 28; break;
                case "New Hampshire": locationInHex = 29; break;
                case "New Jersey": locationInHex = 30; break;
                case "New Mexico": locationInHex = 31; break;
                case "New York": locationInHex = 32; break;
                case "N. Carolina": locationInHex = 33; break;
                case "N. Dakota": locationInHex = 34; break;
                case "Ohio": locationInHex = 35; break;
                case "Oklahoma": locationInHex = 36; break;
                case "Oregon": locationInHex = 37; break;
                case "Pennsylvania": locationInHex = 38; break;
                case "Puerto Rico": locationInHex = 39; break;
                case "Rhode Island": locationInHex = 40; break;
                case "S. Carolina": locationInHex = 41; break;
                case "S. Dakota": locationInHex = 42; break;
                case "Tennessee": locationInHex = 43; break;
                case "Texas": locationInHex = 44; break;
                case "Utah": locationInHex = 45; break;
                case "Vermont": locationInHex = 46; break;
                case "Virgin Islands": locationInHex = 47; break;
                case "Virginia": locationInHex = 48; break;
                case "Washington": locationInHex = 49; break;
                case "Wisconsin": locationInHex = 50; break;
                case "W. Virginia": locationInHex = 51; break;
                case "Wyoming": locationInHex = 52; break;

                /// === Canadian Provinces ===
                case "Alberta": locationInHex = 53; break;
                case "British Columbia": locationInHex = 54; break;
                case "Manitoba": locationInHex = 55; break;
                case "New Brunswick": locationInHex = 56; break;
                case "NFLND Labrador": locationInHex = 57; break;
                case "Nova Scotia": locationInHex = 58; break;
                case "NW Territories": locationInHex = 59; break;
                case "Nunavut": locationInHex = 60; break;
                case "Ontario": locationInHex = 61; break;
                case "Prince Edward IS": locationInHex = 62; break;
                case "Quebec": locationInHex = 63; break;
                case "Saskatchewan": locationInHex = 64; break;
                case "Yukon Territory": locationInHex = 65; break;

                /// === Mexico States ===
                case "All States": locationInHex = 66; break;
            }

            int quadrantInHex = 0;

            // The quadrant codes do not follow the case order: South West is 3, East is 4 and West
            // is 5.
            switch (location.Quadrant)
            {
                case "Center": quadrantInHex = 0; break;
                case "South East": quadrantInHex = 1; break;
                case "South": quadrantInHex = 2; break;
                case "West": quadrantInHex = 5; break;
                case "South West": quadrantInHex = 3; break;
                case "East": quadrantInHex = 4; break;
                case "North East": quadrantInHex = 6; break;
                case "North": quadrantInHex = 7; break;
                case "North West": quadrantInHex = 8; break;
                // An unknown quadrant fails a debug assertion and is then encoded as Center (0).
                default: quadrantInHex = 0;
                    Debug.Assert(false, "Astro Quadrant invalid"); 
                    break;
            }

            return IntegerToHex(countryInHex, 2) + IntegerToHex(locationInHex, 2) + IntegerToHex(quadrantInHex, 2);
        }

        private static string AstroAdjustmentToHex(TelnoniaTime astroAdjustment)
        {
            // The time is stored as seconds since midnight in 8 hex digits before
            // StringByteReflect is applied. For example, 06:30 gives 23400, which is 0x00005B68.
            // A 12-hour time is made 24-hour as CodeEvent does: 12 AM is 0 and 1 PM is 13.
            int hour = Convert.ToInt16(astroAdjustment.Hour);
            // An AM value other than exactly "AM" or "PM" leaves the hour unchanged.
            if (astroAdjustment.AM == "PM" && hour != 12)
                hour += 12;
            else if (astroAdjustment.AM == "AM" && hour == 12)
                hour = 0;
            return StringByteReflect(IntegerToHex(hour * 3600 + Convert.ToInt16(astroAdjustment.Minute) * 60, 8));
        }

        /// <summary>
        /// "Before (-)" stores 256 minus the offset as one byte; for example, 15 gives 241, written
        /// as "F1". "After (+)" passes the number on unchanged, and any other text means no shift,
        /// "00".
        /// </summary>
        private static string AstroAdjustmentShiftToHex(string adjustNumber, string belowAbove)
        {
            //documentation specifies binary string for "After(+)" and "Before(-)" should be "00000000" and "11111111"
            //not sure why it is...
            if (belowAbove == "After (+)")
                return DecimalToHex(adjustNumber);
            else if (belowAbove == "Before (-)")
                return IntegerToHex(256 - Convert.ToInt16(adjustNumber), 2);
            else
                return "00";
        }

        /// <summary>
        /// AstroZone and any unlisted type give "00"; only CustomLL sets "01".
        /// </summary>
        private static string AstroCustomLocation(enmAstroLocationType bAstroLocationType)
        {
            string output;
            switch (bAstroLocationType)
            {
                case enmAstroLocationType.AstroZone: output = "00"; break;
                case enmAstroLocationType.CustomLL: output = "01"; break;
                default: output = "00"; break;
            }

            return output;
        }

        //http://msdn.microsoft.com/en-us/library/system.convert.toint16.aspx
        private static string CustomAdjustmentToHex(string telnoniaString)
        {
            // The value is scaled by 10 and rounded into an Int16. For example, "45.5" gives 455,
            // which is "01C7" before StringByteReflect. Values beyond ±3276.7 overflow Int16 and
            // throw.
            return StringByteReflect(IntegerToHex(Convert.ToInt16(Convert.ToDouble(telnoniaString) * 10), 4));
        }

        private static string NetworkMaskToHex(string networkMask)
        {
            string output = "";

            // Each dotted part has underscores removed, and an emptied part becomes "00"; for
            // example, the last part of "10.0.0.__" is sent as "00". The number of parts is not
            // checked, so the output width follows however many parts the input has.
            string[] splitAddress = networkMask.Split('.');
            foreach (string workString in splitAddress)
            {
                var ws = workString;
                ws = Regex.Replace(ws, "[_]", string.Empty);
                if (ws == "") ws = "00";
                output += DecimalToHex(ws);
            }

            return output;
        }
        
        /// <summary>
        /// Builds 16 BlankRemote copies, each numbered 1 to 16 in ASCII digits the same way
        /// WriteBlankCircuits numbers circuits, and concatenates them in order.
        /// </summary>
        private static string RemoteSystemsToHex()
        {
            string output = "";
            string senderOutString;
            string netNum;
            int[] j = new int[2];
            
            for (int i = 0; i < 16; i++)
            {
                senderOutString = BlankRemote;
               
                if (i < 9)
                {
                    j[0] = (i + 1) + '0';
                    netNum = IntegerToHex(j[0], 2);
                    // The replaced width is netNum's length: two digits for one-digit numbers,
                    // four for two-digit numbers.
                    output += ReplaceInString(senderOutString, TelnoniaSRecord.RDSAddressOf_RemoteName + 14, (uint)netNum.Length, netNum);
                
                }
                else
                {
                    j[0] = '1';
                    j[1] = ((i + 1) % 10) + '0';
                    netNum = IntegerToHex(j[0], 2);
                    netNum += IntegerToHex(j[1], 2);
                    output += ReplaceInString(senderOutString, TelnoniaSRecord.RDSAddressOf_RemoteName + 14, (uint)netNum.Length, netNum);
                }
            }
            return output;
        }

        /// <summary>
        /// Only the first space-separated token is read. For example, "10 s" gives 10, written as
        /// "0A". A non-numeric token throws FormatException from Convert.ToInt16.
        /// </summary>
        private static string StaggerTime(string staggerTime)
        {
            string[] splitString = staggerTime.Split(' ');
            return IntegerToHex(Convert.ToInt16(splitString[0]), 2);
        }

        private static string AstroLockout(enmYesNo AstroLockoutEnabled)
        {
            if (AstroLockoutEnabled == enmYesNo.Yes)
                return "01";
            else
                return "00";
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace GalbeLor.BL
{
    /// <summary>
    /// One record of a time switch's event log, as the event log grid shows it.
    /// </summary>
    public class NVDEventLog16
    {
        public NVDEventLog16(int index, string date, TimeSpan time, string eventName, int eventNumber, string circuits, string zones, int source)
        {
            Index = index;
            Date = date;
            Time = time;
            EventName = eventName;
            EventNumber = eventNumber;
            Circuits = circuits;
            Zones = zones;
            Source = source;
        }

        /// <summary>
        /// The record's position in the log, from 0.
        /// </summary>
        public int Index { get; }
        /// <summary>
        /// Month, day and year as stored: "MM/dd/yy".
        /// </summary>
        public string Date { get; }
        public TimeSpan Time { get; }
        public string EventName { get; }
        public int EventNumber { get; }
        /// <summary>
        /// The circuit numbers switched, "1,3".
        /// </summary>
        public string Circuits { get; }
        /// <summary>
        /// The zone numbers switched, counted from 1.
        /// </summary>
        public string Zones { get; }
        public int Source { get; }
    }

    /// <summary>
    /// Reads the event log kept in a time switch's sysinfo (the tail of its memory image).
    /// </summary>
    public static class NVDEventLoader
    {
        /// <summary>
        /// The log records in stored order, leaving out empty (00) and erased (FF) ones. A null or
        /// short sysinfo gives an empty list.
        /// </summary>
        public static List<NVDEventLog16> LoadNVDEventLog16List(string sysinfo)
        {
            List<NVDEventLog16> log = new List<NVDEventLog16>();
            if (sysinfo == null || sysinfo.Length < TelnoniaSRecord.SizeOfLogEEPROM2)
                return log;

            for (int index = 0; index < TelnoniaSRecord.SizeOfLogEEPROM2 / TelnoniaSRecord.SizeOfLogRecord; index++)
            {
                string record = sysinfo.Substring(index * (int)TelnoniaSRecord.SizeOfLogRecord, (int)TelnoniaSRecord.SizeOfLogRecord);
                int flags = SrecReader.Byte(record, TelnoniaSRecord.RAddressOfLogRecord_Flags);
                if (flags == 0x00 || flags == 0xFF) continue;

                uint date = TelnoniaSRecord.RAddressOfLogRecord_Date_;
                log.Add(new NVDEventLog16(index,
                    string.Format("{0:00}/{1:00}/{2:00}", SrecReader.Byte(record, date + TelnoniaSRecord.RDSAddressOf_SpecificDateMonth),
                        SrecReader.Byte(record, date + TelnoniaSRecord.RDSAddressOf_SpecificDateDOM), SrecReader.Byte(record, date + TelnoniaSRecord.RDSAddressOf_SpecificDateYear)),
                    TimeSpan.FromSeconds(SrecReader.Number(record, TelnoniaSRecord.RAddressOfLogRecord_Time, 4)),
                    SrecReader.Text(record, TelnoniaSRecord.RAddressOfLogRecord_EventName, TelnoniaSRecord.SizeOfLogRecord_EventName),
                    SrecReader.Number(record, TelnoniaSRecord.RAddressOfLogRecord_EventNumber, 2),
                    Numbers(SrecReader.Number(record, TelnoniaSRecord.RAddressOfLogRecord_Circuits, 2)),
                    Numbers(SrecReader.Number(record, TelnoniaSRecord.RAddressOfLogRecord_Zones, 2)),
                    SrecReader.Number(record, TelnoniaSRecord.RAddressOfLogRecord_Source, 2)));
            }
            return log;
        }

        private static string Numbers(int mask)
        {
            return string.Join(",", SrecReader.Bits(mask).Select(bit => bit + 1));
        }
    }
}

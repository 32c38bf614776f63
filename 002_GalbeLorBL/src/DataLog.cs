/*
 * Static logging helpers plus small byte-scan, IP-text and version lookups. Log writes a time- and
 * date-stamped entry to NLog and to the debug output. The Trace overloads write to the debug
 * output and, when the host has set OuterLogger, pass the same text to it; one overload turns a
 * byte buffer into a hex dump. CurrentVersion reads a product's version from an XML file whose
 * path comes from the application settings.
 */
using System;
using System.Text;
using System.Xml;
using GalbeLor.Models.Settings.State;

namespace GalbeLor.BL
{
    public static class DataLog
    {
        /// <summary>
        /// Optional callback set by the host. While it is null, trace messages go only to the debug
        /// output.
        /// </summary>
        public static OuterLoggerDelegate OuterLogger;
        public static void Log(string logMessage)
        {
            // Passes false, so a Log entry reaches only the debug output and NLog, never
            // OuterLogger.
            Trace(logMessage, false);
            _log.Info(String.Format("Log Entry {0} {1} {2}",
                                DateTime.Now.ToShortTimeString(),
                                DateTime.Now.ToShortDateString(),
                                logMessage));
        }

        public static void Trace(string traceMessage)
        {
            Trace(traceMessage, true);
        }

        public static void Trace(string traceMessage, bool useOuterLog)
        {
            string LogMessage = String.Format("{0} {1} trace: {2}",
                                DateTime.Now.ToShortTimeString(), DateTime.Now.ToShortDateString(), traceMessage);

            if (useOuterLog)
                if (OuterLogger != null)
                    OuterLogger(LogMessage);
            // Written to the debug listener whether or not the outer logger also took the message.
            System.Diagnostics.Debug.WriteLine(LogMessage);
        }
        public static void Trace(string traceMessage, byte[] bytes, int len)
        {
            StringBuilder traceText = new StringBuilder();
            byte[] breakPattern = new byte[] { 0x7E, 0x2A, 0x23, 0x7E };        // ~*#~ break apart pattern x7E2A237E
            int i, iMatches = BytePatternIndex(bytes, breakPattern);

            // Hex dump of the first len bytes, two upper-case digits per byte. A len greater than
            // bytes.Length throws.
            for (i = 0; i < len; i++)
                traceText.AppendFormat("{0:X2}", bytes[i]);

            // Brackets the two marker sequences so they stand out. Example: traceMessage "rx ",
            // bytes {7E 2A 23 7E 01} and len 5 give "... trace: 5: rx [7E2A237E]01".
            traceText = traceText.Replace("7E232A7E", "[7E232A7E]");
            traceText = traceText.Replace("7E2A237E", "[7E2A237E]");

            string LogMessage = "";
            LogMessage = String.Format("{0} {1} trace: {3}: {2}", DateTime.Now.ToShortTimeString(), DateTime.Now.ToShortDateString(), traceMessage + traceText.ToString(), len.ToString());
            if (OuterLogger != null)
                OuterLogger(LogMessage);
            System.Diagnostics.Debug.WriteLine(LogMessage);

        }
        /// <summary>
        /// Counts occurrences that do not overlap: after a full match, i jumps to the match's last
        /// byte and the loop increment moves past it. Example: {1,2,1,2,1} with pattern {1,2} gives
        /// 2.
        /// </summary>
        public static int BytePatternMatches(byte[] bytes, byte[] pattern)
        {
            int matches = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] == pattern[0] && (i + pattern.Length <= bytes.Length))
                {
                    for (int j = 1; j < pattern.Length; j++)
                    {
                        if (pattern[j] != bytes[j + i]) break;
                        if (j == pattern.Length - 1)
                        {
                            matches++;
                            i = i + pattern.Length - 1;
                        }
                    }
                }
            }

            return matches;
        }
        /// <summary>
        /// Returns the index where the first full occurrence of pattern starts, or -1. A start
        /// position is tried only when the whole pattern fits before the end.
        /// </summary>
        public static int BytePatternIndex(byte[] bytes, byte[] pattern)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                if (bytes[i] == pattern[0] && (i + pattern.Length - 1 < bytes.Length))
                {
                    for (int j = 1; j < pattern.Length; j++)
                    {
                        if (pattern[j] != bytes[j + i])
                        {
                            break;
                        }
                        if (j == pattern.Length - 1)
                        {
                            return i;
                        }
                    }
                }
            }
            return -1;
        }

        public static string IPAddressTrim(string ipaddress)
        {
            ipaddress = System.Text.RegularExpressions.Regex.Replace(ipaddress, @"0*([0-9]+)", "${1}");
            return ipaddress;
        }

        public static string CurrentVersion(string product)
        {
            string version = "unknown", path = "unknown", versionlocation;

            try
            {
                // The file path comes from TelnoniaState.AppSettings. Any failure, including
                // unloaded settings or a missing file, leaves the result "unknown".
                versionlocation = TelnoniaState.AppSettings.PathToVersionControlFile;
                XmlDocument doc = new XmlDocument();
                // With no resolver, external DTDs or entities named in the file are not fetched.
                doc.XmlResolver = null;
                doc.Load(versionlocation);

                // Get the contents on the root element. 
                XmlNode root = doc.DocumentElement;
                // Child names are compared through ToLower. If several children match, the last
                // one's version wins.
                foreach (XmlNode node in root)
                {
                    if (node.Name.ToLower() == product.ToLower())
                    {
                        path = node["location"].InnerText;
                        version = node["version"].InnerText;
                    }
                }
            }
            catch
            {   
            }
            return version;
        }

        /// <summary>
        /// NLog logger named after this class; Log is the only method that writes to it.
        /// </summary>
        private static readonly NLog.Logger _log = NLog.LogManager.GetCurrentClassLogger();
        public delegate void OuterLoggerDelegate(string message);
    }
}

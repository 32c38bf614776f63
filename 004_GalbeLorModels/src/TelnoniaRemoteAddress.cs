/*
 * Serializable holder pairing a name and an IP address string with an integer flags value, all
 * plain auto-properties with no checks.
 */
using System;
using System.Xml.Serialization;

namespace GalbeLor.Models
{
    [Serializable]
    public class TelnoniaRemoteAddress
    {
        public TelnoniaRemoteAddress()
        {
        }

        public int flags
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public string IPAddress
        {
            get;
            set;
        }

    }
}

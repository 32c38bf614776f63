/*
 * Groups the byte constants of a framed Ethernet message into nested static classes: a four-byte
 * preamble and postamble, four return IP bytes, message type codes, sequence codes and session
 * types. Every field is a const byte, so its value is compiled into each caller, and changing one
 * means rebuilding the code that reads it.
 */
namespace GalbeLor.Models.Constants
{
    public static class EthernetConstants
    {
        public static class Preamble
        {
            public const byte PREAMBLE_BYTE1 = 0x7e;
            public const byte PREAMBLE_BYTE2 = 0x23;
            public const byte PREAMBLE_BYTE3 = 0x2A;
            public const byte PREAMBLE_BYTE4 = 0x7e;
        }

        public static class ReturnIP
        {
            public const byte IP_BYTE1 = 0x0;
            public const byte IP_BYTE2 = 0x0;
            public const byte IP_BYTE3 = 0x0;
            public const byte IP_BYTE4 = 0x0;
        }

        /// <summary>
        /// The postamble holds the preamble's four bytes in reverse order; since the first and last
        /// bytes match, only the swapped middle pair tells a start marker from an end marker.
        /// </summary>
        public static class Postamble
        {
            public const byte POSTAMBLE_BYTE1 = 0x7E;
            public const byte POSTAMBLE_BYTE2 = 0x2A;
            public const byte POSTAMBLE_BYTE3 = 0x23;
            public const byte POSTAMBLE_BYTE4 = 0x7E;
        }

        public static class MessageTypes
        {
            public const byte ETHERNET_MSGTYPE_HELLO = 0;
            public const byte ETHERNET_MSGTYPE_ACK = 1;
            public const byte ETHERNET_MSGTYPE_NACK = 2;
            public const byte ETHERNET_MSGTYPE_CONNECT = 3;
            public const byte ETHERNET_MSGTYPE_DISCONNECT = 4;
            public const byte ETHERNET_MSGTYPE_BUTTON = 5;
            public const byte ETHERNET_MSGTYPE_DISPLAY_QUERY = 6;
            public const byte ETHERNET_MSGTYPE_TIMESET = 7;
            public const byte ETHERNET_MSGTYPE_NAMEQUERY = 8;
            /// <summary>
            /// The codes jump from 8 to 14, so no message type here takes the values 9 through 13.
            /// </summary>
            public const byte ETHERNET_MSGTYPE_CONFIG_QUERY = 14;
            public const byte ETHERNET_MSGTYPE_READ_MEMORY = 15;
            public const byte ETHERNET_MSGTYPE_WRITE_MEMORY = 16;
            public const byte ETHERNET_MSGTYPE_RELAY_QUERY = 17;
            public const byte ETHERNET_MSGTYPE_TIME_QUERY = 18;
        }

        /// <summary>
        /// Sequence codes are numbered apart from message types: read memory is 15 as a message
        /// type but 2 here, while disconnect is 4 in both.
        /// </summary>
        public static class Sequences
        {
            public const byte SEQUENCE_MSGTYPE_ERROR = 0;
            public const byte SEQUENCE_MSGTYPE_HELLO = 1;
            public const byte SEQUENCE_MSGTYPE_READ_MEMORY = 2;
            public const byte SEQUENCE_MSGTYPE_RELAY_QUERY = 3;
            public const byte SEQUENCE_MSGTYPE_DISCONNECT = 4;
        }

        public static class SessionTypes
        {
            public const byte LAN_ZERO = 0x00;                
            public const byte LAN_REMOTE_CONTROL = 0x01;
            public const byte LAN_REMOTE_COPY = 0x02;
            public const byte LAN_REMOTE_RESTORE = 0x03;
            public const byte LAN_REMOTE_UPDATE = 0x04;
            public const byte LAN_GENERIC_SESSION = 0x05;
        }
    }
}

// Stand-in for the time switch device, not the device's firmware. It listens on 127.0.0.1, keeps a
// 262144-byte memory image, a clock, a firmware version and an optional password, and answers the
// frames of the session layer (GalbeLor.BL) from that state: reads return what was written, writes
// change it. Tests start it in-process (new TimeSwitchDevice(0, null, null, "1.00").Start());
// Program.cs starts it from the command line:
//     mono stubs/TimeSwitchDevice/bin/Debug/net48/TimeSwitchDevice.exe --port 52300 [--nvd file.nvd] [--password X] [--version 1.00]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GalbeLor.Models.Constants;

namespace GalbeLor.Stubs
{
    /// <summary>
    /// A time switch on 127.0.0.1: one accept loop, one thread per connection, one session at a time.
    /// </summary>
    public class TimeSwitchDevice : IDisposable
    {
        /// <summary>
        /// Two EEPROMs of 131072 bytes.
        /// </summary>
        public const int MemorySize = 262144;
        /// <summary>
        /// Byte offsets in the image: the system block starts at 125440 with one NVVersion byte
        /// before the name; the 16 circuit records of 16 bytes follow the 448-byte system block.
        /// </summary>
        private const int SystemNameAddress = 125441;
        private const int CircuitsAddress = 125888;
        private const int NameSize = 11;
        private const byte ProtocolVersion = 1;

        private const byte NackUnknown = 0;
        private const byte NackBusy = 1;
        private const byte NackChecksum = 3;
        private const byte NackAddress = 4;
        private const byte NackPassword = 22;

        private static readonly byte[] PreambleBytes = { EthernetConstants.Preamble.PREAMBLE_BYTE1, EthernetConstants.Preamble.PREAMBLE_BYTE2, EthernetConstants.Preamble.PREAMBLE_BYTE3, EthernetConstants.Preamble.PREAMBLE_BYTE4 };
        private static readonly byte[] ReturnIPBytes = { EthernetConstants.ReturnIP.IP_BYTE1, EthernetConstants.ReturnIP.IP_BYTE2, EthernetConstants.ReturnIP.IP_BYTE3, EthernetConstants.ReturnIP.IP_BYTE4 };
        private static readonly byte[] PostambleBytes = { EthernetConstants.Postamble.POSTAMBLE_BYTE1, EthernetConstants.Postamble.POSTAMBLE_BYTE2, EthernetConstants.Postamble.POSTAMBLE_BYTE3, EthernetConstants.Postamble.POSTAMBLE_BYTE4 };

        /// <summary>
        /// What one TCP connection has agreed with the device.
        /// </summary>
        private class Connection
        {
            public TcpClient Client;
            public byte Session = EthernetConstants.SessionTypes.LAN_ZERO;
            public bool StoredFirmware;
        }

        private readonly object sync = new object();
        private readonly int requestedPort;
        private readonly string password;
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private TcpListener listener;
        private Thread acceptThread;
        private bool stopping;
        private Connection sessionOwner;
        private TimeSpan clockOffset = TimeSpan.Zero;
        private string pendingVersion;

        /// <param name="port">TCP port on 127.0.0.1; 0 takes a free one (see Port after Start)</param>
        /// <param name="nvdPath">.nvd file loaded into the memory, or null for a zeroed memory</param>
        /// <param name="password">the device's password, or null/empty for none</param>
        /// <param name="version">firmware version reported by CONFIG_QUERY, "1.00" when null</param>
        public TimeSwitchDevice(int port, string nvdPath, string password, string version)
        {
            requestedPort = port;
            this.password = string.IsNullOrEmpty(password) ? null : password;
            Version = version ?? "1.00";
            Memory = new byte[MemorySize];
            Firmware = new byte[MemorySize];
            if (!string.IsNullOrEmpty(nvdPath))
            {
                LoadNvd(nvdPath);
            }
        }

        /// <summary>
        /// The bound port, set by Start.
        /// </summary>
        public int Port { get; private set; }

        /// <summary>
        /// The 262144-byte memory image that READ_MEMORY reads and WRITE_MEMORY writes.
        /// </summary>
        public byte[] Memory { get; }

        /// <summary>
        /// Where the S3 lines of a LAN_REMOTE_UPDATE session go, by address.
        /// </summary>
        public byte[] Firmware { get; }

        /// <summary>
        /// The firmware version; an update's S0 header text replaces it at DISCONNECT.
        /// </summary>
        public string Version { get; private set; }

        /// <summary>
        /// The device clock: the PC clock until a TIMESET, then running on from the set time.
        /// </summary>
        public DateTime Clock
        {
            get { lock (sync) { return DateTime.Now + clockOffset; } }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, requestedPort);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            acceptThread = new Thread(AcceptLoop) { IsBackground = true, Name = "TimeSwitchDevice" };
            acceptThread.Start();
        }

        public void Stop()
        {
            if (listener == null)
                return;
            lock (sync)
            {
                stopping = true;
                foreach (TcpClient client in clients)
                    client.Close();
                clients.Clear();
            }
            listener.Stop();
            acceptThread.Join();
            listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                lock (sync)
                {
                    if (stopping)
                    {
                        client.Close();
                        return;
                    }
                    clients.Add(client);
                }
                new Thread(Serve) { IsBackground = true, Name = "TimeSwitchDevice client" }.Start(client);
            }
        }

        /// <summary>
        /// Reads frames from one connection and answers each; garbage or a missing postamble drops
        /// bytes up to the next preamble and is answered with one NACK 0.
        /// </summary>
        private void Serve(object state)
        {
            var connection = new Connection { Client = (TcpClient)state };
            try
            {
                NetworkStream stream = connection.Client.GetStream();
                var buffer = new List<byte>();
                bool nacked = false;
                while (true)
                {
                    int start = PreambleAt(buffer);
                    bool complete = buffer.Count >= 13 && buffer.Count >= 17 + (buffer[11] | buffer[12] << 8);
                    if (start > 0)
                    {
                        buffer.RemoveRange(0, start);
                    }
                    else if (!complete)
                    {
                        if (!Fill(stream, buffer))
                            return;
                        continue;
                    }
                    else if (Matches(buffer, 13 + (buffer[11] | buffer[12] << 8), PostambleBytes))
                    {
                        int length = buffer[11] | buffer[12] << 8;
                        byte type = buffer[8], sequence = buffer[9], session = buffer[10];
                        byte[] payload = buffer.GetRange(13, length).ToArray();
                        buffer.RemoveRange(0, 17 + length);
                        nacked = false;
                        byte[] reply;
                        lock (sync)
                        {
                            reply = Answer(connection, type, sequence, session, payload);
                        }
                        stream.Write(reply, 0, reply.Length);
                        if (type == EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_DISCONNECT)
                            return;
                        continue;
                    }
                    else
                    {
                        buffer.RemoveAt(0);
                    }
                    if (!nacked)
                    {
                        byte[] nack = Nack(connection, NackUnknown);
                        stream.Write(nack, 0, nack.Length);
                        nacked = true;
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                lock (sync)
                {
                    if (sessionOwner == connection)
                        sessionOwner = null;
                    clients.Remove(connection.Client);
                }
                connection.Client.Close();
            }
        }

        private byte[] Answer(Connection connection, byte type, byte sequence, byte session, byte[] payload)
        {
            switch (type)
            {
                case EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_HELLO:
                    return Reply(connection, type, sequence, Concat(new[] { ProtocolVersion }, Name()));
                case EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_NAMEQUERY:
                    return Reply(connection, type, sequence, Concat(Name(), new[] { (byte)(password != null ? 1 : 0) }));
                case EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_CONNECT:
                    if (sessionOwner != null && sessionOwner != connection)
                        return Nack(connection, NackBusy);
                    if (password != null && !PasswordMatches(payload))
                        return Nack(connection, NackPassword);
                    sessionOwner = connection;
                    connection.Session = session;
                    connection.StoredFirmware = false;
                    return Ack(connection, sequence);
                case EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_CONFIG_QUERY:
                    return Reply(connection, type, sequence, ConfigQuery());
                case EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_READ_MEMORY:
                    if (payload.Length != 5)
                        return Nack(connection, NackUnknown);
                    uint address = BitConverter.ToUInt32(payload, 0);
                    if ((long)address + payload[4] > MemorySize)
                        return Nack(connection, NackAddress);
                    var data = new byte[payload[4]];
                    Array.Copy(Memory, address, data, 0, data.Length);
                    return Reply(connection, type, sequence, Concat(BitConverter.GetBytes(address), data));
                case EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_WRITE_MEMORY:
                    return WriteMemory(connection, sequence, Encoding.ASCII.GetString(payload));
                case EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_TIMESET:
                    if (payload.Length != 8)
                        return Nack(connection, NackUnknown);
                    try
                    {
                        var time = new DateTime(BitConverter.ToUInt16(payload, 0), payload[2], payload[3], payload[4], payload[5], payload[6]);
                        clockOffset = time - DateTime.Now;
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        return Nack(connection, NackUnknown);
                    }
                    return Ack(connection, sequence);
                case EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_TIME_QUERY:
                    DateTime now = DateTime.Now + clockOffset;
                    return Reply(connection, type, sequence, Concat(BitConverter.GetBytes((ushort)now.Year),
                        new[] { (byte)now.Month, (byte)now.Day, (byte)now.Hour, (byte)now.Minute, (byte)now.Second, (byte)now.DayOfWeek }));
                case EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_RELAY_QUERY:
                    // No schedule engine switches the relays, so every circuit stays off.
                    return Reply(connection, type, sequence, new byte[2]);
                case EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_DISCONNECT:
                    bool reboot = payload.Length == 1 && payload[0] == 1;
                    bool updated = connection.Session == EthernetConstants.SessionTypes.LAN_REMOTE_UPDATE && connection.StoredFirmware;
                    if ((reboot || updated) && pendingVersion != null)
                    {
                        Version = pendingVersion;
                        pendingVersion = null;
                    }
                    if (sessionOwner == connection)
                        sessionOwner = null;
                    return Ack(connection, sequence);
                default:
                    return Nack(connection, NackUnknown);
            }
        }

        /// <summary>
        /// One S-record line: S3 data to the memory, or to the firmware store in an update session,
        /// where an S0 header's text becomes the pending version; other records are ignored.
        /// </summary>
        private byte[] WriteMemory(Connection connection, byte sequence, string line)
        {
            char recordType;
            uint address;
            byte[] data;
            if (!ParseRecord(line, out recordType, out address, out data))
                return Nack(connection, NackChecksum);
            bool update = connection.Session == EthernetConstants.SessionTypes.LAN_REMOTE_UPDATE;
            if (recordType == '3')
            {
                byte[] store = update ? Firmware : Memory;
                if ((long)address + data.Length > store.Length)
                    return Nack(connection, NackAddress);
                Array.Copy(data, 0, store, address, data.Length);
                connection.StoredFirmware |= update;
            }
            else if (recordType == '0' && update)
            {
                pendingVersion = Encoding.ASCII.GetString(data).Trim('\0', ' ');
            }
            return Ack(connection, sequence);
        }

        /// <summary>
        /// In-use and enabled masks from the circuit records' flag bytes (bit0 in use, bit1
        /// enabled), then the version as a NUL-terminated string.
        /// </summary>
        private byte[] ConfigQuery()
        {
            int inUse = 0, enabled = 0;
            for (int i = 0; i < 16; i++)
            {
                byte flags = Memory[CircuitsAddress + 16 * i];
                if ((flags & 1) != 0)
                    inUse |= 1 << i;
                if ((flags & 2) != 0)
                    enabled |= 1 << i;
            }
            return Concat(Concat(BitConverter.GetBytes((ushort)inUse), BitConverter.GetBytes((ushort)enabled)),
                Encoding.ASCII.GetBytes(Version + "\0"));
        }

        private byte[] Name()
        {
            var name = new byte[NameSize];
            Array.Copy(Memory, SystemNameAddress, name, 0, NameSize);
            return name;
        }

        /// <summary>
        /// The payload must be the password's ASCII bytes, NUL-padded to 11.
        /// </summary>
        private bool PasswordMatches(byte[] payload)
        {
            var expected = new byte[NameSize];
            byte[] text = Encoding.ASCII.GetBytes(password);
            Array.Copy(text, expected, Math.Min(text.Length, NameSize));
            if (payload.Length != NameSize || text.Length > NameSize)
                return false;
            for (int i = 0; i < NameSize; i++)
                if (payload[i] != expected[i])
                    return false;
            return true;
        }

        private void LoadNvd(string path)
        {
            int lineNumber = 0;
            foreach (string text in File.ReadLines(path))
            {
                lineNumber++;
                string line = text.Trim();
                char recordType;
                uint address;
                byte[] data;
                if (line.Length == 0)
                    continue;
                if (!ParseRecord(line, out recordType, out address, out data))
                    throw new InvalidDataException(path + ":" + lineNumber + ": not a valid S-record line");
                if (recordType != '3')
                    continue;
                if ((long)address + data.Length > MemorySize)
                    throw new InvalidDataException(path + ":" + lineNumber + ": address past the memory");
                Array.Copy(data, 0, Memory, address, data.Length);
            }
        }

        /// <summary>
        /// Parses "S" type, count, address, data, checksum; false when the line is malformed or its
        /// checksum (ones' complement of the low byte of the sum of count, address and data, as
        /// SrecWriter.GetCheckSum) is wrong.
        /// </summary>
        private static bool ParseRecord(string line, out char recordType, out uint address, out byte[] data)
        {
            recordType = line.Length > 1 ? line[1] : '\0';
            address = 0;
            data = null;
            if (line.Length < 4 || line[0] != 'S' || line.Length % 2 != 0)
                return false;
            int addressSize = "0159".IndexOf(recordType) >= 0 ? 2 : "268".IndexOf(recordType) >= 0 ? 3 : 4;
            var bytes = new byte[line.Length / 2 - 1];
            for (int i = 0; i < bytes.Length; i++)
            {
                if (!byte.TryParse(line.Substring(2 + 2 * i, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out bytes[i]))
                    return false;
            }
            if (bytes[0] != bytes.Length - 1 || bytes.Length < addressSize + 2)
                return false;
            int sum = 0;
            for (int i = 0; i < bytes.Length - 1; i++)
                sum += bytes[i];
            if ((byte)~sum != bytes[bytes.Length - 1])
                return false;
            for (int i = 0; i < addressSize; i++)
                address = address << 8 | bytes[1 + i];
            data = new byte[bytes.Length - 2 - addressSize];
            Array.Copy(bytes, 1 + addressSize, data, 0, data.Length);
            return true;
        }

        private static bool Fill(NetworkStream stream, List<byte> buffer)
        {
            var chunk = new byte[4096];
            int read = stream.Read(chunk, 0, chunk.Length);
            for (int i = 0; i < read; i++)
                buffer.Add(chunk[i]);
            return read > 0;
        }

        /// <summary>
        /// The first index from which the buffer matches the preamble (as far as the buffer goes),
        /// or the buffer's length when there is none.
        /// </summary>
        private static int PreambleAt(List<byte> buffer)
        {
            for (int i = 0; i < buffer.Count; i++)
            {
                int n = Math.Min(PreambleBytes.Length, buffer.Count - i);
                int j = 0;
                while (j < n && buffer[i + j] == PreambleBytes[j])
                    j++;
                if (j == n)
                    return i;
            }
            return buffer.Count;
        }

        private static bool Matches(List<byte> buffer, int at, byte[] pattern)
        {
            for (int i = 0; i < pattern.Length; i++)
                if (buffer[at + i] != pattern[i])
                    return false;
            return true;
        }

        private static byte[] Ack(Connection connection, byte sequence)
        {
            return Reply(connection, EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_ACK, sequence, new byte[0]);
        }

        private static byte[] Nack(Connection connection, byte reason)
        {
            return Reply(connection, EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_NACK, EthernetConstants.Sequences.SEQUENCE_MSGTYPE_ERROR, new[] { reason });
        }

        /// <summary>
        /// Preamble, return IP, type, sequence, the connection's session type, u16 length, payload,
        /// postamble.
        /// </summary>
        private static byte[] Reply(Connection connection, byte type, byte sequence, byte[] payload)
        {
            var frame = new List<byte>(17 + payload.Length);
            frame.AddRange(PreambleBytes);
            frame.AddRange(ReturnIPBytes);
            frame.Add(type);
            frame.Add(sequence);
            frame.Add(connection.Session);
            frame.AddRange(BitConverter.GetBytes((ushort)payload.Length));
            frame.AddRange(payload);
            frame.AddRange(PostambleBytes);
            return frame.ToArray();
        }

        private static byte[] Concat(byte[] first, byte[] second)
        {
            var result = new byte[first.Length + second.Length];
            first.CopyTo(result, 0);
            second.CopyTo(result, first.Length);
            return result;
        }
    }
}

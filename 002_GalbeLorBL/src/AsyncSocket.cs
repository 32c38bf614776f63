using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using GalbeLor.Models.Constants;

namespace GalbeLor.BL
{
    /// <summary>
    /// The state of a session; setstatus turns it into a status text.
    /// </summary>
    public class StateObject
    {
        public int sessionstate;
    }

    /// <summary>
    /// A background worker with one TCP connection to a time switch. Frames go one request and one
    /// reply at a time: preamble, return IP, message type, sequence, session type, payload length
    /// (u16, little-endian), payload, postamble.
    /// </summary>
    public class AsyncSocket : BackgroundWorker
    {
        public StateObject state = new StateObject();

        /// <summary>
        /// The session type sent in every frame; LAN_ZERO until CONNECT names one.
        /// </summary>
        protected byte sessionType = EthernetConstants.SessionTypes.LAN_ZERO;

        private const int Timeout = 5000;
        private static readonly byte[] Preamble = { EthernetConstants.Preamble.PREAMBLE_BYTE1, EthernetConstants.Preamble.PREAMBLE_BYTE2, EthernetConstants.Preamble.PREAMBLE_BYTE3, EthernetConstants.Preamble.PREAMBLE_BYTE4 };
        private static readonly byte[] ReturnIP = { EthernetConstants.ReturnIP.IP_BYTE1, EthernetConstants.ReturnIP.IP_BYTE2, EthernetConstants.ReturnIP.IP_BYTE3, EthernetConstants.ReturnIP.IP_BYTE4 };
        private static readonly byte[] Postamble = { EthernetConstants.Postamble.POSTAMBLE_BYTE1, EthernetConstants.Postamble.POSTAMBLE_BYTE2, EthernetConstants.Postamble.POSTAMBLE_BYTE3, EthernetConstants.Postamble.POSTAMBLE_BYTE4 };
        private TcpClient client;
        private readonly List<byte> received = new List<byte>();

        protected AsyncSocket()
        {
            WorkerReportsProgress = true;
            WorkerSupportsCancellation = true;
        }

        /// <summary>
        /// A NACK from the time switch; Reason is its reason byte.
        /// </summary>
        protected class NackException : Exception
        {
            public readonly byte Reason;

            public NackException(byte reason, string message) : base(message)
            {
                Reason = reason;
            }
        }

        protected bool Connected
        {
            get { return client != null; }
        }

        /// <summary>
        /// Connects to host:port, waiting at most five seconds.
        /// </summary>
        protected void Open(string host, int port)
        {
            Close();
            client = new TcpClient();
            try
            {
                IAsyncResult connecting = client.BeginConnect(host, port, null, null);
                if (!connecting.AsyncWaitHandle.WaitOne(Timeout))
                    throw new TimeoutException("no answer");
                client.EndConnect(connecting);
            }
            catch (Exception ex)
            {
                Close();
                throw new IOException("CANNOT CONNECT TO " + host + ":" + port + " (" + ex.Message + ")", ex);
            }
            client.ReceiveTimeout = Timeout;
            client.SendTimeout = Timeout;
            sessionType = EthernetConstants.SessionTypes.LAN_ZERO;
            received.Clear();
        }

        protected void Close()
        {
            if (client != null)
            {
                client.Close();
                client = null;
            }
        }

        /// <summary>
        /// Sends one frame and returns the payload of the reply, which must be of replyType. A NACK
        /// throws NackException.
        /// </summary>
        protected byte[] Request(byte type, byte sequence, byte[] payload, byte replyType)
        {
            var frame = new List<byte>(17 + payload.Length);
            frame.AddRange(Preamble);
            frame.AddRange(ReturnIP);
            frame.Add(type);
            frame.Add(sequence);
            frame.Add(sessionType);
            frame.Add((byte)payload.Length);
            frame.Add((byte)(payload.Length >> 8));
            frame.AddRange(payload);
            frame.AddRange(Postamble);
            NetworkStream stream = client.GetStream();
            stream.Write(frame.ToArray(), 0, frame.Count);

            byte[] reply = Receive(stream);
            byte[] data = new byte[reply.Length - 17];
            Array.Copy(reply, 13, data, 0, data.Length);
            if (reply[8] == EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_NACK)
            {
                byte reason = data.Length > 0 ? data[0] : (byte)0;
                throw new NackException(reason, NackText(reason));
            }
            if (reply[8] != replyType)
                throw new IOException("UNEXPECTED REPLY " + reply[8] + " TO MESSAGE " + type);
            return data;
        }

        /// <summary>
        /// Reads up to the next whole frame. Bytes before a preamble, and a preamble that no
        /// postamble follows, are dropped.
        /// </summary>
        private byte[] Receive(NetworkStream stream)
        {
            var chunk = new byte[4096];
            while (true)
            {
                int start = DataLog.BytePatternIndex(received.ToArray(), Preamble);
                if (start > 0)
                {
                    received.RemoveRange(0, start);
                    continue;
                }
                if (start < 0)
                {
                    received.RemoveRange(0, Math.Max(0, received.Count - (Preamble.Length - 1)));
                }
                else if (received.Count >= 13)
                {
                    int length = received[11] | received[12] << 8;
                    if (received.Count >= 17 + length)
                    {
                        if (DataLog.BytePatternIndex(received.GetRange(13 + length, 4).ToArray(), Postamble) == 0)
                        {
                            byte[] frame = received.GetRange(0, 17 + length).ToArray();
                            received.RemoveRange(0, frame.Length);
                            return frame;
                        }
                        received.RemoveAt(0);
                        continue;
                    }
                }
                int read = stream.Read(chunk, 0, chunk.Length);
                if (read == 0)
                    throw new IOException("CONNECTION CLOSED BY TIME SWITCH");
                for (int i = 0; i < read; i++)
                    received.Add(chunk[i]);
            }
        }

        private static string NackText(byte reason)
        {
            switch (reason)
            {
                case 1:
                    return "TIME SWITCH BUSY WITH ANOTHER SESSION";
                case SessionState.NeedPassword:
                    return "PASSWORD REFUSED BY TIME SWITCH";
                default:
                    return "REQUEST REFUSED BY TIME SWITCH (" + reason + ")";
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }
}

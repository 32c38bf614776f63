using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using GalbeLor.Basics;
using GalbeLor.Models;
using GalbeLor.Models.Constants;
using GalbeLor.Models.Enums;

namespace GalbeLor.BL
{
    public enum sessionstates
    {
        ACTION_BeginSessionIfNonePending = 0,
        connecting,
        remotecontrol_on,
        read_started,
        read_completed,
        write_started,
        forcecomplete,
        nvd_restore_started,
        setTime_started,
        TSDevice_TimeReset,
        ACTION_Force,
        ACTION_WriteOnly,
        ACTION_FirmwareBackup,
        ACTION_FirmwareBackedup,
        ACTION_FirmwareRestore_Writing,
        ACTION_FirmwareReflashed,
        ACTION_FirmwareRestore_Restoring,
        ACTION_FirmwareRestored,
        ACTION_Rebooting,
        terminated
    }

    /// <summary>
    /// One job on a time switch over Ethernet. StartSession connects; the worker then runs the
    /// command, disconnects and leaves the outcome in _final_state and _error_string.
    /// </summary>
    public class TimeSwitchSession : AsyncSocket
    {
        public delegate void CircuitEnabledDelegate(ushort circuitEnabledValue, int timeswitchIndex);
        public delegate void CircuitInUseDelegate(ushort circuitInUseValue, int timeswitchIndex);
        public CircuitEnabledDelegate OnCircuitEnabled;
        public CircuitInUseDelegate OnCircuitInUse;

        public enmCommands _command;
        protected TelnoniaTimeSwitch _timeswitch;
        protected TelnoniaTimeSwitches _alltimeswitches;
        protected int _currenttimeswitchindex;
        protected bool pswQuery;
        protected bool _circuit_dirty;
        protected byte _final_state;
        protected string _error_string = "";
        protected string _password_status = "";
        protected string _filename;
        protected string _version = "";
        protected string _version_info = "";

        /// <summary>
        /// 8192 rows of 32 bytes make the memory; a firmware file has 8065 rows.
        /// </summary>
        private const int Rows = 8192;
        private const int RowSize = 32;
        private const int FirmwareRows = 8065;
        private const int PollInterval = 1000;

        /// <summary>
        /// The memory image to write, built from the switch when the session starts.
        /// </summary>
        private string image;
        /// <summary>
        /// What the worker has read, put into the model on the UI thread when the worker has ended.
        /// </summary>
        private Action completed;

        protected TimeSwitchSession()
        {
            DoWork += new DoWorkEventHandler(SessionWork);
            RunWorkerCompleted += new RunWorkerCompletedEventHandler(SessionCompleted);
        }

        protected TimeSwitchSession(enmCommands command) : this()
        {
            _command = command;
        }

        public virtual void setstatus(StateObject state)
        {
        }

        /// <summary>
        /// Connects to the switch for the command. _error_string is "" when the time switch has
        /// accepted the session, and then the worker is started (after the caller's handler, when
        /// there is a UI thread); otherwise it holds the reason.
        /// </summary>
        public void StartSession(TelnoniaTimeSwitch timeSwitch, enmCommands command)
        {
            _timeswitch = timeSwitch;
            _command = command;
            state.sessionstate = (int)sessionstates.connecting;
            setstatus(state);
            try
            {
                if (command == enmCommands.Write)
                    image = SrecWriter.GenerateSrecBody(timeSwitch);
                Connect(SessionType(command));
            }
            catch (Exception ex)
            {
                Close();
                _error_string = ex.Message;
                return;
            }
            _error_string = "";
            SynchronizationContext context = SynchronizationContext.Current;
            if (context != null)
                context.Post(delegate { RunWorkerAsync(); }, null);
            else
                RunWorkerAsync();
        }

        private static byte SessionType(enmCommands command)
        {
            switch (command)
            {
                case enmCommands.RemoteControl:
                    return EthernetConstants.SessionTypes.LAN_REMOTE_CONTROL;
                case enmCommands.Read:
                case enmCommands.Write:
                case enmCommands.FirmwareInstall:
                    // A firmware install begins with the backup of the memory.
                    return EthernetConstants.SessionTypes.LAN_REMOTE_COPY;
                case enmCommands.NVDRestore:
                    return EthernetConstants.SessionTypes.LAN_REMOTE_RESTORE;
                case enmCommands.FirmwareWrite:
                    return EthernetConstants.SessionTypes.LAN_REMOTE_UPDATE;
                default:
                    return EthernetConstants.SessionTypes.LAN_GENERIC_SESSION;
            }
        }

        /// <summary>
        /// HELLO, NAMEQUERY when the password is to be queried, then CONNECT with the switch's
        /// Ethernet password.
        /// </summary>
        private void Connect(byte type)
        {
            Open(DataLog.IPAddressTrim(_timeswitch.IPAddress), Convert.ToInt32(_timeswitch.Port));
            Request(EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_HELLO, EthernetConstants.Sequences.SEQUENCE_MSGTYPE_HELLO, new byte[0], EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_HELLO);
            if (pswQuery)
            {
                byte[] name = Request(EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_NAMEQUERY, EthernetConstants.Sequences.SEQUENCE_MSGTYPE_HELLO, new byte[0], EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_NAMEQUERY);
                _password_status = name[11] == 1 ? "PASSWORD REQUIRED" : "NO PASSWORD";
            }
            byte[] password = new byte[11];
            string text = _timeswitch.Password ?? "";
            Encoding.ASCII.GetBytes(text, 0, Math.Min(text.Length, password.Length), password, 0);
            sessionType = type;
            try
            {
                Request(EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_CONNECT, EthernetConstants.Sequences.SEQUENCE_MSGTYPE_HELLO, password, EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_ACK);
            }
            catch (NackException ex) when (ex.Reason == SessionState.NeedPassword)
            {
                _password_status = ex.Message;
                throw;
            }
        }

        /// <summary>
        /// DISCONNECT (one byte 1 asks the switch to reboot), then close.
        /// </summary>
        private void Disconnect(bool reboot)
        {
            if (!Connected)
                return;
            Request(EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_DISCONNECT, EthernetConstants.Sequences.SEQUENCE_MSGTYPE_DISCONNECT, reboot ? new byte[] { 1 } : new byte[0], EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_ACK);
            Close();
        }

        /// <summary>
        /// Runs the command and disconnects. It never throws and never cancels the run: an error
        /// goes to _error_string, and the final state is a success state only when the command
        /// has done all it does.
        /// </summary>
        private void SessionWork(object sender, DoWorkEventArgs e)
        {
            sessionstates final;
            try
            {
                final = RunCommand();
                Disconnect(false);
            }
            catch (Exception ex)
            {
                DataLog.Log(ex.ToString());
                _error_string = ex.Message;
                final = sessionstates.terminated;
            }
            finally
            {
                Close();
            }
            if (final == sessionstates.terminated)
            {
                completed = null;
                state.sessionstate = (int)final;
                setstatus(state);
            }
            _final_state = (byte)final;
            e.Result = final;
        }

        /// <summary>
        /// Puts what was read into the model, on the thread that started the session.
        /// </summary>
        private void SessionCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (completed != null)
                completed();
            completed = null;
        }

        private sessionstates RunCommand()
        {
            switch (_command)
            {
                case enmCommands.Read:
                    return Read();
                case enmCommands.Write:
                    // setstatus names the transfer from the switch's side: read_started is
                    // "WRITING TO TS...".
                    SetState(sessionstates.read_started, 0);
                    if (!WriteMemory(image))
                        return sessionstates.terminated;
                    if (_timeswitch.SendDateTime)
                        SetTime();
                    SetState(sessionstates.forcecomplete, Rows);
                    return sessionstates.forcecomplete;
                case enmCommands.TimeSet:
                    SetState(sessionstates.setTime_started, 0);
                    SetTime();
                    SetState(sessionstates.TSDevice_TimeReset, 0);
                    SetState(sessionstates.read_completed, 0);
                    return sessionstates.read_completed;
                case enmCommands.TimeCheck:
                    return TimeCheck();
                case enmCommands.ChechFirmware:
                    SetState(sessionstates.connecting, 0);
                    _version = ConfigQuery().Item3;
                    _version_info = DataLog.CurrentVersion(enmProducts.Titan.ToString());
                    return sessionstates.read_completed;
                case enmCommands.RemoteControl:
                    return RemoteControl();
                case enmCommands.FirmwareWrite:
                    SetState(sessionstates.ACTION_WriteOnly, 0);
                    List<string> firmware = SrecLines(_filename);
                    SetState(sessionstates.ACTION_FirmwareRestore_Writing, 0);
                    if (!WriteLines(firmware, FirmwareRows))
                        return sessionstates.terminated;
                    SetState(sessionstates.ACTION_FirmwareReflashed, FirmwareRows);
                    return sessionstates.ACTION_FirmwareReflashed;
                case enmCommands.NVDRestore:
                    List<string> nvd = SrecLines(_filename);
                    SetState(sessionstates.nvd_restore_started, 0);
                    if (!WriteLines(nvd, Rows))
                        return sessionstates.terminated;
                    SetState(sessionstates.forcecomplete, Rows);
                    return sessionstates.forcecomplete;
                case enmCommands.FirmwareInstall:
                    return FirmwareInstall();
                default:
                    return sessionstates.terminated;
            }
        }

        /// <summary>
        /// The circuit masks and the memory; the switch decoded from it replaces the one that was
        /// read when the worker has ended.
        /// </summary>
        private sessionstates Read()
        {
            // setstatus names the transfer from the switch's side: write_started is "READING
            // FROM TS...".
            SetState(sessionstates.write_started, 0);
            Tuple<ushort, ushort, string> config = ConfigQuery();
            _version = config.Item3;
            string body = ReadMemory();
            if (body == null)
                return sessionstates.terminated;
            TelnoniaTimeSwitch read = SrecReader.FromBody(body);
            completed = () => ApplyRead(read, config.Item1, config.Item2);
            _circuit_dirty = true;
            SetState(sessionstates.read_completed, Rows);
            return sessionstates.read_completed;
        }

        /// <summary>
        /// The read switch keeps the app's settings for reaching it (address, port, password) and
        /// takes the place of the switch that was read, in TimeSwitch and in the list of all
        /// switches; then the circuit masks are reported for that place.
        /// </summary>
        private void ApplyRead(TelnoniaTimeSwitch read, ushort inUse, ushort enabled)
        {
            TelnoniaTimeSwitch previous = _timeswitch;
            read.IPAddress = previous.IPAddress;
            read.Port = previous.Port;
            read.Password = previous.Password;
            _timeswitch = read;
            int index = _alltimeswitches.IndexOf(previous);
            if (index < 0)
                return;
            _alltimeswitches[index] = read;
            if (OnCircuitInUse != null)
                OnCircuitInUse(inUse, index);
            if (OnCircuitEnabled != null)
                OnCircuitEnabled(enabled, index);
        }

        private sessionstates TimeCheck()
        {
            SetState(sessionstates.connecting, 0);
            byte[] time = Request(EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_TIME_QUERY, EthernetConstants.Sequences.SEQUENCE_MSGTYPE_HELLO, new byte[0], EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_TIME_QUERY);
            DateTime clock = new DateTime(BitConverter.ToUInt16(time, 0), time[2], time[3], time[4], time[5], time[6]);
            completed = () =>
            {
                _timeswitch.Date = new TelnoniaDate(clock);
                _timeswitch.Time = new TelnoniaTime(clock, _timeswitch.TimeFormat);
            };
            return sessionstates.read_completed;
        }

        /// <summary>
        /// Polls the relays about once a second until the session is cancelled.
        /// </summary>
        private sessionstates RemoteControl()
        {
            SetState(sessionstates.remotecontrol_on, 0);
            int relays = -1;
            while (!CancellationPending)
            {
                byte[] reply = Request(EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_RELAY_QUERY, EthernetConstants.Sequences.SEQUENCE_MSGTYPE_RELAY_QUERY, new byte[0], EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_RELAY_QUERY);
                if (BitConverter.ToUInt16(reply, 0) != relays)
                {
                    relays = BitConverter.ToUInt16(reply, 0);
                    DataLog.Trace("relays " + relays.ToString("X4"));
                }
                ReportProgress(0);
                for (int wait = 0; wait < PollInterval && !CancellationPending; wait += 100)
                    Thread.Sleep(100);
            }
            return sessionstates.terminated;
        }

        /// <summary>
        /// Backs up the memory, writes the firmware, restores the memory and reboots the switch,
        /// one session for each of the three transfers.
        /// </summary>
        private sessionstates FirmwareInstall()
        {
            List<string> firmware = SrecLines(_filename);
            SetState(sessionstates.ACTION_FirmwareBackup, 0);
            string backup = ReadMemory();
            if (backup == null)
                return sessionstates.terminated;
            SetState(sessionstates.ACTION_FirmwareBackedup, Rows);

            Disconnect(false);
            Connect(EthernetConstants.SessionTypes.LAN_REMOTE_UPDATE);
            SetState(sessionstates.ACTION_FirmwareRestore_Writing, 0);
            if (!WriteLines(firmware, Rows))
                return sessionstates.terminated;
            SetState(sessionstates.ACTION_FirmwareReflashed, Rows);

            Disconnect(false);
            Connect(EthernetConstants.SessionTypes.LAN_REMOTE_RESTORE);
            SetState(sessionstates.ACTION_FirmwareRestore_Restoring, 0);
            if (!WriteMemory(backup))
                return sessionstates.terminated;
            SetState(sessionstates.ACTION_FirmwareRestored, Rows);
            SetState(sessionstates.ACTION_Rebooting, Rows);
            Disconnect(true);
            return sessionstates.ACTION_FirmwareRestored;
        }

        /// <summary>
        /// The circuits-in-use mask, the circuits-enabled mask and the firmware version.
        /// </summary>
        private Tuple<ushort, ushort, string> ConfigQuery()
        {
            byte[] config = Request(EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_CONFIG_QUERY, EthernetConstants.Sequences.SEQUENCE_MSGTYPE_HELLO, new byte[0], EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_CONFIG_QUERY);
            return Tuple.Create(BitConverter.ToUInt16(config, 0), BitConverter.ToUInt16(config, 2), Encoding.ASCII.GetString(config, 4, config.Length - 4).Split('\0')[0]);
        }

        /// <summary>
        /// Sends the switch's date and time; the day of the week counts from Sunday = 0.
        /// </summary>
        private void SetTime()
        {
            TelnoniaTime time = _timeswitch.Time;
            int hour = Convert.ToInt32(time.Hour.Trim());
            if (time.AM == "AM" || time.AM == "PM")
                hour = hour % 12 + (time.AM == "PM" ? 12 : 0);
            DateTime value = _timeswitch.Date.GetDate().Add(new TimeSpan(hour, Convert.ToInt32(time.Minute.Replace(":", "")), Convert.ToInt32(time.Second.Replace(":", ""))));
            byte[] payload = { (byte)value.Year, (byte)(value.Year >> 8), (byte)value.Month, (byte)value.Day, (byte)value.Hour, (byte)value.Minute, (byte)value.Second, (byte)value.DayOfWeek };
            Request(EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_TIMESET, EthernetConstants.Sequences.SEQUENCE_MSGTYPE_HELLO, payload, EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_ACK);
        }

        /// <summary>
        /// The memory as hex text, row by row, or null when the session was cancelled.
        /// </summary>
        private string ReadMemory()
        {
            var body = new StringBuilder(Rows * RowSize * 2);
            for (int row = 0; row < Rows; row++)
            {
                if (CancellationPending)
                    return null;
                byte[] request = BitConverter.GetBytes((uint)(row * RowSize)).Concat(new[] { (byte)RowSize }).ToArray();
                byte[] reply = Request(EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_READ_MEMORY, EthernetConstants.Sequences.SEQUENCE_MSGTYPE_READ_MEMORY, request, EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_READ_MEMORY);
                for (int i = 4; i < reply.Length; i++)
                    body.Append(reply[i].ToString("X2"));
                Progress(row + 1, Rows, Rows);
            }
            return body.ToString();
        }

        /// <summary>
        /// Writes a memory image row by row as S3 lines, the lines WriteSrecToFile writes; false
        /// when the session was cancelled.
        /// </summary>
        private bool WriteMemory(string body)
        {
            var lines = new List<string>(Rows);
            for (int row = 0; row < Rows; row++)
            {
                string record = "25" + (row * RowSize).ToString("X8") + body.Substring(row * RowSize * 2, RowSize * 2);
                lines.Add("S3" + record + SrecWriter.GetCheckSum(record));
            }
            return WriteLines(lines, Rows);
        }

        /// <summary>
        /// Sends S-record lines one by one; progress runs up to full. False when the session was
        /// cancelled.
        /// </summary>
        private bool WriteLines(List<string> lines, int full)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                if (CancellationPending)
                    return false;
                Request(EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_WRITE_MEMORY, EthernetConstants.Sequences.SEQUENCE_MSGTYPE_READ_MEMORY, Encoding.ASCII.GetBytes(lines[i]), EthernetConstants.MessageTypes.ETHERNET_MSGTYPE_ACK);
                Progress(i + 1, lines.Count, full);
            }
            return true;
        }

        private static List<string> SrecLines(string path)
        {
            return File.ReadAllLines(path).Select(line => line.Trim()).Where(line => line.Length > 0).ToList();
        }

        /// <summary>
        /// Reports done of total as a count of full, every 32 steps and at the end.
        /// </summary>
        private void Progress(int done, int total, int full)
        {
            if (done % 32 == 0 || done == total)
                ReportProgress((int)((long)done * full / total));
        }

        private void SetState(sessionstates value, int progress)
        {
            state.sessionstate = (int)value;
            setstatus(state);
            ReportProgress(progress);
        }
    }
}

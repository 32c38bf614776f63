/*
 * Tests run whole TimeSwitchCommand sessions against a stub TimeSwitchDevice listening on
 * loopback. They check the final Status and Error text and what the device ended up holding: its
 * clock, firmware, memory and version. Every session goes through Run, which installs a
 * SynchronizationContext that only queues posted callbacks. Run then drains that queue on the test
 * thread, so everything the session posts runs in order on one thread. A setup action adjusts the
 * command right after it is built, for example by setting Filename or the circuit-mask callbacks.
 * A cancelWhen predicate, checked on each update, decides when to call CancelAsync. The Srec, Hex,
 * FirmwareFile and Pattern helpers build the S-record files that the firmware and memory commands
 * read.
 */
extern alias stub;

using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using GalbeLor.Basics;
using GalbeLor.Basics.Enums;
using GalbeLor.BL;
using GalbeLor.Models;
using GalbeLor.Models.Enums;
using stub::GalbeLor.Stubs;
using Xunit;

namespace GalbeLor.Tests
{
    public class SessionTests
    {
        /// <summary>
        /// Takes the UI thread's place: what the session posts runs on the test's thread, in order.
        /// </summary>
        private sealed class UiThread : SynchronizationContext
        {
            /// <summary>
            /// Holds posted callbacks; being a BlockingCollection lets Run wait on it with a
            /// timeout instead of polling.
            /// </summary>
            public readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();

            public override void Post(SendOrPostCallback d, object state)
            {
                Queue.Add(() => d(state));
            }
        }

        /// <summary>
        /// The device is started before it is returned, so its Port is ready for Switch and the
        /// caller only has to dispose it.
        /// </summary>
        private static TimeSwitchDevice Device(string password = null, string version = null)
        {
            var device = new TimeSwitchDevice(0, null, password, version);
            device.Start();
            return device;
        }

        private static TelnoniaTimeSwitch Switch(int port)
        {
            // The address is written with zero-padded octets; the Read test expects this exact
            // text back, and the connection error shows it as 127.0.0.1.
            return new TelnoniaTimeSwitch { IPAddress = "127.000.000.001", Port = port.ToString() };
        }

        /// <summary>
        /// Creates the command as the app does, lets setup set it up as the app does right after,
        /// and runs it to the end; cancelWhen is asked on every update while the command is active.
        /// </summary>
        private static TimeSwitchCommand Run(TelnoniaTimeSwitches all, enmCommands command, Action<TimeSwitchCommand> setup = null, Func<TimeSwitchCommand, bool> cancelWhen = null)
        {
            var ui = new UiThread();
            // The current context is saved, the queueing one is installed, and the saved one is
            // restored in finally, so later tests on this thread see no change.
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(ui);
            try
            {
                // Cancellation is requested only while the command is still Active and only when a
                // predicate was given and returns true.
                TimeSwitchCommand.ProcessItemDelegate handler = (item, i, c) =>
                {
                    if (c.Active && cancelWhen != null && cancelWhen(c))
                        c.CancelAsync();
                };
                var tsc = new TimeSwitchCommand(all[0], command, all, 0, (TimeSwitchCommand.ProcessItemDelegate)handler, true);
                // Setup runs before this thread runs any queued callback, so Filename and handlers
                // are in place before the session's posted work runs here.
                if (setup != null)
                    setup(tsc);
                // The loop also checks the queue count, so callbacks that were queued before
                // Active and IsBusy both went false still run before the command is returned.
                while (tsc.Active || tsc.IsBusy || ui.Queue.Count > 0)
                {
                    Action next;
                    // The 30000 ms wait turns a session that never ends into a failed assertion
                    // instead of a hung test.
                    Assert.True(ui.Queue.TryTake(out next, 30000), "the session did not end");
                    next();
                }
                return tsc;
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>
        /// Wraps one switch in a one-item list so it can use the list overload.
        /// </summary>
        private static TimeSwitchCommand Run(TelnoniaTimeSwitch ts, enmCommands command, Action<TimeSwitchCommand> setup = null, Func<TimeSwitchCommand, bool> cancelWhen = null)
        {
            return Run(new TelnoniaTimeSwitches { ts }, command, setup, cancelWhen);
        }

        /// <summary>
        /// One S-record line with its checksum.
        /// </summary>
        private static string Srec(char type, string address, string data)
        {
            // The length byte counts the address bytes, the data bytes and one checksum byte; an
            // S3 line with 8 address digits and 64 data digits gives (8+64)/2+1 = 37, "25".
            string record = ((address.Length + data.Length) / 2 + 1).ToString("X2") + address + data;
            // The checksum is taken over the text of count, address and data, and it is appended
            // after the type letter and that text.
            return "S" + type + record + SrecWriter.GetCheckSum(record);
        }

        private static string Hex(byte[] bytes)
        {
            return string.Concat(bytes.Select(b => b.ToString("X2")));
        }

        /// <summary>
        /// A firmware file: the version "2.00" in S0, two rows of data at 0 and 32, and S7.
        /// </summary>
        private static Action<TimeSwitchCommand> FirmwareFile(byte[] rows)
        {
            string path = Path.GetTempFileName();
            File.WriteAllLines(path, new[]
            {
                Srec('0', "0000", Hex(Encoding.ASCII.GetBytes("2.00"))),
                Srec('3', "00000000", Hex(rows.Take(32).ToArray())),
                Srec('3', "00000020", Hex(rows.Skip(32).ToArray())),
                Srec('7', "00000000", "")
            });
            return c => c.Filename = path;
        }

        private static byte[] Pattern(int length, int seed)
        {
            // Each byte is i*7+seed cut to 8 bits, so seed 3 gives 3, 10, 17 and so on, wrapping
            // after 255.
            return Enumerable.Range(0, length).Select(i => (byte)(i * 7 + seed)).ToArray();
        }

        [Fact]
        public void WriteThenReadBringsTheScheduleBack()
        {
            using (TimeSwitchDevice device = Device())
            {
                TelnoniaTimeSwitch ts = Switch(device.Port);
                ts.Name = "Plant 7";
                ts.Circuits[0].Name = "Lights";
                ts.Circuits[0].IsInUse = true;
                ts.Circuits[2].IsInUse = true;
                ts.Circuits[2].State = enmEnableDisable.Disable;
                ts.Zones.Add(new TelnoniaZone { Name = "Yard", Circuits = new CCircuitList { ts.Circuits[0] } });
                var xmas = new TelnoniaHoliday("Xmas", new TelnoniaDate("24", "", "December", "2030"), new TelnoniaDate("26", "", "December", "2030"));
                var open = new TelnoniaEvent { Name = "Open", Date = new TelnoniaDate("15", "", "March", "2030"), Time = new TelnoniaTime { Hour = "1", Minute = "30", AM = "PM" } };
                open.Circuits.Add(ts.Circuits[0]);
                ts.EventHolidayList.Add(xmas);
                ts.EventHolidayList.Add(open);
                ts.SendDateTime = true;
                ts.Date = new TelnoniaDate(new DateTime(2030, 1, 2));
                // With SendDateTime set, the write also sets the device clock, which is checked
                // against 2 January 2030 below.
                Assert.Equal("WRITE TO TS COMPLETED", Run(ts, enmCommands.Write).Status);
                Assert.Equal(new DateTime(2030, 1, 2), device.Clock.Date);

                // The list is passed so the read can swap its entry; the asserts below show that
                // all[0] becomes the new read object, not ts.
                var all = new TelnoniaTimeSwitches { ts };
                ushort inUse = 0, enabled = 0;
                TimeSwitchCommand tsc = Run(all, enmCommands.Read, c =>
                {
                    c.OnCircuitInUse = (mask, i) => inUse = mask;
                    c.OnCircuitEnabled = (mask, i) => enabled = mask;
                });
                TelnoniaTimeSwitch read = tsc.TimeSwitch;
                Assert.Equal("READING FROM TS COMPLETED", tsc.Status);
                Assert.NotSame(ts, read);
                Assert.Same(read, all[0]);
                Assert.Equal(new[] { "Plant 7", "127.000.000.001" }, new[] { read.Name, read.IPAddress });
                Assert.Equal(new[] { "Open" }, read.GetAllEvents().Select(e => e.Name));
                Assert.Equal(new[] { "Lights" }, read.GetAllEvents()[0].Circuits.Select(c => c.Name));
                Assert.Equal(new[] { "Xmas" }, read.GetAllHolidays().Select(h => h.Name));
                Assert.Equal(new[] { "Yard" }, read.Zones.Select(z => z.Name));
                // Circuits 0 and 2 are in use, giving bits 0 and 2 = 0x0005; only circuit 2 is
                // disabled, leaving every bit but bit 2 = 0xFFFB.
                Assert.Equal(new ushort[] { 0x0005, 0xFFFB }, new[] { inUse, enabled });
            }
        }

        [Fact]
        public void TimeSetSendsTheSwitchClockAndTimeCheckReadsItBack()
        {
            using (TimeSwitchDevice device = Device())
            {
                TelnoniaTimeSwitch ts = Switch(device.Port);
                ts.TimeFormat = enmTimeFormat.Hour12;
                var evening = new DateTime(2031, 5, 6, 19, 8, 9);
                ts.Date = new TelnoniaDate(evening);
                ts.Time = new TelnoniaTime(evening, ts.TimeFormat);

                Assert.Equal("TIME SET COMPLETED", Run(ts, enmCommands.TimeSet).Status);
                // The window allows for the device clock moving on between the set and this check.
                Assert.InRange(device.Clock, evening, evening.AddSeconds(30));

                // The date and time are overwritten first, so the values checked below can only
                // have come from the device.
                ts.Date = new TelnoniaDate(DateTime.Today);
                ts.Time = new TelnoniaTime();
                Assert.Equal("TIME CHECK COMPLETED", Run(ts, enmCommands.TimeCheck).Status);
                // 19:08 in 12-hour format reads back as hour "7", minute "08" and "PM".
                Assert.Equal(new[] { "6", "May", "2031", "7", "08", "PM" }, new[] { ts.Date.Day, ts.Date.Month, ts.Date.Year, ts.Time.Hour, ts.Time.Minute, ts.Time.AM });
            }
        }

        [Fact]
        public void RemoteControlStaysConnectedUntilCancelled()
        {
            using (TimeSwitchDevice device = Device())
            {
                int updates = 0;
                // Only updates with a non-empty Progress2 are counted, and the third one triggers
                // the cancel; until then the remote-control session stays open.
                TimeSwitchCommand tsc = Run(Switch(device.Port), enmCommands.RemoteControl, null, c => c.Progress2 != "" && ++updates >= 3);
                Assert.True(updates >= 3);
                Assert.Equal("REMOTE CONTROL OFF", tsc.Status);
                // A cancel requested through CancelAsync leaves Error empty, unlike the password
                // refusal below.
                Assert.Equal("", tsc.Error);
            }
        }

        [Fact]
        public void ChechFirmwareReadsTheVersionWithThePassword()
        {
            using (TimeSwitchDevice device = Device("secret", "3.21"))
            {
                TelnoniaTimeSwitch ts = Switch(device.Port);
                ts.Password = "secret";
                TimeSwitchCommand tsc = Run(ts, enmCommands.ChechFirmware);
                Assert.Equal("CHECKING FIRMWARE COMPLETED", tsc.Status);
                Assert.Equal("3.21", tsc.Version);
            }
        }

        [Fact]
        public void FirmwareWriteStoresTheFileAndItsVersion()
        {
            using (TimeSwitchDevice device = Device())
            {
                byte[] rows = Pattern(64, 3);
                TimeSwitchCommand tsc = Run(Switch(device.Port), enmCommands.FirmwareWrite, FirmwareFile(rows));
                Assert.Equal("WRITE FIRMWARE TO TS COMPLETED", tsc.Status);
                // Only the first 64 bytes are compared, because the file holds just two 32-byte
                // rows at 0 and 32.
                Assert.Equal(rows, device.Firmware.Take(64));
                Assert.Equal("2.00", device.Version);
            }
        }

        [Fact]
        public void NVDRestoreWritesTheFileToTheMemory()
        {
            using (TimeSwitchDevice device = Device())
            {
                byte[] row = Pattern(32, 1);
                string path = Path.GetTempFileName();
                // A single S3 row at address 0x40 = 64, so its 32 bytes should land at
                // Memory[64..95].
                File.WriteAllLines(path, new[] { Srec('3', "00000040", Hex(row)) });
                Assert.Equal("INSTALLATION COMPLETED", Run(Switch(device.Port), enmCommands.NVDRestore, c => c.Filename = path).Status);
                Assert.Equal(row, device.Memory.Skip(64).Take(32));
            }
        }

        [Fact]
        public void FirmwareInstallKeepsTheMemoryAndRebootsIntoTheNewVersion()
        {
            using (TimeSwitchDevice device = Device())
            {
                // Memory is filled with a known pattern first, so the final assert shows the
                // install left every byte as it was.
                byte[] memory = Pattern(device.Memory.Length, 5);
                memory.CopyTo(device.Memory, 0);
                byte[] rows = Pattern(64, 9);
                TimeSwitchCommand tsc = Run(Switch(device.Port), enmCommands.FirmwareInstall, FirmwareFile(rows));
                Assert.Equal("INSTALLATION COMPLETED", tsc.Status);
                Assert.Equal("2.00", device.Version);
                Assert.Equal(rows, device.Firmware.Take(64));
                Assert.Equal(memory, device.Memory);
            }
        }

        [Fact]
        public void AWrongPasswordEndsTheSessionAtTheStart()
        {
            using (TimeSwitchDevice device = Device("secret"))
            {
                TelnoniaTimeSwitch ts = Switch(device.Port);
                ts.Password = "guess";
                TimeSwitchCommand tsc = Run(ts, enmCommands.Read);
                Assert.False(tsc.Active);
                Assert.Equal("READING FROM TS CANCELED", tsc.Status);
                Assert.Equal("PASSWORD REFUSED BY TIME SWITCH", tsc.Error);
                // The refusal text is reported through both Error and Password_Status.
                Assert.Equal(tsc.Error, tsc.Password_Status);
            }
        }

        [Fact]
        public void NothingListeningGivesAnError()
        {
            // Binding to port 0 gets a port number from the system; stopping the listener right
            // away leaves nothing listening on it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            TimeSwitchCommand tsc = Run(Switch(port), enmCommands.TimeCheck);
            Assert.False(tsc.Active);
            Assert.StartsWith("CANNOT CONNECT TO 127.0.0.1:" + port, tsc.Error);
        }

        [Fact]
        public void ABreakPatternIsCountedAtTheEndOfTheBuffer()
        {
            byte[] pattern = { 0x7E, 0x2A, 0x23, 0x7E };
            // The pattern ends on the buffer's last byte after one leading byte, and it is still
            // counted once.
            Assert.Equal(1, DataLog.BytePatternMatches(new byte[] { 0x00 }.Concat(pattern).ToArray(), pattern));
        }

        [Fact]
        public void CancellingAReadLeavesTheSwitchAsItWas()
        {
            using (TimeSwitchDevice device = Device())
            {
                TelnoniaTimeSwitch ts = Switch(device.Port);
                var all = new TelnoniaTimeSwitches { ts };
                // The read is cancelled at the first Progress text ending in "%", which is partway
                // through the session.
                TimeSwitchCommand tsc = Run(all, enmCommands.Read, null, c => c.Progress.EndsWith("%"));
                Assert.Equal("READING FROM TS CANCELED", tsc.Status);
                Assert.Equal("", tsc.Error);
                // A cancelled read keeps the original switch object, both on the command and in
                // the list.
                Assert.Same(ts, tsc.TimeSwitch);
                Assert.Same(ts, all[0]);
            }
        }
    }
}

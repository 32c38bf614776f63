// Stand-in for the time switch device, not the device's firmware: the command line that starts a
// TimeSwitchDevice on 127.0.0.1, prints its port and runs until it is stopped (Ctrl+C).
//     mono stubs/TimeSwitchDevice/bin/Debug/net48/TimeSwitchDevice.exe --port 52300 [--nvd file.nvd] [--password X] [--version 1.00]
// --port 0 takes a free port.
using System;
using System.Globalization;
using System.Threading;

namespace GalbeLor.Stubs
{
    internal static class Program
    {
        private const string Usage = "usage: TimeSwitchDevice.exe [--port N] [--nvd file.nvd] [--password X] [--version V]";

        private static int Main(string[] args)
        {
            int port = 52300;
            string nvdPath = null, password = null, version = "1.00";
            for (int i = 0; i < args.Length; i += 2)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                if (value == null)
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
                switch (args[i])
                {
                    case "--port":
                        if (!int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out port) || port > 65535)
                        {
                            Console.Error.WriteLine(Usage);
                            return 2;
                        }
                        break;
                    case "--nvd":
                        nvdPath = value;
                        break;
                    case "--password":
                        password = value;
                        break;
                    case "--version":
                        version = value;
                        break;
                    default:
                        Console.Error.WriteLine(Usage);
                        return 2;
                }
            }

            var device = new TimeSwitchDevice(port, nvdPath, password, version);
            device.Start();
            Console.WriteLine("TimeSwitchDevice listening on 127.0.0.1:" + device.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}

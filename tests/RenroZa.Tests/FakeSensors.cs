using System;
using System.Diagnostics;
using System.IO;

namespace RenroZa.Tests
{
    /// <summary>
    /// Runs stubs/serial/fake_sensors.py: three fake sensors on /dev/ttyUSB1..3, serials
    /// FS-1001..FS-1003, sensor n with pressure range 0 - 100n, pressure 10n ± 2 and temperature
    /// 20 + n ± 1. The test process must have the stubs' libfakeserial.so preloaded.
    /// </summary>
    internal sealed class FakeSensors : IDisposable
    {
        private readonly Process mProcess;

        public FakeSensors()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs", "serial")))
                dir = Path.GetDirectoryName(dir);
            mProcess = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(dir, "stubs", "serial", "fake_sensors.py") + "\" --count 3")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            });
            for (int i = 0; i < 3; i++)
            {
                if (mProcess.StandardOutput.ReadLine() == null)
                    throw new InvalidOperationException("the fake sensors did not start: " + mProcess.StandardError.ReadToEnd());
            }
        }

        /// <summary>
        /// Ends the sensors as a device is unplugged; the program's open ports then fail.
        /// </summary>
        public void Dispose()
        {
            if (mProcess.HasExited)
                return;
            Process.Start("kill", "-TERM " + mProcess.Id).WaitForExit();
            mProcess.WaitForExit(5000);
        }
    }
}

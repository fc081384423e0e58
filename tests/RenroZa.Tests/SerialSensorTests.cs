/*
 * Runs detection, single reads, streamed and polled runs, disconnections, limit alarms and a
 * trigger-started recording against fake serial sensors supplied by FakeSensors. Each test gets
 * fresh devices and a CSensorLogic with bTest cleared; the constructor detects the sensors and
 * attaches them to five views, which the runs report into. Dispose stops any run, removes the
 * devices and views, and puts the statics back to test mode with two variables for the other
 * classes. Open ports are checked by listing the process's file descriptors under /proc, which
 * these tests rely on.
 */
using System;
using System.Diagnostics;
using System.Linq;
using RenroZa;
using Xunit;

namespace RenroZa.Tests
{
    /// <summary>
    /// Detection and readings over real serial ports, against the fake sensors of stubs/serial.
    /// </summary>
    public class SerialSensorTests : IDisposable
    {
        /// <summary>
        /// Disposing this removes every fake device at once, as the disconnection test does
        /// mid-run.
        /// </summary>
        private readonly FakeSensors devices = new FakeSensors();
        private readonly CSensorLogic logic = new CSensorLogic();
        /// <summary>
        /// AssociateSensorsUC takes these views by index, in this order.
        /// </summary>
        private readonly System.Windows.Forms.Control[] views = { new UCGraphSelection(), new UCTableSensors(), new UCGraph(), new UCTableReadings(), new UCTableAlarms() };

        public SerialSensorTests()
        {
            // Cleared so that detection and reads go through the serial ports.
            COptions.bTest = false;
            COptions.PressureIntervalToMs = 10;
            COptions.bAlarmDelay = true;
            COptions.AlarmDelay = 1;
            Form_Dashboard.nPause = 0;
            logic.DetectSensors(false);
            logic.AssociateSensorsUC((UCGraphSelection)views[0], (UCTableSensors)views[1], (UCGraph)views[2], (UCTableReadings)views[3], (UCTableAlarms)views[4]);
        }

        public void Dispose()
        {
            // The run is stopped before the devices go away.
            logic.StopTests();
            devices.Dispose();
            foreach (var view in views)
                view.Dispose();
            // bTest and SensorVariables are restored for the classes that run in test mode.
            COptions.bTest = true;
            COptions.SensorVariables = 2;
        }

        /// <summary>
        /// Tests look sensors up by serial code rather than by name.
        /// </summary>
        private CSensor BySerial(string serial) => logic.dSensors.Values.Single(s => s.SensorSerialCode == serial);

        private static string OpenFiles()
        {
            // Lists the process's open descriptors; a port that is still open shows up as a link
            // to its device path.
            var ls = new ProcessStartInfo("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd") { UseShellExecute = false, RedirectStandardOutput = true };
            return Process.Start(ls).StandardOutput.ReadToEnd();
        }

        private static void InBand(double value, double centre, double halfWidth)
        {
            Assert.InRange(value, centre - halfWidth, centre + halfWidth);
        }

        [Fact]
        public void DetectFindsEachFakeSensorWithItsSerialAndRangesAndSkipsASilentPort()
        {
            Assert.Equal(new[] { "FS-1001", "FS-1002", "FS-1003" }, logic.dSensors.Values.Select(s => s.SensorSerialCode).OrderBy(x => x));
            Assert.Equal(new[] { "Sensor 1", "Sensor 2", "Sensor 3" }, logic.dSensors.Keys.OrderBy(x => x));
            CSensor s2 = BySerial("FS-1002");
            Assert.Equal("/dev/ttyUSB2", s2.SensorSerialPort);
            // The range strings and PRange.R are the ones detection found for this device.
            Assert.Equal("Pres Range: [0, 200]", s2.PressureRange);
            Assert.Equal("Temp Range: [-20, 80]", s2.TempRange);
            Assert.Equal(200, s2.PRange.R);
            // /dev/ttyS0 is the port that never answers, and no sensor is created for it.
            Assert.DoesNotContain(logic.dSensors.Values, s => s.SensorSerialPort == "/dev/ttyS0");
            // The silent port's failed query closed it again.
            Assert.DoesNotContain("/dev/ttyS0", OpenFiles());
        }

        [Fact]
        public void ReadValReturnsTheDevicesPressureAndClosesASilentPort()
        {
            // FS-1003 reads about 30, within 2.01.
            InBand(BySerial("FS-1003").ReadVal(), 30, 2.01);

            // A port that gives no answer reads nothing and is closed again.
            var silent = new CSensor(logic, true, true, "Sensor 9", "/dev/ttyS0", 9, 0, "bar", "ºC");
            // double.MinValue is what a read with no answer returns.
            Assert.Equal(double.MinValue, silent.ReadVal());
            Assert.DoesNotContain("/dev/ttyS0", OpenFiles());
        }

        [Fact]
        public void AStreamedRunStoresPressuresScaledByTheRangeAndSpacedByTheInterval()
        {
            // SensorVariables 0 selects the streamed mode this test is named for; the next test
            // sets 2 for polling.
            COptions.SensorVariables = 0;
            CSensor s = BySerial("FS-1002");

            s.RunTests();
            Ui.WaitFor(() => s.dPairVal.Count > 30, "streamed readings");
            s.StopTests();

            var values = s.dPairVal.Values.ToList();
            Assert.True(values.Count > 30, "stored " + values.Count);
            // FS-1002 streams values around 20.
            Assert.All(values, v => InBand(v.Val, 20, 2.05));
            var steps = values.Zip(values.Skip(1), (a, b) => (b.dt - a.dt).TotalMilliseconds).ToList();
            // Stored timestamps step by exactly the 10 ms of PressureIntervalToMs, compared to 6
            // decimals.
            Assert.All(steps, step => Assert.Equal(10, step, 6));
        }

        [Fact]
        public void APolledRunStoresPressureAndTemperature()
        {
            COptions.SensorVariables = 2;

            // RunTests on the logic starts all three sensors together.
            logic.RunTests();
            Ui.WaitFor(() => logic.dSensors.Values.All(s => s.dPairVal.Count > 5), "polled readings");
            logic.StopTests();

            foreach (int n in new[] { 1, 2, 3 })
            {
                var values = BySerial("FS-100" + n).dPairVal.Values.ToList();
                Assert.True(values.Count > 5, "stored " + values.Count);
                // Sensor FS-100n gives a pressure near 10n and a temperature near 20 + n, so
                // FS-1002 reads near 20 and 22.
                Assert.All(values, v => InBand(v.Val, 10 * n, 2.01));
                Assert.All(values, v => InBand(v.ValTemp, 20 + n, 1.01));
            }
        }

        [Fact]
        public void UnpluggedSensorsRecordADisconnectionDuringARunAndAtTheNextStart()
        {
            COptions.SensorVariables = 2;
            logic.RunTests();
            Ui.WaitFor(() => logic.dSensors.Values.All(s => s.dPairVal.Count > 0), "polled readings");

            // With the devices gone mid-run, each sensor should log a Disconnection alarm.
            devices.Dispose();
            Ui.WaitFor(() => logic.dSensors.Values.All(s => s.dAlarm.Count > 0), "the disconnections");

            foreach (CSensor s in logic.dSensors.Values)
            {
                // Single: one disconnection per sensor, not one for every failed read.
                CAlarm alarm = s.dAlarm.Values.Single();
                Assert.Equal("Disconnection", alarm.Kind);
                Assert.True(s.InAlarm);
            }

            // Started again with the sensors gone, each port fails to open.
            logic.StopTests();
            // Starting again with no devices adds a second Disconnection entry per sensor, keyed
            // 1.
            logic.RunTests();
            Ui.WaitFor(() => logic.dSensors.Values.All(s => s.dAlarm.Count == 2), "the failed opens");
            Assert.All(logic.dSensors.Values, s => Assert.Equal("Disconnection", s.dAlarm[1].Kind));
        }

        [Fact]
        public void WithTheAlarmDelayOffAPolledRunRaisesLimitAlarms()
        {
            COptions.SensorVariables = 2;
            // The constructor turned on an alarm delay of 1; with the delay off, a reading over
            // the limit raises the alarm during the run.
            COptions.bAlarmDelay = false;
            CSensor s = BySerial("FS-1001");
            s.bAlarm = true;
            // FS-1001 reads around 10, above this limit of 5.
            s.HighPressureAlarm = 5;

            s.RunTests();
            Ui.WaitFor(() => s.dAlarm.Count > 0, "a limit alarm");
            s.StopTests();

            Assert.Equal("High Limit", s.dAlarm[0].Kind);
        }

        [Fact]
        public void APressureAboveItsTriggerLimitStartsTheRecording()
        {
            COptions.SensorVariables = 2;
            COptions.bTrigger = true;
            COptions.TriggerOffset = 2;
            // These flags are static and may have been left set by earlier runs; clearing them
            // lets the trigger fire anew.
            Form_Dashboard.bFirstAlarm = Form_Dashboard.bUsed = Form_Dashboard.bRecording = false;
            Form_Dashboard.dtStartTest = DateTime.Now;
            // The record as the Triggers view saves it for a sensor that was never renamed.
            using (var panel = new UCTriggerSensor())
            {
                // FS-1002 reads about 20, so a high trigger at 15 fires once the checks begin.
                panel.SetSensor(BySerial("FS-1002"), null);
                Ui.Get<System.Windows.Forms.CheckBox>(panel, "chkAlarmHigh").Checked = true;
                Ui.Get<System.Windows.Forms.TextBox>(panel, "txtHighPresAlarm").Text = "15";
                // The panel's record becomes the only entry in the shared trigger table; the panel
                // itself is disposed afterwards.
                Form_Dashboard.triggerTable = new CAllTriggered { lT = { panel.GetTriggered() } };
            }
            var title = ((UCGraph)views[2]).Controls.Find("lblGraphs", true).Single();
            // Reading Handle creates the graph's window handle on this thread, which Invoke needs
            // before the run's thread can update the title.
            IntPtr handle = views[2].Handle;
            try
            {
                DateTime start = DateTime.Now;
                logic.RunTests();
                // The recording is marked on the graph through Invoke, so the wait pumps.
                Ui.WaitFor(() => title.Text.EndsWith("(Recording)"), "the recording");
                // When the wait saw the mark, an upper bound for the moment the trigger fired.
                DateTime seen = DateTime.Now;
                logic.StopTests();

                Assert.True(Form_Dashboard.bRecording);
                // Triggers wait for the run's first second; the recording starts 2 s before.
                Assert.InRange((DateTime)Form_Dashboard.dtFirstAlarm, start.AddSeconds(-1), seen.AddSeconds(-2));
            }
            finally
            {
                // The finally block resets the trigger and the flags even when an assertion fails,
                // so later tests do not start recording.
                COptions.bTrigger = false;
                Form_Dashboard.triggerTable = new CAllTriggered();
                Form_Dashboard.bRecording = Form_Dashboard.bFirstAlarm = false;
            }
        }
    }
}

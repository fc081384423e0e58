/*
 * Checks CSensor on its own in test mode: a background run storing readings, unit conversion for
 * pressure and temperature, high-limit alarms and the smoothing filter. The static options it
 * changes persist into other classes, so the constructor sets them and Dispose puts the units
 * back. Test parallelization is switched off for the whole assembly, because every class here
 * shares these statics and the dashboard flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RenroZa;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenroZa.Tests
{
    public class SensorTests : IDisposable
    {
        public SensorTests()
        {
            COptions.bTest = true;
            COptions.SensorVariables = 2;
            COptions.PressureUnits = "bar";
            COptions.TemperatureUnits = "ºC";
            COptions.PressureType = 0;
            COptions.PressureIntervalToMs = 10;
            Form_Dashboard.nPause = 0;
        }

        public void Dispose()
        {
            COptions.PressureUnits = "bar";
            COptions.TemperatureUnits = "ºC";
            COptions.PressureType = 0;
        }

        [Fact]
        public void TestModeRunStoresReadingsWithTheirExtremesUntilStopped()
        {
            var logic = new CSensorLogic();
            // Detection runs with bTest set, unlike the serial tests, which clear it to use real
            // ports.
            logic.DetectSensors(false);
            CSensor s = logic.dSensors["Sensor 3"];

            s.RunTests();
            Ui.WaitFor(() => s.dPairVal.Count > 5, "readings");
            s.StopTests();

            // The extremes are compared only after the sensor's thread t has ended, so no reading
            // can arrive between the reads below.
            Ui.WaitFor(() => !Ui.Get<Thread>(s, "t").IsAlive, "the sensor's thread to end");
            var vals = s.dPairVal.Values.ToList();
            // The stored maximum and minimum follow every reading that was stored.
            Assert.Equal(vals.Max(x => x.Val), s.SensorMaxPresValue);
            Assert.Equal(vals.Min(x => x.Val), s.SensorMinPresValue);
            Assert.Equal(vals.Max(x => x.ValTemp), s.SensorMaxTempValue);
            // The test expects this sensor's test-mode readings to fall between 2.7 and 3.6, each
            // temperature being its pressure plus 20.
            Assert.All(vals, v => Assert.InRange(v.Val, 2.7, 3.6));
            Assert.All(vals, v => Assert.Equal(v.Val + 20, v.ValTemp, 9));
        }

        /// <summary>
        /// Pressure type 1 adds 1.01325 bar before converting, so 5 bar gives 6.01325. MPa divides
        /// the bar value by 10, giving 0.5 and 0.601325, and the psi rows are the bar rows scaled
        /// to psi.
        /// </summary>
        [Theory]
        [InlineData("bar", 0, 5.0)]
        [InlineData("bar", 1, 6.01325)]
        [InlineData("psi", 0, 72.519)]
        [InlineData("psi", 1, 87.2149)]
        [InlineData("MPa", 0, 0.5)]
        [InlineData("MPa", 1, 0.601325)]
        public void ConvertUnitsFollowsUnitAndPressureType(string unit, int type, double expected)
        {
            COptions.PressureUnits = unit;
            COptions.PressureType = type;

            Assert.Equal(expected, CSensor.ConvertUnits(5.0), 6);
        }

        [Fact]
        public void ConvertUnitsTempGivesCelsiusOrFahrenheit()
        {
            COptions.TemperatureUnits = "ºC";
            Assert.Equal(25.0, CSensor.ConvertUnitsTemp(25.0));
            COptions.TemperatureUnits = "ºF";
            // Fahrenheit is 25 * 9 / 5 + 32 = 77.
            Assert.Equal(77.0, CSensor.ConvertUnitsTemp(25.0), 9);
        }

        [Fact]
        public void CheckAlarmRecordsHighLimitAtAndAboveTheLimitOnly()
        {
            var logic = new CSensorLogic();
            var s = new CSensor(logic, true, true, "Sensor 1", "COM1", 1, 0.0, "bar", "ºC", "Serial 1");
            s.bAlarm = true;
            s.HighPressureAlarm = 10;

            // Just below the limit of 10, so nothing is recorded.
            s.SensorPresValue = 9.99;
            s.CheckAlarm();
            Assert.Empty(s.dAlarm);
            Assert.False(s.InAlarm);

            // The limit itself counts, so both 10 and 12 add an entry, keyed 0 and 1 in the order
            // they arrive.
            s.SensorPresValue = 10;
            s.CheckAlarm();
            s.SensorPresValue = 12;
            s.CheckAlarm();
            Assert.Equal(2, s.dAlarm.Count);
            Assert.True(s.InAlarm);
            Assert.Equal("High Limit", s.dAlarm[0].Kind);
            Assert.Equal(12, s.dAlarm[1].Value);

            // Falling back below the limit clears InAlarm but keeps the recorded entries.
            s.SensorPresValue = 1;
            s.CheckAlarm();
            Assert.False(s.InAlarm);
            Assert.Equal(2, s.dAlarm.Count);
        }

        [Fact]
        public void DoFilterSmoothsNoiseAndKeepsAStraightLine()
        {
            COptions.FilterN = 5;
            COptions.FilterT = 2;
            var s = new CSensor(new CSensorLogic(), true, true, "Sensor 1", "COM1", 1, 0.0, "bar", "ºC");
            // A straight line from 2.0 in steps of 0.5 must come through unchanged, with the same
            // length and every value equal to 9 decimals.
            var line = Enumerable.Range(0, 40).Select(i => 2.0 + 0.5 * i).ToList();
            var random = new Random(1);
            // Values within 0.5 of 3.0, drawn from a fixed seed so the run repeats exactly.
            var noisy = Enumerable.Range(0, 40).Select(i => 3.0 + (random.NextDouble() - 0.5)).ToList();

            var smoothLine = s.DoFilter(line);
            var smoothNoisy = s.DoFilter(noisy);

            Assert.Equal(line.Count, smoothLine.Count);
            for (int i = 0; i < line.Count; i++)
                Assert.Equal(line[i], smoothLine[i], 9);
            // The mean squared distance from 3.0; filtering must at least halve it.
            Func<List<double>, double> spread = l => l.Select(x => (x - 3.0) * (x - 3.0)).Average();
            Assert.True(spread(smoothNoisy) < spread(noisy) / 2);
        }
    }
}

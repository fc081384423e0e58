/*
 * Checks UCGraph and CSensorLogic on a recorded set of readings, with no dashboard window. The
 * constructor sets the static options and the test start time, builds the logic through
 * SavedTestTests.MakeLogic and ties the graph to its sensors. The assertions rely on that record
 * holding 20 readings per sensor, 100 ms apart from the start. Dispose puts back the pressure unit
 * and bFirst, which these tests change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms.DataVisualization.Charting;
using RenroZa;
using Xunit;

namespace RenroZa.Tests
{
    public class GraphTests : IDisposable
    {
        private readonly DateTime start = new DateTime(2031, 5, 6, 10, 0, 0);
        private readonly CSensorLogic logic;
        private readonly UCGraph graph = new UCGraph { Size = new Size(800, 500) };

        public GraphTests()
        {
            COptions.SensorVariables = 2;
            COptions.PressureUnits = "bar";
            COptions.TemperatureUnits = "ºC";
            COptions.PressureType = 0;
            Form_Dashboard.bFirst = false;
            Form_Dashboard.bTimeZeroOnStartTest = false;
            Form_Dashboard.TestLoaded = false;
            Form_Dashboard.dtStartTest = start;
            logic = SavedTestTests.MakeLogic("graph", start);
            logic.ucGraph = graph;
            graph.SetSensors(logic.dSensors);
        }

        public void Dispose()
        {
            COptions.PressureUnits = "bar";
            Form_Dashboard.bFirst = true;
            graph.Dispose();
        }

        private Series SeriesOf(string name) => graph.GetChart().Series[name];

        [Fact]
        public void AddReadingRangePlotsReadingsInTheDisplayUnit()
        {
            COptions.PressureUnits = "psi";
            CSensor s = logic.dSensors["Sensor 2"];

            graph.AddReadingRange(DateTime.Today, s, 0, 20);

            Assert.Equal(20, SeriesOf("Sensor 2").Points.Count);
            DataPoint p = SeriesOf("Sensor 2").Points[4];
            // Point 4 lies 400 ms after the start, so readings are 100 ms apart; its 2.04 bar
            // shows as 2.04 × 14.5038 ≈ 29.588 psi.
            Assert.Equal(start.AddMilliseconds(400).ToOADate(), p.XValue, 9);
            Assert.Equal(14.5038 * 2.04, p.YValues[0], 6);
            // Temperature in ºC is not converted: 24 stays 24, and it goes on the secondary axis.
            Assert.Equal(24, SeriesOf("Sensor 2Temp").Points[4].YValues[0]);
            Assert.Equal(AxisType.Secondary, SeriesOf("Sensor 2Temp").YAxisType);
            // Only the given sensor's series is filled.
            Assert.Empty(SeriesOf("Sensor 1").Points);
        }

        [Fact]
        public void ResetZoomExtendedBindsTheWholeRecordAgain()
        {
            Form_Dashboard.TestLoaded = true;
            foreach (CSensor s in logic.dSensors.Values)
                graph.AddReadingRange(DateTime.Today, s, 0, 3);
            // Zoom to the first 0.2 s after plotting only three readings per sensor.
            graph.GetChart().ChartAreas[0].AxisX.ScaleView.Zoom(start.ToOADate(), start.AddSeconds(0.2).ToOADate());

            graph.ResetZoomExtended();

            Assert.False(graph.GetChart().ChartAreas[0].AxisX.ScaleView.IsZoomed);
            // The reset unzooms, rebinds all 20 readings of every series, temperature included,
            // and enables each series again.
            Assert.Equal(20, SeriesOf("Sensor 1").Points.Count);
            Assert.Equal(20, SeriesOf("Sensor 1Temp").Points.Count);
            Assert.Equal(1.19, SeriesOf("Sensor 1").Points.Last().YValues[0], 9);
            Assert.All(graph.GetChart().Series, s => Assert.True(s.Enabled));
        }

        [Fact]
        public void LoadTestsWithAnnotationsDrawsTheNoteBoxAndTheTwoPointNote()
        {
            var notes = new List<CAnnotation>
            {
                new CAnnotation(start.AddSeconds(1).ToOADate(), 3, start.AddSeconds(0.5).ToOADate(), 1.05, "box", new List<string> { "c1" }, 0),
                new CAnnotation(start.AddSeconds(0.2).ToOADate(), 1.02, start.AddSeconds(1.5).ToOADate(), 2.15, "measure", new List<string> { "d" }, 1),
            };

            // Each note becomes its own shape plus a line named after it, and the graph keeps the
            // notes in its list in order.
            graph.LoadTests(notes);

            Annotation[] drawn = graph.GetChart().Annotations.ToArray();
            var box = drawn.OfType<RectangleAnnotation>().Single();
            Assert.Equal("box", box.Name);
            // The box text is the name and each line of the list, each followed by a newline,
            // anchored 0.5 s after the start.
            Assert.Equal("box" + Environment.NewLine + "c1" + Environment.NewLine, box.Text);
            Assert.Equal(start.AddSeconds(0.5).ToOADate(), box.AnchorX, 9);
            var callout = drawn.OfType<CalloutAnnotation>().Single();
            Assert.Equal("measure", callout.Name);
            // The two-point note snaps to the nearest pressure points: Sensor 2 at 1.5 s.
            Assert.Equal(2.15, callout.AnchorY, 9);
            Assert.Contains(drawn, a => a.Name == "boxline" && a is LineAnnotation);
            Assert.Contains(drawn, a => a.Name == "measureline" && a is LineAnnotation);
            Assert.Equal(new[] { "box", "measure" }, graph.Annotations.Select(a => a.name));
            // Loading notes also binds the whole record.
            Assert.Equal(20, SeriesOf("Sensor 2").Points.Count);
        }

        [Fact]
        public void FilterKeepsTheChosenWindowAndRenumbersTheReadings()
        {
            graph.GetChart().ChartAreas[0].AxisX.Minimum = start.ToOADate();

            // The window runs from 0.5 s to 1.0 s after the start, given as OLE dates.
            logic.Filter(start.AddSeconds(0.5).ToOADate(), start.AddSeconds(1.0).ToOADate());

            foreach (CSensor s in logic.dSensors.Values)
            {
                // At 100 ms steps the window holds readings 5 to 10, both ends kept; they are
                // renumbered 0 to 5, and nCountRead becomes 6.
                Assert.Equal(Enumerable.Range(0, 6), s.dPairVal.Keys.OrderBy(k => k));
                Assert.Equal(start.AddSeconds(0.5), s.dPairVal[0].dt);
                Assert.Equal(start.AddSeconds(1.0), s.dPairVal[5].dt);
                Assert.Equal(6, s.nCountRead);
            }
            Assert.Equal(0, logic.DurationSeconds);
        }

        [Fact]
        public void FilterWithASensorThatHasNoReadingsKeepsTheOthersReadings()
        {
            graph.GetChart().ChartAreas[0].AxisX.Minimum = start.ToOADate();
            logic.dSensors["Sensor 2"].dPairVal.Clear();

            logic.Filter(start.AddSeconds(0.5).ToOADate(), start.AddSeconds(1.0).ToOADate());

            // No reading of Sensor 2 lies in the window, so it moves to the test's start.
            Assert.Equal(start.AddSeconds(0.5), logic.dSensors["Sensor 1"].dPairVal[5].dt);
            // Sensor 1 still keeps six readings, so the empty sensor does not cut the others'
            // window.
            Assert.Equal(6, logic.dSensors["Sensor 1"].nCountRead);
            Assert.Empty(logic.dSensors["Sensor 2"].dPairVal);
        }

        [Fact]
        public void RestartSamplesClearsTheReadingsAndRestartsTheSensors()
        {
            COptions.bTest = true;
            COptions.PressureIntervalToMs = 10;
            Form_Dashboard.nPause = 0;
            // A graph-only logic without the window: Detect in test mode, then a restart before
            // any Start.
            var live = new CSensorLogic { ucGraph = graph };
            live.DetectSensors(false);
            // A restart before any reading starts them too.
            live.RestartSamples();
            Ui.WaitFor(() => live.dSensors.Values.All(s => s.dPairVal.Count > 2), "readings");

            DateTime restart = DateTime.Now;
            // The second restart clears the stored readings and starts the threads again.
            live.RestartSamples();
            Ui.WaitFor(() => live.dSensors.Values.All(s => s.dPairVal.Count > 2), "readings after the restart");
            live.StopTests();

            foreach (CSensor s in live.dSensors.Values)
            {
                Assert.NotEmpty(s.dPairVal);
                // Each sensor's first stored reading must date from the second restart, with 20 ms
                // of slack, twice the 10 ms interval.
                Assert.True(s.dPairVal[0].dt >= restart.AddMilliseconds(-20), s.SensorName + " starts after the restart");
            }
        }
    }
}

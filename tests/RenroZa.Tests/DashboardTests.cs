/*
 * Drives the dashboard window as a user would: each test builds a fresh Form_Dashboard in test
 * mode, presses its buttons by control name, pumps the message queue and checks the sensor logic
 * and the views. The constructor resets the static COptions and Form_Dashboard fields before the
 * form exists, because those statics outlive each test instance. Dispose stops a run still going
 * and deletes the sensor-config and trigger files that some tests save. Tick calls the window's
 * timer handler directly, so view updates happen when a test asks rather than when the timer
 * fires.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RenroZa;
using Xunit;

namespace RenroZa.Tests
{
    public class DashboardTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test gets its own shown form.
        /// </summary>
        private readonly Form_Dashboard form;

        public DashboardTests()
        {
            // Test mode: the tests below rely on Detect then yielding twelve sensors, looked up by
            // names such as Sensor 3.
            COptions.bTest = true;
            COptions.SensorVariables = 2;
            COptions.PressureUnits = "bar";
            // A short reading interval keeps the waits for readings brief; the alarm test lowers
            // it further.
            COptions.PressureIntervalToMs = 10;
            COptions.bAlarmDelay = true;
            // These statics keep their values across tests in the process, so each is set back to
            // its first-run state; Detect is what clears bFirst.
            Form_Dashboard.bFirst = true;
            Form_Dashboard.nPause = 0;
            Form_Dashboard.nRun = 0;
            Form_Dashboard.TestLoaded = false;
            Form_Dashboard.bTimeZeroOnStartTest = false;
            // Calibration values are keyed by serial, and the saved-settings test fills them.
            Form_Dashboard.dCalibrationVals.Clear();
            form = new Form_Dashboard();
            form.Show();
            // Show raises Load; DoEvents then handles what that queued before any button is
            // pressed.
            Application.DoEvents();
        }

        public void Dispose()
        {
            // nRun is 1 during a run and 0 after Stop, so a test that ends mid-run has its sensor
            // threads stopped before the form goes.
            if (Form_Dashboard.nRun == 1)
                Press("btnStop");
            form.Dispose();
            // Remove the files the saved-settings and trigger tests write, so no test finds
            // another's settings; File.Delete does nothing for an absent file.
            File.Delete(Path.Combine(Application.StartupPath, "Preconf", "sensorconfig.dat"));
            File.Delete(Path.Combine(Application.StartupPath, "triggered.dat"));
            // The static trigger table holds what was loaded or saved, so it is replaced too.
            Form_Dashboard.triggerTable = new CAllTriggered();
        }

        private void Press(string button)
        {
            Ui.Click(Ui.Get<Button>(form, button));
            Application.DoEvents();
        }

        private void Tick()
        {
            // Runs the private timer handler once on the test thread, so a test moves readings
            // into the views when it chooses.
            Ui.Call(form, "timerRun_Tick", form, EventArgs.Empty);
        }

        private T View<T>(string name) => Ui.Get<T>(form, name);

        [Fact]
        public void TheWindowOpensOnTheDashboardAndShowsOneViewAtATime()
        {
            Panel main = View<Panel>("pnlMain");
            Assert.True(View<UCTableReadings>("ucTableReadings").Visible);
            Assert.Equal(6, main.Controls.Count);

            Press("btnGraphs");

            // After Graphs, pnlGraphs is the only visible child of the six, holding both the chart
            // and the sensor selection.
            Assert.Equal(new[] { "pnlGraphs" }, main.Controls.Cast<Control>().Where(c => c.Visible).Select(c => c.Name));
            Assert.True(View<UCGraph>("ucGraph").Visible);
            Assert.True(View<UCGraphSelection>("ucGraphSelection").Visible);
        }

        [Fact]
        public void DetectFillsEveryViewWithTheTwelveTestSensors()
        {
            Press("btnDetect");

            Assert.False(Form_Dashboard.bFirst);
            Assert.Equal(12, form.mSensorLogic.dSensors.Count);
            Assert.Equal(12, View<UCTableReadings>("ucTableReadings").dUCSensors.Count);
            Assert.Equal(12, View<UCGraphSelection>("ucGraphSelection").dUCSensors.Count);
            Assert.Equal(12, View<UCTableSensors>("ucTableSensors").dUCSensors.Count);
            Assert.Equal(12, View<FlowLayoutPanel>("flpTriggers").Controls.OfType<UCTriggerSensor>().Count());
            // Two series per sensor with SensorVariables at 2: pressure under the sensor's name
            // and temperature under that name plus Temp, so 12 × 2 = 24.
            Assert.Equal(24, View<UCGraph>("ucGraph").GetChart().Series.Count);
        }

        [Fact]
        public void StartShowsReadingsThenPauseHoldsThemAndStopEndsTheRun()
        {
            Press("btnDetect");
            Press("btnStart");
            CSensor s3 = form.mSensorLogic.dSensors["Sensor 3"];
            // Wait for the sensor thread to store several readings, then one Tick carries them to
            // the table and chart.
            Ui.WaitFor(() => s3.dPairVal.Count > 5, "readings");
            Tick();

            Label value = Ui.Get<Label>(View<UCTableReadings>("ucTableReadings").dUCSensors["Sensor 3"], "lblVal");
            Assert.InRange(double.Parse(value.Text), 2.7, 3.6);
            Assert.NotEmpty(View<UCGraph>("ucGraph").GetChart().Series["Sensor 3"].Points);
            Assert.NotEmpty(View<UCGraph>("ucGraph").GetChart().Series["Sensor 3Temp"].Points);
            Assert.Equal(1, Form_Dashboard.nRun);

            Press("btnPause");
            int paused = s3.dPairVal.Count;
            // Nothing to wait for while paused: some time passes, and at most the reading that
            // was under way at the press is stored.
            Thread.Sleep(200);
            Assert.InRange(s3.dPairVal.Count, paused, paused + 1);
            Assert.Equal("Resume", Ui.Get<Button>(form, "btnPause").Text);
            Press("btnPause");
            // More than paused + 1 proves a reading taken after the resume, beyond the one that
            // may have been under way at the pause.
            Ui.WaitFor(() => s3.dPairVal.Count > paused + 1, "readings after resuming");

            Press("btnStop");
            // The sensor's thread field t is polled until it ends rather than assumed ended when
            // Stop returns.
            Ui.WaitFor(() => !Ui.Get<Thread>(s3, "t").IsAlive, "the sensor's thread to end");
            Assert.Equal(0, Form_Dashboard.nRun);
        }

        [Fact]
        public void RestartWithoutARunStartsNoSensor()
        {
            Press("btnDetect");

            Press("btnRestart");

            // Without Start, Restart leaves each sensor's thread field null, so no sensor thread
            // was created.
            Assert.All(form.mSensorLogic.dSensors.Values, s => Assert.Null(Ui.Get<Thread>(s, "t")));
        }

        [Fact]
        public void ASensorAboveItsAlarmLimitShowsInTheAlarmsList()
        {
            Press("btnDetect");
            CSensor s1 = form.mSensorLogic.dSensors["Sensor 1"];
            s1.bAlarm = true;
            s1.HighPressureAlarm = 0.5;
            // An interval of 1 makes the 3000 alarms below pile up quickly.
            COptions.PressureIntervalToMs = 1;
            var grid = Ui.Get<DataGridView>(View<UCTableAlarms>("ucTableAlarms"), "dataGridView1");

            // The sensor's thread adds an alarm on every reading while the window's timer lists them.
            Press("btnStart");
            // Tick runs inside the wait, so the grid fills while the sensor thread still adds
            // alarms; the Tick after Stop lists the last ones, so the row count matches dAlarm
            // exactly.
            Ui.WaitFor(() => { Tick(); return s1.dAlarm.Count >= 3000; }, "3000 alarms");
            Press("btnStop");
            Tick();

            Assert.Equal(s1.dAlarm.Count, grid.Rows.Count);
            // Column 1 holds the sensor's name and column 3 the kind of limit crossed.
            Assert.All(grid.Rows.Cast<DataGridViewRow>(), r => Assert.Equal("Sensor 1", r.Cells[1].Value));
            Assert.Equal("High Limit", grid.Rows[0].Cells[3].Value);
            Assert.Empty(form.mSensorLogic.dSensors["Sensor 2"].dAlarm);
        }

        [Fact]
        public void DetectAgainAfterTheTriggersViewWasShownReplacesItsPanels()
        {
            Press("btnDetect");
            Press("btnTriggers");
            // Refresh paints the triggers view at once, so its panels are in place before the
            // first list is taken.
            form.Refresh();
            var first = View<FlowLayoutPanel>("flpTriggers").Controls.OfType<UCTriggerSensor>().ToList();

            Press("btnDetect");
            form.Refresh();
            Application.DoEvents();

            var panels = View<FlowLayoutPanel>("flpTriggers").Controls.OfType<UCTriggerSensor>().ToList();
            Assert.Equal(12, panels.Count);
            // No panel from the first Detect remains; each was replaced, not reused.
            Assert.Empty(panels.Intersect(first));
        }

        [Fact]
        public void TilesUpdatedFromASensorThreadChangeTheirLabelsOnTheWindowsThread()
        {
            Press("btnDetect");
            Press("btnGraphs");
            Press("btnDashboard");
            form.mSensorLogic.dSensors["Sensor 3"].SensorPresValue = 3.25;
            UCTileSensor tile = View<UCTableReadings>("ucTableReadings").dUCSensors["Sensor 3"];
            UCGraphSelectionSensor selection = View<UCGraphSelection>("ucGraphSelection").dUCSensors["Sensor 3"];
            // With this static set, WinForms throws when a control is touched from a thread other
            // than the one that made it; the Task.Run thread plays a sensor thread.
            Control.CheckForIllegalCrossThreadCalls = true;
            try
            {
                var worker = System.Threading.Tasks.Task.Run(() => { tile.UpdateLabel(); selection.UpdateLabel(); });
                Ui.WaitFor(() => worker.IsCompleted, "the sensor thread's update");
                Assert.Null(worker.Exception);
            }
            finally
            {
                // The flag is process-wide, so it is cleared even when the test fails.
                Control.CheckForIllegalCrossThreadCalls = false;
            }

            // Pressure shows with three decimals: 3.25 becomes 3.250.
            Assert.Equal("3.250", Ui.Get<Label>(tile, "lblVal").Text);
            Assert.Equal("3.250", Ui.Get<Label>(selection, "lblVal").Text);
        }

        [Fact]
        public void ATemperatureOnlyTileShowsTheTemperatureExtremesInItsUnit()
        {
            // With one sensor variable the tile shows temperature only, in the chosen unit.
            COptions.SensorVariables = 1;
            COptions.TemperatureUnits = "ºF";
            var s = new CSensor(new CSensorLogic(), true, true, "Sensor 1", "COM1", 1, 0, "bar", "ºF", "Serial 1") { SensorMaxTempValue = 30, SensorMinTempValue = 20 };
            try
            {
                using (var tile = new UCTileSensor())
                {
                    tile.SetSensor(s);
                    tile.UpdateLabel();

                    // 30 ºC × 9/5 + 32 = 86.0 ºF and 20 ºC gives 68.0 ºF, shown with one decimal.
                    Assert.Equal("86.0", Ui.Get<Label>(tile, "lblMax").Text);
                    Assert.Equal("68.0", Ui.Get<Label>(tile, "lblMin").Text);
                }
            }
            finally
            {
                // The constructor does not reset TemperatureUnits, so it is put back here.
                COptions.TemperatureUnits = "ºC";
            }
        }

        [Fact]
        public void DisposingASensorRowOrATableDisposesTheControlsInIt()
        {
            foreach (Control view in new Control[] { new UCTableSensorsensor(), new UCTableSensors(), new UCTableTests(), new UCTriggerSensor() })
            {
                // Children are listed before Dispose, which takes them out of the Controls
                // collection.
                var children = view.Controls.Cast<Control>().ToList();
                view.Dispose();
                Assert.All(children, c => Assert.True(c.IsDisposed, view.GetType().Name + "." + c.Name));
            }
        }

        [Fact]
        public void ARenameInTheSensorsViewShowsOnTheDashboardAndGraphsTiles()
        {
            Press("btnDetect");
            Press("btnSensors");
            UCTableSensorsensor row = View<UCTableSensors>("ucTableSensors").dUCSensors["Sensor 1"];
            // AnswerNext fills the next RenameSensor dialog with the new name and closes it with
            // OK when the click handler opens it.
            Ui.AnswerNext<RenameSensor>(d => { Ui.SetText(d, "txtName", "Inlet A"); d.DialogResult = DialogResult.OK; });
            Ui.Call(row, "pnlRight_MouseClick", row, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));

            Press("btnDashboard");

            // The tiles existed before the rename, so this checks that their labels follow the
            // sensor's new name.
            Assert.Equal("Inlet A", Ui.Get<Label>(View<UCTableReadings>("ucTableReadings").dUCSensors["Sensor 1"], "lblSensor").Text);
            Assert.Equal("Inlet A", Ui.Get<Label>(View<UCGraphSelection>("ucGraphSelection").dUCSensors["Sensor 1"], "lblSensor").Text);
        }

        [Fact]
        public void ZeroPressedTwiceKeepsTheNextReadingsNearZero()
        {
            Press("btnDetect");
            Press("btnStart");
            Press("btnSensors");
            CSensor s5 = form.mSensorLogic.dSensors["Sensor 5"];
            Button zero = Ui.Get<Button>(View<UCTableSensors>("ucTableSensors").dUCSensors["Sensor 5"], "btnZero");
            Ui.WaitFor(() => s5.dPairVal.Count > 5, "readings");
            Ui.Click(zero);
            int first = s5.dPairVal.Count;
            Ui.WaitFor(() => s5.dPairVal.Count > first + 5, "readings after the first zero");

            Ui.Click(zero);
            int second = s5.dPairVal.Count;
            Ui.WaitFor(() => s5.dPairVal.Count > second + 10, "readings after the second zero");
            Press("btnStop");

            // Sensor 5 reads 4.7 to 5.6 bar, so a zero that is undone reads far from 0.
            Assert.All(s5.dPairVal.Where(p => p.Key > second + 1), p => Assert.InRange(p.Value.Val, -1, 1));
        }

        [Fact]
        public void SavedSensorSettingsAreGivenToTheSensorWithThatSerialOnDetect()
        {
            // Settings are saved for Serial 4 under the name Sensor 9; in test mode Sensor 4
            // carries that serial.
            var saved = new CSensor(new CSensorLogic(), true, true, "Sensor 9", "COM9", 9, 0, "bar", "ºC", "Serial 4")
            {
                SensorNewName = "Outlet",
                bAlarm = true,
                HighPressureAlarm = 9,
                PressCalibrationVal = 0.25,
            };
            saved.mColor = Color.FromArgb(255, 1, 2, 3);
            ObjectSerialize.SerializeSensorConfig(saved);
            // A new, empty config leaves the file just written as the source of the settings.
            Form_Dashboard.SensorConfig = new CSensorConfig();
            using (var reopened = new Form_Dashboard())
            {
                Ui.Click(Ui.Get<Button>(reopened, "btnDetect"));

                CSensor s4 = reopened.mSensorLogic.dSensors["Sensor 4"];
                Assert.Equal("Outlet", s4.SensorNewName);
                Assert.Equal(Color.FromArgb(255, 1, 2, 3), s4.mColor);
                Assert.True(s4.bAlarm);
                Assert.Equal(9, s4.HighPressureAlarm);
                Assert.Equal(0.25, Form_Dashboard.dCalibrationVals["Serial 4"]);
                // Sensor 9 gets no new name: settings go by serial, not by the saved sensor's
                // name.
                Assert.Null(reopened.mSensorLogic.dSensors["Sensor 9"].SensorNewName);
                var tile = Ui.Get<UCGraphSelection>(reopened, "ucGraphSelection").dUCSensors["Sensor 4"];
                Assert.Equal("Outlet", Ui.Get<Label>(tile, "lblSensor").Text);
            }
        }

        [Fact]
        public void ASensorDisabledFromItsContextMenuIsUncheckedInTheSelection()
        {
            Press("btnDetect");
            UCTableSensorsensor row = View<UCTableSensors>("ucTableSensors").dUCSensors["Sensor 2"];
            ContextMenuStrip menu = row.ContextMenuStrip;
            Assert.NotNull(menu);

            // Opening is raised by hand so the menu sets its first item's text from the sensor's
            // state.
            Ui.Call(menu, "OnOpening", new System.ComponentModel.CancelEventArgs());
            Assert.Equal("Disable Sensor", menu.Items[0].Text);
            Ui.Click(menu.Items[0]);

            Assert.False(form.mSensorLogic.dSensors["Sensor 2"].Enabled);
            // Disabling a sensor also unselects it in the graph selection.
            Assert.False(View<UCGraphSelection>("ucGraphSelection").dUCSensors["Sensor 2"].bSelected);
            Ui.Call(menu, "OnOpening", new System.ComponentModel.CancelEventArgs());
            Assert.Equal("Enable Sensor", menu.Items[0].Text);
        }

        [Fact]
        public void SavedTriggersComeBackOnTheNextStartAndANonNumberIsRefused()
        {
            Press("btnDetect");
            // The second trigger panel belongs to Sensor 2, as the saved trigger below shows.
            UCTriggerSensor panel = View<FlowLayoutPanel>("flpTriggers").Controls.OfType<UCTriggerSensor>().ElementAt(1);
            Ui.Get<CheckBox>(panel, "chkAlarmHigh").Checked = true;
            Ui.Get<TextBox>(panel, "txtHighPresAlarm").Text = "7.5";
            Press("btnSaveTriggers");
            Ui.Get<TextBox>(panel, "txtLowPresAlarm").Text = "low";
            string refusal = null;
            Ui.AnswerNext<MessageI>(d => { refusal = Ui.Get<Label>(d, "lblMessage").Text; d.DialogResult = DialogResult.OK; });
            // A non-number low limit makes this second save refused through a MessageI dialog,
            // answered with OK.
            Press("btnSaveTriggers");

            Assert.Equal("Every limit must be a number.", refusal);
            // A new trigger table means whatever the reopened form finds in it comes from the
            // saved triggers.
            Form_Dashboard.triggerTable = new CAllTriggered();
            using (var reopened = new Form_Dashboard())
            {
                CTriggered saved = Form_Dashboard.triggerTable.lT.Single(t => t.SensorName == "Sensor 2");
                Assert.True(saved.bMax);
                Assert.Equal(7.5, saved.MaxPres);
                // The low limit keeps what the first save stored, so the refused save wrote
                // nothing.
                Assert.Equal(-5, saved.MinPres);
                Ui.Click(Ui.Get<Button>(reopened, "btnDetect"));
                UCTriggerSensor shown = Ui.Get<FlowLayoutPanel>(reopened, "flpTriggers").Controls.OfType<UCTriggerSensor>().ElementAt(1);
                Assert.True(Ui.Get<CheckBox>(shown, "chkAlarmHigh").Checked);
                Assert.Equal("7.5", Ui.Get<TextBox>(shown, "txtHighPresAlarm").Text);
            }
        }
    }
}

/*
 * Drives Form_Dashboard the way a user would: saving recorded tests, searching for them, loading,
 * deleting and exporting them, and moving notes on the graph. The constructor resets the static
 * options and dashboard flags that persist between tests, opens the form and switches to the
 * graphs panel. Each test first calls Record to capture readings in test mode, then uses Save,
 * Search and ClickCell. These register an answer for the next modal dialog with Ui.AnswerNext
 * before pressing the control that opens it. Dispose stops a running acquisition, disposes the
 * form and deletes the folders under today's date for the names that were saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using RenroZa;
using Xunit;

namespace RenroZa.Tests
{
    /// <summary>
    /// Saving, finding, loading, deleting and exporting tests from the main window, as a user
    /// does it: dialogs are answered and grid cells clicked.
    /// </summary>
    public class SavedTestsWindowTests : IDisposable
    {
        private readonly Form_Dashboard form;
        /// <summary>
        /// Saves land under the folder for the date the test runs, so every test here shares this
        /// folder.
        /// </summary>
        private readonly string todayDir = Path.Combine(Application.StartupPath, "Tests", DateTime.Now.ToString("yyyyMMdd"));
        /// <summary>
        /// Every name passed to Save, empty ones included.
        /// </summary>
        private readonly List<string> names = new List<string>();
        /// <summary>
        /// Set inside the save dialog's answer, because the dialog is gone by the time Save
        /// returns.
        /// </summary>
        private bool commentsTakeReturn;

        public SavedTestsWindowTests()
        {
            // These are static and outlive each form, so every test starts from the same settings
            // and an idle dashboard.
            COptions.bTest = true;
            COptions.SensorVariables = 2;
            COptions.PressureUnits = "bar";
            COptions.PressureIntervalToMs = 10;
            Form_Dashboard.bFirst = true;
            Form_Dashboard.nPause = 0;
            Form_Dashboard.nRun = 0;
            Form_Dashboard.TestLoaded = false;
            Form_Dashboard.bRecording = false;
            Form_Dashboard.bTimeZeroOnStartTest = false;
            form = new Form_Dashboard();
            form.Show();
            // Shows the graphs panel, which the Graph and Chart helpers work against.
            Press("btnGraphs");
        }

        public void Dispose()
        {
            // A test that failed mid-recording leaves the run going, so it is stopped before the
            // form is disposed.
            if (Form_Dashboard.nRun == 1)
                Press("btnStop");
            form.Dispose();
            // Restores the units that some tests switch to psi.
            COptions.PressureUnits = "bar";
            // An empty name is skipped because combining it with todayDir gives todayDir itself,
            // and deleting that would remove every test saved today.
            foreach (string name in names.Where(n => n != ""))
            {
                if (Directory.Exists(Path.Combine(todayDir, name)))
                    Directory.Delete(Path.Combine(todayDir, name), true);
            }
            // The date folder is removed only when the tests have left it empty.
            if (Directory.Exists(todayDir) && !Directory.EnumerateFileSystemEntries(todayDir).Any())
                Directory.Delete(todayDir);
        }

        private void Press(string button)
        {
            Ui.Click(Ui.Get<Button>(form, button));
            // Lets the form handle the messages the click queued before the next step reads its
            // state.
            Application.DoEvents();
        }

        private UCGraph Graph => Ui.Get<UCGraph>(form, "ucGraph");
        private UCTableTests Table => Ui.Get<UCTableTests>(form, "ucTableTests");
        private Chart Chart => Graph.GetChart();

        /// <summary>
        /// Detects, runs until every sensor holds 60 readings, plots them and stops.
        /// </summary>
        private void Record()
        {
            Press("btnDetect");
            Press("btnStart");
            // Waits until each sensor holds at least 60 readings.
            Ui.WaitFor(() => form.mSensorLogic.dSensors.Values.All(s => s.dPairVal.Count >= 60), "readings");
            // Calling the run timer's tick handler once draws the readings on the graph before the
            // run stops.
            Ui.Call(form, "timerRun_Tick", form, EventArgs.Empty);
            Press("btnStop");
            // Refresh and DoEvents lay the chart out, so that value-to-pixel conversions in later
            // steps are valid.
            Chart.Refresh();
            Application.DoEvents();
        }

        private void Save(string name, string comment)
        {
            names.Add(name);
            // The answer is registered before btnSave is pressed, because the dialog opens modally
            // from that press and would block otherwise.
            Ui.AnswerNext<SaveAnnotation>(d =>
            {
                Ui.SetText(d, "txtName", name);
                Ui.SetText(d, "txtComments", comment);
                // Read while the dialog still exists, for the first test to assert.
                commentsTakeReturn = ((TextBox)d.Controls.Find("txtComments", true).Single()).AcceptsReturn;
                d.DialogResult = DialogResult.OK;
            });
            Press("btnSave");
        }

        /// <summary>
        /// Makes a note at (400, 200) the way the graph's context menu makes one.
        /// </summary>
        private void MakeNote(string name)
        {
            // The right click sets the position that the menu item then uses for the note.
            Ui.Call(Chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 400, 200, 0));
            // Same order as in Save: the answer is registered first, then the click that opens the
            // dialog.
            Ui.AnswerNext<SaveAnnotation>(d => { Ui.SetText(d, "txtName", name); d.DialogResult = DialogResult.OK; });
            Ui.Click(Ui.Get<ToolStripMenuItem>(Graph, "annotationToolStripMenuItem"));
        }

        private void Search(bool bDate, DateTime from, DateTime to, bool bComments, string text)
        {
            // All five filter controls are set on every search, so no value carries over from a
            // previous one.
            Ui.Get<CheckBox>(form, "chkDate").Checked = bDate;
            Ui.Get<DateTimePicker>(form, "dtpFrom").Value = from;
            Ui.Get<DateTimePicker>(form, "dtpTo").Value = to;
            Ui.Get<CheckBox>(form, "chkComments").Checked = bComments;
            Ui.Get<TextBox>(form, "txtComments").Text = text;
            Press("btnSearch");
        }

        private void ClickCell(string testName, int column)
        {
            var grid = Ui.Get<DataGridView>(Table, "dataGridView1");
            // The row is found through the CTest stored in column 0's Tag, which works in whatever
            // order the table lists the tests.
            int row = grid.Rows.Cast<DataGridViewRow>().Single(r => (r.Cells[0].Tag as CTest)?.TestName == testName).Index;
            // The column picks the action: the tests use 0 to load, 6 to delete, 7 for PDF and 8
            // for CSV.
            Ui.Call(Table, "dataGridView1_CellContentClick", grid, new DataGridViewCellEventArgs(column, row));
            Application.DoEvents();
        }

        private void CloseNextMessage()
        {
            // Answers OK to the next MessageI dialog. The tests call this before both exports and
            // before loading a test whose files are gone.
            Ui.AnswerNext<MessageI>(d => d.DialogResult = DialogResult.OK);
        }

        [Fact]
        public void SaveWritesATestThatTheSearchFindsByNameDateAndComment()
        {
            Record();
            Save("window save", "pump check");
            Assert.True(commentsTakeReturn, "Return in the comments box starts a new line");

            // Dates are off and the text is empty, so every saved test is listed.
            Search(false, DateTime.Today, DateTime.Today, false, "");
            Assert.Contains(Table.tests, t => t.TestName == "window save");
            // Today's date with the comment filter in capitals: the comment "pump check" still
            // matches.
            Search(true, DateTime.Today, DateTime.Today, true, "PUMP");
            CTest found = Table.tests.Single(t => t.TestName == "window save");
            Assert.Equal(new[] { "pump check" }, found.TestComments);
            // A range ending yesterday excludes the test saved today.
            Search(true, DateTime.Today.AddDays(-3), DateTime.Today.AddDays(-1), false, "");
            Assert.DoesNotContain(Table.tests, t => t.TestName == "window save");
            // The comment filter alone, with text the comment does not contain.
            Search(false, DateTime.Today, DateTime.Today, true, "valve");
            Assert.DoesNotContain(Table.tests, t => t.TestName == "window save");
        }

        [Fact]
        public void AnEmptyNameIsRefusedAndNothingIsSaved()
        {
            Record();
            string refusal = null;
            // Registered before Save, so the refusal message that the empty name brings up is
            // captured and closed.
            Ui.AnswerNext<MessageI>(d => { refusal = Ui.Get<Label>(d, "lblMessage").Text; d.DialogResult = DialogResult.OK; });

            Save("", "no name");

            Assert.Equal("The test needs a name.", refusal);
            // The refused save leaves the live logic without a name.
            Assert.Null(form.mSensorLogic.TestName);
            Assert.False(File.Exists(Path.Combine(todayDir, "details.xml")));
        }

        [Fact]
        public void AZoomedSaveKeepsOnlyTheZoomedSpan()
        {
            Record();
            // Sensor 1's timestamps before saving, to compare with the count that was saved.
            var all = form.mSensorLogic.dSensors["Sensor 1"].dPairVal.Values.Select(v => v.dt).OrderBy(d => d).ToList();
            // The second quarter of the span that every sensor's readings cover.
            var sensors = form.mSensorLogic.dSensors.Values;
            // The latest first reading and the earliest last reading bound the span that every
            // sensor covers. If last − first is 800 ms, then from is first + 200 ms and to is
            // first + 400 ms.
            DateTime first = sensors.Max(s => s.dPairVal.Values.Min(v => v.dt)), last = sensors.Min(s => s.dPairVal.Values.Max(v => v.dt));
            DateTime from = first.AddTicks((last - first).Ticks / 4), to = first.AddTicks((last - first).Ticks / 2);
            // The zoom is set on the X axis in OADate values, the form in which the chart holds X.
            Chart.ChartAreas[0].AxisX.ScaleView.Zoom(from.ToOADate(), to.ToOADate());

            Save("zoomed", "part");

            CSensorLogic saved = ObjectSerialize.DeSerializeN(Path.Combine(todayDir, "zoomed", "test.dat"));
            foreach (CSensor s in saved.dSensors.Values)
            {
                Assert.NotEmpty(s.dPairVal);
                // The millisecond of slack on each side covers rounding in the OADate round trip.
                Assert.All(s.dPairVal.Values, v => Assert.InRange(v.dt, from.AddMilliseconds(-1), to.AddMilliseconds(1)));
            }
            // A quarter of the span should hold roughly a quarter of the readings, so a count
            // under half shows that the rest were dropped.
            Assert.True(saved.dSensors["Sensor 1"].dPairVal.Count < all.Count / 2);
        }

        [Fact]
        public void LoadBringsTheSensorsReadingsAndNotesBackOntoTheGraph()
        {
            Record();
            MakeNote("peak");
            // The graph keeps its own list of notes beside the chart's annotations; both are
            // checked again after loading.
            Assert.Equal("peak", Graph.Annotations.Single().name);
            Save("loaded", "again");
            CSensorLogic live = form.mSensorLogic;
            // Counted before loading, to compare with the points plotted afterwards.
            int readings = live.dSensors["Sensor 5"].dPairVal.Count;
            Press("btnDetect");
            Search(false, DateTime.Today, DateTime.Today, false, "");
            // Switched after saving, so the loaded readings are shown in psi although they were
            // recorded in bar.
            COptions.PressureUnits = "psi";

            ClickCell("loaded", 0);

            // Loading swaps in a new CSensorLogic rather than filling the live one.
            Assert.NotSame(live, form.mSensorLogic);
            Assert.True(Form_Dashboard.TestLoaded);
            Assert.Equal("loaded", form.mSensorLogic.TestName);
            Assert.Equal(12, Ui.Get<UCGraphSelection>(form, "ucGraphSelection").dUCSensors.Count);
            Assert.Equal(readings, Chart.Series["Sensor 5"].Points.Count);
            // The axis top is the 5 bar minimum, in psi as the points are.
            Assert.Equal(14.5038 * 5, Chart.ChartAreas[0].AxisY.Maximum, 6);
            Assert.Equal("peak", Graph.Annotations.Single().name);
            // The note is drawn as a RectangleAnnotation named after the note.
            Assert.Contains(Chart.Annotations, a => a.Name == "peak" && a is RectangleAnnotation);
            Assert.True(Ui.Get<Panel>(form, "pnlGraphs").Visible);
        }

        [Fact]
        public void ANoteDraggedInOneQuickMoveEndsWhereTheMouseEnds()
        {
            Record();
            MakeNote("moved");
            Chart.Refresh();
            RectangleAnnotation box = Chart.Annotations.OfType<RectangleAnnotation>().Single();
            Axis axisX = Chart.ChartAreas[0].AxisX, axisY = Chart.ChartAreas[0].AxisY;
            // The pixel position of the note's X and Y values.
            int left = (int)Math.Round(axisX.ValueToPixelPosition(box.X)), top = (int)Math.Round(axisY.ValueToPixelPosition(box.Y));
            // The note sits where the right-click was.
            Assert.InRange(left, 399, 401);

            // Grabs the note 5 px inside its position.
            Ui.Call(Chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, left + 5, top + 5, 0));
            // Two large jumps, together moving 250 px left and 40 px down, with no steps in
            // between.
            Ui.Call(Chart, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, left - 120, top + 25, 0));
            Ui.Call(Chart, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, left - 245, top + 45, 0));
            Ui.Call(Chart, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, left - 245, top + 45, 0));

            // The note keeps the grab offset. The mouse ends at left - 245 after grabbing at left
            // + 5, so X lands at left - 250; likewise top + 45 - 5 gives top + 40, with a pixel of
            // slack for rounding.
            Assert.InRange(axisX.ValueToPixelPosition(box.X), left - 251, left - 249);
            Assert.InRange(axisY.ValueToPixelPosition(box.Y), top + 39, top + 41);
            // The note stored in the graph's list follows the chart's box.
            Assert.Equal(box.X, Graph.Annotations.Single().X);
        }

        [Fact]
        public void DeleteRemovesTheFolderAndTheReloadedListLacksIt()
        {
            Record();
            // Two saves, so the check that the other test remains shows that only one folder is
            // removed.
            Save("to delete", "x");
            Save("to keep", "y");
            Search(false, DateTime.Today, DateTime.Today, false, "");

            // Confirms the FormDelete prompt that clicking column 6 opens.
            Ui.AnswerNext<FormDelete>(d => d.DialogResult = DialogResult.OK);
            ClickCell("to delete", 6);

            Assert.False(Directory.Exists(Path.Combine(todayDir, "to delete")));
            // Table.tests is reloaded after the delete.
            Assert.DoesNotContain(Table.tests, t => t.TestName == "to delete");
            Assert.Contains(Table.tests, t => t.TestName == "to keep");
        }

        [Fact]
        public void CsvExportHasOneRowPerReadingInTheChosenUnits()
        {
            Record();
            Save("csv", "c");
            Search(false, DateTime.Today, DateTime.Today, false, "");
            // psi is chosen after saving, so the export uses the units in force when it runs.
            COptions.PressureUnits = "psi";

            CloseNextMessage();
            ClickCell("csv", 8);

            // The CSV is written into the test's folder and named after the test.
            string[] lines = File.ReadAllLines(Path.Combine(todayDir, "csv", "csv.csv"));
            Assert.Equal("Sensor,Serial,Time,Pressure (psi),Temperature (ºC)", lines[0]);
            int readings = form.mSensorLogic.dSensors.Values.Sum(s => s.dPairVal.Count);
            // One header line plus one line for each reading of every sensor. The count comes from
            // the live logic, which holds the same readings as the saved test because nothing was
            // zoomed.
            Assert.Equal(readings + 1, lines.Length);
            CPairVal first = form.mSensorLogic.dSensors["Sensor 2"].dPairVal.Values.OrderBy(v => v.dt).First();
            // The expected start of Sensor 2's earliest row: name, serial, time to the
            // millisecond, then pressure in psi with two decimals in the invariant culture. The
            // temperature that follows is not compared.
            string row = "Sensor 2,Serial 2," + first.dt.ToString("yyyy-MM-dd HH:mm:ss.fff") + "," + (14.5038 * first.Val).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + ",";
            Assert.Contains(lines, l => l.StartsWith(row));
        }

        [Fact]
        public void PdfExportWritesTheTestsNameAndAPictureOfItsGraph()
        {
            Record();
            Save("pdf export", "p");
            Search(false, DateTime.Today, DateTime.Today, false, "");

            CloseNextMessage();
            ClickCell("pdf export", 7);

            // The PDF is written beside the test's files and named after the test.
            byte[] pdf = File.ReadAllBytes(Path.Combine(todayDir, "pdf export", "pdf export.pdf"));
            // ISO-8859-1 maps each byte to exactly one character, so the binary parts do not
            // disturb the text search.
            string text = Encoding.GetEncoding("ISO-8859-1").GetString(pdf);
            Assert.StartsWith("%PDF", text);
            Assert.Contains("/Subtype /Image", text);
            // The title is expected as a PDF hex string: FEFF, then the UTF-16 big-endian bytes,
            // so "p" becomes 0070.
            string title = string.Concat(Encoding.BigEndianUnicode.GetBytes("pdf export").Select(b => b.ToString("X2")));
            Assert.Contains("/Title <FEFF" + title + ">", text);
        }

        [Fact]
        public void AMissingTestFileLeavesTheLiveLogicInPlace()
        {
            Record();
            Save("vanishing", "v");
            Search(false, DateTime.Today, DateTime.Today, false, "");
            CSensorLogic live = form.mSensorLogic;
            // The folder is deleted after the search, so the table still lists a test whose files
            // are missing.
            Directory.Delete(Path.Combine(todayDir, "vanishing"), true);

            // Answers the message that the failed load brings up.
            CloseNextMessage();
            ClickCell("vanishing", 0);

            Assert.Same(live, form.mSensorLogic);
            Assert.False(Form_Dashboard.TestLoaded);
            // The twelve sensor entries from before the load remain.
            Assert.Equal(12, Ui.Get<UCGraphSelection>(form, "ucGraphSelection").dUCSensors.Count);
        }
    }
}

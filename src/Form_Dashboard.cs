using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataInterpreter;

namespace RenroZa
{
    /// <summary>
    /// The main window: a row of view buttons on the left, the run and graph tools on top, and
    /// one view at a time in the middle. One CSensorLogic drives the views; loading a saved test
    /// puts that test's logic in its place.
    /// </summary>
    public partial class Form_Dashboard : Form
    {
        #region Shared state
        /// <summary>
        /// True while the Y axis scales itself; the scale dialog on the graph changes it.
        /// </summary>
        public static bool AxisAuto = true;
        /// <summary>
        /// Point-to-point mode of the graph: the next left drag measures between two points.
        /// </summary>
        public static bool CalculationChannelMode = false;
        /// <summary>
        /// True while the graph shows a saved test instead of the live sensors.
        /// </summary>
        public static bool TestLoaded = false;
        /// <summary>
        /// True until sensors or a test are first shown.
        /// </summary>
        public static bool bFirst = true;
        public static bool bFirstAlarm = false;
        public static bool bRecording = false;
        public static bool bTimeZeroOnStartTest = false;
        /// <summary>
        /// The same setting as bTimeZeroOnStartTest.
        /// </summary>
        public static bool bTimeZero
        {
            get { return bTimeZeroOnStartTest; }
            set { bTimeZeroOnStartTest = value; }
        }
        public static bool bUsed = false;
        public static bool bZoomIn = false;
        public static bool bZoomOut = false;
        /// <summary>
        /// Zero offsets by sensor serial code.
        /// </summary>
        public static Dictionary<string, double> dCalibrationVals = new Dictionary<string, double>();
        public static DateTime? dtFirstAlarm = null;
        public static DateTime dtStartTest = DateTime.Now;
        /// <summary>
        /// 1 while paused: the sensors keep running but store nothing.
        /// </summary>
        public static int nPause = 0;
        /// <summary>
        /// 1 while the sensors run.
        /// </summary>
        public static int nRun = 0;
        public static CAllTriggered triggerTable = new CAllTriggered();
        public static CSensorConfig SensorConfig = new CSensorConfig();
        /// <summary>
        /// Set from sensor threads when an alarm is recorded; the window's timer shows the alarms
        /// and clears it.
        /// </summary>
        private static volatile bool bAlarmChanged = false;
        #endregion

        public CSensorLogic mSensorLogic = new CSensorLogic();

        public Form_Dashboard()
        {
            InitializeComponent();
            triggerTable = ObjectSerialize.DeSerialize(Application.StartupPath + "\\triggered.dat") as CAllTriggered ?? new CAllTriggered();
            SensorConfig = ObjectSerialize.DeSerialize(Application.StartupPath + "\\Preconf\\sensorconfig.dat") as CSensorConfig ?? new CSensorConfig();
            dtpFrom.Value = DateTime.Today.AddMonths(-1);
            dtpTo.Value = DateTime.Today;
            mSensorLogic.AssociateSensorsUC(ucGraphSelection, ucTableSensors, ucGraph, ucTableReadings, ucTableAlarms);
            ucGraph.LoadVal += new UCGraph.LoadValEventHandler(this.ucGraph_LoadVal);
            ucGraph.GetChart().DoubleClick += new EventHandler(this.chart_DoubleClick);
            ucTableTests.LoadTest += new UCTableTests.LoadTestEventHandler(this.ucTableTests_LoadTest);
            ShowView(ucTableReadings);
        }

        /// <summary>
        /// Called on a sensor thread when an alarm is recorded. It only marks that the alarms
        /// changed; the window refreshes its alarm list on its own thread.
        /// </summary>
        public static void SetAlarm()
        {
            bAlarmChanged = true;
        }

        private void ShowMessage(bool bInfo, string sTitle, string sText)
        {
            MessageI mI = new MessageI();
            mI.SetTitle(bInfo, sTitle);
            mI.SetLabel(sText);
            mI.ShowDialog();
        }

        #region Views
        /// <summary>
        /// Shows one view; a rename made in the Sensors view reaches the other views here.
        /// </summary>
        private void ShowView(Control view)
        {
            mSensorLogic.DoRename();
            foreach (Control c in pnlMain.Controls)
            {
                c.Visible = c == view;
            }
        }

        private void btnDashboard_Click(object sender, EventArgs e)
        {
            ShowView(ucTableReadings);
        }

        private void btnGraphs_Click(object sender, EventArgs e)
        {
            ShowView(pnlGraphs);
        }

        private void btnSensors_Click(object sender, EventArgs e)
        {
            ShowView(ucTableSensors);
        }

        private void btnAlarms_Click(object sender, EventArgs e)
        {
            ucTableAlarms.SetAlarms(mSensorLogic.dSensors.Values);
            ShowView(ucTableAlarms);
        }

        private void btnTests_Click(object sender, EventArgs e)
        {
            ShowView(pnlTests);
            SearchTests();
        }

        private void btnTriggers_Click(object sender, EventArgs e)
        {
            ShowView(pnlTriggers);
        }
        #endregion

        #region Sensors and run
        /// <summary>
        /// Finds the sensors again, gives each the settings saved for its serial code and shows
        /// them in every view.
        /// </summary>
        private void btnDetect_Click(object sender, EventArgs e)
        {
            if (nRun == 1)
                StopRun();
            mSensorLogic.ClearSensors(true);
            mSensorLogic.dSensors.Clear();
            mSensorLogic.DetectSensors(true);
            foreach (CSensor s in mSensorLogic.dSensors.Values)
            {
                CSensor saved;
                if (!SensorConfig.mSensorConfig.TryGetValue(s.SensorSerialCode, out saved))
                    continue;
                s.SensorNewName = saved.SensorNewName;
                s.mColor = saved.mColor;
                s.mTColor = saved.mTColor;
                s.bAlarm = saved.bAlarm;
                s.HighPressureAlarm = saved.HighPressureAlarm;
                if (saved.PressCalibrationVal != 0)
                    dCalibrationVals[s.SensorSerialCode] = saved.PressCalibrationVal;
                s.CreateCircle();
            }
            mSensorLogic.AssociateSensorsUC(ucGraphSelection, ucTableSensors, ucGraph, ucTableReadings, ucTableAlarms);
            mSensorLogic.RecoverBackupState();
            SetTriggers();
            TestLoaded = false;
            bFirst = false;
            ucGraph.SetName("");
        }

        /// <summary>
        /// One trigger panel per sensor, with the limits saved under its display name.
        /// </summary>
        private void SetTriggers()
        {
            foreach (Control c in flpTriggers.Controls.Cast<Control>().ToList())
                c.Dispose();
            foreach (CSensor s in mSensorLogic.dSensors.Values)
            {
                UCTriggerSensor uc = new UCTriggerSensor();
                string name = s.SensorNewName ?? s.SensorName;
                uc.SetSensor(s, triggerTable.lT.FirstOrDefault(x => x.SensorName == name));
                flpTriggers.Controls.Add(uc);
            }
        }

        private void btnStart_Click(object sender, EventArgs e)
        {
            if (nRun == 1)
                return;
            dtStartTest = DateTime.Now;
            mSensorLogic.SetStart();
            bFirstAlarm = false;
            bUsed = false;
            bRecording = false;
            dtFirstAlarm = null;
            TestLoaded = false;
            ucGraph.SetName("");
            ucGraph.ResetZoomX();
            mSensorLogic.RunTests();
            nRun = 1;
            timerRun.Start();
        }

        private void btnPause_Click(object sender, EventArgs e)
        {
            nPause = nPause == 0 ? 1 : 0;
            btnPause.Text = nPause == 0 ? "Pause" : "Resume";
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            if (nRun == 1)
                StopRun();
        }

        private void StopRun()
        {
            mSensorLogic.StopTests();
            mSensorLogic.SetStop();
            timerRun.Stop();
            nRun = 0;
            mSensorLogic.ResetAlarms();
        }

        /// <summary>
        /// Restarts the samples of a run; with no run, the sensors are not started behind Start.
        /// </summary>
        private void btnRestart_Click(object sender, EventArgs e)
        {
            if (nRun == 1)
                mSensorLogic.RestartSamples();
        }

        private void timerRun_Tick(object sender, EventArgs e)
        {
            mSensorLogic.CheckCheckedState(DateTime.Today);
            mSensorLogic.CheckAlarms();
            if (bAlarmChanged)
            {
                bAlarmChanged = false;
                ucTableAlarms.SetAlarms(mSensorLogic.dSensors.Values);
            }
        }

        private void Form_Dashboard_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (nRun == 1)
                StopRun();
        }
        #endregion

        #region Graph tools
        private void btnPan_Click(object sender, EventArgs e)
        {
            ucGraph.SetPan();
        }

        private void btnResetZoom_Click(object sender, EventArgs e)
        {
            ucGraph.ResetZoomExtended();
        }

        private void chkHideTemp_CheckedChanged(object sender, EventArgs e)
        {
            ucGraph.HideTemperature(chkHideTemp.Checked);
        }

        private void chkTimeZero_CheckedChanged(object sender, EventArgs e)
        {
            bTimeZeroOnStartTest = chkTimeZero.Checked;
        }

        private void chart_DoubleClick(object sender, EventArgs e)
        {
            ucGraph.CheckAnnotationSelected();
        }

        private void ucGraph_LoadVal(object sender, LoadValEventArgs e)
        {
            ucTableSensors.UpdateLabels();
            ucGraphSelection.UpdateLabels();
            ucTableReadings.UpdateLabels();
        }
        #endregion

        #region Triggers
        private void btnSaveTriggers_Click(object sender, EventArgs e)
        {
            try
            {
                triggerTable.lT = flpTriggers.Controls.OfType<UCTriggerSensor>().Select(x => x.GetTriggered()).ToList();
            }
            catch (FormatException)
            {
                ShowMessage(false, "Triggers", "Every limit must be a number.");
                return;
            }
            ObjectSerialize.SerializeTrigger(triggerTable);
        }
        #endregion

        #region Saved tests
        /// <summary>
        /// Asks the test's name and comments, stops the run and saves the kept span: the
        /// triggered recording, else the zoomed part of the graph, else everything.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveAnnotation sa = new SaveAnnotation();
            sa.Text = "Save Test";
            sa.SetComments(new List<string>());
            if (sa.ShowDialog() != DialogResult.OK)
                return;
            string name = sa.GetName();
            if (name == "")
            {
                ShowMessage(false, "Save Test", "The test needs a name.");
                return;
            }
            if (nRun == 1)
                StopRun();
            mSensorLogic.SetTestName(name, sa.GetComments());
            mSensorLogic.SetAnnotations();
            var view = ucGraph.GetChart().ChartAreas[0].AxisX.ScaleView;
            if (bRecording && dtFirstAlarm != null)
                mSensorLogic.Filter(ToGraphX((DateTime)dtFirstAlarm), ToGraphX(mSensorLogic.StopTime));
            else if (view.IsZoomed)
                mSensorLogic.Filter(view.ViewMinimum, view.ViewMaximum);
            else
                mSensorLogic.Filter(0, 0);
            if (mSensorLogic.SerializeN() == null)
                ShowMessage(false, "Save Test", "The test could not be saved.");
            SearchTests();
        }

        /// <summary>
        /// A time as the graph plots it: shifted to today's midnight plus the time since the start
        /// when time zero is on.
        /// </summary>
        private static double ToGraphX(DateTime dt)
        {
            return (bTimeZeroOnStartTest ? DateTime.Today.Add(dt - dtStartTest) : dt).ToOADate();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            SearchTests();
        }

        private void chkDate_CheckedChanged(object sender, EventArgs e)
        {
            SearchTests();
        }

        private void chkComments_CheckedChanged(object sender, EventArgs e)
        {
            SearchTests();
        }

        private void SearchTests()
        {
            ucTableTests.LoadTests(chkDate.Checked, chkComments.Checked, dtpFrom.Value, dtpTo.Value, txtComments.Text);
        }

        private void ucTableTests_LoadTest(object sender, LoadTestEventArgs e)
        {
            if (e.bReload)
            {
                SearchTests();
                return;
            }
            CSensorLogic test;
            try
            {
                test = ObjectSerialize.DeSerializeN(e.file);
            }
            catch (Exception)
            {
                ShowMessage(false, "Tests", "The test could not be read.");
                return;
            }
            if (e.bExportCSV || e.bExportPDF)
            {
                string folder = System.IO.Path.GetDirectoryName(e.file);
                string path = e.bExportCSV ? TestExport.ExportCsv(test, folder) : TestExport.ExportPdf(test, folder);
                ShowMessage(true, "Export", "Saved to " + path);
                return;
            }
            LoadTest(test);
        }

        /// <summary>
        /// Shows a saved test: its logic takes the live one's place in every view.
        /// </summary>
        private void LoadTest(CSensorLogic test)
        {
            if (nRun == 1)
                StopRun();
            mSensorLogic.ClearSensors(false);
            mSensorLogic = test;
            foreach (CSensor s in test.dSensors.Values)
                s.mSensorLogic = test;
            test.dBackUpSensors = new Dictionary<string, CSensor>();
            TestLoaded = true;
            bFirst = false;
            test.AssociateSensorsUC(ucGraphSelection, ucTableSensors, ucGraph, ucTableReadings, ucTableAlarms);
            ucTableAlarms.SetAlarms(test.dSensors.Values);
            SetTriggers();
            ucGraph.LoadTests(test.Annotations);
            ucGraph.SetName(test.TestName);
            ShowView(pnlGraphs);
        }
        #endregion
    }
}

/*
 * Holds the sensors of one test, keyed by name, and connects them to the graph and table user
 * controls that show their readings and alarms. DetectSensors fills dSensors, either by probing
 * serial ports or, in test mode, with twelve simulated sensors. AssociateSensorsUC then passes
 * that dictionary to the controls. RunTests, StopTests and RestartSamples start and stop every
 * sensor. CheckCheckedState takes a reference time, pushes each sensor's new readings into the
 * chart and slides the time axis, and Filter cuts stored readings and alarms down to a time
 * window. Sensor reading dictionaries are read and rewritten only under CSensor._lockerSensor, and
 * all methods but DoRename expect AssociateSensorsUC to have run first.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;
using ZeroFormatter;

namespace RenroZa
{
    /// <summary>
    /// Marked for binary serialization. The auto-properties and dSensors are saved, while every
    /// [NonSerialized] field (ports, thread, controls, backup, stopwatch) is skipped. Field
    /// initializers don't run when such an object is deserialized, so those fields come back null,
    /// which is why RunTests and StopTests recreate stopWatch and ClearSensors recreates
    /// dBackUpSensors when they are null.
    /// </summary>
    [Serializable]
    public class CSensorLogic
    {
        /// <summary>
        /// Set by SetStart; Filter uses it as the origin when it maps a time-zero axis range back
        /// to real timestamps.
        /// </summary>
        public DateTime StartTime { get; set; }
        public List<string> sensorNames { get; set; }
        public DateTime StopTime { get; set; }
        /// <summary>
        /// Whole seconds only. SetStop truncates the elapsed time, and Filter overwrites the value
        /// with the length of the filtered window.
        /// </summary>
        public long DurationSeconds { get; set; }
        public string TestName { get; set; }
        /// <summary>
        /// Rebuilt by SetAnnotations from the graph. Filter enumerates it without a null check, so
        /// it must be set before Filter runs.
        /// </summary>
        public List<CAnnotation> Annotations { get; set; }
        public List<string> TestComments { get; set; }
        public CTest mTest { get; set; }
        public DateTime? dtFirstAlarm { get; set; }

        /// <summary>
        /// Keyed by SensorName. The controls' dUCSensors dictionaries are indexed with the same
        /// names, so a sensor without a matching control entry makes those lookups throw. Most of
        /// those lookups sit inside empty catch blocks.
        /// </summary>
        public Dictionary<string, CSensor> dSensors = new Dictionary<string, CSensor>();
        [NonSerialized]
        public Dictionary<string, CSensor> dBackUpSensors = new Dictionary<string, CSensor>(); 
        [NonSerialized]
        private Dictionary<string, SerialPort> dPorts = new Dictionary<string, SerialPort>();
        [NonSerialized]
        Thread t;
        /// <summary>
        /// Port names found by the last DetectSensors call in serial mode.
        /// </summary>
        [NonSerialized]
        List<string> lPorts;

        /// <summary>
        /// These control references stay null until AssociateSensorsUC sets them, and every method
        /// below except DoRename dereferences them without checking.
        /// </summary>
        [NonSerialized]
        public UCGraph ucGraph;
        [NonSerialized]
        public UCTableAlarms ucTableAlarms;
        [NonSerialized]
        public UCGraphSelection ucGraphSelection;
        [NonSerialized]
        public UCTableSensors ucTableSensors;
        [NonSerialized]
        public UCTableReadings ucTableReadings;

        // CONSTRUCTOR
        public CSensorLogic()
        {
        }

        /// <summary>
        /// Started by RunTests and stopped by StopTests. Start resumes without a reset, so the
        /// elapsed time adds up across runs.
        /// </summary>
        [NonSerialized]
        private Stopwatch stopWatch = new Stopwatch();
        /// <summary>
        /// Holds the stopwatch reading taken when RunTests starts.
        /// </summary>
        [NonSerialized]
        private long periodEllapsed = 0;
        /// <summary>
        /// Builds dSensors from the serial ports when COptions.bTest is false, and from twelve
        /// fixed simulated sensors when it is true. Entries are assigned by name and the dictionary
        /// is not cleared first, so entries whose names are not produced again are left in place.
        /// Each new sensor's Enabled comes from a backup sensor with the same name, and is true
        /// when there is none.
        /// </summary>
        public List<string> DetectSensors(bool bShowNumber)
        {
            // Filled only in the serial branch, and only for ports whose SerialPort reports
            // IsOpen. The test branch returns it empty.
            var lsensors = new List<string>();

            if (!COptions.bTest)
            {
                lPorts = SerialPort.GetPortNames().ToList();

                // Next number to hand out. It is decremented when a port yields no sensor, so
                // detected sensors get names without gaps. For example, with COM3 silent and COM4
                // answering, COM4 becomes "Sensor 1".
                int n = 1;
                foreach (string aPort in lPorts)
                {
                    // The SerialPort object is disposed as soon as its IsOpen check is done; the
                    // sensor created below gets the port name, not this object.
                    using (SerialPort p = new SerialPort(aPort))
                    {
                        if (p.IsOpen)
                        {
                            lsensors.Add(aPort);
                        }
                    }

                    string sensorName = "Sensor " + n.ToString();
                    CSensor s = new CSensor(
                        this,
                        dBackUpSensors.ContainsKey(sensorName) ? dBackUpSensors[sensorName].Enabled : true,
                        true,
                        sensorName,
                        aPort,
                        n++,
                        0.0,
                        COptions.PressureUnits,
                        COptions.TemperatureUnits,
                        "");

                    // Stored before probing so that ReadSerial runs on the dictionary entry; a
                    // failed probe removes it again.
                    dSensors[s.SensorName] = s;


                    // A successful read marks the port as holding a sensor, and only then is the
                    // sensor's range read.
                    bool bDetectedSensor = dSensors[s.SensorName].ReadSerial();
                    if (bDetectedSensor)
                    {
                        // Read range
                        dSensors[s.SensorName].ReadRange();
                    }
                    else
                    {
                        dSensors.Remove(s.SensorName);
                        n--;
                    }

                }

                // With bShowNumber the count is always shown; without it a dialog appears only
                // when no sensor was found.
                if (bShowNumber)
                {
                    MessageI mI = new MessageI();
                    mI.SetTitle(true, "Notice");
                    mI.SetLabel("Found " + dSensors.Count + " sensors!");
                    mI.ShowDialog();
                }else
                {
                    if(dSensors.Count == 0)
                    {
                        MessageI mI = new MessageI();
                        mI.SetTitle(true, "Notice");
                        mI.SetLabel("Found " + dSensors.Count + " sensors!");
                        mI.ShowDialog();
                    }
                }
            }

            else
            {
                // Test mode creates Sensor 1 to Sensor 12 on COM1 to COM12, each with serial code
                // "Serial n", and does no serial I/O.
                int n = 1;
                CSensor s1 = new CSensor(this,
                                dBackUpSensors.ContainsKey("Sensor " + n.ToString()) ? dBackUpSensors["Sensor " + n.ToString()].Enabled : true,
                                true,
                                "Sensor " + n.ToString(),
                                "COM" + n.ToString(),
                                n,
                                0.0,
                                COptions.PressureUnits,
                                COptions.TemperatureUnits,
                                "Serial " + n.ToString());
                n++;
                CSensor s2 = new CSensor(this,
                                dBackUpSensors.ContainsKey("Sensor " + n.ToString()) ? dBackUpSensors["Sensor " + n.ToString()].Enabled : true,
                                true,
                                "Sensor " + n.ToString(),
                                "COM" + n.ToString(),
                                n,
                                0.0,
                                COptions.PressureUnits,
                                COptions.TemperatureUnits,
                                "Serial " + n.ToString());
                n++;
                CSensor s3 = new CSensor(this,
                                dBackUpSensors.ContainsKey("Sensor " + n.ToString()) ? dBackUpSensors["Sensor " + n.ToString()].Enabled : true,
                                true,
                                "Sensor " + n.ToString(),
                                "COM" + n.ToString(),
                                n,
                                0.0,
                                COptions.PressureUnits,
                                COptions.TemperatureUnits,
                                "Serial " + n.ToString());
                n++;
                CSensor s4 = new CSensor(this,
                                dBackUpSensors.ContainsKey("Sensor " + n.ToString()) ? dBackUpSensors["Sensor " + n.ToString()].Enabled : true,
                                true,
                                "Sensor " + n.ToString(),
                                "COM" + n.ToString(),
                                n,
                                0.0,
                                COptions.PressureUnits,
                                COptions.TemperatureUnits,
                                "Serial " + n.ToString());
                n++;
                CSensor s5 = new CSensor(this,
                                dBackUpSensors.ContainsKey("Sensor " + n.ToString()) ? dBackUpSensors["Sensor " + n.ToString()].Enabled : true,
                                true,
                                "Sensor " + n.ToString(),
                                "COM" + n.ToString(),
                                n,
                                0.0,
                                COptions.PressureUnits,
                                COptions.TemperatureUnits,
                                "Serial " + n.ToString());
                n++;
                CSensor s6 = new CSensor(this,
                                dBackUpSensors.ContainsKey("Sensor " + n.ToString()) ? dBackUpSensors["Sensor " + n.ToString()].Enabled : true,
                                true,
                                "Sensor " + n.ToString(),
                                "COM" + n.ToString(),
                                n,
                                0.0,
                                COptions.PressureUnits,
                                COptions.TemperatureUnits,
                                "Serial " + n.ToString());
                n++;
                CSensor s7 = new CSensor(this,
                                dBackUpSensors.ContainsKey("Sensor " + n.ToString()) ? dBackUpSensors["Sensor " + n.ToString()].Enabled : true,
                                true,
                                "Sensor " + n.ToString(),
                                "COM" + n.ToString(),
                                n,
                                0.0,
                                COptions.PressureUnits,
                                COptions.TemperatureUnits,
                                "Serial " + n.ToString());
                n++;
                CSensor s8 = new CSensor(this,
                                dBackUpSensors.ContainsKey("Sensor " + n.ToString()) ? dBackUpSensors["Sensor " + n.ToString()].Enabled : true,
                                true,
                                "Sensor " + n.ToString(),
                                "COM" + n.ToString(),
                                n,
                                0.0,
                                COptions.PressureUnits,
                                COptions.TemperatureUnits,
                                "Serial " + n.ToString());
                n++;
                CSensor s9 = new CSensor(this,
                                dBackUpSensors.ContainsKey("Sensor " + n.ToString()) ? dBackUpSensors["Sensor " + n.ToString()].Enabled : true,
                                true,
                                "Sensor " + n.ToString(),
                                "COM" + n.ToString(),
                                n,
                                0.0,
                                COptions.PressureUnits,
                                COptions.TemperatureUnits,
                                "Serial " + n.ToString());
                n++;
                CSensor s10 = new CSensor(this,
                                dBackUpSensors.ContainsKey("Sensor " + n.ToString()) ? dBackUpSensors["Sensor " + n.ToString()].Enabled : true,
                                true,
                                "Sensor " + n.ToString(),
                                "COM" + n.ToString(),
                                n,
                                0.0,
                                COptions.PressureUnits,
                                COptions.TemperatureUnits,
                                "Serial " + n.ToString());
                n++;
                CSensor s11 = new CSensor(this,
                                dBackUpSensors.ContainsKey("Sensor " + n.ToString()) ? dBackUpSensors["Sensor " + n.ToString()].Enabled : true,
                                true,
                                "Sensor " + n.ToString(),
                                "COM" + n.ToString(),
                                n,
                                0.0,
                                COptions.PressureUnits,
                                COptions.TemperatureUnits,
                                "Serial " + n.ToString());
                n++;
                CSensor s12 = new CSensor(this,
                                dBackUpSensors.ContainsKey("Sensor " + n.ToString()) ? dBackUpSensors["Sensor " + n.ToString()].Enabled : true,
                                true,
                                "Sensor " + n.ToString(),
                                "COM" + n.ToString(),
                                n,
                                0.0,
                                COptions.PressureUnits,
                                COptions.TemperatureUnits,
                                "Serial " + n.ToString());
                n++;

                // Assigned by name, so a second call replaces the same twelve entries instead of
                // adding new ones.
                dSensors[s1.SensorName] = s1;
                dSensors[s2.SensorName] = s2;
                dSensors[s3.SensorName] = s3;
                dSensors[s4.SensorName] = s4;
                dSensors[s5.SensorName] = s5;
                dSensors[s6.SensorName] = s6;
                dSensors[s7.SensorName] = s7;
                dSensors[s8.SensorName] = s8;
                dSensors[s9.SensorName] = s9;
                dSensors[s10.SensorName] = s10;
                dSensors[s11.SensorName] = s11;
                dSensors[s12.SensorName] = s12;
            }
            return lsensors;
        }

        /// <summary>
        /// Lets the selection and readings controls apply pending renames, then clears every
        /// sensor's bRenamed flag so the same rename is not applied again. It does nothing until
        /// AssociateSensorsUC has set ucGraphSelection.
        /// </summary>
        public void DoRename()
        {
            if (ucGraphSelection == null)
                return;
            ucGraphSelection.DoRename();
            ucTableReadings.DoRename();
            foreach (CSensor s in dSensors.Values)
            {
                s.bRenamed = false;
            }
        }
        /// <summary>
        /// Stores the five controls and hands each of them the shared sensor dictionary. It must
        /// run after DetectSensors, because the LoadCheck handler is attached only to sensor rows
        /// that exist in ucTableSensors at this point; rows created later get no handler from here.
        /// </summary>
        public void AssociateSensorsUC(UCGraphSelection sel, UCTableSensors r, UCGraph g, UCTableReadings tr, UCTableAlarms ta)
        {
            this.ucGraph = g;
            this.ucGraphSelection = sel;
            this.ucTableSensors = r;
            this.ucTableReadings = tr;
            this.ucTableAlarms = ta;

            //view logic
            ucGraphSelection.SetSensorLogic(this);
            
            //register to delegates
            ucGraph.SetSensors(this.dSensors);
            ucGraphSelection.SetSensors(this.dSensors);
            ucTableSensors.SetSensors(this.dSensors);
            ucTableReadings.SetSensors(this.dSensors);
            foreach (UCTableSensorsensor uc in ucTableSensors.dUCSensors.Values)
            {
                uc.LoadCheck += uc_LoadCheck;
            }
        }

        /// <summary>
        /// Mirrors an enable change from a sensor-table row onto the checkbox with the same name in
        /// the graph selection. A name with no selection entry throws, and the empty catch drops
        /// it.
        /// </summary>
        private void uc_LoadCheck(object sender, LoadCheckEventArgs e)
        {
            try
            {
                ucGraphSelection.dUCSensors[e.SensorName].SetCheck(e.Enabled);
            }catch
            { }
        }

        /// <summary>
        /// Restores the user's per-sensor settings after a new detection. Sensors are copied back
        /// only when the backup and the current set have the same count; with any other count only
        /// the selection control's own recovery runs. For each name found in both, it copies the
        /// new name, enabled flag and both colours, rebuilds the circle, and refreshes the check
        /// state and image on every control.
        /// </summary>
        public void RecoverBackupState()
        {
            ucGraphSelection.RecoverBackupState();
            if(this.dBackUpSensors.Count == this.dSensors.Count)
            {
                foreach (CSensor s in dBackUpSensors.Values)
                {
                    if (dSensors.ContainsKey(s.SensorName))
                    {
                        dSensors[s.SensorName].SensorNewName = s.SensorNewName;
                        dSensors[s.SensorName].Enabled = s.Enabled;
                        dSensors[s.SensorName].mColor = s.mColor;
                        dSensors[s.SensorName].mTColor = s.mTColor;
                        dSensors[s.SensorName].CreateCircle();
                        this.ucGraphSelection.dUCSensors[s.SensorName].SetCheck(s.Enabled);
                        this.ucTableSensors.dUCSensors[s.SensorName].CheckImageName();
                        this.ucGraphSelection.dUCSensors[s.SensorName].CheckImageName();
                        this.ucTableReadings.dUCSensors[s.SensorName].CheckImageName();
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the image shown for one sensor on the three table controls. A missing entry
        /// stops the remaining refreshes silently.
        /// </summary>
        public void CheckImages(CSensor s)
        {
            try
            {
                ucTableSensors.dUCSensors[s.SensorName].CheckImageName();
                ucGraphSelection.dUCSensors[s.SensorName].CheckImageName();
                ucTableReadings.dUCSensors[s.SensorName].CheckImageName();
            }
            catch
            { }
        }

        /// <summary>
        /// Replaces the backup with a fresh dictionary holding the current sensors under their
        /// names.
        /// </summary>
        public void KeepBackSensors()
        {
            this.dBackUpSensors = new Dictionary<string, CSensor>();
            foreach (CSensor s in this.dSensors.Values)
            {
                this.dBackUpSensors[s.SensorName] = s;
            }
        }

        /// <summary>
        /// With bKeepBack the current sensors are snapshotted before the controls are cleared, so a
        /// following DetectSensors can restore Enabled from them. Without it, any earlier backup is
        /// kept, or an empty one is created if it is null, as it is after deserialization.
        /// </summary>
        public void ClearSensors(bool bKeepBack)
        {
            if(bKeepBack)
                this.KeepBackSensors();
            else
            {
                if(this.dBackUpSensors == null)
                {
                    dBackUpSensors = new Dictionary<string, CSensor>();
                }
            }
            
            ucTableReadings.ClearSensors();
            ucTableSensors.ClearSensors();
            ucGraphSelection.ClearSensors();
            ucTableAlarms.Clear();
        }

        /// <summary>
        /// Starts timing, rebinds the graph to dSensors, and starts every sensor. Each sensor first
        /// gets its pressure calibration value when Form_Dashboard.dCalibrationVals has an entry
        /// for its serial code.
        /// </summary>
        public void RunTests()
        {
            if (stopWatch == null)
            {
                stopWatch = new Stopwatch();
            }

            this.stopWatch.Start();
            this.periodEllapsed = stopWatch.ElapsedMilliseconds;

            ucGraph.SetSensors(this.dSensors);
            // Processes pending window messages so the graph can update before the sensors start.
            Application.DoEvents();
            foreach (string key in this.dSensors.Keys)
            {
                if(Form_Dashboard.dCalibrationVals.ContainsKey(dSensors[key].SensorSerialCode))
                    this.dSensors[key].PressCalibrationVal = Form_Dashboard.dCalibrationVals[dSensors[key].SensorSerialCode];
                this.dSensors[key].RunTests();
            }
        }

        /// <summary>
        /// Stops every sensor, wipes its stored readings, restarts it, and resets the X axis to a
        /// fresh window. Chart updates are suspended while this happens and resumed at the end. Any
        /// exception is swallowed, and in that case the axis is left as it was.
        /// </summary>
        public void RestartSamples()
        {
            DateTime start = new DateTime();
            // Midnight of today. In time-zero mode this, not the last reading, becomes the new
            // axis start, and Filter treats an axis minimum at midnight as that mode.
            start = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

            try
            {
                CPairVal pair = null;

                DateTime? last = new DateTime();
                last = null;
                foreach (Series s in this.ucGraph.GetChart().Series)
                {
                    s.Points.SuspendUpdates();
                }
                // The chart is cleared before the sensors stop and again after, so points added
                // while they were stopping are also removed.
                ucGraph.ClearChart(true);

                foreach (string key in this.dSensors.Keys)
                {
                    this.dSensors[key].StopTests();
                }

                ucGraph.ClearChart(true);

                foreach (string key in this.dSensors.Keys)
                {
                    lock (CSensor._lockerSensor)
                    {
                        // The new axis start is taken from the last reading of the last sensor in
                        // the dictionary. It is read before that sensor's data is cleared. If that
                        // sensor has no readings, there is no start and the chart scales itself.
                        pair = dSensors.Values.LastOrDefault().dPairVal.LastOrDefault().Value;
                        last = (Form_Dashboard.bTimeZeroOnStartTest ? start : pair?.dt);

                        this.dSensors[key].dPairVal.Clear();
                        this.dSensors[key].dPairVal = new Dictionary<int, CPairVal>();
                    }
                    // Each sensor restarts right after its own readings are cleared, still inside
                    // the same loop pass.
                    this.dSensors[key].RunTests();
                }

                foreach (Series s in this.ucGraph.GetChart().Series)
                {
                    s.Points.ResumeUpdates();
                }

                // NaN on both limits lets the chart scale the X axis itself, which happens when no
                // start time was found.
                double newMax = double.NaN;
                if (last == null)
                    newMax = double.NaN;
                else
                    newMax = last.GetValueOrDefault().ToOADate();

                ucGraph.GetChart().ChartAreas[0].AxisX.Minimum = (last==null?double.NaN: last.GetValueOrDefault().ToOADate());
                if (double.IsNaN(newMax))
                {
                    ucGraph.GetChart().ChartAreas[0].AxisX.Maximum = double.NaN;
                }
                else
                {
                    // The window spans Secs2Reload plus OffsetSecs2Reload seconds from the new
                    // minimum. For example, with values 60 and 10, a start at 12:00:00 gives a
                    // maximum of 12:01:10.
                    ucGraph.GetChart().ChartAreas[0].AxisX.Maximum = DateTime.FromOADate(ucGraph.GetChart().ChartAreas[0].AxisX.Minimum).AddSeconds(UCGraph.Secs2Reload + UCGraph.OffsetSecs2Reload).ToOADate();
                }
            }catch
            { }
        }

        public void TrimSensorVals(DateTime dt)
        {
        }

        /// <summary>
        /// Takes a reference time dtNow that, in time-zero mode, stands for the test start on the
        /// axis. It first copies a pending select-all or deselect-all from the selection control
        /// onto every sensor row. Then, on the graph's thread and only while the X axis is not
        /// zoomed, it moves the axis window, applies per-sensor visibility changes, appends new
        /// readings and refreshes labels. While the axis is zoomed nothing is appended, and the
        /// read counters stay where they are, so the held-back readings are added once the zoom
        /// ends.
        /// </summary>
        public void CheckCheckedState(DateTime dtNow)
        {
            try
            {
                if (ucGraphSelection.bChanged)
                {
                    // The bulk check runs on the selection control's thread because it changes its
                    // child controls. The bChanged flag is reset after that work finishes.
                    ucGraphSelection.Invoke((Action)(() =>
                    {
                        foreach (UCGraphSelectionSensor uc in ucGraphSelection.dUCSensors.Values)
                        {
                            uc.SetCheck(this.ucGraphSelection.bSelected);
                        }
                    }));
                    ucGraphSelection.bChanged = false;
                }
            }
            catch
            { }


            ucGraph.Invoke((Action)(() =>
            { 
                Chart ch = ucGraph.GetChart();

                if (!ch.ChartAreas[0].AxisX.ScaleView.IsZoomed)
                {
                    foreach (Series s in ch.Series)
                    {
                        s.Points.SuspendUpdates();
                    }

                    try
                    {
                        // The window is derived from the first sensor only, and only when it has
                        // at least one reading.
                        if (dSensors.Values.FirstOrDefault() != null && dSensors.Values.FirstOrDefault().dPairVal.Any())
                        {
                            DateTime min2, newMax;
                            if (!Form_Dashboard.bRecording)
                            {
                                lock (CSensor._lockerSensor)
                                {
                                    // The first and last readings of the first sensor. In
                                    // time-zero mode each time is moved so that dtStartTest lands
                                    // on dtNow. For example, a reading 30 s after dtStartTest is
                                    // plotted at dtNow plus 30 s.
                                    min2 = (Form_Dashboard.bTimeZeroOnStartTest ? dtNow.Add(dSensors.Values.FirstOrDefault().dPairVal.FirstOrDefault().Value.dt - Form_Dashboard.dtStartTest) : dSensors.Values.FirstOrDefault().dPairVal.FirstOrDefault().Value.dt);
                                    newMax = (Form_Dashboard.bTimeZeroOnStartTest ? dtNow.Add(dSensors.Values.FirstOrDefault().dPairVal.LastOrDefault().Value.dt - Form_Dashboard.dtStartTest) : dSensors.Values.FirstOrDefault().dPairVal.LastOrDefault().Value.dt);
                                    // Once the data spans more than Secs2Reload seconds, the
                                    // window's left edge follows the newest reading at newMax
                                    // minus Secs2Reload. In time-zero mode that edge never moves
                                    // left of dtNow.
                                    if (newMax.Subtract(min2).TotalSeconds > UCGraph.Secs2Reload && !ch.ChartAreas[0].AxisX.ScaleView.IsZoomed)
                                    {
                                        ch.ChartAreas[0].AxisX.Minimum = (Form_Dashboard.bTimeZeroOnStartTest ? Math.Max(dtNow.ToOADate(), newMax.Subtract(new TimeSpan(0, 0, UCGraph.Secs2Reload)).ToOADate()) : newMax.Subtract(new TimeSpan(0, 0, UCGraph.Secs2Reload)).ToOADate());
                                    }
                                    // The maximum is set only after a real minimum exists. Before
                                    // the data reaches the start plus Secs2Reload plus
                                    // OffsetSecs2Reload, it stays fixed at that point, so the
                                    // window does not shrink. After that it is the minimum plus
                                    // Secs2Reload.
                                    if (ch.ChartAreas[0].AxisX.Minimum != 0.0 && !double.IsNaN(ch.ChartAreas[0].AxisX.Minimum))
                                    {
                                        ch.ChartAreas[0].AxisX.Maximum = (!Form_Dashboard.bTimeZeroOnStartTest ? (newMax > Form_Dashboard.dtStartTest.AddSeconds(UCGraph.Secs2Reload + UCGraph.OffsetSecs2Reload) ? DateTime.FromOADate(ch.ChartAreas[0].AxisX.Minimum).AddSeconds(UCGraph.Secs2Reload).ToOADate() : Form_Dashboard.dtStartTest.AddSeconds(UCGraph.Secs2Reload + UCGraph.OffsetSecs2Reload).ToOADate()) : ((newMax - dtNow).TotalSeconds > UCGraph.Secs2Reload + UCGraph.OffsetSecs2Reload ? DateTime.FromOADate(ch.ChartAreas[0].AxisX.Minimum).AddSeconds(UCGraph.Secs2Reload).ToOADate() : dtNow.AddSeconds(UCGraph.Secs2Reload + UCGraph.OffsetSecs2Reload).ToOADate()));
                                    }
                                }
                            }
                            // Updated axis values by recording
                            if (Form_Dashboard.bRecording)
                            {
                                lock (CSensor._lockerSensor)
                                {
                                    min2 = (Form_Dashboard.bTimeZeroOnStartTest ? dtNow.Add(dSensors.Values.FirstOrDefault().dPairVal.FirstOrDefault().Value.dt - Form_Dashboard.dtStartTest) : dSensors.Values.FirstOrDefault().dPairVal.FirstOrDefault().Value.dt);
                                    newMax = (Form_Dashboard.bTimeZeroOnStartTest ? dtNow.Add(dSensors.Values.FirstOrDefault().dPairVal.LastOrDefault().Value.dt - Form_Dashboard.dtStartTest) : dSensors.Values.FirstOrDefault().dPairVal.LastOrDefault().Value.dt);
                                    if (newMax.Subtract(min2).TotalSeconds > UCGraph.Secs2Reload && !ch.ChartAreas[0].AxisX.ScaleView.IsZoomed)
                                    {
                                        ch.ChartAreas[0].AxisX.Minimum = (Form_Dashboard.bTimeZeroOnStartTest ? Math.Max(dtNow.ToOADate(), newMax.Subtract(new TimeSpan(0, 0, UCGraph.Secs2Reload)).ToOADate()) : newMax.Subtract(new TimeSpan(0, 0, UCGraph.Secs2Reload)).ToOADate());
                                    }
                                    if (ch.ChartAreas[0].AxisX.Minimum != 0.0 && !double.IsNaN(ch.ChartAreas[0].AxisX.Minimum))
                                    {
                                        ch.ChartAreas[0].AxisX.Maximum = (!Form_Dashboard.bTimeZeroOnStartTest ? (newMax > Form_Dashboard.dtStartTest.AddSeconds(UCGraph.Secs2Reload + UCGraph.OffsetSecs2Reload) ? DateTime.FromOADate(ch.ChartAreas[0].AxisX.Minimum).AddSeconds(UCGraph.Secs2Reload).ToOADate() : Form_Dashboard.dtStartTest.AddSeconds(UCGraph.Secs2Reload + UCGraph.OffsetSecs2Reload).ToOADate()) : ((newMax - dtNow).TotalSeconds > UCGraph.Secs2Reload + UCGraph.OffsetSecs2Reload ? DateTime.FromOADate(ch.ChartAreas[0].AxisX.Minimum).AddSeconds(UCGraph.Secs2Reload).ToOADate() : dtNow.AddSeconds(UCGraph.Secs2Reload + UCGraph.OffsetSecs2Reload).ToOADate()));
                                        ch.ChartAreas[0].AxisX.MajorGrid.IntervalOffsetType = DateTimeIntervalType.Number;
                                        ch.ChartAreas[0].AxisX.MajorGrid.IntervalType = DateTimeIntervalType.Number;
                                        // The axis uses OLE Automation dates, so the span is in
                                        // days and each grid interval is one fifth of it.
                                        ch.ChartAreas[0].AxisX.MajorGrid.Interval = (ch.ChartAreas[0].AxisX.Maximum - ch.ChartAreas[0].AxisX.Minimum) / 5.0;
                                        ch.ChartAreas[0].AxisX.MajorGrid.IntervalOffset = ((ch.ChartAreas[0].AxisX.Maximum - ch.ChartAreas[0].AxisX.Minimum) % ch.ChartAreas[0].AxisX.MajorGrid.Interval);
                                    }
                                }
                            }
                        }


                        // Update data on Sensor and Table
                        foreach (CSensor s in dSensors.Values)
                        {
                            try
                            {
                                // Applies a checkbox change to the sensor: Enabled and series
                                // visibility follow the selection, and the flag is reset so the
                                // change is applied once.
                                if (ucGraphSelection.dUCSensors[s.SensorName].bChanged)
                                {
                                    s.Enabled = ucGraphSelection.dUCSensors[s.SensorName].bSelected;
                                    //show graph
                                    ucGraph.SetVisible(s.SensorName, ucGraphSelection.dUCSensors[s.SensorName].bSelected);
                                    ucGraphSelection.dUCSensors[s.SensorName].bChanged = false;
                                }
                                // Only the readings between the last handled count and the current
                                // count are added. The counter then moves forward so the next call
                                // starts where this one stopped.
                                int count = s.nCountRead;
                                int lcount = s.nLastCountRead;
                                ucGraph.AddReadingRange(dtNow, s, lcount, count, false);
                                s.nLastCountRead = count;
                            }
                            catch
                            { }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    foreach (Series s in ch.Series)
                    {
                        s.Points.ResumeUpdates();
                    }


                    ucTableSensors.UpdateLabels();
                    ucGraphSelection.UpdateLabels();
                    ucTableReadings.UpdateLabels();
                }
            }));

            
        }

        /// <summary>
        /// Has the alarm indicators re-evaluated on the selection, sensor-table and readings
        /// controls. When called from another thread it marshals onto the graph's thread and
        /// handles only sensors that are selected in the graph selection. When called on the UI
        /// thread it handles every sensor. Each control is tried separately, so one missing entry
        /// does not block the others.
        /// </summary>
        public void CheckAlarms()
        {
            if (ucGraph.InvokeRequired)
            {
                ucGraph.Invoke((Action)(() =>
                {
                    foreach (CSensor s in this.dSensors.Values)
                    {
                        if(this.ucGraphSelection.dUCSensors.ContainsKey(s.SensorName) && this.ucGraphSelection.dUCSensors[s.SensorName].bSelected)
                        {
                            try
                            {
                                ucGraphSelection.dUCSensors[s.SensorName].CheckAlarms();
                            }
                            catch
                            { }
                            try
                            {
                                ucTableSensors.dUCSensors[s.SensorName].CheckAlarms();
                            }
                            catch
                            { }
                            try
                            {
                                ucTableReadings.dUCSensors[s.SensorName].CheckAlarms();
                            }
                            catch
                            { }
                        }
                    }
                }));
            }else
            {
                foreach (CSensor s in this.dSensors.Values)
                {
                    try
                    {
                        ucGraphSelection.dUCSensors[s.SensorName].CheckAlarms();
                    }
                    catch
                    { }
                    try
                    {
                        ucTableSensors.dUCSensors[s.SensorName].CheckAlarms();
                    }
                    catch
                    { }
                    try
                    {
                        ucTableReadings.dUCSensors[s.SensorName].CheckAlarms();
                    }
                    catch
                    { }
                }
            }

            
        }

        /// <summary>
        /// Clears the alarm indicators on the selection and sensor-table controls for every sensor,
        /// marshalling to the graph's thread when needed. There is no catch here, so a sensor
        /// missing from either control throws to the caller.
        /// </summary>
        public void ResetAlarms()
        {
            if (ucGraph.InvokeRequired)
            {
                ucGraph.Invoke((Action)(() =>
                {
                    foreach (CSensor s in dSensors.Values)
                    {
                        ucGraphSelection.dUCSensors[s.SensorName].ResetAlarms();
                        ucTableSensors.dUCSensors[s.SensorName].ResetAlarms();
                    }
                }));
            }else
            {
                foreach (CSensor s in dSensors.Values)
                {
                    ucGraphSelection.dUCSensors[s.SensorName].ResetAlarms();
                    ucTableSensors.dUCSensors[s.SensorName].ResetAlarms();
                }
            }
        }

        /// <summary>
        /// Same checkbox handling as the start of CheckCheckedState, for callers already on the UI
        /// thread. It also applies per-sensor changes but appends no readings and does not move the
        /// axis.
        /// </summary>
        public void CheckCheckedStateNoInvoke()
        {
            if (ucGraphSelection.bChanged)
            {
                foreach (UCGraphSelectionSensor uc in ucGraphSelection.dUCSensors.Values)
                {
                    uc.SetCheck(this.ucGraphSelection.bSelected);
                }
                ucGraphSelection.bChanged = false;
            }

            foreach (CSensor s in dSensors.Values)
            {
                CheckCheckedStateSensorNoInvoke(s);
            }
        }

        public void CheckCheckedStateSensorNoInvoke(CSensor s)
        {
            try
            {
                // Returns when the selection control has no row for this sensor, before its
                // dictionary is indexed.
                if( ( this.ucGraphSelection.dUCSensors.Any() && this.ucGraphSelection.dUCSensors.ContainsKey(s.SensorName) ) == false)
                {
                    return;
                }
                if (ucGraphSelection.dUCSensors[s.SensorName].bChanged)
                {
                    s.Enabled = ucGraphSelection.dUCSensors[s.SensorName].bSelected;
                    //show graph
                    ucGraph.SetVisible(s.SensorName, ucGraphSelection.dUCSensors[s.SensorName].bSelected);
                    ucGraphSelection.dUCSensors[s.SensorName].bChanged = false;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Despite its name, this marshals to the graph's thread when required. It refreshes the
        /// image for the one sensor whose name matches _s on the sensor-table and readings
        /// controls.
        /// </summary>
        public void CheckImageNameNoInvoke(CSensor _s)
        {
            try
            {
                if (ucGraph.InvokeRequired)
                {
                    ucGraph.Invoke((Action)(() =>
                    {
                        foreach (CSensor s in dSensors.Values)
                        {
                            if(_s.SensorName == s.SensorName)
                            {
                                ucTableSensors.dUCSensors[s.SensorName].CheckImageName();
                                ucTableReadings.dUCSensors[s.SensorName].CheckImageName();
                            }
                        }
                    }));
                }
                else
                {
                    foreach (CSensor s in dSensors.Values)
                    {
                        if (_s.SensorName == s.SensorName)
                        {
                            ucTableSensors.dUCSensors[s.SensorName].CheckImageName();
                            ucTableReadings.dUCSensors[s.SensorName].CheckImageName();
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Resets the stored max/min display for the sensor named like _s on the sensor-table and
        /// readings controls, marshalling to the graph's thread when required.
        /// </summary>
        public void ResetMaxMin(CSensor _s)
        {
            try
            {
                if (ucGraph.InvokeRequired)
                {
                    ucGraph.Invoke((Action)(() =>
                    {
                        foreach (CSensor s in dSensors.Values)
                        {
                            if (_s.SensorName == s.SensorName)
                            {
                                ucTableSensors.dUCSensors[s.SensorName].ResetMaxMin();
                                ucTableReadings.dUCSensors[s.SensorName].ResetMaxMin();
                            }
                        }
                    }));
                }
                else
                {
                    foreach (CSensor s in dSensors.Values)
                    {
                        if (_s.SensorName == s.SensorName)
                        {
                            ucTableSensors.dUCSensors[s.SensorName].ResetMaxMin();
                            ucTableReadings.dUCSensors[s.SensorName].ResetMaxMin();
                        }
                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Stops timing, refreshes two controls' labels, then stops every sensor. Each stage has
        /// its own catch, so a label failure skips the sensor stops while a sensor failure leaves
        /// the labels updated.
        /// </summary>
        public void StopTests()
        {
            try
            {
                if (stopWatch == null)
                {
                    stopWatch = new Stopwatch();
                }

                stopWatch.Stop();

                ucTableSensors.UpdateLabels();
                ucGraphSelection.UpdateLabels();
                try
                {
                    foreach (string key in this.dSensors.Keys)
                    {
                        this.dSensors[key].StopTests();
                    }
                }
                catch
                {

                }
            }

            catch
            {

            }
        }

        public void RestartSensor()
        {
            try
            {
                foreach (string key in this.dSensors.Keys)
                {
                    if (dSensors[key].SensorMinPresValue == double.MaxValue)
                    {
                    }
                }
            }catch
            {
            }
        }

        public void SetStart()
        {
            this.StartTime = DateTime.Now;
        }

        /// <summary>
        /// Truncates to whole seconds; for example, 90.7 s is stored as 90.
        /// </summary>
        public void SetStop()
        {
            this.StopTime = DateTime.Now;
            this.DurationSeconds = (long)(this.StopTime - this.StartTime).TotalSeconds;
        }

        /// <summary>
        /// Stores the name and comments and shows the name on the graph. It needs
        /// AssociateSensorsUC to have set ucGraph first.
        /// </summary>
        public void SetTestName(string sName, List<string> sComments)
        {
            this.TestName = sName;
            this.TestComments = sComments;
            ucGraph.SetName(sName);
        }


        /// <summary>
        /// Replaces Annotations with new CAnnotation objects built from the graph's annotations, so
        /// later changes on the graph do not reach the stored list.
        /// </summary>
        public void SetAnnotations()
        {
            if (this.Annotations != null)
            {
                this.Annotations.Clear();
            }
            this.Annotations = new List<CAnnotation>();
            foreach (CAnnotation annotation in this.ucGraph.Annotations)
            {
                this.Annotations.Add(new CAnnotation(annotation.X, annotation.Y, annotation.pX, annotation.pY, annotation.name, annotation.comments, annotation.type ));
            }
        }

        /// <summary>
        /// Keeps only the readings and alarms whose timestamps fall between min and max, which are
        /// OLE Automation dates such as the chart's axis limits. It also sets DurationSeconds to
        /// the window length. Calling it with both limits at zero leaves everything unchanged.
        /// </summary>
        public void Filter(double min, double max)
        {
            if ((min == 0.0 && max == 0.0))
            {
                return;
            }

            // The current axis minimum, used to decide whether the chart shows real clock times or
            // times counted from the test start.
            DateTime curtime = DateTime.FromOADate(ucGraph.GetChart().ChartAreas[0].AxisX.Minimum);

            double offset = 0.0;
            DateTime _dateInit = DateTime.FromOADate(min);
            DateTime _dateEnd =  DateTime.FromOADate(max);

            double diffInit = (_dateInit - curtime).TotalMilliseconds;
            // An axis minimum at exactly midnight matches what RestartSamples sets in time-zero
            // mode, so the window is moved onto StartTime. For example, with min at 00:01:00, max
            // at 00:03:00 and StartTime at 14:20:00, diffInit is 60000 ms, the window start
            // becomes 14:21:00 and its end 14:23:00.
            if(curtime.Hour == 0 && curtime.Minute == 0 && curtime.Second == 0)
            {
                offset = (StartTime.Subtract(new DateTime(StartTime.Year, StartTime.Month, StartTime.Day, 0, 0, 0))).TotalMilliseconds;
                _dateEnd = StartTime.AddMilliseconds((_dateEnd - _dateInit).TotalMilliseconds + diffInit);
                _dateInit = StartTime.AddMilliseconds(diffInit);
            }

            DateTime dtStart, dtEnd;
            // As soon as any one sensor has no readings inside the window, the window is moved to
            // begin at StartTime with its length kept, and the search stops there. All sensors are
            // then cut with that moved window.
            lock (CSensor._lockerSensor)
            {
                foreach (CSensor cs in dSensors.Values)
                {
                    var f = cs.dPairVal.Where(x => x.Value.dt >= _dateInit && x.Value.dt <= _dateEnd).ToDictionary(y => y.Key, y => y.Value);
                    if (f == null || f.Count == 0)
                    {
                        // No values found: keep the range length, starting at the test start
                        _dateEnd = StartTime.AddMilliseconds((_dateEnd - _dateInit).TotalMilliseconds);
                        _dateInit = StartTime;
                        break;
                    }
                }
            }

            dtStart = _dateInit;
            dtEnd = _dateEnd;
            this.DurationSeconds = (long)(dtEnd - dtStart).TotalSeconds;


            lock (CSensor._lockerSensor)
            {
                foreach (CSensor s in this.dSensors.Values)
                {
                    // Define values inner filter
                    var f = s.dPairVal.Where(x => x.Value.dt >= _dateInit && x.Value.dt <= _dateEnd).ToDictionary(y => y.Key, y => y.Value);

                    // Clear dictionary
                    s.dPairVal.Clear();
                    int n = 0;
                    foreach (var pair in f)
                    {
                        s.dPairVal[n++] = pair.Value; ;
                    }

                    // Alarms are cut with the same window and re-keyed from zero in the same way.
                    var fAlarms = s.dAlarm.Where(x => x.Value.TimeStamp >= _dateInit && x.Value.TimeStamp <= _dateEnd).ToDictionary(y => y.Key, y => y.Value);
                    // Clear dictionary
                    s.dAlarm.Clear();
                    n = 0;
                    foreach (var pair in fAlarms)
                    {
                        s.dAlarm[n++] = pair.Value; ;
                    }

                    s.nCountAlarm = s.dAlarm.Count();
                    s.nCountRead = s.dPairVal.Count();
                    // A sensor with no readings left in the range keeps its last-read time.
                    s.lastRead = s.dPairVal.Select(x => x.Value.dt).DefaultIfEmpty(s.lastRead).Max();
                    // The incremental counter is set equal to the read count, so the next
                    // CheckCheckedState finds no new range to append for this sensor.
                    s.nLastCountRead = s.nCountRead;
                }
            }

            // Each annotation's X and pX positions are written back after a pass through DateTime,
            // which leaves them on the same time scale as the axis.
            foreach (CAnnotation an in this.Annotations)
            {
                an.X = DateTime.FromOADate(an.X).ToOADate();
                an.pX = DateTime.FromOADate(an.pX).ToOADate();
            }
        }
        
    }
}

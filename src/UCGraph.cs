/*
 * Plots sensor readings over time in a WinForms chart. Each sensor gets a pressure series on the
 * primary Y axis and a temperature series on the secondary Y axis; the temperature series is keyed
 * by the sensor name plus "Temp". SetSensors builds the series, live samples are appended through
 * AddReadingRange, and a loaded test is bound whole through LoadTests and AddReadingRangeTests.
 * Zooming, panning and resets rebind each series to a slice of the sensor samples, thinned by a
 * step derived from maxPoints, while holding CSensor._lockerSensor. The mouse handlers share the
 * Pan, MouseDowned and start-point fields to drive panning, point-to-point measurement and user
 * annotations, which exist both as chart annotations and as CAnnotation records in Annotations.
 */
namespace RenroZa
{
    using MathNet.Numerics.Interpolation;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows.Forms.DataVisualization.Charting;

    /// <summary>
    /// The control puts chart1 under a header panel holding lblGraphs, with two unit labels,
    /// lblBarPsi and lblCF, over the chart. The designer creates a single chart area, and most
    /// methods address it as ChartAreas[0].
    /// </summary>
    public class UCGraph : UserControl
    {
        #region Declarations
        /// <summary>
        /// Handler signature for LoadVal. chart1_MouseClick raises it after writing the clicked
        /// values into each CSensor's SensorPresValue and SensorTempValue.
        /// </summary>
        public delegate void LoadValEventHandler(object sender, LoadValEventArgs e);
        public event LoadValEventHandler LoadVal;
        /// <summary>
        /// Sensors by name. SetSensors replaces the whole dictionary, and every appending or
        /// rebinding method reads dPairVal from these objects.
        /// </summary>
        public Dictionary<string, CSensor> dSensors = new Dictionary<string, CSensor>();
        /// <summary>
        /// Chart series by key. A sensor name maps to its pressure series, and the name plus
        /// sTempSuf maps to its temperature series; both carry the CSensor in Tag. Many methods
        /// index both keys directly, so a sensor with only one of them makes them throw
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<string, Series> dSeries = new Dictionary<string, Series>();
        public Dictionary<string, Color> dColors = new Dictionary<string, Color>();
        /// <summary>
        /// CAnnotation records that mirror the chart annotations. Records and chart annotations are
        /// matched by name, so two annotations sharing a name are not told apart.
        /// </summary>
        public List<CAnnotation> Annotations = new List<CAnnotation>();
        private double selX = 0;
        private double selY = 0;
        private double selX1 = 0;
        private double selY1 = 0;
        private double selX2 = 0;
        private double selY2 = 0;

        private const int PEN_WIDTH = 3;
        private const LineCap START_CAP = LineCap.ArrowAnchor;
        private const LineCap END_CAP = LineCap.ArrowAnchor;


        /// <summary>
        /// Set by HideTemperature and applied to every temperature series by SetHideTemp. This is
        /// why SetSensors and LoadTests call SetHideTemp after enabling series.
        /// </summary>
        private bool bHideTemperature = false;
        /// <summary>
        /// True from a left press that starts a pan drag or a point-to-point measurement until the
        /// release. chart1_MouseMove does nothing without it, and SetPan and chart1_MouseUp clear
        /// it.
        /// </summary>
        private bool MouseDowned = false;
        /// <summary>
        /// When true, cursor selection and zooming are off and a left drag scrolls the view. SetPan
        /// flips it and applies the matching cursor settings.
        /// </summary>
        public bool Pan = false;
        /// <summary>
        /// Axis values under the cursor when a pan drag began, one for each axis. chart1_MouseMove
        /// scrolls each axis by the difference between these and the current cursor values.
        /// </summary>
        private double XStart = 0;
        private double YStart = 0;
        private double X2Start = 0;
        private double Y2Start = 0;
        /// <summary>
        /// Data coordinates of the press and of the current or release position of a point-to-point
        /// measurement. Both are snapped to plotted pressure points with GetNearest.
        /// </summary>
        double XC1 = 0;
        double YC1 = 0;
        double XC2 = 0;
        double YC2 = 0;
        /// <summary>
        /// Suffix that marks temperature series keys. Keys are classified with Contains and
        /// stripped with Replace, so sensor names must not contain this text themselves.
        /// </summary>
        private string sTempSuf = "Temp";
        /// <summary>
        /// ResetZoomX sets this back to zero along with the dashboard zoom flags.
        /// </summary>
        public int numberOfZoom = 0;
        /// <summary>
        /// Width in seconds of the live window that ResetZoom shows once a recording is longer than
        /// this and the view is not zoomed.
        /// </summary>
        public static int Secs2Reload = 60;
        public static double OffsetSecs2Reload = 0.01;

        /// <summary>
        /// Thinning target for rebinding: every step-th sample is kept, with step = max(1, count /
        /// maxPoints) using integer division. For example, 5000 samples in view give step 3 and
        /// about 1667 points, while 2000 samples give step 1 and keep all 2000.
        /// </summary>
        int maxPoints = 1300;
        public static readonly object _lockerChart = new object();
        /// <summary>
        /// Holds one entry per series key. Each rebinding clears the entry and replaces it with a
        /// new empty list.
        /// </summary>
        public Dictionary<string, List<DataPoint>> dPointCollection = new Dictionary<string, List<DataPoint>>();
        /// <summary>
        /// Pixel location of the last right-button press. The Annotation menu item creates its box
        /// there.
        /// </summary>
        private Point firstPoint = new Point(0, 0);
        private Point mPreviousPoint = Point.Empty;
        #endregion

        #region Constructor
        public UCGraph()
        {
            InitializeComponent();
            // X values are OLE Automation dates, which count days, and the labels show them as
            // time of day with milliseconds.
            this.chart1.ChartAreas[0].AxisX.LabelStyle.Format = "HH:mm:ss.fff";
            this.chart1.ChartAreas[0].CursorX.IsUserEnabled = true;
            this.chart1.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
            this.chart1.ChartAreas[0].CursorY.IsUserEnabled = true;
            this.chart1.ChartAreas[0].CursorY.IsUserSelectionEnabled = true;

            // 1.1574074074074074e-08 days equals 1 / (24 × 60 × 60 × 1000), which is one
            // millisecond. The cursor step, the smallest zoom and the scroll step are therefore
            // all one millisecond.
            this.chart1.ChartAreas[0].CursorX.Interval = 1.1574074074074074e-08;
            this.chart1.ChartAreas[0].AxisX.ScaleView.MinSize = 1.1574074074074074e-08;
            this.chart1.ChartAreas[0].AxisX.ScaleView.SmallScrollSize = this.chart1.ChartAreas[0].AxisX.ScaleView.SmallScrollMinSize = 1.1574074074074074e-08;
            this.chart1.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            this.chart1.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;

            // dSeries is still empty here, so only the label part of SetHideTemp takes effect.
            SetHideTemp();
            Pan = false;
        }
        #endregion

        #region SetChanges Settings
        /// <summary>
        /// Copies a changed sensor's colour and enabled state into the CSensor stored in the
        /// pressure series' Tag. A disabled sensor keeps its series and points but is drawn
        /// transparent. Throws KeyNotFoundException if the name has no pressure series.
        /// </summary>
        public void SetChanges(CSensor l_sensor)
        {
            Series ser = dSeries[l_sensor.SensorName];
            CSensor sensor = (CSensor)ser.Tag;

            // The colour is assigned first and then overwritten on the next line by the enabled
            // check, so a disabled sensor ends up transparent.
            ser.Color = sensor.mColor = l_sensor.mColor;
            sensor.Enabled = l_sensor.Enabled;
            ser.Color = sensor.Enabled ? sensor.mColor : Color.Transparent;
            // The temperature series takes l_sensor's temperature colour, or transparent when the
            // sensor is disabled.
            if (dSeries.ContainsKey(l_sensor.SensorName + sTempSuf))
            {
                l_sensor.mTColor = l_sensor.mTColor;
                dSeries[l_sensor.SensorName + sTempSuf].Color = sensor.Enabled ? l_sensor.mTColor : Color.Transparent;
            }
        }
        #endregion

        #region SetLabels
        /// <summary>
        /// Refreshes the unit labels. lblBarPsi shows pressure units whenever SensorVariables is 0
        /// or 2. lblCF shows temperature units when SensorVariables is 1 or 2 and the first
        /// temperature series found in dSeries is enabled.
        /// </summary>
        private void SetLabels()
        {
            bool b = false;
            // Only the first key containing the suffix is checked, in dictionary enumeration
            // order, so its Enabled flag stands for every temperature series. If there is no such
            // key, b stays false and lblCF is hidden.
            foreach(string key in dSeries.Keys)
            {
                if (key.Contains(sTempSuf))
                {
                    b = dSeries[key].Enabled;
                    break;
                }
            }
            lblBarPsi.Visible = (COptions.SensorVariables == 0 || COptions.SensorVariables == 2);
            lblBarPsi.Text = COptions.PressureUnits;
            lblCF.Text = COptions.TemperatureUnits;
            lblCF.Visible = b && (COptions.SensorVariables == 1 || COptions.SensorVariables == 2);
        }
        #endregion

        #region GetImage
        /// <summary>
        /// Renders chart1 to PNG in memory and returns a new Bitmap that no longer depends on the
        /// stream. The caller owns the returned bitmap and should dispose it.
        /// </summary>
        public Bitmap GetImage()
        {
            Bitmap image=null;
            using (MemoryStream ms = new MemoryStream())
            {
                chart1.SaveImage(ms, ChartImageFormat.Png);
                // A copy, since a bitmap read from a stream needs the stream while it lives.
                using (Bitmap fromStream = new Bitmap(ms))
                    image = new Bitmap(fromStream);
            }
            return image;
        }
        #endregion

        #region GetChart Event Getter
        /// <summary>
        /// Gives callers direct access to chart1; PrepareTriggerRecord, SetSensors and other
        /// methods also reach the chart area through it.
        /// </summary>
        public Chart GetChart()
        {
            return this.chart1;
        }
        #endregion

        #region Set_VisiblePanelTop Event Setter
        /// <summary>
        /// Shows or hides the header panel that holds the title label.
        /// </summary>
        public void SetVisiblePanelTop(bool b)
        {
            this.pnlTop.Visible = b;
        }
        #endregion

        #region CreateChart
        /// <summary>
        /// Does nothing; SetSensors builds the series.
        /// </summary>
        public void CreateChart()
        {
        }
        #endregion

        #region PrepareTriggerRecord
        /// <summary>
        /// Moves the left edge of the X axis to the first alarm so the view starts there. Nothing
        /// changes when no alarm is set, when the alarm precedes dtStartTest, or when it lies past
        /// the current axis maximum. Any exception is swallowed, and since the axis is assigned
        /// only at the end, it then stays as it was.
        /// </summary>
        public void PrepareTriggerRecord()
        {
            try
            {
                if (Form_Dashboard.dtFirstAlarm != null)
                {
                    if (((DateTime)Form_Dashboard.dtFirstAlarm) < Form_Dashboard.dtStartTest) return;
                    ChartArea area = GetChart().ChartAreas[0];
                    DateTime dStart = DateTime.FromOADate(area.AxisX.Minimum),
                             dEnd = DateTime.FromOADate(area.AxisX.Maximum);
                    // dt is the alarm's offset from the test start; it is used only when bTimeZero
                    // is set.
                    TimeSpan dt = (DateTime)Form_Dashboard.dtFirstAlarm - Form_Dashboard.dtStartTest;
                    // With bTimeZero, the alarm goes to today's midnight plus its offset: a test
                    // starting at 10:00:00 with an alarm at 10:02:30 gives today 00:02:30. Without
                    // it, the alarm's own time is used.
                    DateTime dNew = !Form_Dashboard.bTimeZero ? (DateTime)Form_Dashboard.dtFirstAlarm : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).Add(dt);
                    if (dNew > dEnd) return;
                    area.AxisX.Minimum = dNew.ToOADate();
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Set Name Event Setter
        /// <summary>
        /// An empty name shows "Graphs" plus the recording state, read from
        /// Form_Dashboard.bRecording once at call time. Any other name shows "Graphs - " followed
        /// by the name.
        /// </summary>
        public void SetName(string s)
        {
            if (s == "")
            {
                lblGraphs.Text = "Graphs";
                if (Form_Dashboard.bRecording)
                {
                    lblGraphs.Text += "-(Recording)";
                }
                else
                {
                    lblGraphs.Text += "-(Not recording)";
                }
            }
            else
            {
                lblGraphs.Text = "Graphs - " + s;
            }
        }
        #endregion

        #region Clear chart
        /// <summary>
        /// Trims every series from the front, leaving its newest point when bAll is true or its
        /// newest two points otherwise. In time-zero mode every point is then removed as well.
        /// </summary>
        public void ClearChart(bool bAll)
        {
            foreach (var item in chart1.Series)
            {
                while (item.Points.Count > (bAll ? 1 : 2)) item.Points.RemoveAt(0);
                if (Form_Dashboard.bTimeZeroOnStartTest)
                {
                    item.Points.Clear();
                }
            }
        }
        #endregion

        #region Set Sensors Event Setter
        /// <summary>
        /// Rebuilds all series for a new sensor set. For each key it adds a FastLine pressure
        /// series on the primary Y axis and a temperature series on the secondary Y axis, both
        /// tagged with the CSensor, then applies the sensor's enabled state. The X range returns to
        /// automatic, and the primary Y maximum becomes the converted largest PRange.R among
        /// enabled sensors.
        /// </summary>
        public void SetSensors(Dictionary<string, CSensor> l_dSensors)
        {
            dSeries.Clear();
            foreach (var item in chart1.Series)
            {
                while (item.Points.Count > 1) item.Points.RemoveAt(0);
            }
            // NaN limits make the chart compute the X range from the data again.
            GetChart().ChartAreas[0].AxisX.Minimum = double.NaN;
            GetChart().ChartAreas[0].AxisX.Maximum = double.NaN;
            dSensors = l_dSensors;
            chart1.Series.Clear();
            // Floor for the Y maximum before conversion. Enabled sensors with ranges 10 and 50
            // give 50, while a single range of 3 leaves 5.
            double max = 5.0;
            foreach (string key in dSensors.Keys)
            {
                Series s = new Series()
                {
                    Name = key,
                    Color = dSensors[key].mColor,
                    IsVisibleInLegend = false,
                    ChartType = SeriesChartType.FastLine,
                    XValueType = ChartValueType.DateTime
                };

                s.SmartLabelStyle.Enabled = true;
                chart1.Series.Add(s);
                // Series are added to chart1 and to dSeries together, so both hold the same keys
                // afterwards.
                dSeries[key] = s;
                dSeries[key].Tag = dSensors[key];
                Color b = dSensors[key].mTColor;

                Series sT = new Series()
                {
                    Name = key + sTempSuf,
                    Color = b,
                    IsVisibleInLegend = false,
                    ChartType = SeriesChartType.FastLine,
                    XValueType = ChartValueType.DateTime
                };

                sT.SmartLabelStyle.Enabled = true;
                sT.YAxisType = AxisType.Secondary;
                chart1.Series.Add(sT);
                dSeries[key + sTempSuf] = sT;
                dSeries[key + sTempSuf].Tag = dSensors[key];
                SetVisible(key, dSensors[key].Enabled);
                // A sensor whose PRange cannot be read is simply left out of the maximum.
                try
                {
                    if (dSensors[key].Enabled)
                    {
                        if (dSensors[key].PRange.R > max)
                        {
                            max = dSensors[key].PRange.R;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            GetChart().ChartAreas[0].AxisY.Maximum = CSensor.ConvertUnits(max);
            GetChart().ChartAreas[0].AxisY.IsStartedFromZero = true;
            // Both Y axes use the pressure label format from COptions.
            chart1.ChartAreas[0].AxisY.LabelStyle.Format = COptions.GetPressureFormat();
            chart1.ChartAreas[0].AxisY2.LabelStyle.Format = COptions.GetPressureFormat();
            chart1.Invalidate();
            // Runs last so the hide flag overrides the Enabled value that SetVisible gave the
            // temperature series.
            SetHideTemp();
        }
        #endregion

        #region ClearPointCollection
        public void ClearPointCollection()
        {
            dPointCollection.Clear();
        }
        #endregion

        #region LoadTests
        /// <summary>
        /// Shows a whole loaded test. It resets pan, sets the Y maximum the same way SetSensors
        /// does, returns X and grid spacing to automatic, and binds every sample of every sensor.
        /// When l_Annotations is given, all annotations are then replaced with ones rebuilt from
        /// it. While Form_Dashboard.bFirst is set, it returns right after the pan, point and hide
        /// resets.
        /// </summary>
        public void LoadTests(List<CAnnotation> l_Annotations=null)
        {
            // Setting Pan to true before SetPan, which flips it, leaves Pan false with cursor
            // selection and zooming on.
            Pan = true;
            SetPan();
            ClearPointCollection();
            SetHideTemp();
            double max = 5;
            if (Form_Dashboard.bFirst) return;

            foreach (string key in dSensors.Keys)
            {
                try
                {
                    if (dSensors[key].Enabled)
                    {
                        if (dSensors[key].PRange.R > max)
                        {
                            max = dSensors[key].PRange.R;
                        }
                    }
                }
                catch
                {
                }
            }
            chart1.ChartAreas[0].AxisY.Maximum = CSensor.ConvertUnits(max);
            chart1.ChartAreas[0].AxisY.IsStartedFromZero = true;
            chart1.ChartAreas[0].AxisX.Minimum = double.NaN;
            chart1.ChartAreas[0].AxisX.Maximum = double.NaN;
            // Auto interval types and zero intervals hand grid spacing back to the chart, undoing
            // fixed spacing.
            chart1.ChartAreas[0].AxisX.MajorGrid.IntervalOffsetType = DateTimeIntervalType.Auto;
            chart1.ChartAreas[0].AxisX.MajorGrid.IntervalType = DateTimeIntervalType.Auto;
            chart1.ChartAreas[0].AxisX.MajorGrid.Interval = 0;
            chart1.ChartAreas[0].AxisX.MajorGrid.IntervalOffset = 0;
            foreach (string key in dSensors.Keys)
            {
                // AddReadingRangeTests binds each sensor's full sample set, replacing any points
                // already in its series.
                AddReadingRangeTests(dSensors[key], 0, dSensors[key].dPairVal.Count, false);
                try
                {
                    if (dSensors[key].Enabled)
                    {
                        if (dSensors[key].PRange.R > max)
                        {
                            max = dSensors[key].PRange.R;
                        }
                    }
                }
                catch
                {
                }
            }
            // Annotation times are converted into the chart's current time base before drawing.
            // The passed CAnnotation objects are updated in place and copied into Annotations.
            if (l_Annotations != null)
            {
                ClearAnnotations();
                // Midnight of today, the origin of the time-zero axis.
                DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                foreach (CAnnotation ann in l_Annotations)
                {
                    double X = 0;
                    try
                    {
                        X = dSeries.Values.FirstOrDefault().Points.FirstOrDefault().XValue;
                    }
                    catch
                    {}
                    DateTime dx = DateTime.FromOADate(ann.X), dpx = DateTime.FromOADate(ann.pX);
                    // A stored time at or after dtStartTest is treated as absolute. In time-zero
                    // mode it becomes today plus its offset from the test start; otherwise it is
                    // kept as is.
                    if (dx >= Form_Dashboard.dtStartTest)
                    {
                        dx = Form_Dashboard.bTimeZeroOnStartTest ? dt.Add(DateTime.FromOADate(ann.X) - Form_Dashboard.dtStartTest) : DateTime.FromOADate(ann.X);
                        dpx = Form_Dashboard.bTimeZeroOnStartTest ? dt.Add(DateTime.FromOADate(ann.pX) - Form_Dashboard.dtStartTest) : DateTime.FromOADate(ann.pX);
                    }
                    else
                    {
                        // An earlier stored time is read by its time of day only. In time-zero
                        // mode it becomes that time today; otherwise it becomes dtStartTest plus
                        // that many milliseconds, so 00:00:12.500 gives sx = 12500 and dtStartTest
                        // + 12.5 s.
                        DateTime dtx = DateTime.FromOADate(ann.X), dtpx = DateTime.FromOADate(ann.pX);
                        int sx = ((dtx.Hour * 60 + dtx.Minute) * 60 + dtx.Second) * 1000 + dtx.Millisecond,
                            spx= ((dtpx.Hour * 60 + dtpx.Minute) * 60 + dtpx.Second) * 1000 + dtpx.Millisecond;
                        dx = Form_Dashboard.bTimeZeroOnStartTest ? new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, dtx.Hour, dtx.Minute, dtx.Second, dtx.Millisecond) : Form_Dashboard.dtStartTest.AddMilliseconds(sx);
                        dpx = Form_Dashboard.bTimeZeroOnStartTest ? new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, dtpx.Hour, dtpx.Minute, dtpx.Second, dtpx.Millisecond) : Form_Dashboard.dtStartTest.AddMilliseconds(spx);
                    }
                    ann.X = dx.ToOADate();
                    ann.pX = dpx.ToOADate();
                    CAnnotation cann = new CAnnotation(ann.X, ann.Y, ann.pX, ann.pY, ann.name, ann.comments, ann.type);
                    Annotations.Add(cann);
                    // Type 1 is a two-point measurement. Both ends are snapped to pressure points
                    // with GetNearest and drawn as an arrow with a callout. If either snap fails,
                    // the record stays in Annotations with nothing drawn.
                    if (ann.type == 1)
                    {
                        DataPoint p1 = GetNearest(ann.X, ann.Y);
                        DataPoint p2 = GetNearest(ann.pX, ann.pY);
                        if (p1 != null && p2 != null)
                        {
                            AddP1P2Annotation(p1, p2, ann.name, ann.comments, cann);
                        }
                    }
                    else
                    {
                        // Other types are redrawn as a box at half the Y maximum, with its pointer
                        // at the stored anchor.
                        ann.Y = chart1.ChartAreas[0].AxisY.Maximum / 2;
                        CreateAnnotationFromCoordinates(ann.X, ann.Y, ann.pX, ann.pY, ann.name, ann.comments, cann);
                    }
                }
            }
            SetHideTemp();
        }
        #endregion

        #region AddReadingRangeTests
        /// <summary>
        /// Binds all samples of a sensor to its series in one pass. Sample times are mapped to
        /// chart time (shifted onto today in time-zero mode) and sorted. Pressure and temperature
        /// values are converted and bound to the series that SensorVariables selects; DataBindXY
        /// replaces existing points. Exceptions such as a missing series key are caught and
        /// ignored.
        /// </summary>
        public void AddReadingRangeTests(CSensor sensor, int nLastCount, int nCount, bool fromTest = false)
        {
            try
            {
                var series = sensor.dPairVal.Values.Select(x => new
                {
                    Dt = Form_Dashboard.bTimeZeroOnStartTest ? new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).Add(x.dt - Form_Dashboard.dtStartTest) : x.dt,
                    Val = CSensor.ConvertUnits(x.Val),
                    ValTemp = CSensor.ConvertUnitsTemp(x.ValTemp)
                }).OrderBy(y => y.Dt).ToList();
                GetChart().ChartAreas[0].AxisY.IsStartedFromZero = true;
                GetChart().SuspendLayout();
                // SensorVariables 0 or 2 selects the pressure series, and 1 or 2 selects the
                // temperature series, as throughout this control.
                if(COptions.SensorVariables == 0 || COptions.SensorVariables == 2)
                {
                    dSeries[sensor.SensorName].Points.DataBindXY(series.Select(x => x.Dt).ToList(), series.Select(x => x.Val).ToList());
                }
                if (COptions.SensorVariables == 1 || COptions.SensorVariables == 2)
                {
                    dSeries[sensor.SensorName+sTempSuf].Points.DataBindXY(series.Select(x => x.Dt).ToList(), series.Select(x => x.ValTemp).ToList());
                }
                GetChart().ResumeLayout();
            }
            catch(Exception e)
            {
                string s = e.ToString();
            }
        }
        #endregion

        #region AddReadingRange
        /// <summary>
        /// Appends samples nLastCount through nCount − 1 of a sensor to its live series. dtNow is
        /// the base date samples are shifted onto in time-zero mode, so a sample 7.25 s after
        /// dtStartTest lands at dtNow + 7.25 s. Nothing happens when nCount is 0 or while
        /// Form_Dashboard.bFirst is set.
        /// </summary>
        public void AddReadingRange(DateTime dtNow, CSensor sensor, int nLastCount, int nCount, bool fromTest = false)
        {
            try
            {
                if (nCount == 0)
                {
                    return;
                }
                if (Form_Dashboard.bFirst) return;

                DateTime dtMax = DateTime.MinValue;
                // When appending resumes beyond the start, plotted points later than sample
                // nLastCount are removed first so that re-sent samples are not drawn twice. A
                // temperature point is removed at the same index as its pressure point, which
                // assumes both series hold their points in step.
                if (nLastCount > 1)
                {
                    try
                    {
                        if (nLastCount < sensor.dPairVal.Count)
                        {
                            double t = Form_Dashboard.bTimeZeroOnStartTest ? dtNow.Add(sensor.dPairVal[nLastCount].dt - Form_Dashboard.dtStartTest).ToOADate() : sensor.dPairVal[nLastCount].dt.ToOADate();
                            DataPoint x = dSeries[sensor.SensorName].Points.FirstOrDefault(y => y.XValue > t);
                            while (x != null)
                            {
                                int i = dSeries[sensor.SensorName].Points.IndexOf(x);
                                if (COptions.SensorVariables == 0 || COptions.SensorVariables == 2)
                                {
                                    dSeries[sensor.SensorName].Points.RemoveAt(i);
                                }
                                if (COptions.SensorVariables == 1 || COptions.SensorVariables == 2)
                                {
                                    dSeries[sensor.SensorName + sTempSuf].Points.RemoveAt(i);
                                }
                                x = dSeries[sensor.SensorName].Points.FirstOrDefault(y => y.XValue > t);
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                // A sample earlier than the latest one appended in this call is skipped, so each
                // call adds points in non-decreasing time order. dtMax starts at
                // DateTime.MinValue, so the first sample always passes.
                for (int i = nLastCount; i < nCount; ++i)
                {
                    if (sensor.dPairVal[i].dt.Ticks < dtMax.Ticks)
                    {
                        continue;
                    }
                    dtMax = sensor.dPairVal[i].dt;
                    DateTime dt=dtMax;
                    if (Form_Dashboard.bTimeZeroOnStartTest)
                    {
                        dt = dtNow.Add(dtMax - Form_Dashboard.dtStartTest);
                    }
                    if (COptions.SensorVariables == 0 || COptions.SensorVariables == 2)
                    {
                        // With automatic scaling, the axis maximum grows by 5 for each sample
                        // above it. A maximum of 50 with readings 53 and then 58 becomes 55 and
                        // then 60.
                        if (Form_Dashboard.AxisAuto && sensor.dPairVal[i].Val > GetChart().ChartAreas[0].AxisY.Maximum)
                        {
                            GetChart().ChartAreas[0].AxisY.Maximum += 5;
                        }
                        dSeries[sensor.SensorName].Points.AddXY(dt, CSensor.ConvertUnits(sensor.dPairVal[i].Val));
                    }
                    if (COptions.SensorVariables == 1 || COptions.SensorVariables == 2)
                    {
                        if (Form_Dashboard.AxisAuto && sensor.dPairVal[i].ValTemp > GetChart().ChartAreas[0].AxisY2.Maximum)
                        {
                            GetChart().ChartAreas[0].AxisY2.Maximum += 5;
                        }
                        dSeries[sensor.SensorName + sTempSuf].Points.AddXY(dt, CSensor.ConvertUnitsTemp(sensor.dPairVal[i].ValTemp));
                    }
                }
            }
            catch(Exception e)
            {
                string s = e.ToString();
            }
        }
        #endregion

        #region DoAxisViewChanges
        /// <summary>
        /// Rebinds each given series to the samples inside a new X view. The view bounds
        /// NewPosition and NewPosition + NewSize are turned back into sample time; in time-zero
        /// mode this adds their offset from today's midnight to dtStartTest. The samples inside are
        /// thinned by step, and the recording's first and last samples are added at the ends so the
        /// series still spans the whole recording. A series that fails is skipped.
        /// </summary>
        private void DoAxisViewChanges(IEnumerable<KeyValuePair<string,Series>> series, ViewEventArgs e)
        {
            try
            {
                DateTime dtNow = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                // Held while dPairVal is read; ResetZoomExtended and panning take the same lock.
                lock (CSensor._lockerSensor)
                {
                    foreach (var var in series)
                    {
                        // Removing the suffix turns a series key back into its sensor name.
                        string sName = var.Key.Replace(sTempSuf, "");
                        try
                        {
                            bool isTemp = var.Key.Contains(sTempSuf);
                            if (dPointCollection.ContainsKey(var.Key))
                            {
                                dPointCollection[var.Key].Clear();
                            }
                            dPointCollection[var.Key] = new List<DataPoint>();

                            // The ends are the first and last entries of dPairVal in enumeration
                            // order. They are left out of filtered so they are not added twice.
                            var firstPoint = dSensors[sName].dPairVal.FirstOrDefault().Value;
                            var lastPoint = dSensors[sName].dPairVal.LastOrDefault().Value;
                            DateTime initDt = Form_Dashboard.bTimeZeroOnStartTest ? Form_Dashboard.dtStartTest.Add(DateTime.FromOADate(e.NewPosition) - dtNow) : DateTime.FromOADate(e.NewPosition);
                            DateTime lastDt = Form_Dashboard.bTimeZeroOnStartTest ? Form_Dashboard.dtStartTest.Add(DateTime.FromOADate(e.NewPosition + e.NewSize) - dtNow) : DateTime.FromOADate(e.NewPosition + e.NewSize);

                            DateTime first = Form_Dashboard.bTimeZeroOnStartTest ? dtNow.Add(firstPoint.dt - Form_Dashboard.dtStartTest) : firstPoint.dt;
                            DateTime last = Form_Dashboard.bTimeZeroOnStartTest ? dtNow.Add(lastPoint.dt - Form_Dashboard.dtStartTest) : lastPoint.dt;

                            // step counts every sample in view, ends included. For example, 3900
                            // samples with maxPoints 1300 give step 3.
                            int step = Math.Max(1,dSensors[sName].dPairVal.Where(x => x.Value.dt >= initDt && x.Value.dt <= lastDt).Count() / maxPoints);
                            var filtered = dSensors[sName].dPairVal.Where(x => x.Value.dt >= initDt && x.Value.dt <= lastDt && x.Value.dt!=firstPoint.dt && x.Value.dt!=lastPoint.dt).ToList();
                            List<CXY> list = filtered.Where((x, i) => (i % step == 0)).Select(y =>
                                 new CXY { X = (Form_Dashboard.bTimeZeroOnStartTest ? dtNow.Add(y.Value.dt - Form_Dashboard.dtStartTest) : y.Value.dt).ToOADate(), Y = isTemp ? CSensor.ConvertUnitsTemp(y.Value.ValTemp) : CSensor.ConvertUnits(y.Value.Val) }).ToList();
                            list.Insert(0,new CXY { X = first.ToOADate(), Y = isTemp ? CSensor.ConvertUnitsTemp(firstPoint.ValTemp) : CSensor.ConvertUnits(firstPoint.Val) });
                            list.Add(new CXY { X = last.ToOADate(), Y = isTemp ? CSensor.ConvertUnitsTemp(lastPoint.ValTemp) : CSensor.ConvertUnits(lastPoint.Val) });

                            // Replaces every point of the series with the thinned list.
                            var.Value.Points.DataBindXY(list, "X", list, "Y");
                            filtered.Clear();
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Set Settings Visible Option
        /// <summary>
        /// Shows or hides both series of a sensor. Does nothing while Form_Dashboard.bFirst is set,
        /// and throws KeyNotFoundException if either key is missing.
        /// </summary>
        public void SetVisible(string sSensorName, bool bVisible)
        {
            if (Form_Dashboard.bFirst) return;
            
            dSeries[sSensorName].Enabled = bVisible;
            dSeries[sSensorName + sTempSuf].Enabled = bVisible;
        }
        #endregion

        #region Chart1 Events
        private void chart1_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Draws a two-point measurement: a fixed line with arrow caps from p1 to p2, clipped to
        /// the chart area, and a movable callout anchored to p2 that shows the name and comments.
        /// The callout's Tag holds the line and the line's Tag holds the CAnnotation;
        /// CheckAnnotationSelected follows this chain. The line's name is the callout's name plus
        /// "line", so both can be found by name.
        /// </summary>
        private void AddP1P2Annotation(DataPoint p1, DataPoint p2, string name, List<string> comments,CAnnotation cann)
        {
            var annotation = new CalloutAnnotation();
            annotation.ForeColor = Color.White;
            annotation.AllowSelecting = true;
            annotation.AllowMoving = true;
            annotation.AllowAnchorMoving = true;
            annotation.SmartLabelStyle.Enabled = true;
            annotation.CalloutStyle = CalloutStyle.Borderline;
            annotation.BackColor = Color.FromArgb(44, 60, 77);
            annotation.LineColor = Color.LightGray;
            annotation.Name = name;
            // Each comment is followed by a newline, so the text reads name, newline, then one
            // line per comment.
            string comment = "";
            foreach (var x in comments)
            {
                comment += (x + Environment.NewLine);
            }
            annotation.Text = name + Environment.NewLine + comment;
            annotation.SetAnchor(p2);
            var lineAnnotation = new LineAnnotation();
            lineAnnotation.Name = annotation.Name + "line";
            lineAnnotation.StartCap = LineAnchorCapStyle.Arrow;
            lineAnnotation.EndCap = LineAnchorCapStyle.Arrow;
            lineAnnotation.LineColor = Color.LightGray;
            lineAnnotation.ClipToChartArea = chart1.ChartAreas[0].Name;
            lineAnnotation.AllowMoving = false;
            lineAnnotation.AllowAnchorMoving = false;
            lineAnnotation.AllowSelecting = false;
            lineAnnotation.SetAnchor(p1, p2);
            lineAnnotation.Tag = cann;
            annotation.Tag = lineAnnotation;
            chart1.Annotations.Add(lineAnnotation);
            chart1.Annotations.Add(annotation);
        }

        /// <summary>
        /// Reads every sensor's value at the clicked time and raises LoadVal. Ignored are left
        /// clicks in point-to-point mode, clicks during a drag, right clicks, and clicks while
        /// Form_Dashboard.bFirst is set. Nothing is raised unless a test is loaded.
        /// </summary>
        private void chart1_MouseClick(object sender, MouseEventArgs e)
        {
            if (Form_Dashboard.CalculationChannelMode && e.Button == MouseButtons.Left)
            {
                return;
            }
            if (MouseDowned)
            {
                return;
            }
            if (Form_Dashboard.bFirst) return;

            try
            {
                if (e.Button == MouseButtons.Right)
                {
                    return;
                }
                Chart1_Zoom(sender, e);
                LoadValEventArgs pea = new LoadValEventArgs();
                pea.dSelectedVals = new Dictionary<string, CPairVal>();
                if (!Form_Dashboard.TestLoaded) return;
                // For each sensor, the point with the X value nearest the click is chosen and Y is
                // ignored. Points at 1.0, 2.0 and 3.0 s with a click at 2.4 s pick 2.0 s. An empty
                // series sets the value to 0.
                foreach(CSensor sensor in dSensors.Values)
                {
                    DataPoint result = null;
                    ChartArea area = chart1.ChartAreas[0];
                    Axis xAxis = area.AxisX;
                    Axis yAxis = area.AxisY;
                    if (COptions.SensorVariables == 0 || COptions.SensorVariables == 2)
                    {
                        Series ser = chart1.Series[sensor.SensorName];
                        if (ser.Points.Any())
                        {
                            double valx = xAxis.PixelPositionToValue(e.X);
                            double val = yAxis.PixelPositionToValue(e.Y);
                            int iSelectedPoint = ser.Points.Select((x, i) => new { delta = Math.Abs(x.XValue - valx), i }).
                            OrderBy(x => x.delta).First().i;
                            result = ser.Points[iSelectedPoint];
                            dSensors[sensor.SensorName].SensorPresValue = result.YValues[0];
                        }
                        else
                        {
                            dSensors[sensor.SensorName].SensorPresValue = 0;
                        }
                    }
                    if (COptions.SensorVariables == 1 || COptions.SensorVariables == 2)
                    {
                        Series temp = chart1.Series[sensor.SensorName + sTempSuf];
                        if (temp.Points.Any())
                        {
                            double valx = xAxis.PixelPositionToValue(e.X);
                            double val = yAxis.PixelPositionToValue(e.Y);
                            int iSelectedPoint = temp.Points.Select((x, i) => new { delta = Math.Abs(x.XValue - valx), i = i })
                                .OrderBy(x => x.delta).First().i;
                            DataPoint selected = temp.Points[iSelectedPoint];
                            dSensors[sensor.SensorName].SensorTempValue = selected.YValues[0];
                        }
                        else
                        {
                            dSensors[sensor.SensorName].SensorTempValue = 0;
                        }
                    }
                }
                OnLoadVal(pea);
            }
            catch(Exception ex)
            {
            }
        }
        /// <summary>
        /// Opens the edit dialog for each selected annotation and returns whether any was selected.
        /// OK writes the new name and comments into the stored CAnnotation and renames the callout
        /// or box and its line; Cancel stops; Abort marks the annotation for deletion and stops. A
        /// selected annotation's Tag must be a LineAnnotation whose Tag is a CAnnotation, as
        /// AddP1P2Annotation and CreateAnnotationFromCoordinates set up.
        /// </summary>
        public bool CheckAnnotationSelected()
        {
            bool bSelected = false;
            Annotation annDel = null;
            EditAnnotation editAnnotation;
            string sName = "";
            foreach(Annotation ann in chart1.Annotations)
            {
                if (ann.IsSelected)
                {
                    bSelected = true;
                    editAnnotation = new EditAnnotation();
                    LineAnnotation lann = (LineAnnotation)ann.Tag;
                    CAnnotation annTag = (CAnnotation)lann.Tag;
                    sName = annTag.name;
                    // The stored record is looked up by the old name, so with duplicate names the
                    // first match is edited.
                    CAnnotation stored = Annotations.FirstOrDefault(x => x.name == annTag.name);
                    editAnnotation.Set(annTag.name, annTag.comments);
                    DialogResult d = editAnnotation.ShowDialog();
                    if (d == DialogResult.Cancel)
                    {
                        break;
                    }
                    else if (d==DialogResult.Abort)
                    {
                        annDel = ann;
                        break;
                    }
                    stored.name = editAnnotation.GetName();
                    stored.comments = editAnnotation.GetComments();
                    lann.Tag = stored;
                    lann.Name = stored.name + "line";
                    string result = "";
                    foreach (var x in stored.comments)
                    {
                        result += (x + Environment.NewLine);
                    }
                    ann.Name = stored.name;
                    // Only callouts and boxes carry a line in Tag, so anything that is not a
                    // callout is handled as a RectangleAnnotation.
                    if (ann is CalloutAnnotation)
                    {
                        (ann as CalloutAnnotation).Text = stored.name + Environment.NewLine + result;
                    }
                    else
                    {
                        (ann as RectangleAnnotation).Text = stored.name + Environment.NewLine + result;
                    }
                }
            }
            // Deletion happens after the loop so chart1.Annotations is not changed while it is
            // being enumerated. The record, the callout or box, and its line are each found by
            // name.
            if (annDel != null)
            {
                Annotations.Remove(Annotations.FirstOrDefault(x => x.name == sName));
                chart1.Annotations.Remove(chart1.Annotations.FirstOrDefault(x => x.Name == sName));
                chart1.Annotations.Remove(chart1.Annotations.FirstOrDefault(x => x.Name == sName+"line"));
            }
            return bSelected;
        }
        /// <summary>
        /// Builds the description for a point and, when create is true, asks for a name and adds a
        /// box annotation. With create true, x and y come from the mouse pixel position; with
        /// create false, they come from x_in and y_in in axis units and e is never read, so it may
        /// be null. Returns the comment lines only when create is false; otherwise, and on any
        /// exception such as no plotted points, it returns null.
        /// </summary>
        public List<string> CreateAnnotation(object sender, MouseEventArgs e,bool create=true,double x_in=0,double y_in=0)
        {
            try
            {
                if (Form_Dashboard.bFirst) return null;

                ChartArea area = chart1.ChartAreas[0];
                Axis xAxis = area.AxisX;
                Axis yAxis = area.AxisY;
                double x = create ? xAxis.PixelPositionToValue(e.X) : x_in,
                       y = create ? yAxis.PixelPositionToValue(e.Y) : y_in;

                DataPoint result = null;
                List<string> comments = new List<string>();

                Dictionary<string, DataPoint> dPoints = new Dictionary<string, DataPoint>();
                foreach (CSensor sensor in dSensors.Values)
                {
                    // For each sensor, the point nearest in X comes from the pressure series, or
                    // from the temperature series only when SensorVariables is 1.
                    if (COptions.SensorVariables == 0 || COptions.SensorVariables == 2)
                    {
                        Series ser = chart1.Series[sensor.SensorName];
                        if (ser.Points.Any())
                        {
                            double valxT = x;
                            int iSelectedPoint = ser.Points.Select((m, i) => new { delta = Math.Abs(m.XValue - valxT), i }).
                            OrderBy(m => m.delta).First().i;
                            result = ser.Points[iSelectedPoint];
                            dPoints[sensor.SensorName] = result;
                        }
                    }
                    if(COptions.SensorVariables == 1)
                    {
                        Series temp = chart1.Series[sensor.SensorName + sTempSuf];
                        if (temp.Points.Any())
                        {
                            double valxT = x;
                            int iSelectedPoint = temp.Points.Select((m, i) => new { delta = Math.Abs(m.XValue - valxT), i = i }).
                                     OrderBy(m => m.delta).First().i;
                            result = temp.Points[iSelectedPoint];
                            dPoints[sensor.SensorName] = result;
                        }
                    }
                }
                // Among the per-sensor points, the one with Y nearest to y becomes the anchor.
                // Points at Y 3.1 and 7.9 with y 7.0 have distances 3.9 and 0.9, so the 7.9 point
                // wins; ties go to the first in dictionary order.
                double valyT = y;
                var max = dPoints.Values.Select((m, i) => new { delta = Math.Abs(m.YValues[0] - valyT), i = i }).
                              OrderBy(m => m.delta).First().delta;
                foreach(DataPoint p in dPoints.Values)
                {
                    if(max== Math.Abs(p.YValues[0] - valyT))
                    {
                        result = p;
                        break;
                    }
                }
                // For each sensor the lines are its display name (SensorNewName when set), then
                // its "Pressure:" and "Temp.:" values at the nearest X with two decimals and the
                // configured units, then a blank line. The name is written only once even when
                // both values are present.
                foreach (CSensor sensor in dSensors.Values)
                {
                    bool bExist = false;
                    if (COptions.SensorVariables == 0 || COptions.SensorVariables == 2)
                    {
                        Series ser = chart1.Series[sensor.SensorName];
                        if (ser.Points.Any())
                        {
                            double valxT = x;
                            int iSelectedPoint = ser.Points.Select((m, i) => new { delta = Math.Abs(m.XValue - valxT), i }).
                    OrderBy(m => m.delta).First().i;
                            comments.Add((sensor.SensorNewName!=null?sensor.SensorNewName:sensor.SensorName));
                            comments.Add("Pressure: " + string.Format("{0:N2}", ser.Points[iSelectedPoint].YValues[0]) +" "+ COptions.PressureUnits);
                            bExist = true;
                        }
                    }
                    if (COptions.SensorVariables == 1 || COptions.SensorVariables == 2)
                    {
                        Series temp = chart1.Series[sensor.SensorName + sTempSuf];
                        if (temp.Points.Any())
                        {
                            double valxT = x;
                            int iSelectedPoint = temp.Points.Select((m, i) => new { delta = Math.Abs(m.XValue - valxT), i = i }).
                    OrderBy(m => m.delta).First().i;
                            if (!bExist)
                            {
                                comments.Add((sensor.SensorNewName != null ? sensor.SensorNewName : sensor.SensorName));
                            }
                            comments.Add("Temp.: " + string.Format("{0:N2}", temp.Points[iSelectedPoint].YValues[0])+" "+ COptions.TemperatureUnits);
                        }
                    }
                    comments.Add("");
                }
                // Formats the anchor's X value, an OA date, as date and time to the second.
                string sDate= "TimeStamp: " + DateTime.FromOADate(result.XValue).ToString("yyyy-MM-dd HH:mm:ss");
                // The timestamp and a blank line go in front, giving timestamp, blank, then each
                // sensor's block.
                comments.Insert(0, "");
                comments.Insert(0, sDate);
                if (!create)
                {
                    return comments;
                }
                SaveAnnotation sa = new SaveAnnotation();
                sa.SetComments(comments);
                if ( sa.ShowDialog() == DialogResult.OK)
                {
                    string name = sa.GetName();
                    var comms = sa.GetComments();
                    // Type 0 marks a box annotation: the box sits at the clicked point and its
                    // pointer at the anchor.
                    CAnnotation cann = new CAnnotation(x,y,result.XValue,result.YValues[0],name, comms,0);
                    Annotations.Add(cann);
                    CreateAnnotationFromCoordinates(x,y, result.XValue, result.YValues[0], name, comms,cann);
                }
            }        
            catch
            {

            }
            return null;
        }

        /// <summary>
        /// Snaps a data coordinate to the nearest plotted pressure point: for each sensor the point
        /// nearest in X, then among those the one nearest in Y, as in CreateAnnotation. Temperature
        /// series are not searched, so when no pressure series has points, including with
        /// SensorVariables 1, it returns null through the catch. It also returns null while
        /// Form_Dashboard.bFirst is set.
        /// </summary>
        public DataPoint GetNearest(double valx,double valy)
        {
            try
            {
                if (Form_Dashboard.bFirst) return null;
                ChartArea area = chart1.ChartAreas[0];
                Axis xAxis = area.AxisX;
                Axis yAxis = area.AxisY;
                DataPoint result = null;
                List<string> comments = new List<string>();

                Dictionary<string, DataPoint> dPoints = new Dictionary<string, DataPoint>();
                foreach (CSensor sensor in dSensors.Values)
                {
                    DataPoint point = null;

                    if (COptions.SensorVariables == 0 || COptions.SensorVariables == 2)
                    {
                        Series ser = chart1.Series[sensor.SensorName];
                        if (ser.Points.Any())
                        {
                            double valxT = valx;
                            int iSelectedPoint = ser.Points.Select((m, i) => new { delta = Math.Abs(m.XValue - valxT), i }).
                            OrderBy(m => m.delta).First().i;
                            point = ser.Points[iSelectedPoint];
                            dPoints[sensor.SensorName] = point;
                        }
                    }
                }
                double valyT = valy;
                var max = dPoints.Values.Select((m, i) => new { delta = Math.Abs(m.YValues[0] - valyT), i = i }).
                              OrderBy(m => m.delta).First().delta;
                foreach (DataPoint p in dPoints.Values)
                {
                    if (max == Math.Abs(p.YValues[0] - valyT))
                    {
                        result = p;
                        break;
                    }
                }
                return result;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Draws a box annotation at (X, Y) in axis units with its anchor at (pX, pY), plus a line
        /// from the anchor to the box. The line's size is in axis units because
        /// IsSizeAlwaysRelative is false: anchor (10, 4) and box (12, 6) give a line at (10, 4)
        /// with width 2 and height 2.
        /// </summary>
        public void CreateAnnotationFromCoordinates(double X, double Y, double pX, double pY,string name, List<string> comments,CAnnotation ann)
        {
            ChartArea area = chart1.ChartAreas[0];
            Axis xAxis = area.AxisX;
            Axis yAxis = area.AxisY;
            double x =X;
            double y =Y;
            
            RectangleAnnotation rec = new RectangleAnnotation();
            rec.AxisX = xAxis;
            rec.AxisY = yAxis;
            rec.AnchorDataPoint = new DataPoint(0, 0);
            rec.AnchorX = pX;
            rec.AnchorY = pY;
            rec.X = x;
            rec.Y = y;
            rec.Name = name;
            rec.ForeColor = Color.White;
            rec.BackColor = Color.FromArgb(44, 60, 77);
            string comment = "";
            foreach (var comm in comments)
            {
                comment += (comm + Environment.NewLine);
            }
            rec.Text = name + Environment.NewLine + comment;
            rec.BringToFront();
            rec.AllowSelecting = true;
            rec.AllowMoving = true;
            rec.AllowAnchorMoving = true;
            rec.SmartLabelStyle.Enabled = true;
            rec.Tag = ann;
            chart1.Annotations.Add(rec);

            LineAnnotation lineAnnotation = new LineAnnotation();
            lineAnnotation.Name = rec.Name+"line";
            lineAnnotation.AxisX = xAxis;
            lineAnnotation.AxisY = yAxis;
            lineAnnotation.LineColor = Color.LightGray;
            lineAnnotation.X = rec.AnchorX;
            lineAnnotation.Y = rec.AnchorY;
            lineAnnotation.StartCap = LineAnchorCapStyle.Arrow;
            lineAnnotation.IsSizeAlwaysRelative = false;
            lineAnnotation.Width = x - lineAnnotation.X;
            lineAnnotation.Height = y - lineAnnotation.Y;
            lineAnnotation.Tag = ann;
            // This replaces the CAnnotation set in rec.Tag above.
            // chart1_AnnotationPositionChanging and CheckAnnotationSelected expect the line here,
            // with the record on the line.
            rec.Tag = lineAnnotation;
            chart1.Annotations.Add(lineAnnotation);
            rec.BringToFront();
        }

        /// <summary>
        /// Does nothing; chart1_MouseClick calls it before reading values.
        /// </summary>
        private void Chart1_Zoom(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Resets zoom and pan with all series disabled while the points are rebound, then restores
        /// each series' earlier Enabled state by name. The whole sequence holds
        /// CSensor._lockerSensor.
        /// </summary>
        public void ResetZoomExtended()
        {
            lock (CSensor._lockerSensor)
            {
                var dPrevState = chart1.Series.ToDictionary(x => x.Name, x => x.Enabled);
                chart1.SuspendLayout();
                chart1.Series.ToList().ForEach(x => x.Enabled = false);
                ResetZoom();
                ResetPan();
                chart1.ResumeLayout();
                chart1.Series.ToList().ForEach(x => x.Enabled = dPrevState[x.Name]);
            }
        }
        /// <summary>
        /// Leaves Pan false and turns cursor selection and zooming back on, because SetPan flips
        /// the value set here.
        /// </summary>
        public void ResetPan()
        {
            Pan = true;
            SetPan();
        }
        /// <summary>
        /// Rebinds every series to the whole recording and then clears any zoom. The time span
        /// comes from the first sensor in dSensors and is used for every series; if there are no
        /// sensors or that sensor has no samples, nothing is rebound.
        /// </summary>
        private void ResetZoom()
        {
            Chart c = chart1;

            DateTime dtNow = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
            foreach (var ser in dSeries)
            {
                try
                {
                    string sName = ser.Key.Replace(sTempSuf, "");
                    if (!dSensors.Any() || !dSensors.FirstOrDefault().Value.dPairVal.Any())
                    {
                        continue;
                    }
                    DateTime firstTime = Form_Dashboard.bTimeZeroOnStartTest ? dtNow.Add(dSensors.FirstOrDefault().Value.dPairVal.FirstOrDefault().Value.dt - Form_Dashboard.dtStartTest) : dSensors.FirstOrDefault().Value.dPairVal.FirstOrDefault().Value.dt;
                    DateTime lastTime = Form_Dashboard.bTimeZeroOnStartTest ? dtNow.Add(dSensors.FirstOrDefault().Value.dPairVal.LastOrDefault().Value.dt - Form_Dashboard.dtStartTest) : dSensors.FirstOrDefault().Value.dPairVal.LastOrDefault().Value.dt;
                    // While recording live (no test loaded) and not zoomed, a recording longer
                    // than Secs2Reload seconds is shown as its last Secs2Reload seconds. With 60
                    // and a last sample at 00:03:20, the axis runs from 00:02:20 to 00:03:20. In
                    // time-zero mode the start is kept no earlier than today's midnight.
                    if (!Form_Dashboard.TestLoaded && (lastTime.Subtract(firstTime).TotalSeconds > Secs2Reload) && !chart1.ChartAreas[0].AxisX.ScaleView.IsZoomed)
                    {
                        chart1.ChartAreas[0].AxisX.Minimum = Form_Dashboard.bTimeZeroOnStartTest ? Math.Max(dtNow.ToOADate(), lastTime.Subtract(new TimeSpan(0, 0, Secs2Reload)).ToOADate()) : lastTime.Subtract(new TimeSpan(0, 0, Secs2Reload)).ToOADate();
                        chart1.ChartAreas[0].AxisX.Maximum = DateTime.FromOADate(chart1.ChartAreas[0].AxisX.Minimum).AddSeconds(Secs2Reload).ToOADate();
                    }
                    // The range switches back to raw sample times, which is what dPairVal holds,
                    // before filtering.
                    firstTime = dSensors.FirstOrDefault().Value.dPairVal.FirstOrDefault().Value.dt;
                    lastTime = dSensors.FirstOrDefault().Value.dPairVal.LastOrDefault().Value.dt;

                    bool isTemp = ser.Key.Contains(sTempSuf);
                    if (dPointCollection.ContainsKey(ser.Key))
                    {
                        dPointCollection[ser.Key].Clear();
                    }
                    dPointCollection[ser.Key] = new List<DataPoint>();

                    // The whole recording is thinned by step. Unlike in view changes, the ends are
                    // not added separately.
                    int step = Math.Max(1, dSensors[sName].dPairVal.Where(x => x.Value.dt >= firstTime && x.Value.dt <= lastTime).Count() / maxPoints);
                    var filtered = dSensors[sName].dPairVal.Where(x => x.Value.dt >= firstTime && x.Value.dt <= lastTime).ToList();
                    List<CXY> list = filtered.Where((x, i) => (i % step == 0)).Select(y =>
                                 new CXY { X = (Form_Dashboard.bTimeZeroOnStartTest ? dtNow.Add(y.Value.dt - Form_Dashboard.dtStartTest) : y.Value.dt).ToOADate(), Y = isTemp ? CSensor.ConvertUnitsTemp(y.Value.ValTemp) : CSensor.ConvertUnits(y.Value.Val) }).ToList();
                    ser.Value.Points.DataBindXY(list, "X", list, "Y");
                    filtered.Clear();
                }
                catch (Exception)
                {
                }
            }
            ResetZoomX();
        }

        /// <summary>
        /// Clears zoom in every chart area and returns axis intervals and all offsets to automatic,
        /// also clearing the dashboard zoom flags and numberOfZoom. The Y zoom is reset only when X
        /// is zoomed.
        /// </summary>
        public void ResetZoomX()
        {
            foreach (ChartArea area in chart1.ChartAreas)
            {
                Axis axisX = area.AxisX,
                    axisY = area.AxisY;

                // Are we zoomed in right now?
                if (axisX.ScaleView.IsZoomed)
                {
                    // If so, then reset the zoomed out to the whole range
                    axisY.ScaleView.ZoomReset(0);
                    axisX.ScaleView.ZoomReset(0);
                }
                Form_Dashboard.bZoomIn = Form_Dashboard.bZoomOut = false;
                numberOfZoom = 0;
                // Zero intervals and offsets undo fixed spacing such as AdjustAxisIntervalOffset
                // sets.
                foreach (Axis ax in area.Axes)
                {
                    ax.Interval = 0.0;
                    ax.IntervalOffset = 0.0;
                    ax.LabelStyle.IntervalOffset = 0;
                    ax.MajorGrid.IntervalOffset = 0;
                    ax.MajorTickMark.IntervalOffset = 0;
                    ax.MinorGrid.IntervalOffset = 0;
                    ax.MinorTickMark.IntervalOffset = 0;
                }
            }
        }
        #endregion

        #region Set_Hide_Temp Setter
        /// <summary>
        /// Stores the flag and applies it at once.
        /// </summary>
        public void HideTemperature(bool l_bHideTemperature)
        {
            bHideTemperature = l_bHideTemperature;
            SetHideTemp();
        }

        /// <summary>
        /// Enables every temperature series when the flag is clear and disables them all when it is
        /// set, whatever each sensor's own Enabled state, then refreshes the unit labels.
        /// </summary>
        public void SetHideTemp()
        {
            foreach (string key in dSeries.Keys)
            {
                if (key.Contains(sTempSuf))
                {
                    dSeries[key].Enabled = !bHideTemperature;
                }
            }
            SetLabels();
        }
        #endregion

        #region Clear Anotations Event
        /// <summary>
        /// Empties both Annotations and the chart's annotations, including the horizontal lines
        /// added by AddAnnotation.
        /// </summary>
        public void ClearAnnotations()
        {
            Annotations.Clear();
            try
            {
                chart1.Annotations.Clear();
            }
            catch
            {
            }
        }
        #endregion

        #region Add Annotation Event 
        /// <summary>
        /// Adds a red horizontal line across the chart area at Y = val on the primary axis. It is
        /// not recorded in Annotations and has no Tag. Does nothing while Form_Dashboard.bFirst is
        /// set.
        /// </summary>
        public void AddAnnotation(double val)
        {
            if (Form_Dashboard.bFirst) return;
            double min = -35;
            HorizontalLineAnnotation hAnn = new HorizontalLineAnnotation();
            hAnn.AxisX = chart1.ChartAreas[0].AxisX;
            hAnn.AxisY = chart1.ChartAreas[0].AxisY;
            hAnn.IsSizeAlwaysRelative = false;
            hAnn.AnchorY = val;
            hAnn.IsInfinitive = true;
            hAnn.ClipToChartArea = chart1.ChartAreas[0].Name;
            hAnn.LineColor = Color.Red;
            hAnn.LineWidth = 2;
            chart1.Annotations.Add(hAnn);
        }
        #endregion


        /// <summary>
        /// Raises LoadVal only if something is subscribed.
        /// </summary>
        protected virtual void OnLoadVal(LoadValEventArgs e)
        {
            LoadVal?.Invoke(this, e);
        }

        /// <summary>
        /// Keeps a dragged box annotation, its line and its record in agreement. Callouts are
        /// skipped because their line is anchored to data points. For a box, the line start follows
        /// the anchor, the line end is kept on the box corner, the record takes the new positions,
        /// and the comment lines are rebuilt for the anchor by CreateAnnotation with create false.
        /// The moved annotation is assumed to be a box whose Tag is its line.
        /// </summary>
        private void chart1_AnnotationPositionChanging(object sender, AnnotationPositionChangingEventArgs e)
        {
            if (sender is CalloutAnnotation)
            {
                return;
            }

            Annotation moved = (Annotation)sender;
            Annotation line = (Annotation)moved.Tag;
            // The line start moves only when the event carries an anchor location.
            if (!double.IsNaN(e.NewAnchorLocationX))
            {
                line.X = moved.AnchorX;
                line.Y = moved.AnchorY;
            }
            // Width and height reach from the line start to the box, as when the box was created.
            line.Width = moved.X - line.X;
            line.Height = moved.Y - line.Y;
            ((CAnnotation)line.Tag).pX = moved.AnchorX;
            ((CAnnotation)line.Tag).pY = moved.AnchorY;

            ((CAnnotation)line.Tag).X = moved.X;
            ((CAnnotation)line.Tag).Y = moved.Y;
            ((CAnnotation)line.Tag).comments = CreateAnnotation(sender,null,false,moved.AnchorX,moved.AnchorY);

            // The text is rebuilt as name, newline, then each comment line followed by a newline.
            string result="";
            foreach(var m in ((CAnnotation)line.Tag).comments)
            {
                result += (m + Environment.NewLine);
            }
            (moved as RectangleAnnotation).Text = ((CAnnotation)line.Tag).name + Environment.NewLine + result;
        }
        /// <summary>
        /// Ends any drag and, in point-to-point mode, finishes the measurement. The preview series
        /// is removed first in every case.
        /// </summary>
        private void chart1_MouseUp(object sender, MouseEventArgs e)
        {
            MouseDowned = false;
            try
            {
                if (chart1.Series.FirstOrDefault(x => x.Name == "Point2Point") != null)
                {
                    Series series = chart1.Series["Point2Point"];
                    chart1.Series.Remove(series);
                }
            }
            catch
            {

            }
            // Press and release are snapped to pressure points. If either snap fails, the method
            // returns with the mode still on and cursor selection still off.
            if (Form_Dashboard.CalculationChannelMode && e.Button == MouseButtons.Left)
            {
                XC2 = chart1.ChartAreas[0].AxisX.PixelPositionToValue(e.Location.X);
                YC2 = chart1.ChartAreas[0].AxisY.PixelPositionToValue(e.Location.Y);
                DataPoint p1 = GetNearest(XC1, YC1),
                    p2 = GetNearest(XC2, YC2);
                if(p1 == null || p2 == null)
                {
                    return;
                }
                Form_Dashboard.CalculationChannelMode = false;
                List<string> comments = new List<string>();
                // The difference is second minus first in the configured pressure units, so 2.50
                // and 4.75 give 2.25.
                comments.Add("Pressure 1st Point: " + string.Format("{0:N2}", p1.YValues[0])+" "+ COptions.PressureUnits);
                comments.Add("Pressure 2nd Point: " + string.Format("{0:N2}", p2.YValues[0])+" "+ COptions.PressureUnits);
                comments.Add("Difference: " + string.Format("{0:N2}", p2.YValues[0] - p1.YValues[0])+" "+ COptions.PressureUnits);
                string sDate1 = "TimeStamp 1st Point: " + DateTime.FromOADate(p1.XValue).ToString("yyyy-MM-dd HH:mm:ss"),
                       sDate2 = "TimeStamp 2nd Point: " + DateTime.FromOADate(p2.XValue).ToString("yyyy-MM-dd HH:mm:ss");
                // Final order of lines: first timestamp, second timestamp, blank, then the three
                // pressure lines.
                comments.Insert(0, "");
                comments.Insert(0, sDate2);
                comments.Insert(0, sDate1);
                SaveAnnotation sa = new SaveAnnotation();
                sa.SetComments(comments);
                ((ChartArea)chart1.ChartAreas[0]).CursorX.IsUserEnabled = !Pan;
                ((ChartArea)chart1.ChartAreas[0]).CursorX.IsUserSelectionEnabled = !Pan;
                ((ChartArea)chart1.ChartAreas[0]).CursorY.IsUserEnabled = !Pan;
                ((ChartArea)chart1.ChartAreas[0]).CursorY.IsUserSelectionEnabled = !Pan;
                ((ChartArea)chart1.ChartAreas[0]).AxisX.ScaleView.Zoomable = !Pan;
                ((ChartArea)chart1.ChartAreas[0]).AxisX.ScrollBar.IsPositionedInside = !Pan;
                // Cursor and zoom settings were restored to match Pan just before the dialog,
                // undoing chart1_MouseDown. Cancelling keeps nothing.
                if (sa.ShowDialog() != DialogResult.OK) return;

                string name = sa.GetName();
                var comms = sa.GetComments();
                // Type 1 marks a two-point measurement; LoadTests redraws such records with
                // AddP1P2Annotation.
                CAnnotation ann = new CAnnotation(p1.XValue, p1.YValues[0], p2.XValue, p2.YValues[0], name, comms,1);
                Annotations.Add(ann);
                AddP1P2Annotation(p1, p2, name, comms,ann);
            }

        }

        /// <summary>
        /// Leaves point-to-point mode and creates a box annotation at the position in firstPoint,
        /// which chart1_MouseDown records on each right-button press.
        /// </summary>
        private void annotationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form_Dashboard.CalculationChannelMode = false;
            CreateAnnotation(sender, new MouseEventArgs(MouseButtons.Right, 1, firstPoint.X, firstPoint.Y, 0),true,0,0);
        }

        /// <summary>
        /// Turns on point-to-point mode, so the next left press, drag and release measure between
        /// two points.
        /// </summary>
        private void point2pointToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form_Dashboard.CalculationChannelMode = true; 
        }

        #region Axis Adjustment

        /// <summary>
        /// Applies AdjustAxisIntervalOffset to every axis of the first chart area.
        /// </summary>
        private void AdjustAxisIntervalForAllAxes()
        {
            foreach (Axis axis in chart1.ChartAreas[0].Axes)
                AdjustAxisIntervalOffset(axis);
        }

        /// <summary>
        /// Picks a round major interval for the visible range, aiming at about ten intervals, from
        /// steps of 1, 2, 2.5 and 5 times a power of ten. For a view from 0 to 0.37, rough is
        /// 0.037; (int)Math.Log10 truncates −1.43 to −1, so rough becomes 0.37. That is below 0.5,
        /// so mult becomes −2 and rough 3.7, and the first step not below 3.7 is 5, giving an
        /// interval of 0.05.
        /// </summary>
        private void AdjustAxisIntervalOffset(Axis axis)
        {
            double[] variables = new double[] { 1, 2, 2.5, 5 };
            double interval = 1;

            double rough = 0;
            double origin = 0;
            double min = axis.ScaleView.ViewMinimum;
            double max = axis.ScaleView.ViewMaximum;

            int intervalCount = 10;

            rough = (max - min) / intervalCount;

            int mult = (int)Math.Log10(rough);
            rough /= Math.Pow(10, mult);

            if (rough < 0.5)
            {
                mult--;
                rough *= 10;
            }
            else if (rough > 5)
            {
                mult++;
                rough *= 0.1;
            }

            for (int i = 0; i < variables.Length; i++)
            {
                if (variables[i] >= rough)
                {
                    interval = variables[i] * Math.Pow(10, mult);
                    break;
                }
            }
            // origin is the largest multiple of the interval not above min, made relative to min.
            // With min 12 and interval 5 it is first 10 and then an offset of −2.
            origin = (interval * (int)(min / interval));
            double offset = 0;
            if (origin > min) origin -= interval;
            origin -= min;
            axis.Interval = interval;
            axis.IntervalOffset = origin;
            // The minor offset is the major offset reduced by whole minor intervals, truncated
            // toward zero.
            offset = origin - axis.MinorTickMark.Interval * (int)(origin / axis.MinorTickMark.Interval);

            axis.MajorTickMark.IntervalOffset = origin;
            axis.MinorTickMark.IntervalOffset = offset;
        }
        #endregion

        /// <summary>
        /// Switches between pan mode and zoom-selection mode. With Pan true, cursors, range
        /// selection, zooming and the inside scroll bar are off, so a left drag scrolls instead of
        /// selecting; with Pan false they are on. Any drag in progress is forgotten.
        /// </summary>
        public void SetPan()
        {
            Pan = !Pan;
            MouseDowned = false;
            ((ChartArea)chart1.ChartAreas[0]).CursorX.IsUserEnabled = !Pan;
            ((ChartArea)chart1.ChartAreas[0]).CursorX.IsUserSelectionEnabled = !Pan;
            ((ChartArea)chart1.ChartAreas[0]).CursorY.IsUserEnabled = !Pan;
            ((ChartArea)chart1.ChartAreas[0]).CursorY.IsUserSelectionEnabled = !Pan;
            ((ChartArea)chart1.ChartAreas[0]).AxisX.ScaleView.Zoomable = !Pan;
            ((ChartArea)chart1.ChartAreas[0]).AxisX.ScrollBar.IsPositionedInside = !Pan;
        }

        /// <summary>
        /// Starts one of the mouse interactions. A right press records its location for the
        /// Annotation menu item. A left press on axis labels or an axis title opens the scale
        /// dialog and ends there. Otherwise, a left press starts a measurement in point-to-point
        /// mode, or a pan drag when Pan is on.
        /// </summary>
        private void chart1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                firstPoint = e.Location;
            }
            if (e.Button == MouseButtons.Left)
            {
                HitTestResult result2 = chart1.HitTest(e.X, e.Y);
                // Labels or a title of any axis, X included, edit the primary Y scale of the hit
                // area.
                if (result2.ChartElementType == ChartElementType.AxisLabels || result2.ChartElementType == ChartElementType.AxisTitle)
                {
                    double max = 0, min = 0;
                    FormScale fs = new FormScale();
                    fs.SetAll(result2.ChartArea.AxisY.Maximum, result2.ChartArea.AxisY.Minimum);
                    if (fs.ShowDialog() == DialogResult.OK)
                    {
                        var r = fs.GetScale();
                        // A null result or Item1 true means automatic scaling, where both limits
                        // become NaN and the chart computes them. Manual scaling with both limits
                        // at 0 is ignored.
                        Form_Dashboard.AxisAuto = r == null || r.Item1;
                        if ((!Form_Dashboard.AxisAuto && r.Item2 == 0 && r.Item3 == 0))
                        {
                            return;
                        }
                        result2.ChartArea.AxisY.Maximum = Form_Dashboard.AxisAuto ? double.NaN : r.Item2;
                        result2.ChartArea.AxisY.Minimum = Form_Dashboard.AxisAuto ? double.NaN : r.Item3;
                        result2.ChartArea.RecalculateAxesScale();
                    }
                    return;
                }
            }
            // Cursor selection and zooming are turned off so the drag draws the measurement
            // instead of a zoom range; chart1_MouseUp turns them back on.
            if (Form_Dashboard.CalculationChannelMode && e.Button == MouseButtons.Left)
            {
                ((ChartArea)chart1.ChartAreas[0]).CursorX.IsUserEnabled = false;
                ((ChartArea)chart1.ChartAreas[0]).CursorX.IsUserSelectionEnabled = false;
                ((ChartArea)chart1.ChartAreas[0]).CursorY.IsUserEnabled = false;
                ((ChartArea)chart1.ChartAreas[0]).CursorY.IsUserSelectionEnabled = false;
                ((ChartArea)chart1.ChartAreas[0]).AxisX.ScaleView.Zoomable = false;
                ((ChartArea)chart1.ChartAreas[0]).AxisX.ScrollBar.IsPositionedInside = false;
                XC1 = chart1.ChartAreas[0].AxisX.PixelPositionToValue(e.Location.X);
                YC1 = chart1.ChartAreas[0].AxisY.PixelPositionToValue(e.Location.Y);
                MouseDowned = true;
            }
            else
            {
                if (!Pan)
                {
                    return;
                }
                MouseDowned = true;
                // Start values are kept for all four axes so each axis can scroll by its own
                // difference.
                XStart = chart1.ChartAreas[0].AxisX.PixelPositionToValue(e.Location.X);
                YStart = chart1.ChartAreas[0].AxisY.PixelPositionToValue(e.Location.Y);
                X2Start = chart1.ChartAreas[0].AxisX2.PixelPositionToValue(e.Location.X);
                Y2Start = chart1.ChartAreas[0].AxisY2.PixelPositionToValue(e.Location.Y);
            }
        }

        /// <summary>
        /// Only X axis changes trigger rebinding, and only for series in the chart area that
        /// changed; other axes and exceptions are ignored.
        /// </summary>
        private void chart1_AxisViewChanged(object sender, ViewEventArgs e)
        {
            try
            {
                var AxisType = e.Axis.AxisName.ToString();

                if (AxisType == "X")
                {
                    var visSeries = dSeries.Where(x => x.Value.ChartArea == e.ChartArea.Name);
                    DoAxisViewChanges(visSeries, e);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Draws the point-to-point preview or pans a zoomed view. The handler detaches itself on
        /// entry and reattaches on every way out, including after exceptions, so it never runs
        /// nested.
        /// </summary>
        private void chart1_MouseMove(object sender, MouseEventArgs e)
        {
            chart1.MouseMove -= chart1_MouseMove;
            try
            {
                // While measuring, each move replaces the "Point2Point" series with a white line
                // between the snapped press point and the snapped current point.
                if (Form_Dashboard.CalculationChannelMode)
                {
                    if (!MouseDowned)
                    {
                        chart1.MouseMove += chart1_MouseMove;
                        return;
                    }
                    try
                    {
                        Series series = chart1.Series["Point2Point"];
                        chart1.Series.Remove(series);
                    }
                    catch
                    {

                    }
                    XC2 = chart1.ChartAreas[0].AxisX.PixelPositionToValue(e.Location.X);
                    YC2 = chart1.ChartAreas[0].AxisY.PixelPositionToValue(e.Location.Y);
                    DataPoint
                        p1 = GetNearest(XC1, YC1),
                        p2 = GetNearest(XC2, YC2);
                    Series ser = new Series()
                    {
                        Name = "Point2Point",
                        Color = Color.White,
                        IsVisibleInLegend = false,
                        BorderWidth = 2,
                        MarkerStyle = MarkerStyle.Cross,
                        ChartType = SeriesChartType.FastLine,
                        XValueType = ChartValueType.DateTime
                    };

                    ser.SmartLabelStyle.Enabled = true;

                    chart1.Series.Add(ser);
                    ser.Points.AddXY(p1.XValue, p1.YValues[0]);
                    ser.Points.AddXY(p2.XValue, p2.YValues[0]);
                    chart1.MouseMove += chart1_MouseMove;
                    return;
                }
                // Panning needs Pan on, a press in progress, and at least one series with more
                // than two points.
                if (!Pan)
                {
                    chart1.MouseMove += chart1_MouseMove;
                    return;
                }
                if (!MouseDowned)
                {
                    chart1.MouseMove += chart1_MouseMove;
                    return;
                }

                ChartArea area = chart1.ChartAreas[0];
                Chart c = chart1;

                if (chart1.Series.FirstOrDefault(x => x.Points.Count() > 2) == null)
                {
                    chart1.MouseMove += chart1_MouseMove;
                    return;
                }
                double xVal = 0, yVal = 0, x2Val = 0, y2Val = 0, xInit = 0, yInit = 0;
                try
                {
                    Axis xAxis = area.AxisX;
                    Axis yAxis = area.AxisY;

                    xInit = xVal = area.AxisX.PixelPositionToValue(e.Location.X);
                    yInit = yVal = area.AxisY.PixelPositionToValue(e.Location.Y);
                    x2Val = area.AxisX2.PixelPositionToValue(e.Location.X);
                    y2Val = area.AxisY2.PixelPositionToValue(e.Location.Y);
                }
                catch (Exception)
                {

                    chart1.MouseMove += chart1_MouseMove;
                    return;
                }

                // If the mouse is dragged and the chart is zoomed then 
                // move the scroll bars
                if (area.AxisX.ScaleView.IsZoomed || area.AxisY.ScaleView.IsZoomed)
                {
                    // Each axis moves by start value minus current value. A press at X 0.5000 with
                    // the cursor now at 0.5001 gives dx −0.0001, so the view shifts left and the
                    // grabbed data stay under the cursor. That is why XStart and the other start
                    // values need no update during the drag.
                    double dx = -xInit + XStart, dy = -yInit + YStart, dx2 = -x2Val + X2Start, dy2 = -y2Val + Y2Start;
                    double X = area.AxisX.ScaleView.Position + dx, Y = area.AxisY.ScaleView.Position + dy,
                        X2 = area.AxisX2.ScaleView.Position + dx2, Y2 = area.AxisY2.ScaleView.Position + dy2;

                    try
                    {
                        lock (CSensor._lockerSensor)
                        {
                            DateTime dtNow = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                            // Each series is rebound to the thinned samples of the new window [X,
                            // X + view size], with the recording's first and last samples at the
                            // ends, as DoAxisViewChanges does.
                            foreach (var ser in dSeries)
                            {
                                string sName = ser.Key.Replace(sTempSuf, "");
                                try
                                {
                                    bool isTemp = ser.Key.Contains(sTempSuf);
                                    if (dPointCollection.ContainsKey(ser.Key))
                                    {
                                        dPointCollection[ser.Key].Clear();
                                    }
                                    dPointCollection[ser.Key] = new List<DataPoint>();

                                    var firstPoint = dSensors[sName].dPairVal.FirstOrDefault().Value;
                                    var lastPoint = dSensors[sName].dPairVal.LastOrDefault().Value;
                                    DateTime initDtP = Form_Dashboard.bTimeZeroOnStartTest ? Form_Dashboard.dtStartTest.Add(DateTime.FromOADate(X) - dtNow) : DateTime.FromOADate(X);
                                    DateTime lastDtP = Form_Dashboard.bTimeZeroOnStartTest ? Form_Dashboard.dtStartTest.Add(DateTime.FromOADate(X + area.AxisX.ScaleView.Size) - dtNow) : DateTime.FromOADate(X + area.AxisX.ScaleView.Size);
                                    if (X < DateTime.FromOADate(X).ToOADate())
                                    {
                                        chart1.ChartAreas[0].AxisX.Minimum = DateTime.FromOADate(X).ToOADate();
                                        chart1.MouseMove += chart1_MouseMove;
                                        return;
                                    }
                                    // The axis minimum follows the new left edge of the window.
                                    chart1.ChartAreas[0].AxisX.Minimum = DateTime.FromOADate(X).ToOADate();
                                    DateTime first = Form_Dashboard.bTimeZeroOnStartTest ? dtNow.Add(firstPoint.dt - Form_Dashboard.dtStartTest) : firstPoint.dt;
                                    DateTime last = Form_Dashboard.bTimeZeroOnStartTest ? dtNow.Add(lastPoint.dt - Form_Dashboard.dtStartTest) : lastPoint.dt;

                                    int step = Math.Max(1, dSensors[sName].dPairVal.Where(x => x.Value.dt >= initDtP && x.Value.dt <= lastDtP).Count() / maxPoints);
                                    var filtered = dSensors[sName].dPairVal.Where(x => x.Value.dt >= initDtP && x.Value.dt <= lastDtP).ToList();
                                    List<CXY> list = filtered.Where((x, i) => (i % step == 0)).Select(y =>
                                         new CXY { X = (Form_Dashboard.bTimeZeroOnStartTest ? dtNow.Add(y.Value.dt - Form_Dashboard.dtStartTest) : y.Value.dt).ToOADate(), Y = isTemp ? CSensor.ConvertUnitsTemp(y.Value.ValTemp) : CSensor.ConvertUnits(y.Value.Val) }).ToList();
                                    list.Insert(0, new CXY { X = first.ToOADate(), Y = isTemp ? CSensor.ConvertUnitsTemp(firstPoint.ValTemp) : CSensor.ConvertUnits(firstPoint.Val) });
                                    list.Add(new CXY { X = last.ToOADate(), Y = isTemp ? CSensor.ConvertUnitsTemp(lastPoint.ValTemp) : CSensor.ConvertUnits(lastPoint.Val) });
                                    ser.Value.Points.DataBindXY(list, "X", list, "Y");
                                    filtered.Clear();
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // Scrolling comes after rebinding, so the new window already holds its points.
                    area.AxisX.ScaleView.Scroll(X);
                    area.AxisY.ScaleView.Scroll(Y);
                    area.AxisX2.ScaleView.Scroll(X2);
                    area.AxisY2.ScaleView.Scroll(Y2);
                }
            }
            catch (Exception)
            {
            }
            chart1.MouseMove += chart1_MouseMove;
        }

        /// <summary>
        /// Applies a colour theme. The background colour goes to the chart, every chart area and
        /// both unit labels; the label colour goes to the first area's axis labels, its X2 grid
        /// lines and the unit label text.
        /// </summary>
        public void SetColor(Color backgroundColor, Color labelsColor)
        {
            chart1.BackColor = backgroundColor;
            chart1.ChartAreas.ToList().ForEach(x => x.BackColor = backgroundColor);
            chart1.ChartAreas.FirstOrDefault().AxisX.LabelStyle.ForeColor = labelsColor;
            chart1.ChartAreas.FirstOrDefault().AxisX2.LabelStyle.ForeColor = labelsColor;
            chart1.ChartAreas.FirstOrDefault().AxisX2.MajorGrid.LineColor = labelsColor;
            chart1.ChartAreas.FirstOrDefault().AxisX2.MinorGrid.LineColor = labelsColor;
            chart1.ChartAreas.FirstOrDefault().AxisY.LabelStyle.ForeColor = labelsColor;
            chart1.ChartAreas.FirstOrDefault().AxisY2.LabelStyle.ForeColor = labelsColor;
            lblBarPsi.BackColor = backgroundColor;
            lblCF.BackColor = backgroundColor;
            lblBarPsi.ForeColor = labelsColor;
            lblCF.ForeColor = labelsColor;
        }

        #region Component Designer Generated Code

        private Chart chart1;
        private Panel pnlBack;
        private Panel pnlTop;
        private Label lblGraphs;
        private Label lblCF;
        private Label lblBarPsi;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem annotationToolStripMenuItem;
        private ToolStripMenuItem pointToPointToolStripMenuItem;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's components, including the context menu strip created with
            // this container.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ChartArea chartArea1 = new ChartArea();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UCGraph));
            this.chart1 = new Chart();
            this.pnlBack = new Panel();
            this.lblCF = new Label();
            this.lblBarPsi = new Label();
            this.pnlTop = new Panel();
            this.lblGraphs = new Label();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.annotationToolStripMenuItem = new ToolStripMenuItem();
            this.pointToPointToolStripMenuItem = new ToolStripMenuItem();
            ((ISupportInitialize)(this.chart1)).BeginInit();
            this.pnlBack.SuspendLayout();
            this.pnlTop.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // chart1
            // 
            this.chart1.BackColor = Color.FromArgb(26, 36, 46);
            chartArea1.AxisX.LabelStyle.ForeColor = System.Drawing.Color.White;
            chartArea1.AxisX.LineColor = System.Drawing.Color.FromArgb(32, 43, 56);
            chartArea1.AxisX.MajorGrid.LineColor = System.Drawing.Color.LightGray;
            chartArea1.AxisX.MinorGrid.LineColor = System.Drawing.Color.LightGray;
            chartArea1.AxisX2.LabelStyle.ForeColor = System.Drawing.Color.White;
            chartArea1.AxisX2.LineColor = System.Drawing.Color.FromArgb(32, 43, 56);
            chartArea1.AxisX2.MajorGrid.LineColor = System.Drawing.Color.White;
            chartArea1.AxisX2.MinorGrid.LineColor = System.Drawing.Color.White;
            chartArea1.AxisY.LabelStyle.ForeColor = System.Drawing.Color.White;
            chartArea1.AxisY.LineColor = System.Drawing.Color.FromArgb(32, 43, 56);
            chartArea1.AxisY.MajorGrid.LineColor = System.Drawing.Color.LightGray;
            chartArea1.AxisY.MinorGrid.LineColor = System.Drawing.Color.LightGray;
            chartArea1.AxisY2.LabelStyle.ForeColor = System.Drawing.Color.White;
            chartArea1.AxisY2.LineColor = System.Drawing.Color.FromArgb(32, 43, 56);
            chartArea1.AxisY2.MajorGrid.LineColor = System.Drawing.Color.LightGray;
            chartArea1.AxisY2.MinorGrid.LineColor = System.Drawing.Color.LightGray;
            chartArea1.BackColor = Color.FromArgb(26, 36, 46);
            chartArea1.BorderColor = Color.FromArgb(32, 43, 56);
            chartArea1.CursorX.LineColor = System.Drawing.Color.Transparent;
            chartArea1.CursorY.LineColor = System.Drawing.Color.Transparent;
            chartArea1.Name = "ChartArea1";
            this.chart1.ChartAreas.Add(chartArea1);
            this.chart1.Dock = DockStyle.Fill;
            this.chart1.Location = new Point(0, 79);
            this.chart1.Name = "chart1";
            this.chart1.Size = new Size(374, 369);
            this.chart1.TabIndex = 2;
            this.chart1.ContextMenuStrip = this.contextMenuStrip1;
            this.chart1.Text = "chart1";
            this.chart1.AxisViewChanged += new EventHandler<ViewEventArgs>(this.chart1_AxisViewChanged);
            this.chart1.AnnotationPositionChanging+=new EventHandler<AnnotationPositionChangingEventArgs>(this.chart1_AnnotationPositionChanging);
            this.chart1.Click += new EventHandler(this.chart1_Click);
            this.chart1.MouseClick+=new MouseEventHandler(this.chart1_MouseClick);
            this.chart1.MouseDown += new MouseEventHandler(this.chart1_MouseDown);
            this.chart1.MouseMove += new MouseEventHandler(this.chart1_MouseMove);
            this.chart1.MouseUp += new MouseEventHandler(this.chart1_MouseUp);
            // 
            // pnlBack
            // 
            this.pnlBack.Controls.Add(this.lblCF);
            this.pnlBack.Controls.Add(this.lblBarPsi);
            this.pnlBack.Controls.Add(this.chart1);
            this.pnlBack.Controls.Add(this.pnlTop);
            this.pnlBack.Dock = DockStyle.Fill;
            this.pnlBack.Location = new Point(0, 0);
            this.pnlBack.Name = "pnlBack";
            this.pnlBack.Size = new Size(374, 448);
            this.pnlBack.TabIndex = 3;
            // 
            // lblCF
            // 
            this.lblCF.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lblCF.AutoSize = true;
            this.lblCF.BackColor = Color.FromArgb(26, 36, 46);
            this.lblCF.Font = new Font("Arial", 8F);
            this.lblCF.ForeColor = System.Drawing.Color.White;
            this.lblCF.Location = new Point(343, 92);
            this.lblCF.Name = "lblCF";
            this.lblCF.Size = new Size(19, 14);
            this.lblCF.TabIndex = 55;
            this.lblCF.Text = "ºC";
            // 
            // lblBarPsi
            // 
            this.lblBarPsi.AutoSize = true;
            this.lblBarPsi.BackColor = Color.FromArgb(26, 36, 46);
            this.lblBarPsi.Font = new Font("Arial", 8F);
            this.lblBarPsi.ForeColor = System.Drawing.Color.White;
            this.lblBarPsi.Location = new Point(3, 92);
            this.lblBarPsi.Name = "lblBarPsi";
            this.lblBarPsi.Size = new Size(91, 14);
            this.lblBarPsi.TabIndex = 54;
            this.lblBarPsi.Text = "Hide Temperature";
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = Color.FromArgb(32, 43, 56);
            this.pnlTop.Controls.Add(this.lblGraphs);
            this.pnlTop.Dock = DockStyle.Top;
            this.pnlTop.Location = new Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Padding = new Padding(30, 0, 30, 0);
            this.pnlTop.Size = new Size(374, 79);
            this.pnlTop.TabIndex = 2;
            // 
            // lblGraphs
            // 
            this.lblGraphs.Dock = DockStyle.Fill;
            this.lblGraphs.Font = new Font("Arial", 14F);
            this.lblGraphs.ForeColor = System.Drawing.Color.White;
            this.lblGraphs.Image = global::RenroZa.Properties.Resources.trend32;
            this.lblGraphs.ImageAlign = ContentAlignment.MiddleLeft;
            this.lblGraphs.Location = new Point(30, 0);
            this.lblGraphs.Name = "lblGraphs";
            this.lblGraphs.Size = new Size(314, 79);
            this.lblGraphs.TabIndex = 0;
            this.lblGraphs.Text = "Graphs";
            this.lblGraphs.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.BackColor = Color.FromArgb(32, 43,56);
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.annotationToolStripMenuItem,
            this.pointToPointToolStripMenuItem});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(186, 80);
            // 
            // annotationToolStripMenuItem
            // 
            this.annotationToolStripMenuItem.BackgroundImage = ((Image)(resources.GetObject("annotationToolStripMenuItem.BackgroundImage")));
            this.annotationToolStripMenuItem.Font = new Font("Segoe UI", 12F);
            this.annotationToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.annotationToolStripMenuItem.Image = ((Image)(resources.GetObject("annotationToolStripMenuItem.Image")));
            this.annotationToolStripMenuItem.ImageAlign = ContentAlignment.MiddleLeft;
            this.annotationToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
            this.annotationToolStripMenuItem.Name = "annotationToolStripMenuItem";
            this.annotationToolStripMenuItem.Size = new Size(185, 38);
            this.annotationToolStripMenuItem.Text = "Annotation";
            this.annotationToolStripMenuItem.Click += new EventHandler(this.annotationToolStripMenuItem_Click);
            // 
            // pointToPointToolStripMenuItem
            // 
            this.pointToPointToolStripMenuItem.BackgroundImage = ((Image)(resources.GetObject("pointToPointToolStripMenuItem.BackgroundImage")));
            this.pointToPointToolStripMenuItem.Font = new Font("Segoe UI", 12F);
            this.pointToPointToolStripMenuItem.ForeColor = System.Drawing.Color.White;
            this.pointToPointToolStripMenuItem.Image = ((Image)(resources.GetObject("pointToPointToolStripMenuItem.Image")));
            this.pointToPointToolStripMenuItem.ImageAlign = ContentAlignment.MiddleLeft;
            this.pointToPointToolStripMenuItem.ImageScaling = ToolStripItemImageScaling.None;
            this.pointToPointToolStripMenuItem.Name = "pointToPointToolStripMenuItem";
            this.pointToPointToolStripMenuItem.Size = new Size(185, 38);
            this.pointToPointToolStripMenuItem.Text = "Point to Point";
            this.pointToPointToolStripMenuItem.Click += new EventHandler(this.point2pointToolStripMenuItem_Click);
            // 
            // UCGraph
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(44, 60, 77);
            this.Controls.Add(this.pnlBack);
            this.Name = "UCGraph";
            this.Size = new Size(374, 448);
            ((ISupportInitialize)(this.chart1)).EndInit();
            this.pnlBack.ResumeLayout(false);
            this.pnlBack.PerformLayout();
            this.pnlTop.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}

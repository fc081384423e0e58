using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RenroZa
{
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

        public Form_Dashboard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Called on a sensor thread when an alarm is recorded. It only marks that the alarms
        /// changed; the window refreshes its alarm list on its own thread.
        /// </summary>
        public static void SetAlarm()
        {
            bAlarmChanged = true;
        }
    }
}

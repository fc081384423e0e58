/*
 * Drives one pressure and temperature sensor over a serial port. One-shot queries read its range,
 * its serial code or a single value, while RunTests starts a worker that fills dPairVal with
 * timestamped samples until StopTests. In mode 0 of COptions.SensorVariables,
 * DataReceivedHandlerPresWithProcess rebuilds binary frames and passes each to DoProcess for
 * timing, spacing and storage; other modes poll with text commands in VRunTest. Each stored sample
 * updates the extremes through SetMinMax and can then be checked by CheckAlarm and CheckTrigger,
 * which add to dAlarm and notify Form_Dashboard. Every write to dPairVal takes the static
 * _lockerSensor, and bRun is the flag all reader loops poll to stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Threading;
using System.IO.Ports;
using System.Diagnostics;
using ZeroFormatter;

namespace RenroZa
{
    /// <summary>
    /// Only members carrying Index take part in ZeroFormatter output, in index order 0–22, so
    /// renumbering them or inserting before existing indices changes the stored layout;
    /// IgnoreFormat keeps the rest out. NonSerialized applies only to the binary-serialization path
    /// and only to fields.
    /// </summary>
    [Serializable]
    [ZeroFormattable]
    public class CSensor
    {
        /// <summary>
        /// Replaced by every CreateAndOpenPort call, so the one-shot queries and the test workers
        /// all use this same field; each one-shot query closes and disposes its own port before
        /// returning.
        /// </summary>
        [NonSerialized]
        public SerialPortIo mSerialPort;
        /// <summary>
        /// Samples of the current run keyed 0, 1, 2… by nCount; a new dictionary is created at each
        /// run start, and every write to it here takes _lockerSensor.
        /// </summary>
        [IgnoreFormat]
        public Dictionary<int, CPairVal> dPairVal;
        /// <summary>
        /// Alarm log keyed by its own Count at insertion time; this class never clears it, so
        /// entries accumulate across runs.
        /// </summary>
        [IgnoreFormat]
        public Dictionary<int, CAlarm> dAlarm;
        [NonSerialized]
        public Color mTempColor;
        [NonSerialized]
        public Color mTTempColor;
        [IgnoreFormat]
        public Color mColor;
        [IgnoreFormat]
        public Color mTColor;
        [NonSerialized]
        [IgnoreFormat]
        private Thread t;
        [NonSerialized]
        [IgnoreFormat]
        private Thread tRead;
        [NonSerialized]
        [IgnoreFormat]
        public CSensorLogic mSensorLogic;
        /// <summary>
        /// A 9×9 swatch rebuilt by CreateCircle and passed into every CAlarm this class creates.
        /// </summary>
        [IgnoreFormat]
        public Bitmap circle;
        /// <summary>
        /// Set by CheckAlarm and by disconnection handling; only CheckAlarm clears it, when a
        /// checked pressure is below the limit.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        public bool InAlarm;
        /// <summary>
        /// Last pressure from the device, before PressCalibrationVal is subtracted; the stream
        /// handler also uses it as the reference for its jump check.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        private double lastP;
        /// <summary>
        /// Last temperature from the device; forced to 0 while temperature is not being read.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        private double lastT;

        #region Parameter
        [Index(0)]
        public bool Enabled { get; set; }
        [Index(1)]
        public DateTime lastRead { get; set; }
        [Index(2)]
        public bool Detected { get; set; }
        [Index(3)]
        public string SensorName { get; set; }
        [Index(4)]
        public string SensorNewName { get; set; }
        [Index(5)]
        public string SensorSerialCode { get; set; }
        [Index(6)]
        public string SensorSerialPort { get; set; }
        [Index(7)]
        public int SensorNumber { get; set; }
        [Index(8)]
        public double SensorTempValue { get; set; }
        [Index(9)]
        public double SensorPresValue { get; set; }
        [Index(10)]
        public string SensorTempUnits { get; set; }
        [Index(11)]
        public string SensorUnits { get; set; }
        [Index(12)]
        public double SensorMaxPresValue { get; set; }
        [Index(13)]
        public double SensorMinPresValue { get; set; }
        [Index(14)]
        public double SensorMaxTempValue { get; set; }
        [Index(15)]
        public double SensorMinTempValue { get; set; }
        [Index(16)]
        public string PressureRange { get; set; }
        [Index(17)]
        public string TempRange { get; set; }
        /// <summary>
        /// Enables the high-pressure check in CheckAlarm against HighPressureAlarm.
        /// </summary>
        [Index(18)]
        public bool bAlarm { get; set; }
        [Index(19)]
        public double HighPressureAlarm { get; set; }
        /// <summary>
        /// Subtracted from every pressure before it is stored, e.g. a device reading of 2.30 with a
        /// calibration of 0.05 stores 2.25.
        /// </summary>
        [Index(20)]
        public double PressCalibrationVal { get; set; }
        /// <summary>
        /// Filled by ReadRange; its R (Max − Min) scales raw stream counts in the frame decoder.
        /// </summary>
        [Index(21)]
        public RangeTP PRange = new RangeTP();
        /// <summary>
        /// Temperature counterpart filled by ReadRange; private, yet still part of the
        /// ZeroFormatter layout.
        /// </summary>
        [Index(22)]
        RangeTP TRange = new RangeTP();
        #endregion

        /// <summary>
        /// Static, so one lock is shared by every sensor instance: a sample store on one sensor
        /// waits while any other sensor holds it.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        public static readonly object _lockerSensor = new object();
        /// <summary>
        /// Static, serialising the streaming command write and handler subscription across all
        /// sensors.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        public static readonly object _lockerComPort = new object();
        /// <summary>
        /// Static, so it applies to all sensors: 0 selects 115200 baud and the 15-byte frame with a
        /// 4-byte pressure, any other value selects 256000 baud and the 13-byte frame with a 2-byte
        /// pressure.
        /// </summary>
        public static int SensorType = 1;

        /// <summary>
        /// Run flag checked by every reader loop and by the DataReceived handler; set when a worker
        /// starts and cleared first by StopTests.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        private bool bRun = false;
        [NonSerialized]
        [IgnoreFormat]
        int countPres = 0;
        [NonSerialized]
        [IgnoreFormat]
        private List<double> lValsPres;
        [NonSerialized]
        [IgnoreFormat]
        private int lasTime;
        /// <summary>
        /// While true, the next frame reaching DoProcess re-bases lastRead and dtStart to now and
        /// is not stored.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        private bool bFirst = true;
        /// <summary>
        /// Device timer of the frame that re-based the clock; stored stream timestamps are dtStart
        /// plus the device time elapsed since this value.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        private int lastTime = 0;
        /// <summary>
        /// Device timer of the last frame that passed the ordering and spacing checks in DoProcess;
        /// 0 means none has passed yet.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        private int lastPeriod = 0;
        [NonSerialized]
        [IgnoreFormat]
        private DateTime dtStart = DateTime.Now;
        /// <summary>
        /// Key for the next dPairVal entry, reset to 0 at each run start.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        int nCount = 0;
        [NonSerialized]
        [IgnoreFormat]
        int nTempCount = 0;
        /// <summary>
        /// Stopwatch reading taken right after Start, so the alarm-delay and trigger-delay windows
        /// are measured from the start of the run.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        private long FirstEllapsedMilli = 0;
        /// <summary>
        /// Supplies the elapsed time added to dtStart for polled timestamps and for the delay
        /// windows.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        private Stopwatch stopwatch = new Stopwatch();
        /// <summary>
        /// Counts frames dropped after the re-basing frame; DoProcess drops five before it stores
        /// anything.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        private int nFirstDiscard = 0;
        [NonSerialized]
        [IgnoreFormat]
        public bool bRenamed = false;

        /// <summary>
        /// Bounds for the random test-mode pressures, drawn around SensorNumber in the constructor.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        double dRandomSeedLow = 0, dRandomSeedHigh = 0;
        /// <summary>
        /// nCountRead rises by one for each stored sample; RunTests resets both counters.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        public int nCountRead = 0, nLastCountRead = 0;
        /// <summary>
        /// nCountAlarm rises by one for every entry added to dAlarm.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        public int nCountAlarm = 0, nLastCountAlarm = 0;
        /// <summary>
        /// Gates the Console diagnostics; nothing in this class sets it.
        /// </summary>
        [NonSerialized]
        [IgnoreFormat]
        private bool isDebugging = false;
        /// <summary>
        /// PRange and TRange start as new RangeTP values until ReadRange runs, and both colours
        /// come from Utils.dColors indexed by SensorNumber.
        /// </summary>
        public CSensor(CSensorLogic l_SensorLogic, bool l_Enabled, bool l_Detected, string l_SensorName, string l_SensorSerialPort, int l_SensorNumber, double l_SensorValue, string l_SensorUnits, string l_SensorTempUnits, string l_SensorSerialCode = "")
        {
            this.mSensorLogic = l_SensorLogic;
            this.Enabled = l_Enabled;
            this.Detected = l_Detected;
            this.SensorName = l_SensorName;
            this.SensorSerialPort = l_SensorSerialPort;
            this.SensorNumber = l_SensorNumber;
            this.SensorPresValue = l_SensorValue;
            this.SensorUnits = l_SensorUnits;
            this.SensorTempUnits = l_SensorTempUnits;
            this.SensorSerialCode = l_SensorSerialCode;
            lock (_lockerSensor)
                dPairVal = new Dictionary<int, CPairVal>();
            dAlarm = new Dictionary<int, CAlarm>();
            // The low bound is drawn between SensorNumber − 0.3 and + 0.3 and the high one between
            // + 0.4 and + 0.6, e.g. for sensor 2 from [1.7, 2.3] and [2.4, 2.6].
            dRandomSeedLow = Utils.GetRandomNumber(SensorNumber - 0.3, SensorNumber + 0.3);
            dRandomSeedHigh = Utils.GetRandomNumber(SensorNumber + 0.4, SensorNumber + 0.6);
            // Max starts at the lowest double and min at the highest, so the first SetMinMax
            // sample replaces both; e.g. a first pressure of 2.5 sets max and min to 2.5.
            SensorMaxPresValue = double.MinValue;
            SensorMinPresValue = double.MaxValue;
            SensorMaxTempValue = double.MinValue;
            SensorMinTempValue = double.MaxValue;
            mColor = Utils.dColors[SensorNumber];
            mTColor = Utils.dColors[SensorNumber];
            CreateCircle();
        }

        /// <summary>
        /// Fills the whole 9×9 bitmap with the given colour, stores it in circle and returns it.
        /// </summary>
        public Bitmap CreateCircle(Color c)
        {
            circle = new Bitmap(9, 9);
            using (Graphics graph = Graphics.FromImage(circle))
            {
                using (Brush brush = new SolidBrush(c))
                {
                    graph.FillRectangle(brush, 0, 0, 9, 9);
                }
            }
            return circle;
        }
        /// <summary>
        /// Uses mColor when SensorVariables is 0 or 2, the modes that handle pressure, and mTColor
        /// otherwise, then draws the same solid 9×9 block as the overload.
        /// </summary>
        public Bitmap CreateCircle()
        {
            mTColor = mTColor;
            var c = (COptions.SensorVariables == 0 || COptions.SensorVariables == 2) ? mColor : mTColor;
            circle = new Bitmap(9, 9);
            using (Graphics graph = Graphics.FromImage(circle))
            {
                using (Brush brush = new SolidBrush(c))
                {
                    graph.FillRectangle(brush, 0, 0, 9, 9);
                }
            }
            return circle;
        }
        /// <summary>
        /// Resets the counters and bFirst, then starts one worker thread. Mode 0 uses the
        /// event-driven streamed reader and every other mode uses the polling loop. The previous t
        /// is overwritten without being joined, so StopTests should run first.
        /// </summary>
        public void RunTests()
        {
            countPres = 0;
            nCountRead = 0;
            nLastCountRead = 0;
            // Resetting bFirst makes DoProcess re-base the timestamps on the first frame of the
            // new run.
            bFirst = true;
            if (COptions.SensorVariables == 0)
            {
                t = new Thread(new ThreadStart(VRunOnlyPressureTest));
            }
            else
            {
                t = new Thread(new ThreadStart(VRunTest));
            }
            t.Start();
        }
        /// <summary>
        /// The baud rate follows SensorType; every call puts a new port object in mSerialPort,
        /// which the caller must close and dispose.
        /// </summary>
        private void CreateAndOpenPort()
        {
            mSerialPort = new SerialPortIo(new SerialPortConfig(SensorSerialPort, (SensorType == 0 ? 115200 : 256000), 8, StopBits.One, Parity.None, false, false));
        }
        /// <summary>
        /// Takes the text after the first colon (all of it when there is no colon) and reads the
        /// first and third space-separated tokens as Min and Max; e.g. "P: 0 to 250" gives Min 0,
        /// Max 250, R 250. Min goes through double.Parse, which follows the current culture, while
        /// Max goes through QuickDoubleParse, which accepts '.' or ','. Fewer than three tokens
        /// throw, and the caller catches that.
        /// </summary>
        private RangeTP ParseRange(string s)
        {
            s = s.Substring(s.IndexOf(":") + 1);
            var parts = s.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            var l_r = new RangeTP();
            l_r.Min = double.Parse(parts[0].Trim());
            l_r.Max = QuickDoubleParse(parts[2].Trim());
            l_r.R = l_r.Max - l_r.Min;
            return l_r;
        }

        /// <summary>
        /// Each command gets a fixed 50 ms before ReadExisting collects whatever has arrived by
        /// then. On failure both display strings show [0, 0], while PRange and TRange keep whatever
        /// was parsed before the exception.
        /// </summary>
        public void ReadRange()
        {
            try
            {
                CreateAndOpenPort();
                mSerialPort.Write(Utils.CommandReadPresRange + "\r\n");
                System.Threading.Thread.Sleep(50);
                string resultPres = mSerialPort.ReadExisting();
                mSerialPort.Write(Utils.CommandReadTempRange + "\r\n");
                System.Threading.Thread.Sleep(50);
                string resultTemp = mSerialPort.ReadExisting();
                PRange = ParseRange(resultPres);
                TRange = ParseRange(resultTemp);
                PressureRange = "Pres Range: [" + PRange.Min + ", " + PRange.Max + "]";
                TempRange = "Temp Range: [" + TRange.Min + ", " + TRange.Max + "]";
                mSerialPort.Close();
                mSerialPort.Dispose();
            }
            catch (Exception ex)
            {
                try
                {
                    mSerialPort.Close();
                    mSerialPort.Dispose();
                }
                catch { }
                PressureRange = "Pres Range: [0, 0]";
                TempRange = "Temp Range: [0, 0]";
            }
        }
        /// <summary>
        /// Returns true only when the serial query succeeds. On any exception SensorSerialCode
        /// falls back to the sensor number and the port is closed.
        /// </summary>
        public bool ReadSerial()
        {
            try
            {
                CreateAndOpenPort();
                // The first command's reply is drained with ReadExisting so that the following
                // ReadLine sees the answer to the serial query.
                mSerialPort.Write(Utils.CommandHydr0 + "\r\n");
                System.Threading.Thread.Sleep(50);
                string result = mSerialPort.ReadExisting();
                mSerialPort.Write(Utils.CommandReadSerial + "\r\n");
                result = mSerialPort.ReadLine();
                // Up to four more queries follow the first one, five lines in all (the counter
                // runs 3, 2, 1, 0); after that the last line is used whether or not it has the
                // expected prefix.
                int nSerialReadCount = 3;
                while (!result.StartsWith(Utils.ResponseSerial) && nSerialReadCount >= 0)
                {
                    mSerialPort.Write(Utils.CommandReadSerial + "\r\n");
                    result = mSerialPort.ReadLine();
                    nSerialReadCount--;
                }
                // The second space-separated token becomes the code; a line with only one token
                // throws and lands in the fallback.
                var s = result.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries)[1];
                SensorSerialCode = s.Substring(0, s.Length);
                mSerialPort.Close();
                mSerialPort.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                try
                {
                    mSerialPort.Close();
                    mSerialPort.Dispose();
                }
                catch { }
                SensorSerialCode = SensorNumber.ToString();
                return false;
            }
        }
        /// <summary>
        /// Opens a fresh port for each call and returns double.MinValue on any exception. In test
        /// mode it returns a random value between the seeds without touching the port.
        /// QuickDoubleParse returns NaN instead of throwing for malformed text, so NaN can also
        /// come back.
        /// </summary>
        public double ReadVal()
        {
            double value = double.MinValue;
            try
            {
                if (!COptions.bTest)
                {
                    CreateAndOpenPort();
                    mSerialPort.Write(Utils.CommandHydr0 + "\r\n");
                    System.Threading.Thread.Sleep(50);
                    string result = mSerialPort.ReadExisting();
                    mSerialPort.Write(Utils.CommandReadPressure + "\r\n");
                    value = QuickDoubleParse(mSerialPort.ReadLine());
                    mSerialPort.Close();
                    mSerialPort.Dispose();
                }
                else
                {
                    value = Utils.GetRandomNumber(dRandomSeedLow, dRandomSeedHigh);
                }
            }
            catch
            {
                try
                {
                    mSerialPort.Close();
                    mSerialPort.Dispose();
                }
                catch { }
                value = double.MinValue;
            }
            return value;
        }
        /// <summary>
        /// Parses an optional '-', then digits, then an optional '.' or ',' and more digits; it
        /// accepts no exponent and no '+'. Empty input, a lone '-', or a character after the
        /// integer digits that is neither a digit nor a separator gives NaN, while any non-digit
        /// after the fractional digits just ends parsing. Example: "-3,25" gives 3, then adds 0.2
        /// and 0.05, so -3.25; "12\r" gives NaN; "1.5\r" gives 1.5.
        /// </summary>
        private static double QuickDoubleParse(string input)
        {
            double result = 0;
            int pos = 0, len = input.Length;
            if (len == 0) return double.NaN;
            char c = input[0];
            double sign = 1;
            if (c == '-')
            {
                sign = -1;
                pos++;
                if (pos >= len) return double.NaN;
            }
            while (true)
            {
                if (pos >= len) return sign * result;
                c = input[pos++];
                if (c < '0' || c > '9') break;
                result = result * 10d + (c - '0');
            } // while 
            if (c != '.' && c != ',') return double.NaN;
            double exp = 0.1;
            while (pos < len)
            {
                c = input[pos++];
                if (c < '0' || c > '9') break;
                result += (c - '0') * exp;
                exp *= 0.1;
            }
            return sign * result;
        }
        /// <summary>
        /// Streaming worker for mode 0. It opens the port, sends the password command, clears the
        /// sample store, sends the stream command and subscribes the frame handler, then only
        /// waits; samples arrive through DataReceivedHandlerPresWithProcess. A failure during setup
        /// or while running is logged as a Disconnection alarm.
        /// </summary>
        private void VRunOnlyPressureTest()
        {
            try
            {
                lastP = lastT = 0;
                lValsPres = new List<double>();
                if (!COptions.bTest)
                {
                    CreateAndOpenPort();
                    // Both buffers are cleared before the password command so that stale bytes
                    // from an earlier session are not taken as its reply; the reply itself is
                    // drained and ignored.
                    mSerialPort.DiscardInBuffer();
                    mSerialPort.DiscardOutBuffer();
                    mSerialPort.Flush();
                    mSerialPort.Write(Utils.CommandPassword + "\r\n");
                    Thread.Sleep(100);
                    try
                    {
                        mSerialPort.ReadExisting();
                    }
                    catch { }
                }
                // Swapped under the same lock that guards every sample write.
                lock (_lockerSensor)
                    dPairVal = new Dictionary<int, CPairVal>();
                // lastRead stays at MinValue until a sample arrives, so a disconnection alarm
                // raised before then carries that time.
                this.lastRead = DateTime.MinValue;
                bRun = true;
                nCount = 0;
                nTempCount = 0;
                nFirstDiscard = 0;
                if (!COptions.bTest)
                {
                    try
                    {
                        if (COptions.SensorVariables == 0)
                        {
                            if (isDebugging)
                            {
                                Console.WriteLine("--Sensor " + SensorNewName + "-CommandHydrAllPres");
                            }
                            // The write and the subscription happen under the static port lock, so
                            // two sensors starting together do not interleave these steps.
                            lock (_lockerComPort)
                            {
                                if (isDebugging)
                                {
                                    Console.WriteLine("--Sensor _lockerComPort before" + SensorNewName + "-CommandHydrAllPres");
                                }
                                mSerialPort.Write(Utils.CommandHydrAllPres + "\r\n");
                                if (isDebugging)
                                {
                                    Console.WriteLine("--Sensor _lockerComPort after" + SensorNewName + "-CommandHydrAllPres");
                                }
                                try
                                {
                                    // Removing before adding keeps a single subscription if this
                                    // port object already had the handler; a failed removal is
                                    // only logged.
                                    mSerialPort.DataReceivedRemove(this.DataReceivedHandlerPresWithProcess);
                                    mSerialPort.DataErrorRemove(this.DataError);
                                }
                                catch (Exception ex)
                                {
                                    if (isDebugging)
                                    {
                                        Console.WriteLine("--Sensor _lockerComPort after" + SensorNewName + "-CommandHydrAllPres exception: " + ex.ToString());
                                    }
                                }
                                mSerialPort.DataReceivedAdd(this.DataReceivedHandlerPresWithProcess);
                                mSerialPort.DataErrorAdd(this.DataError);
                                if (isDebugging)
                                {
                                    Console.WriteLine("--Sensor _lockerComPort " + SensorNewName + "-DataReceivedAdd");
                                }
                            }
                        }
                        stopwatch = new Stopwatch();
                        stopwatch.Start();
                        // FirstEllapsedMilli is read right after Start, so the delay windows in
                        // DoProcess count from here.
                        FirstEllapsedMilli = stopwatch.ElapsedMilliseconds;
                        int kk1 = 0;
                        // In test mode this thread exits right after setup without producing data,
                        // even for mode 0. Otherwise it sleeps in 50 ms steps until StopTests
                        // clears bRun.
                        while (bRun)
                        {
                            kk1++;
                            try
                            {
                                if (kk1 >= 10)
                                {
                                    if (bFirst)
                                    {
                                    }
                                    kk1 = 0;
                                }
                            }
                            catch { }
                            Thread.Sleep(50);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (isDebugging)
                        {
                            Console.WriteLine("--Sensor " + SensorNewName + "- ERROR: " + ex.ToString());
                        }
                        // A disconnection alarm is raised only while running, so an exception
                        // caused by StopTests closing the port does not report one. Alarm keys
                        // are dAlarm.Count, so they stay 0..n-1 only while entries are never
                        // removed.
                        if (bRun)
                        {
                            InAlarm = true;

                            dAlarm[dAlarm.Count] = new CAlarm(SensorName, SensorSerialCode, "Disconnection", "-", 0, this.lastRead, circle);
                            nCountAlarm++;
                            Form_Dashboard.SetAlarm();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (isDebugging)
                {
                    Console.WriteLine("--Sensor " + SensorNewName + "- ERROR2: " + ex.ToString());
                }
                // The port could not be opened or unlocked: recorded as a disconnection too, unless
                // the stop aborted the thread.
                if (ex is ThreadAbortException) return;
                InAlarm = true;
                dAlarm[dAlarm.Count] = new CAlarm(SensorName, SensorSerialCode, "Disconnection", "-", 0, this.lastRead, circle);
                nCountAlarm++;
                Form_Dashboard.SetAlarm();
            }
        }
        /// <summary>
        /// Polling worker for the other modes. Each pass sends text commands, timestamps and stores
        /// one sample, checks alarms and then sleeps. In test mode it makes random pressures, with
        /// temperature equal to pressure + 20, instead of using the port.
        /// </summary>
        private void VRunTest()
        {
            try
            {
                lastP = lastT = 0;
                lValsPres = new List<double>();
                if (!COptions.bTest)
                {
                    CreateAndOpenPort();
                    mSerialPort.Write(Utils.CommandPassword + "\r\n");
                    System.Threading.Thread.Sleep(200);
                    try
                    {
                        mSerialPort.ReadExisting();
                    }
                    catch { }
                }
                lock (_lockerSensor)
                    dPairVal = new Dictionary<int, CPairVal>();
                dtStart = DateTime.Now;
                this.lastRead = DateTime.MinValue;
                bRun = true;
                nFirstDiscard = 0;
                nCount = 0;
                nTempCount = 0;
                byte[] bArr = new byte[4096];
                int divValue = (SensorType == 0 ? 4 : 2);
                int bytesNumber = (SensorType == 0 ? 10 : 8);
                int countMax = (SensorType == 0 ? 15 : 13);
                double TotSpan = (SensorType == 0 ? 100000f : 10000f);
                double factP = PRange.R / TotSpan;
                double factT = TRange.R / TotSpan;

                if (!COptions.bTest)
                {
                    try
                    {
                        // A further 200 ms wait, then the clock restarts so that timestamps and
                        // delay windows begin at the first poll.
                        System.Threading.Thread.Sleep(200);
                        dtStart = DateTime.Now;
                        stopwatch = new Stopwatch();
                        stopwatch.Start();
                        FirstEllapsedMilli = stopwatch.ElapsedMilliseconds;
                        while (bRun)
                        {
                            // While Form_Dashboard.nPause is nonzero, nothing is sent or stored;
                            // clearing bRun still ends the loop.
                            if (Form_Dashboard.nPause == 0)
                            {
                                if (COptions.SensorVariables == 2)
                                {
                                    // Discarding input first lets ReadLine read the reply to this
                                    // command instead of earlier leftovers; a read or parse
                                    // exception keeps the previous lastP.
                                    mSerialPort.DiscardInBuffer();
                                    mSerialPort.Write(Utils.CommandReadPressure + "\r\n");
                                    try
                                    {
                                        lastP = QuickDoubleParse(mSerialPort.ReadLine());
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                                // Temperature is read in modes 1 and 2; in every other mode lastT
                                // is forced to 0.
                                if (COptions.SensorVariables == 1 || COptions.SensorVariables == 2)
                                {
                                    mSerialPort.DiscardInBuffer();
                                    mSerialPort.Write(Utils.CommandReadTemp + "\r\n");
                                    try
                                    {
                                        lastT = QuickDoubleParse(mSerialPort.ReadLine());
                                    }
                                    catch (Exception ex)
                                    {
                                    }
                                }
                                else
                                {
                                    lastT = 0;
                                }
                                // Timestamps are the wall-clock start plus the stopwatch's
                                // elapsed time, so they stay monotonic even if the system clock
                                // changes.
                                this.lastRead = dtStart.Add(stopwatch.Elapsed);

                                // Net effect of both branches: pressure is lastP −
                                // PressCalibrationVal in mode 2, and in mode 0 unless
                                // PressureIntervalToMs is nonzero and bFilter is on, in which case
                                // it is 0. Temperature is lastT in modes 1 and 2. Everything else
                                // is 0. E.g. mode 1 with interval 0 stores pressure 0 and
                                // temperature lastT.
                                if (COptions.PressureIntervalToMs == 0 && COptions.SensorVariables != 2)
                                {
                                    if (COptions.SensorVariables == 0)
                                    {
                                        SensorPresValue = lastP - PressCalibrationVal;
                                        SensorTempValue = 0;
                                    }
                                    else if (COptions.SensorVariables == 2)
                                    {
                                        SensorPresValue = lastP - PressCalibrationVal;
                                        SensorTempValue = 0;
                                    }
                                    else
                                    {
                                        SensorPresValue = 0;
                                    }
                                    if (COptions.SensorVariables == 1 || COptions.SensorVariables == 2)
                                    {
                                        SensorTempValue = lastT;
                                        SensorPresValue = 0;
                                    }
                                    else
                                    {
                                        SensorTempValue = 0;
                                    }
                                }
                                else
                                {
                                    if (COptions.SensorVariables == 0 && !COptions.bFilter)
                                    {
                                        SensorPresValue = lastP - PressCalibrationVal;
                                    }
                                    else if (COptions.SensorVariables == 2)
                                    {
                                        SensorPresValue = lastP - PressCalibrationVal;
                                    }
                                    else
                                    {
                                        SensorPresValue = 0;
                                    }
                                    if (COptions.SensorVariables == 1 || COptions.SensorVariables == 2)
                                    {
                                        SensorTempValue = lastT;
                                    }
                                    else
                                    {
                                        SensorTempValue = 0;
                                    }
                                }
                                SetMinMax();
                                lock (_lockerSensor)
                                {
                                    // The nCount keys make the dictionary a series 0, 1, 2…; the
                                    // lock keeps this write from overlapping the dictionary swap
                                    // at run start.
                                    dPairVal[nCount] =
                                    new CPairVal(lastRead, SensorPresValue, SensorTempValue);
                                }
                                nCount++;
                                nCountRead++;
                                // With the alarm delay on, limit alarms start only after
                                // AlarmDelay seconds; with it off, at once. Trigger checks always
                                // wait for the first second.
                                if (!COptions.bAlarmDelay || stopwatch.ElapsedMilliseconds - FirstEllapsedMilli > COptions.AlarmDelay * 1000)
                                {
                                    CheckAlarm();
                                }
                                if (stopwatch.ElapsedMilliseconds - FirstEllapsedMilli > 1000)
                                {
                                    CheckTrigger();
                                }
                                // A nonzero interval sets the pause between polls in ms, e.g. 100
                                // gives at most about ten samples per second, less the command
                                // time; zero polls as fast as the port answers, with a 1 ms pause.
                                if (COptions.PressureIntervalToMs != 0)
                                {
                                    System.Threading.Thread.Sleep((int)COptions.PressureIntervalToMs);
                                }
                                else if (COptions.SensorVariables == 2)
                                {
                                    System.Threading.Thread.Sleep(1);
                                }
                                else
                                {
                                    System.Threading.Thread.Sleep(1);
                                }
                            }
                        }
                        stopwatch.Stop();
                    }
                    catch (Exception ex)
                    {
                        // Any exception escaping the loop adds a Disconnection alarm stamped with
                        // the last sample time, whether or not bRun is still set.
                        InAlarm = true;
                        dAlarm[dAlarm.Count] = new CAlarm(SensorName, SensorSerialCode, "Disconnection", "-", 0, this.lastRead, circle);
                        nCountAlarm++;
                        Form_Dashboard.SetAlarm();
                    }
                }
                else
                {
                    // Test-mode loop: no port, no alarm delay and no trigger check; pressures are
                    // random values between the seeds minus the calibration.
                    try
                    {
                        dtStart = DateTime.Now;
                        stopwatch = new Stopwatch();
                        stopwatch.Start();
                        while (bRun)
                        {
                            if (Form_Dashboard.nPause == 0)
                            {
                                this.lastRead = dtStart.Add(stopwatch.Elapsed);
                                SensorPresValue = Utils.GetRandomNumber(dRandomSeedLow, dRandomSeedHigh) - PressCalibrationVal;
                                SensorTempValue = SensorPresValue + 20;
                                SetMinMax();
                                lock (_lockerSensor)
                                {
                                    dPairVal[nCount] = new CPairVal(lastRead, SensorPresValue, SensorTempValue);
                                }
                                nCount++;
                                nCountRead++;
                                CheckAlarm();
                            }

                            // Unlike the real loop, this one sleeps even while paused.
                            if (COptions.PressureIntervalToMs != 0)
                                System.Threading.Thread.Sleep((int)COptions.PressureIntervalToMs);
                            else System.Threading.Thread.Sleep(1);
                        }
                        stopwatch.Stop();
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                // The port could not be opened or unlocked: recorded as a disconnection too, unless
                // the stop aborted the thread.
                if (ex is ThreadAbortException) return;
                InAlarm = true;
                dAlarm[dAlarm.Count] = new CAlarm(SensorName, SensorSerialCode, "Disconnection", "-", 0, this.lastRead, circle);
                nCountAlarm++;
                Form_Dashboard.SetAlarm();
            }
        }
        /// <summary>
        /// Subscribed alongside the frame handler; its empty body means serial error events are
        /// ignored.
        /// </summary>
        private void DataError(object sender, SerialErrorReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Does not return after one batch: it keeps polling BytesToRead until bRun is cleared,
        /// rebuilding frames byte by byte in l. A frame starts with a byte of value 35, then 02,
        /// and runs to countMax bytes (15 for SensorType 0, 13 otherwise), whose last byte must be
        /// 0. Pressure is read from offset 6 (4 bytes as Int32 or 2 bytes as Int16) and the device
        /// timer as an Int32 from offset bytesNumber (10 or 8), both in host byte order.
        /// </summary>
        private void DataReceivedHandlerPresWithProcess(object sender, SerialDataReceivedEventArgs e)
        {
            if (isDebugging)
            {
                Console.WriteLine("--Sensor " + SensorNewName + "- DataReceivedHandlerPresWithProcess");
            }
            if (!bRun)
            {
                if (isDebugging)
                {
                    Console.WriteLine("--Sensor " + SensorNewName + "- NOT RUNNING DataReceivedHandlerPresWithProcess");
                }
                return;
            }
            int divValue = (SensorType == 0 ? 4 : 2);
            int countMax = (SensorType == 0 ? 15 : 13);
            int bytesNumber = (SensorType == 0 ? 10 : 8);
            double TotSpan = (SensorType == 0 ? 100000f : 10000f);
            var parentPort = (SerialPort)sender;
            try
            {
                List<byte> l = new List<byte>();
                byte[] vals = new byte[divValue];
                byte[] val = new byte[4];
                int read = 0;
                lasTime = 0;
                // Scale from raw counts to range units; e.g. R = 250 with SensorType 1 (span
                // 10000) gives 0.025, so a raw 4000 becomes 100.
                double factP = PRange.R / TotSpan;
                byte prevByte = 0, lastByte = 0;
                while (bRun)
                {
                    if (parentPort.BytesToRead > 0)
                    {
                        try
                        {
                            int avaiBytes = parentPort.BytesToRead;
                            // A backlog of 4096 bytes or more, the size of the read array, is
                            // thrown away and the partial frame restarted.
                            if (avaiBytes >= 4096)
                            {
                                parentPort.DiscardInBuffer();
                                l = new List<byte>();
                                continue;
                            }
                            byte[] bytes = new byte[4096];
                            avaiBytes = parentPort.Read(bytes, 0, avaiBytes);
                            for (int j = 0; j < avaiBytes; j++)
                            {
                                if (!bRun) break;
                                prevByte = lastByte;
                                lastByte = bytes[j];
                                // A frame starts only on a value of 35 when nothing has been
                                // collected; any other byte arriving before a start is ignored.
                                if (lastByte == 35
                                    && l.Count == 0)
                                {
                                    l.Add(lastByte);
                                }
                                else if (lastByte == 02
                                    && l.Count == 1)
                                {
                                    l.Add(lastByte);
                                }
                                else if (l.Count == 1)
                                {
                                    // A start byte not followed by 02 throws away both the partial
                                    // frame and everything still in the port's input buffer; the
                                    // bytes already copied into bytes are still scanned.
                                    parentPort.DiscardInBuffer();
                                    l = new List<byte>();
                                    continue;
                                }

                                else
                                {
                                    if (l.Count >= 2
                                        && l.Count < countMax)
                                    {
                                        // For SensorType other than 0, 0x5c is not stored and the
                                        // byte after it is replaced: 0x01 by 0x23, 0x02 by 0x00,
                                        // 0x03 by 0x5c, and any other byte is dropped. For
                                        // SensorType 0, the 0x5c itself is stored and the byte
                                        // after it is dropped.
                                        if (SensorType != 0
                                            && lastByte == 0x5c)
                                        {
                                            continue;
                                        }
                                        else if (prevByte == 0x5c
                                            && SensorType != 0)
                                        {
                                            if (lastByte == 0x01)
                                                l.Add(0x23);
                                            if (lastByte == 0x02)
                                                l.Add(0x00);
                                            if (lastByte == 0x03)
                                                l.Add(0x5c);
                                        }
                                        else if (prevByte == 0x5c)
                                            continue;
                                        else
                                        {
                                            l.Add(lastByte);
                                        }
                                    }
                                    // Once countMax bytes are collected the frame closes: a
                                    // trailing 0 gets it decoded, and any other final byte drops
                                    // it.
                                    if (l.Count == countMax)
                                    {
                                        if (lastByte == 0)
                                        {
                                            l.CopyTo(6, vals, 0, divValue);
                                            l.CopyTo(bytesNumber, val, 0, 4);
                                            // E.g. with SensorType 1, bytes 6–7 reading 4000 and
                                            // factP 0.025 give rP = 100.
                                            double rP = (divValue == 4 ? BitConverter.ToInt32(vals, 0) * factP : BitConverter.ToInt16(vals, 0) * factP);
                                            // The frame is used only if its pressure is within 100
                                            // of lastP, which starts at 0 each run; collection
                                            // restarts either way.
                                            if (Math.Abs(lastP - rP) < 100)
                                            {
                                                lastP = rP;
                                                int newTimer = BitConverter.ToInt32(val, 0);
                                                DoProcess(newTimer);
                                            }
                                            l = new List<byte>();
                                        }
                                        else
                                        {
                                            l = new List<byte>();
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // A failure while reading or decoding drops the partial frame, and the
                            // loop carries on.
                            l = new List<byte>();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Turns a decoded frame's device timer, taken as milliseconds, into a stored sample. The
        /// first frame after RunTests re-bases the clock and the next five are dropped. After that,
        /// a frame must be later than lastPeriod and, once samples exist, at least
        /// PressureIntervalToMs after it. Timestamps are dtStart plus time − lastTime, so they
        /// follow the device clock rather than the arrival time.
        /// </summary>
        private void DoProcess(int time)
        {
            // Frames arriving while paused are dropped entirely and do not advance the start-up
            // counters.
            if (Form_Dashboard.nPause == 0)
            {
                lock (_lockerSensor)
                {
                    lastT = 0;
                    if (bFirst)
                    {
                        bFirst = false;
                        DateTime dt = DateTime.Now;
                        lastRead = dt;
                        dtStart = dt;
                        lastTime = time;
                        lastPeriod = 0;
                        return;
                    }
                    else if (nFirstDiscard < 5)
                    {
                        nFirstDiscard++;
                        return;
                    }
                    // Example: with lastPeriod 1000 and an interval of 10, a frame at 1005 is
                    // rejected and one at 1012 passes on; a device time that repeats or goes
                    // backwards is rejected.
                    if (time <= lastPeriod) return;
                    if (time - lastPeriod < (int)COptions.PressureIntervalToMs
                        && dPairVal.Any()) return;


                    // A gap larger than the interval + 5 ms replaces time with lastPeriod + 2;
                    // e.g. with an interval of 10, lastPeriod 1000 and time 1030, time becomes
                    // 1002.
                    if (lastPeriod != 0
                        && (time - lastPeriod) > (int)COptions.PressureIntervalToMs + 5)
                        time = lastPeriod + 2;

                    lastPeriod = time;

                    // The stamp must not equal one already stored and must be at least the
                    // interval after the last entry that dPairVal enumerates; otherwise the frame
                    // only advances lastPeriod.
                    lastRead = dtStart.AddMilliseconds(time - lastTime);
                    var lastPairTime = dPairVal.Values.LastOrDefault()?.dt;
                    if (dPairVal.Any(x => x.Value.dt == lastRead) ||
                        lastRead.Subtract(lastPairTime ?? DateTime.MinValue).TotalMilliseconds < (int)COptions.PressureIntervalToMs)
                        return;
                    // Streamed samples carry pressure only; temperature is stored as 0.
                    SensorTempValue = 0;
                    SensorPresValue = lastP - PressCalibrationVal;
                    SetMinMax();
                    dPairVal[nCount] = new CPairVal(lastRead, SensorPresValue, SensorTempValue);
                    nCount++;
                    nCountRead++;
                }
                // The alarm and trigger checks run after the lock is released, so a dashboard call
                // or UI Invoke inside them does not block other sensors' stores.
                if (!COptions.bAlarmDelay || stopwatch.ElapsedMilliseconds - FirstEllapsedMilli > COptions.AlarmDelay * 1000)
                {
                    CheckAlarm();
                }
                if (stopwatch.ElapsedMilliseconds - FirstEllapsedMilli > 1000)
                {
                    CheckTrigger();
                }
            }
        }
        /// <summary>
        /// Array.Reverse changes the caller's array in place. With exactly four bytes on a
        /// little-endian host, this reads them as a big-endian float; with more than four, the
        /// value comes from the last four original bytes in reverse order.
        /// </summary>
        public float floatConversion(byte[] bytes)
        {
            Array.Reverse(bytes);
            return BitConverter.ToSingle(bytes, 0);
        }

        /// <summary>
        /// Checks pressure only, and only when bAlarm is set and the mode includes pressure. Every
        /// sample at or above HighPressureAlarm adds a new High Limit entry; e.g. with a limit of
        /// 5.0, readings of 5.0 and 5.2 add two entries, and a later 4.9 clears InAlarm without
        /// removing them.
        /// </summary>
        public void CheckAlarm()
        {
            if (bAlarm)
            {
                if (COptions.SensorVariables == 0 || COptions.SensorVariables == 2)
                {
                    if (bAlarm && SensorPresValue >= HighPressureAlarm)
                    {
                        InAlarm = true;
                        dAlarm[dAlarm.Count] = new CAlarm(SensorName, SensorSerialCode, "High Limit", "-", SensorPresValue, this.lastRead, circle);
                        nCountAlarm++;
                        Form_Dashboard.SetAlarm();
                    }
                    else
                    {
                        InAlarm = false;
                    }
                }
            }
        }
        /// <summary>
        /// A max crossing is tested before a min crossing, both strictly, so a value equal to
        /// MaxPres does not trigger. Only the first trigger across all sensors starts recording,
        /// and only while bFirstAlarm and bUsed are false and COptions.bTrigger is on. Any
        /// exception, such as one from a missing trigger table, is swallowed.
        /// </summary>
        public void CheckTrigger()
        {
            try
            {
                bool bTriggered = false;
                // Matches by the name the Triggers view saves the record under: SensorNewName once
                // the sensor is renamed, else SensorName.
                var tr = Form_Dashboard.triggerTable.lT.FirstOrDefault(x => x.SensorName == (this.SensorNewName ?? this.SensorName));
                if (tr == null)
                {
                    return;
                }
                if (tr.bMax && tr.MaxPres < this.SensorPresValue)
                {
                    bTriggered = true;
                }
                else if (tr.bMin && tr.MinPres > this.SensorPresValue)
                {
                    bTriggered = true;
                }
                if (bTriggered)
                {
                    if (!Form_Dashboard.bFirstAlarm && !Form_Dashboard.bUsed && COptions.bTrigger)
                    {
                        Form_Dashboard.bFirstAlarm = true;
                        // The recording start is set TriggerOffset seconds before now; e.g. an
                        // offset of 3 starts it 3 s before the crossing was seen.
                        Form_Dashboard.dtFirstAlarm =
                            new DateTime?(DateTime.Now.AddSeconds(-1 * COptions.TriggerOffset));
                        Form_Dashboard.bRecording = true;
                        // Invoke runs the graph calls on the control's UI thread and blocks this
                        // reader thread until they finish.
                        mSensorLogic.ucGraph.Invoke(
                        (Action)(() =>
                        {
                            mSensorLogic.ucGraph.SetName("");
                            mSensorLogic.ucGraph.PrepareTriggerRecord();
                        }));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Any unit string other than "ºC" is treated as Fahrenheit: 25 becomes 25 × 9 / 5 + 32 =
        /// 77.
        /// </summary>
        public static double ConvertUnitsTemp(double val)
        {
            if (COptions.TemperatureUnits == "ºC")
            {
                return val;
            }
            return (((val) * 9.0) / 5.0) + 32.0;
        }

        /// <summary>
        /// The input is taken in bar: "bar" keeps it, "psi" multiplies it by 14.5038, and any other
        /// unit string multiplies it by 0.1. A nonzero PressureType adds the fixed offset for that
        /// unit; e.g. 2 bar in psi with PressureType 1 gives 14.6959 + 29.0076 = 43.7035.
        /// </summary>
        public static double ConvertUnits(double val)
        {
            if (COptions.PressureUnits == "bar")
            {
                return (COptions.PressureType == 0 ? val : val + 1.01325);
            }
            else if (COptions.PressureUnits == "psi")
            {
                return (COptions.PressureType == 0 ? 14.5038 * val : 14.6959 + 14.5038 * val);
            }
            return (COptions.PressureType == 0 ? 0.1 * val : 0.101325 + 0.1 * val);
        }

        /// <summary>
        /// Pressure extremes are tracked only in modes 0 and 2 and temperature extremes only in
        /// modes 1 and 2, so the zeros stored for a variable that is not read do not pull its
        /// minimum down.
        /// </summary>
        private void SetMinMax()
        {
            if (COptions.SensorVariables == 0 || COptions.SensorVariables == 2)
            {
                if (SensorMaxPresValue < SensorPresValue)
                {
                    SensorMaxPresValue = SensorPresValue;
                }
                if (SensorMinPresValue > SensorPresValue)
                {
                    SensorMinPresValue = SensorPresValue;
                }
            }
            if (COptions.SensorVariables == 1 || COptions.SensorVariables == 2)
            {
                if (SensorMaxTempValue < SensorTempValue)
                {
                    SensorMaxTempValue = SensorTempValue;
                }
                if (SensorMinTempValue > SensorTempValue)
                {
                    SensorMinTempValue = SensorTempValue;
                }
            }
        }
        /// <summary>
        /// Order matters. bRun is cleared first so the loops and the frame handler exit on their
        /// next check; then the handler is detached, the worker gets up to 200 ms to finish, and
        /// only then is the port closed and disposed. The thread is aborted last. Every step's
        /// exception is swallowed, so calling this before any run only hits caught exceptions.
        /// </summary>
        public void StopTests()
        {
            try
            {
                bRun = false;
                try
                {
                    mSerialPort.DataReceivedRemove(this.DataReceivedHandlerPresWithProcess);
                }
                catch
                {

                }
                if (t != null)
                    t.Join(200);
                if (!COptions.bTest)
                {
                    try
                    {
                        mSerialPort.Close();
                    }
                    catch
                    {

                    }
                    try
                    {
                        mSerialPort.Dispose();
                    }
                    catch { }
                }
                if (t != null)
                    t.Abort();
            }
            catch { }
        }
        /// <summary>
        /// Builds a new filter from FilterN and FilterT on each call, so option changes apply to
        /// the next call; Process receives an array copy, and the result is a new list.
        /// </summary>
        public List<double> DoFilter(List<double> vals)
        {
            var sgf = new SavitzkyGolayFilter(COptions.FilterN, COptions.FilterT);
            return sgf.Process(vals.ToArray()).ToList();
        }
    }
}

/*
 * Opens a serial port from a SerialPortConfig and wraps it behind ISerialPortIo. Most members pass
 * straight through to the SerialPort. DataReceived handlers are kept in a delegate of this class
 * and served by a polling background thread. The first added handler starts that thread, which
 * runs until the port is no longer open. Error handlers attach directly to the port's
 * ErrorReceived.
 */
using System;
using System.IO.Ports;
using System.Runtime.Serialization;
using System.Threading;

namespace RenroZa
{
    /// <summary>
    /// These are read-only settings, used once by the SerialPortIo constructor to build and open
    /// the port.
    /// </summary>
    public class SerialPortConfig
    {
        public string PortName { get; }
        public int BaudRate { get; }
        public int DataBits { get; }
        public StopBits StopBits { get; }
        public Parity Parity { get; }
        public bool DtrEnable { get; }
        public bool RtsEnable { get; }

        public SerialPortConfig(string portName, int baudRate, int dataBits, StopBits stopBits, Parity parity, bool dtrEnable, bool rtsEnable)
        {
            PortName = portName;
            BaudRate = baudRate;
            DataBits = dataBits;
            StopBits = stopBits;
            Parity = parity;
            DtrEnable = dtrEnable;
            RtsEnable = rtsEnable;
        }
    }

    /// <summary>
    /// An open serial port. Reads and writes time out, so a silent port does not block the
    /// caller for ever. DataReceived handlers are called from a reader thread of this class
    /// whenever bytes wait, with the SerialPort as sender, since Mono's port never raises the
    /// event itself.
    /// </summary>
    public class SerialPortIo : ISerialPortIo
    {
        /// <summary>
        /// ReadLine and writes throw TimeoutException when nothing completes within this many
        /// milliseconds.
        /// </summary>
        private const int TimeoutMs = 500;
        private readonly SerialPort mPort;
        private SerialDataReceivedEventHandler mDataReceived;
        private Thread mReader;

        public SerialPortIo(SerialPortConfig config)
        {
            mPort = new SerialPort(config.PortName, config.BaudRate, config.Parity, config.DataBits, config.StopBits);
            mPort.DtrEnable = config.DtrEnable;
            mPort.RtsEnable = config.RtsEnable;
            // WriteLine appends CR LF, and ReadLine returns only once CR LF arrives.
            mPort.NewLine = "\r\n";
            mPort.ReadTimeout = TimeoutMs;
            mPort.WriteTimeout = TimeoutMs;
            // An Open failure propagates out of the constructor, so no SerialPortIo is ever made
            // for a port that did not open.
            mPort.Open();
        }

        public string PortName => mPort.PortName;

        public void Write(string text) => mPort.Write(text);
        public void WriteLine(string text) => mPort.WriteLine(text);
        public string ReadLine() => mPort.ReadLine();
        public string ReadExisting() => mPort.ReadExisting();
        public void DiscardInBuffer() => mPort.DiscardInBuffer();
        public void DiscardOutBuffer() => mPort.DiscardOutBuffer();
        public void Flush() => mPort.BaseStream.Flush();
        public void Close() => mPort.Close();

        public void Dispose()
        {
            mPort.Dispose();
        }

        public void DataReceivedAdd(SerialDataReceivedEventHandler handler)
        {
            mDataReceived += handler;
            // Only one reader thread is started. Removing every handler leaves it polling until
            // the port closes.
            if (mReader == null)
            {
                // As a background thread, it does not keep the process alive at exit.
                mReader = new Thread(ReadLoop) { IsBackground = true };
                mReader.Start();
            }
        }

        public void DataReceivedRemove(SerialDataReceivedEventHandler handler)
        {
            mDataReceived -= handler;
        }

        public void DataErrorAdd(SerialErrorReceivedEventHandler handler)
        {
            mPort.ErrorReceived += handler;
        }

        public void DataErrorRemove(SerialErrorReceivedEventHandler handler)
        {
            mPort.ErrorReceived -= handler;
        }

        private void ReadLoop()
        {
            // SerialDataReceivedEventArgs has no public constructor, so one instance is made
            // without running any constructor. It is reused for every call, and its fields keep
            // their default values.
            var args = (SerialDataReceivedEventArgs)FormatterServices.GetUninitializedObject(typeof(SerialDataReceivedEventArgs));
            try
            {
                while (mPort.IsOpen)
                {
                    // Copying the delegate first means a handler removed on another thread cannot
                    // turn it null between the check and the call.
                    var handler = mDataReceived;
                    // Handlers run on this reader thread, not on the UI thread. While unread bytes
                    // remain, the handler is called again with no pause; otherwise the loop sleeps
                    // 5 ms.
                    if (handler != null && mPort.BytesToRead > 0)
                        handler(mPort, args);
                    else
                        Thread.Sleep(5);
                }
            }
            catch
            {
                // The port was closed under the loop.
            }
        }
    }
}

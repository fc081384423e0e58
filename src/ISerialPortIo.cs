/*
 * Defines disposable, line-based text reading and writing on a named port.
 */
using System;
using System.IO.Ports;

namespace RenroZa
{
    public interface ISerialPortIo : IDisposable
    {
        string PortName { get; }

        string ReadLine();
        void WriteLine(string text);
    }
}

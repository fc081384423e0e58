/*
 * Event argument types: one carries selected values keyed by string, the other a sensor's name and
 * enabled state.
 */
using System;
using System.Collections.Generic;

namespace RenroZa
{
    public class LoadValEventArgs : EventArgs
    {
        public Dictionary<string, CPairVal> dSelectedVals { get; set; }
    }

    public class LoadCheckEventArgs : EventArgs
    {
        public string SensorName { get; set; }
        public bool Enabled { get; set; }
    }
}

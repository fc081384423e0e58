using System;
using System.Collections.Generic;

namespace RenroZa
{
    /// <summary>
    /// Saved settings of every sensor ever configured, keyed by serial code, so they can be given
    /// back to the sensor with that serial on the next detection.
    /// </summary>
    [Serializable]
    public class CSensorConfig
    {
        public Dictionary<string, CSensor> mSensorConfig = new Dictionary<string, CSensor>();
    }
}

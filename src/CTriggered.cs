using System;
using System.Collections.Generic;

namespace RenroZa
{
    /// <summary>
    /// Trigger limits of one sensor: a recording starts when the pressure goes above MaxPres
    /// (bMax) or below MinPres (bMin).
    /// </summary>
    [Serializable]
    public class CTriggered
    {
        public string SensorName { get; set; }
        public string SensorSerial { get; set; }
        public bool bMax { get; set; }
        public bool bMin { get; set; }
        public double MaxPres { get; set; }
        public double MinPres { get; set; }
    }

    [Serializable]
    public class CAllTriggered
    {
        public List<CTriggered> lT { get; set; } = new List<CTriggered>();
    }

    [Serializable]
    public class CAllTimed
    {
    }
}

/*
 * Holds one raised alarm as a plain record whose public fields are set once by the constructor.
 * Because the class is marked Serializable, all its fields, the bitmap included, take part in
 * runtime serialization.
 */
using System;
using System.Drawing;

namespace RenroZa
{
    [Serializable]
    public class CAlarm
    {
        public string SensorName;
        public string SensorSerial;
        /// <summary>
        /// "High Limit" or "Disconnection".
        /// </summary>
        public string Kind;
        public string Detail;
        public double Value;
        public DateTime TimeStamp;
        /// <summary>
        /// The sensor's colour marker when the alarm was raised.
        /// </summary>
        public Bitmap circle;

        /// <summary>
        /// Stores each argument as given. The bitmap reference is shared with the caller, not
        /// copied.
        /// </summary>
        public CAlarm(string l_SensorName, string l_SensorSerial, string l_Kind, string l_Detail, double l_Value, DateTime l_TimeStamp, Bitmap l_circle)
        {
            SensorName = l_SensorName;
            SensorSerial = l_SensorSerial;
            Kind = l_Kind;
            Detail = l_Detail;
            Value = l_Value;
            TimeStamp = l_TimeStamp;
            circle = l_circle;
        }
    }
}

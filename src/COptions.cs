using System;
using System.Configuration;
using System.Globalization;

namespace RenroZa
{
    /// <summary>
    /// Program settings, read once from the appSettings of the program's App.config. Each field
    /// has a key of the same name; a missing key keeps the default given here.
    /// </summary>
    public static class COptions
    {
        public static int SensorVariables = Get("SensorVariables", 0);
        public static string PressureUnits = Get("PressureUnits", "bar");
        public static string TemperatureUnits = Get("TemperatureUnits", "ºC");
        public static int PressureType = Get("PressureType", 0);
        public static double PressureIntervalToMs = Get("PressureIntervalToMs", 10.0);
        public static bool bTest = Get("bTest", false);
        public static double AlarmDelay = Get("AlarmDelay", 1.0);
        public static bool bAlarmDelay = Get("bAlarmDelay", true);
        public static double TriggerOffset = Get("TriggerOffset", 5.0);
        public static bool bTrigger = Get("bTrigger", false);
        public static int FilterN = Get("FilterN", 5);
        public static int FilterT = Get("FilterT", 2);
        public static bool bFilter = Get("bFilter", false);

        /// <summary>
        /// Number format of a pressure in the chosen unit: psi readings are larger and MPa
        /// readings smaller than bar, so they get fewer and more decimals.
        /// </summary>
        public static string GetPressureFormat()
        {
            if (PressureUnits == "psi")
                return "0.00";
            if (PressureUnits == "MPa")
                return "0.0000";
            return "0.000";
        }

        public static string GetTempFormat()
        {
            return "0.0";
        }

        private static T Get<T>(string key, T defaultValue)
        {
            string s = ConfigurationManager.AppSettings[key];
            if (string.IsNullOrEmpty(s))
                return defaultValue;
            return (T)Convert.ChangeType(s, typeof(T), CultureInfo.InvariantCulture);
        }
    }
}

using System;
using System.Collections.Generic;
using System.Drawing;

namespace RenroZa
{
    public static class Utils
    {
        #region Device commands
        // Every command is sent followed by "\r\n" and every reply ends with "\r\n".
        public const string CommandPassword = "PASS";
        /// <summary>
        /// Stops the streaming started by CommandHydrAllPres.
        /// </summary>
        public const string CommandHydr0 = "HYDR 0";
        /// <summary>
        /// Starts streaming binary pressure frames until CommandHydr0.
        /// </summary>
        public const string CommandHydrAllPres = "HYDR ALLPRES";
        public const string CommandReadSerial = "READ SERIAL";
        public const string CommandReadPresRange = "READ PRANGE";
        public const string CommandReadTempRange = "READ TRANGE";
        public const string CommandReadPressure = "READ P";
        public const string CommandReadTemp = "READ T";
        /// <summary>
        /// Start of the reply to CommandReadSerial, followed by a space and the serial code.
        /// </summary>
        public const string ResponseSerial = "SERIAL";
        #endregion

        /// <summary>
        /// One colour per sensor number, 1 to 14.
        /// </summary>
        public static readonly Dictionary<int, Color> dColors = new Dictionary<int, Color>
        {
            { 1, Color.FromArgb(45, 183, 82) },
            { 2, Color.FromArgb(191, 50, 82) },
            { 3, Color.FromArgb(52, 152, 219) },
            { 4, Color.FromArgb(241, 196, 15) },
            { 5, Color.FromArgb(155, 89, 182) },
            { 6, Color.FromArgb(230, 126, 34) },
            { 7, Color.FromArgb(26, 188, 156) },
            { 8, Color.FromArgb(236, 240, 241) },
            { 9, Color.FromArgb(231, 76, 60) },
            { 10, Color.FromArgb(149, 165, 166) },
            { 11, Color.FromArgb(243, 156, 18) },
            { 12, Color.FromArgb(41, 128, 185) },
            { 13, Color.FromArgb(211, 84, 0) },
            { 14, Color.FromArgb(142, 68, 173) },
        };

        private static readonly Random mRandom = new Random();

        /// <summary>
        /// Uniform value in [min, max). Sensor threads call this at once, so the shared generator
        /// is locked.
        /// </summary>
        public static double GetRandomNumber(double minimum, double maximum)
        {
            lock (mRandom)
            {
                return mRandom.NextDouble() * (maximum - minimum) + minimum;
            }
        }
    }
}

using System;
using System.CodeDom;
using System.Security.Cryptography;
using ZeroFormatter;

namespace RenroZa
{
    [Serializable]
    [ZeroFormattable]
    public class RangeTP
    {
        /// <summary>
        /// ZeroFormatter matches members by Index, so renumbering or reusing an index breaks saved
        /// data.
        /// </summary>
        [Index(0)]
        public double Min { get; set; }
        [Index(1)]
        public double Max { get; set; }
        [Index(2)]
        public double R { get; set; }
    }
}

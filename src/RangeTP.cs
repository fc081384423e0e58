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
        /// data, and it needs its members virtual.
        /// </summary>
        [Index(0)]
        public virtual double Min { get; set; }
        [Index(1)]
        public virtual double Max { get; set; }
        [Index(2)]
        public virtual double R { get; set; }
    }
}

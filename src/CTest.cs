using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RenroZa
{
    /// <summary>
    /// Details of a saved test, written as details.xml beside its data. Start and end are
    /// yyyyMMddHHmmss strings and the duration is in whole seconds.
    /// </summary>
    [Serializable]
    public class CTest
    {
        public string TestName { get; set; }
        public List<string> TestComments { get; set; }
        public string DateTimeStart { get; set; }
        public string DatetimeEnd { get; set; }
        public string Duration { get; set; }
        public List<CAnnotation> Annotations { get; set; }
        public DateTime StartTime { get; set; }
        /// <summary>
        /// Folder the details were read from; set on loading, not saved.
        /// </summary>
        [XmlIgnore]
        public string SubPath { get; set; }

        public CTest()
        {
        }

        public CTest(string l_TestName, List<string> l_TestComments, string l_DateTimeStart, string l_DatetimeEnd, string l_Duration, List<CAnnotation> l_Annotations, DateTime l_StartTime)
        {
            TestName = l_TestName;
            TestComments = l_TestComments;
            DateTimeStart = l_DateTimeStart;
            DatetimeEnd = l_DatetimeEnd;
            Duration = l_Duration;
            Annotations = l_Annotations;
            StartTime = l_StartTime;
        }
    }
}

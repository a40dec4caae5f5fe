/*
 * Carries two nullable port state control figures, a three-month rolling average and a
 * year-to-date value.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class PortStateControl
    {
        [DataMember]
        public double? ThreeMonthRollingAverage { get; set; }
        [DataMember]
        public double? YearToDate { get; set; }
    }
}

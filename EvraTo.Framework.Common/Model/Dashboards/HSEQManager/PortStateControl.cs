using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class PortStateControl
    {
        [DataMember]
        public string ThreeMonthRollingAverage { get; set; }
        [DataMember]
        public DateTime? YearToDate { get; set; }
    }
}

/*
 * Holds one month of work and rest figures: hours worked, bad-hours percentage and a label, with
 * the month as a nullable DateTimeOffset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class WorkAndRestViolation
    {
        [DataMember]
        public DateTimeOffset? DateMonth { get; set; }
        [DataMember]
        public decimal? HoursWorked { get; set; }
        [DataMember]
        public decimal? BadHoursPercentage { get; set; }
        [DataMember]
        public string MonthLabel { get; set; }
    }
}

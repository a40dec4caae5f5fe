/*
 * A schedule entry for one WrkId, running from FromDate to an optional ToDate, with a nested
 * HourDetail grid and two watch flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class CrewSchedule
    {
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public HourDetail HourDetail { get; set; }
        [DataMember]
        public bool IsTillWatch { get; set; }
        [DataMember]
        public bool IsWatch { get; set; }
        /// <summary>
        /// ToDate is nullable while FromDate is not, so an open-ended schedule serializes ToDate as
        /// nil.
        /// </summary>
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string WrkId { get; set; }
    }
}

/*
 * Search criteria for the crew allowance tracker: lists of client, vessel and status identifiers
 * plus a date range. FromDate and ToDate are plain DateTime, so an unset value becomes
 * DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewAllowanceTrackerSearchRequest
    {
        [DataMember]
        public List<string> CliId { get; set; }
        [DataMember]
        public DateTime FromDate { get; set; }
        [DataMember]
        public DateTime ToDate { get; set; }
        [DataMember]
        public List<string> VesIds { get; set; }
        [DataMember]
        public List<string> StatusIds { get; set; }
    }
}

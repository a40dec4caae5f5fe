/*
 * Replication summary for one vessel: counts plus last in and out package numbers and dates. Every
 * member is non-nullable, so missing counts read as 0 and missing dates as DateTime.MinValue
 * rather than null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class VesselReplicationSummaryDetail
    {
        [DataMember]
        public int EventLogCount { get; set; }
        [DataMember]
        public int FailedRecordCountAuto { get; set; }
        [DataMember]
        public int FailedRecordCountManual { get; set; }
        [DataMember]
        public DateTime LastPackageInDate { get; set; }
        [DataMember]
        public int LastPackageInNumber { get; set; }
        [DataMember]
        public DateTime LastPackageOutDate { get; set; }
        [DataMember]
        public int LastPackageOutNumber { get; set; }
        [DataMember]
        public int UnprocessedLogIn { get; set; }
        [DataMember]
        public int UnprocessedLogOut { get; set; }
    }
}

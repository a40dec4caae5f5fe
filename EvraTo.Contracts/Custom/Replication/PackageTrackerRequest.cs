/*
 * Filter for searching package-tracker entries; every criterion except PackageRowGuid is nullable
 * or a reference, so null marks a filter the caller did not set, and FromDate with ToDate bound a
 * date range.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Replication;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class PackageTrackerRequest
    {
        [DataMember]
        public int? SiteId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public PackageType? PackageType { get; set; }
        [DataMember]
        public PackageSubType? PackageSubType { get; set; }
        [DataMember]
        public int? PackageNumber { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public int? RunId { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted value arrives as 0, not null.
        /// </summary>
        [DataMember]
        public long PackageRowGuid { get; set; }
    }
}

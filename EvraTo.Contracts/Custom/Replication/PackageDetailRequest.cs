/*
 * Query criteria for package lists. Type, sub type and the in and out statuses use enums from the
 * shared replication enumerations, and the site and date range are nullable like them.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Replication;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class PackageDetailRequest
    {
        [DataMember]
        public PackageType? PackageType { get; set; }
        [DataMember]
        public int? SiteId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public PackageSubType? PackageSubType { get; set; }
        /// <summary>
        /// The two status fields are separate and both nullable, so either, both or neither may be
        /// set.
        /// </summary>
        [DataMember]
        public PackageInStatus? PackageInStatus { get; set; }
        [DataMember]
        public PackageOutStatus? PackageOutStatus { get; set; }
    }
}

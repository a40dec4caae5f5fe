/*
 * Carries the criteria for a change-log tracking query as a data contract. Each member is
 * serialized under its property name, and the status, package and review criteria use enums from
 * the shared replication enumerations.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Replication;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ChangeLogTrackingFilter
    {
        [DataMember]
        public DataInStatus? DataInStatus { get; set; }
        [DataMember]
        public DataOutStatus? DataOutStatus { get; set; }
        [DataMember]
        public int? FieldId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public PackageInStatus? PackageInStatus { get; set; }
        [DataMember]
        public PackageOutStatus? PackageOutStatus { get; set; }
        [DataMember]
        public PackageType? PackageType { get; set; }
        [DataMember]
        public ReviewDataIn? ReviewDataIn { get; set; }
        [DataMember]
        public string RoleIdentifierValue { get; set; }
        [DataMember]
        public int? TableId { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public int? PackageNo { get; set; }
        /// <summary>
        /// SiteId is not nullable like the other criteria, so a payload that omits it deserializes
        /// as 0.
        /// </summary>
        [DataMember]
        public int SiteId { get; set; }
    }
}

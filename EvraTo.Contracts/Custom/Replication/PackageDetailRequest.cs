using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Replication;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class PackageDetailRequest
    {
        [DataMember]
        public Nullable<PackageType> PackageType { get; set; }
        [DataMember]
        public Nullable<int> SiteId { get; set; }
        [DataMember]
        public Nullable<DateTime> FromDate { get; set; }
        [DataMember]
        public Nullable<DateTime> ToDate { get; set; }
        [DataMember]
        public Nullable<PackageSubType> PackageSubType { get; set; }
        [DataMember]
        public Nullable<PackageInStatus> PackageInStatus { get; set; }
        [DataMember]
        public Nullable<PackageOutStatus> PackageOutStatus { get; set; }
    }
}

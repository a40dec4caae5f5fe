/*
 * Holds one package row with its site and vessel identity, number, name, date, status as text and
 * id, sub type and type id, and retry count. It also carries resend remarks, size, row count,
 * total records, and created and transfer dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class PackageDetailResponse
    {
        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselShortName { get; set; }
        [DataMember]
        public int PackageNo { get; set; }
        [DataMember]
        public string PackageName { get; set; }
        [DataMember]
        public DateTime PackageDate { get; set; }
        [DataMember]
        public string PackageStatus { get; set; }
        /// <summary>
        /// PackageSubType is a plain int here, while PackageDetailRequest uses the nullable
        /// PackageSubType enum, so converting between them needs a cast.
        /// </summary>
        [DataMember]
        public int PackageSubType { get; set; }
        [DataMember]
        public int RetryCount { get; set; }
        [DataMember]
        public string ResendRemarks { get; set; }
        [DataMember]
        public int? PackageSize { get; set; }
        [DataMember]
        public int? NumberOfRows { get; set; }
        /// <summary>
        /// TotalRecords is a plain int that defaults to 0 when omitted.
        /// </summary>
        [DataMember]
        public int TotalRecords { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public DateTime? TransferDate { get; set; }
        [DataMember]
        public long PackageGuid { get; set; }
        [DataMember]
        public int PackageTypeId { get; set; }
        [DataMember]
        public int PackageStatusId { get; set; }
    }
}

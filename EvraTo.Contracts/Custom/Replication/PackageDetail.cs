/*
 * Describes one package for a site. It carries the number, name, type and log status as both id
 * and text, size, record count and resend count, plus created, received, transferred and processed
 * dates and remarks.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class PackageDetail
    {
        [DataMember]
        public string LogStatus { get; set; }
        [DataMember]
        public int? NumberOfRecords { get; set; }
        [DataMember]
        public DateTime? PackageDate { get; set; }
        [DataMember]
        public int PackageNumber { get; set; }
        [DataMember]
        public int? PackageSize { get; set; }
        /// <summary>
        /// PackageId is a long, wider than the int PackageNumber.
        /// </summary>
        [DataMember]
        public long PackageId { get; set; }
        [DataMember]
        public string PackageName { get; set; }
        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public int LogStatusId { get; set; }
        [DataMember]
        public DateTime? DateCreated { get; set; }
        [DataMember]
        public DateTime? DateReceived { get; set; }
        /// <summary>
        /// SiteId, LogStatusId and PackageTypeId are plain ints that read as 0 when omitted, while
        /// PackageSubTypeId is nullable.
        /// </summary>
        [DataMember]
        public int PackageTypeId { get; set; }
        [DataMember]
        public string PackageType { get; set; }
        [DataMember]
        public int? ResendCount { get; set; }
        [DataMember]
        public DateTime? PackageTransferedDate { get; set; }
        [DataMember]
        public DateTime? PackageProcessedDate { get; set; }
        [DataMember]
        public int? PackageSubTypeId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
    }
}

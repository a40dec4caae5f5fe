/*
 * One support remark row with its site details, category, issue type, remark text and created and
 * changed audit fields.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class SupportRemarksSearchResponse
    {
        /// <summary>
        /// SupportIssueId, SiteId, SupportCategoryId and SupportIssueTypeId are plain ints and read
        /// as 0 when missing, never null.
        /// </summary>
        [DataMember]
        public int SupportIssueId { get; set; }
        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ShortName { get; set; }
        [DataMember]
        public string TransportType { get; set; }
        [DataMember]
        public string ShipsureVersion { get; set; }
        [DataMember]
        public string VesselProfile { get; set; }
        /// <summary>
        /// An int here, whereas SupportRemarksSearchRequest filters on a nullable bool IsResolved,
        /// so a receiver maps one form to the other.
        /// </summary>
        [DataMember]
        public int IsResolved { get; set; }
        [DataMember]
        public int SupportCategoryId { get; set; }
        [DataMember]
        public string SupportCategoryName { get; set; }
        [DataMember]
        public int SupportIssueTypeId { get; set; }
        [DataMember]
        public string SupportIssueTypeName { get; set; }
        [DataMember]
        public string SupportRemarks { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        /// <summary>
        /// Non-nullable, so it reads as DateTime.MinValue when omitted, unlike ChangedOn, which is
        /// nullable and can be null for a remark never changed.
        /// </summary>
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string ChangedBy { get; set; }
        [DataMember]
        public DateTime? ChangedOn { get; set; }
    }
}

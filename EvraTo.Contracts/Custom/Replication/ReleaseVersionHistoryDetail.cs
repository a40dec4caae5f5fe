/*
 * One release-version history record with audit fields for who created and updated it and when;
 * every date and IsActive are nullable, so null means no value, while ReleaseHistoryId is a plain
 * int that is 0 when absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReleaseVersionHistoryDetail
    {
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public int ReleaseHistoryId { get; set; }
        [DataMember]
        public string ReleaseVersion { get; set; }
        [DataMember]
        public DateTime? DatabaseLastUpdateDate { get; set; }
        [DataMember]
        public DateTime? ReleaseDate { get; set; }
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}

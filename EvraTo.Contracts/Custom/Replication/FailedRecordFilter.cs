/*
 * Filters failed record queries, scoped by IsOnHub and by a site id held as a string rather than
 * an int.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class FailedRecordFilter
    {
        [DataMember]
        public bool IsOnHub { get; set; }
        [DataMember]
        public string SiteId { get; set; }
        [DataMember]
        public int? FailedRecordStatusId { get; set; }
        [DataMember]
        public int? TableId { get; set; }
        [DataMember]
        public string PrimaryKeyValue { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string SqlErrorCode { get; set; }
        [DataMember]
        public int? FailedRecordTypeId { get; set; }
        /// <summary>
        /// ConflictRetryExceed has only Yes, so null and Yes are its two choices. The nullable
        /// ConflictPendingOrOther gives three: null, Other and Pending.
        /// </summary>
        [DataMember]
        public ConflictRetryExceed? ConflictRetryExceed { get; set; }
        [DataMember]
        public ConflictPendingOrOther? ConflictPendingOrOther { get; set; }
    }
}

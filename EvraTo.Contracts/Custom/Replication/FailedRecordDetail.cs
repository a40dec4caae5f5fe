/*
 * Describes one failed record for a vessel. It carries the table, its unique identifier and
 * primary key values, the failure date and error, the operation type, the status as text and id, a
 * retry count, and who changed it and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class FailedRecordDetail
    {
        [DataMember]
        public long FailedRecordId { get; set; }
        /// <summary>
        /// VesselID and TableID use an upper-case ID, unlike the other contracts here, and that
        /// spelling is also their wire name.
        /// </summary>
        [DataMember]
        public string VesselID { get; set; }
        [DataMember]
        public string VesselShortName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public int? TableID { get; set; }
        [DataMember]
        public string TableName { get; set; }
        [DataMember]
        public string UniqueIdentifierField { get; set; }
        [DataMember]
        public string UniqueIdentifierValue { get; set; }
        [DataMember]
        public string PrimaryKeyValues { get; set; }
        [DataMember]
        public string ReferenceFailedTable { get; set; }
        [DataMember]
        public DateTime FailedDate { get; set; }
        [DataMember]
        public string ErrorMsg { get; set; }
        [DataMember]
        public string OperationType { get; set; }
        [DataMember]
        public string FailedRecordStatus { get; set; }
        /// <summary>
        /// RetryCount is nullable, but SiteId and FailedRecordStatusId are not, so those two
        /// default to 0 when omitted.
        /// </summary>
        [DataMember]
        public int? RetryCount { get; set; }
        [DataMember]
        public string RequestSend { get; set; }
        [DataMember]
        public int SiteId { get; set; }
        [DataMember]
        public int FailedRecordStatusId { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public string ActionRequired { get; set; }
        [DataMember]
        public string ChangedBy { get; set; }
        [DataMember]
        public DateTime? ChangedOn { get; set; }
    }
}

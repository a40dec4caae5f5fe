/*
 * Describes a failed-record rule for a table as a serializable data contract. It carries the error
 * message, the status as both text and id, an active flag, and creation and update audit stamps.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ConflictRuleDetail
    {
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public int? FailedRecordRulesId { get; set; }
        [DataMember]
        public string TableName { get; set; }
        [DataMember]
        public string ErrorMessage { get; set; }
        [DataMember]
        public string FailedRecordStatus { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        /// <summary>
        /// TableId, FailedRecordStatusId and IsActive are not nullable, so omitting them yields 0,
        /// 0 and false.
        /// </summary>
        [DataMember]
        public int TableId { get; set; }
        [DataMember]
        public int FailedRecordStatusId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}

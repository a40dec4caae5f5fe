/*
 * Records one change-log entry for a table row: site, table, vessel, the row identifier field and
 * its value, the field name and value, the operation, who made the change and when, plus data,
 * review and package status details. Each entry names a single field.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ChangeLogTrackingDetails
    {
        [DataMember]
        public int? SiteId { get; set; }
        [DataMember]
        public string TableName { get; set; }
        [DataMember]
        public string Vessel { get; set; }
        [DataMember]
        public string RowIdentifierField { get; set; }
        [DataMember]
        public string RowIdentifierFieldValue { get; set; }
        [DataMember]
        public string FieldName { get; set; }
        [DataMember]
        public string FieldValue { get; set; }
        [DataMember]
        public string Operation { get; set; }
        [DataMember]
        public string ChangeBy { get; set; }
        [DataMember]
        public DateTime? ChangeOn { get; set; }
        [DataMember]
        public string DataStatus { get; set; }
        [DataMember]
        public int? PackageNo { get; set; }
        [DataMember]
        public string PackageStatus { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string DataReviewedIn { get; set; }
        /// <summary>
        /// ChangeId is a nullable long, and every value-typed field here is nullable, so any of
        /// them may be absent.
        /// </summary>
        [DataMember]
        public long? ChangeId { get; set; }
    }
}

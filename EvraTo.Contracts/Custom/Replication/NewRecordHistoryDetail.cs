/*
 * Describes one newly inserted record on a vessel by its table, unique identifier field and value,
 * primary key values, insert date and a long update id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class NewRecordHistoryDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ShortName { get; set; }
        /// <summary>
        /// LastUpdateId is not nullable, so it defaults to 0 when omitted.
        /// </summary>
        [DataMember]
        public long LastUpdateId { get; set; }
        [DataMember]
        public DateTime? InsertDate { get; set; }
        [DataMember]
        public string TableName { get; set; }
        [DataMember]
        public string UniqueIdentifierField { get; set; }
        [DataMember]
        public string UniqueIdentifierValue { get; set; }
        [DataMember]
        public string PrimaryKeyValues { get; set; }
    }
}

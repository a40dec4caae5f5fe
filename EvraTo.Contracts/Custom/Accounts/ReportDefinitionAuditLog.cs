/*
 * Records one audit entry for a report definition: the event, an action message, who made the
 * update and in what role, plus two timestamps.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ReportDefinitionAuditLog
    {
        /// <summary>
        /// LogDateUTC and LogDate are separate non-nullable values, and nothing here derives one
        /// from the other.
        /// </summary>
        [DataMember]
        public DateTime LogDateUTC { get; set; }
        [DataMember]
        public DateTime LogDate { get; set; }
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public string ActionMessage { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string UpdatorRole { get; set; }
    }
}

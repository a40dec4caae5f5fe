/*
 * Holds one audit entry: an int Id, the creator, owner, event and event-type descriptions, and a
 * nullable CreatedOn that stays null when the timestamp is absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewExpenses
{
    [DataContract]
    public class ExpensesAuditLogResponse
    {
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public int Id { get; set; }
        [DataMember]
        public string OwnerDesc { get; set; }
        [DataMember]
        public string EventDesc { get; set; }
        [DataMember]
        public string EventTypeDesc { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
    }
}

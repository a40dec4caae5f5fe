/*
 * Holds one standing work order entry with component, responsible department and rank, status id
 * and due date; TriggerStandingWorkOrder carries a list of these.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class StandingWorkOrder
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string ResponsibleDepartment { get; set; }
        [DataMember]
        public string ResponsibleRank { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public DateTime DueDate { get; set; }
    }
}

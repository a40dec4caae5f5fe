/*
 * Groups a job's identifying ids, job name and type, responsible rank, status, criticality and
 * optional due date with the list of StandingWorkOrder entries that belong to it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class TriggerStandingWorkOrder
    {
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobTypeDescription { get; set; }
        /// <summary>
        /// The property and its element type share the name StandingWorkOrder; the list has no
        /// initializer, so it is null unless assigned or received.
        /// </summary>
        [DataMember]
        public List<StandingWorkOrder> StandingWorkOrder { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobTypeShortCode { get; set; }
        [DataMember]
        public string ResponsibleRankShortCode { get; set; }
        [DataMember]
        public string ResponsibleRankDescription { get; set; }
        [DataMember]
        public bool IsCritical { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// Nullable here, while each StandingWorkOrder in the list has a non-nullable DueDate that
        /// defaults to DateTime.MinValue when not supplied.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
    }
}

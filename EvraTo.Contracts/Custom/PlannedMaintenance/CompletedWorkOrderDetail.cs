/*
 * Describes one completed work item: vessel, component and job names, a status and several
 * identifiers, plus optional due and completed dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CompletedWorkOrderDetail
    {
        [DataMember]
        public string JobStatusId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Nullable, so a missing date is sent as nil rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? CompletedDate { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string PjbId { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string PtrId { get; set; }
        [DataMember]
        public string PwoId { get; set; }
        [DataMember]
        public string DwoId { get; set; }
        /// <summary>
        /// Nothing here relates DueDate to CompletedDate, so a completion after the due date can be
        /// represented.
        /// </summary>
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string MlaIdIndicationType { get; set; }
    }
}

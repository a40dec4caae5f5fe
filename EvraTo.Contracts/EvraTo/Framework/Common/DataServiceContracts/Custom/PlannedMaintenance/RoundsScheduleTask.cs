using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RoundsScheduleTask
    {
        [DataMember]
        public List<RoundsJobParameter> Parameters { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public List<EvraTo.Contracts.Custom.PlannedMaintenance.UnplannedWorkOrderDetail> ShipsWorkOrder { get; set; }
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string Designer { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string Model { get; set; }
        [DataMember]
        public string Position { get; set; }
        [DataMember]
        public string ScheduleTaskId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string WorkOrderId { get; set; }
        [DataMember]
        public DateTime? LastCompletedDate { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public DateTime? WorkDoneDate { get; set; }
        [DataMember]
        public string WorkOrderHistoryId { get; set; }
    }
}

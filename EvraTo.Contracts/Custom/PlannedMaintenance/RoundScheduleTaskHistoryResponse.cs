/*
 * One history row for a rounds job: component, department and responsibility codes, due, done and
 * update dates, and the RoundsJobParameter values recorded for it. It carries
 * ParentWorkOrderHistoryId, a field that RoundWorkOrderRanksRequest and RoundsReportWorkOrder also
 * hold.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class RoundScheduleTaskHistoryResponse
    {
        [DataMember]
        public string ComponentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public DateTime? DoneDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public string ResponsibilityShortCode { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        /// <summary>
        /// Parameters is null unless assigned. Each entry's ParameterValue is a string whatever its
        /// DataType says.
        /// </summary>
        [DataMember]
        public List<RoundsJobParameter> Parameters { get; set; }
        [DataMember]
        public bool IsShipsWorkOrderCreated { get; set; }
        [DataMember]
        public string PwhId { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string ParentWorkOrderHistoryId { get; set; }
    }
}

/*
 * Carries the string identifiers needed for a work-planning checklist lookup. Data-contract
 * serializers send only the [DataMember] properties, each under its own property name, so renaming
 * a property changes the wire contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkPlanningChecklistRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WorkPlanningId { get; set; }
        [DataMember]
        public string WorkPlanningSourceHistoryId { get; set; }
        [DataMember]
        public string WorkPlanningSourceId { get; set; }
        [DataMember]
        public string WorkPlanningSourceTypeId { get; set; }
    }
}

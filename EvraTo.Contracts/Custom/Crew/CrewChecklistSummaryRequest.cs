/*
 * Request contract that sends a CplId together with two enum selectors, DashboardType of
 * ChecklistSummaryDashboardType and ChecklistType of ChecklistSummaryType.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewChecklistSummaryRequest
    {
        [DataMember]
        public string CplId { get; set; }
        [DataMember]
        public ChecklistSummaryDashboardType DashboardType { get; set; }
        [DataMember]
        public ChecklistSummaryType ChecklistType { get; set; }
    }
}

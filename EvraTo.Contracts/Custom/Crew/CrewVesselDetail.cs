/*
 * Describes one vessel as seen from a crew pool as a data contract. It holds pool, fleet, owner
 * and flag details, its start and end dates, the onboard crew count, the pool manager, default
 * flags and cell counts.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewVesselDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CrewPoolDescription { get; set; }
        [DataMember]
        public string CrewPoolVesselId { get; set; }
        /// <summary>
        /// IsCancelled defaults to false when not set.
        /// </summary>
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string PlanningFleetDescription { get; set; }
        [DataMember]
        public DateTime? VesselEndDate { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? VesselStartDate { get; set; }
        [DataMember]
        public string VesselOwnerName { get; set; }
        [DataMember]
        public string VesselFlagId { get; set; }
        [DataMember]
        public string VesselFlagDescription { get; set; }
        /// <summary>
        /// OnboardCrewCount is a non-nullable int, so it reads 0 when unset, while CellCount and
        /// AssignToMobilisationCellSiteCount are nullable and can be null.
        /// </summary>
        [DataMember]
        public int OnboardCrewCount { get; set; }
        [DataMember]
        public string CrewPoolManager { get; set; }
        [DataMember]
        public bool IsDefault { get; set; }
        [DataMember]
        public string CrewCoordinatorPotId { get; set; }
        [DataMember]
        public int? CellCount { get; set; }
        [DataMember]
        public string DefaultCellId { get; set; }
        [DataMember]
        public int? AssignToMobilisationCellSiteCount { get; set; }
    }
}

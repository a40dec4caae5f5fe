/*
 * Carries the vessel id, PpwId, an optional PlanDate and two performing-authority crew ids for a
 * simultaneous-job query. PlanDate is nullable, so it may be left unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class WorkPlanningSimultaneousJobRequest
    {
        [DataMember]
        public string PerformingAuthorityCrewId { get; set; }
        [DataMember]
        public string PerformingAuthorityCrewIdTp { get; set; }
        [DataMember]
        public DateTime? PlanDate { get; set; }
        [DataMember]
        public string PpwId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

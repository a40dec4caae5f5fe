/*
 * Serializable vessel summary: ID, name, type, IMO number, flag ID and description, owner name,
 * onboard crew count, crew pool description and manager, and planning fleet description.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class VesselMasterDetail
    {
        [DataMember]
        public string VesselId { get; set; }

        [DataMember]
        public string VesselName { get; set; }

        [DataMember]
        public string VesselType { get; set; }

        [DataMember]
        public string IMONumber { get; set; }

        [DataMember]
        public string VesselFlagId { get; set; }

        [DataMember]
        public string VesselOwnerName { get; set; }

        /// <summary>
        /// Nullable, so a missing crew count stays null instead of reading as zero.
        /// </summary>
        [DataMember]
        public int? OnboardCrewCount { get; set; }

        [DataMember]
        public string VesselFlagDescription { get; set; }

        [DataMember]
        public string CrewPoolDescription { get; set; }

        [DataMember]
        public string CrewPoolManager { get; set; }

        [DataMember]
        public string PlanningFleetDescription { get; set; }
    }

}

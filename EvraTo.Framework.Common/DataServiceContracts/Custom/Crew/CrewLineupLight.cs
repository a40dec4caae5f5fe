/*
 * Carries a lineup summary across a data-contract boundary. DataContractSerializer writes each
 * [DataMember] property under its own property name, so renaming a property changes the wire shape
 * that clients read. LnpCreatedOn is the only date that is not nullable; the other dates may
 * arrive unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Crew
{
    [DataContract]
    public class CrewLineupLight
    {
        [DataMember]
        public string LineupId { get; set; }
        [DataMember]
        public int ActiveCrewCount { get; set; }
        [DataMember]
        public DateTime? CallDate { get; set; }
        [DataMember]
        public DateTime? CompletedOn { get; set; }
        [DataMember]
        public DateTime? DepartureDate { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string LineupName { get; set; }
        [DataMember]
        public string LineupOwner { get; set; }
        [DataMember]
        public DateTime LnpCreatedOn { get; set; }
        [DataMember]
        public string PortCountry { get; set; }
        [DataMember]
        public string PortName { get; set; }
        /// <summary>
        /// UserDetail comes from a separate contracts namespace, so that type must also serialize
        /// as a data contract for this class to serialize.
        /// </summary>
        [DataMember]
        public EvraTo.Contracts.DtoClasses.CrewLineupLightTypes.UserDetail UserDetail { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesselStatus { get; set; }
    }
}

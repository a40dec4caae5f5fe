/*
 * Describes one row in a port inadequacy list, with the arrival and creation dates, port, vessel,
 * crew names, status, initiator role and the certifier's rank.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class PortInadequacyResponse
    {
        /// <summary>
        /// Both dates are non-nullable, so an unset date reads as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime ArrivalDate { get; set; }
        [DataMember]
        public DateTime CreatedDate { get; set; }
        [DataMember]
        public string EnpId { get; set; }
        [DataMember]
        public string Location { get; set; }
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Non-nullable enum, so an unset value reads as its zero member.
        /// </summary>
        [DataMember]
        public EnvironmentalStatus Status { get; set; }
        [DataMember]
        public string InitiatorRole { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string CertifiedByRankDescription { get; set; }
    }
}

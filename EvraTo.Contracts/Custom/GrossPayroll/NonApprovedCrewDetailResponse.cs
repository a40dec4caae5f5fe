/*
 * Carries one crew row as a data contract. Each property is marked DataMember, so
 * DataContractSerializer writes it under its own property name, and renaming any property changes
 * the serialized shape.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class NonApprovedCrewDetailResponse
    {
        /// <summary>
        /// Every member is a string, so an absent value is null rather than a default.
        /// </summary>
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public string MovementType { get; set; }
        [DataMember]
        public string PayId { get; set; }
        [DataMember]
        public string PPCId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
    }
}

/*
 * Describes a crew member leaving a vessel. It holds their identity and rank, the sign-off date
 * and port, contract length and days onboard, and debriefing and last-contact details, as a
 * serializable data contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class DisembarkCrewDetails
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewPcn { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Every date here is nullable, so a missing sign-off, availability, contact or debriefing
        /// date reads as null rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public string PortName { get; set; }
        /// <summary>
        /// ContractLength, its unit and DaysOnboard are all strings, so any arithmetic on them
        /// needs parsing by the caller first.
        /// </summary>
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public string ContractLength { get; set; }
        [DataMember]
        public string DaysOnboard { get; set; }
        [DataMember]
        public string Lineup { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string DebriefingStatus { get; set; }
        [DataMember]
        public DateTime? AvailableFrom { get; set; }
        [DataMember]
        public DateTime? LastContactedOn { get; set; }
        [DataMember]
        public string LastContactedBy { get; set; }
        [DataMember]
        public DateTime? DebriefingDate { get; set; }
    }
}

/*
 * Serializable row for one crew service. It combines crew, vessel and rank ids and names, crew
 * pool details, contract update audit fields, a lineup name, ready and estimated sign-on dates,
 * contract length, and PCN and ExtId strings.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewAwaitingAcceptanceDetails
    {
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string CrewPoolDescription { get; set; }
        [DataMember]
        public string CrewPoolManager { get; set; }
        [DataMember]
        public string ContractUpdatedBy { get; set; }
        /// <summary>
        /// Nullable, null when no update date is supplied.
        /// </summary>
        [DataMember]
        public DateTime? ContractUpdatedOn { get; set; }
        [DataMember]
        public string LineupName { get; set; }
        /// <summary>
        /// CrewReadyOn and EstimatedSignOnDate are independent nullable dates. Nothing here
        /// enforces their order.
        /// </summary>
        [DataMember]
        public DateTime? CrewReadyOn { get; set; }
        [DataMember]
        public DateTime? EstimatedSignOnDate { get; set; }
        /// <summary>
        /// An int count read together with the ContractLengthUnit string. Either may be absent.
        /// </summary>
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public string MobilisedById { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public string ExtId { get; set; }
    }
}

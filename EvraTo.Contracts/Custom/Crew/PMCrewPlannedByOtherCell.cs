/*
 * Lists a crew member who is planned by a different cell, with name, pool, pool manager, cell,
 * vessel, rank, status, company number, joining date and contract length, as a serializable data
 * contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class PMCrewPlannedByOtherCell
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewPoolDescription { get; set; }
        [DataMember]
        public string CMPCellDescription { get; set; }
        [DataMember]
        public string CrewPoolManager { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Nullable, so a crew member without a joining date serializes with no date instead of
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? JoiningDate { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        /// <summary>
        /// This is the unit for LengthOfContract below; the number alone has no meaning without
        /// this string.
        /// </summary>
        [DataMember]
        public string LengthOfContractUnit { get; set; }
        [DataMember]
        public int LengthOfContract { get; set; }
    }
}

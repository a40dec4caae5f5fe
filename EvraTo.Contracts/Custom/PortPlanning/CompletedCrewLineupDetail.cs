/*
 * Carries one crew member's row of a completed lineup through DataContractSerializer. Every
 * property is a [DataMember], so each one goes on the wire under its own property name, and
 * renaming one changes what the other side reads.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class CompletedCrewLineupDetail
    {
        [DataMember]
        public string LnpName { get; set; }
        [DataMember]
        public string CrewName { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        /// <summary>
        /// Plain bool, so a row where it was never set reads as false rather than as unknown.
        /// </summary>
        [DataMember]
        public bool IsOnSigner { get; set; }
        [DataMember]
        public string NationalityShortCode { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public string RankName { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        /// <summary>
        /// Both dates are nullable and may be absent for a row, so readers must handle null.
        /// </summary>
        [DataMember]
        public DateTime? SignOffDate { get; set; }
        [DataMember]
        public DateTime? SignOnDate { get; set; }
        [DataMember]
        public string LnpId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string Natiionality { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string SvlId { get; set; }
    }
}

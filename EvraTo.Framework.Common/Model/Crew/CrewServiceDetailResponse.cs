/*
 * Returns one crew service record from a search, mixing service and contract dates, crew identity,
 * rank and department values, vessel identifiers and a Score.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class CrewServiceDetailResponse
    {
        /// <summary>
        /// RnkIdBudgeted sits beside RankId and RnkId further down; the three are separate members,
        /// and no code here links them.
        /// </summary>
        [DataMember]
        public string RnkIdBudgeted { get; set; }
        /// <summary>
        /// ServiceStartDate/ServiceEndDate and StartDate/EndDate are two distinct nullable date
        /// pairs, and this class does not say how they relate.
        /// </summary>
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string PcnNumber { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string StsId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public string Surname { get; set; }
        /// <summary>
        /// CrewIdTemp is kept apart from CrewId, and nothing here fills one from the other.
        /// </summary>
        [DataMember]
        public string CrewIdTemp { get; set; }
        [DataMember]
        public string CsaId { get; set; }
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public string DepId { get; set; }
        /// <summary>
        /// VesId and VesselId both hold a vessel identifier as separate members, and either can be
        /// set on its own.
        /// </summary>
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string WrkId { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string SeamanNumber { get; set; }
        [DataMember]
        public int? RankSequenceNumber { get; set; }
        [DataMember]
        public string Port { get; set; }
        /// <summary>
        /// Score is a non-nullable int, so an unscored record arrives as 0.
        /// </summary>
        [DataMember]
        public int Score { get; set; }
        /// <summary>
        /// Defaults to false when not supplied.
        /// </summary>
        [DataMember]
        public bool IsSyncedCrewMember { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string RankDepartment { get; set; }
    }
}

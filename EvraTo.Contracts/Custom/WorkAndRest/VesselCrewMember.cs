/*
 * Describes a vessel crew member as a data contract. It holds ids, names, rank, regime,
 * department, personal details, flags and a document list whose element type comes from the
 * HazardousOccurrences contracts. Each property name is its serialized name, so spellings such as
 * CrwIdTp and PassPortNo are exactly what peers exchange.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.Custom.HazardousOccurrences;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class VesselCrewMember
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string WrkId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string Surname { get; set; }
        [DataMember]
        public string RgmId { get; set; }
        /// <summary>
        /// This member is spelled CrwIdTp, while OnboardCrewMemberDetail and IncidentLight use
        /// CrewIdTp, so copying between these contracts must map the names explicitly.
        /// </summary>
        [DataMember]
        public string CrwIdTp { get; set; }
        /// <summary>
        /// Documents is null until set. The fully qualified type pins each element to the
        /// HazardousOccurrences VesselCrewDocDetail.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.HazardousOccurrences.VesselCrewDocDetail> Documents { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string RegimeName { get; set; }
        [DataMember]
        public string Designation { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        /// <summary>
        /// IsActive, IsSyncedCrewMember and WatchKeeping are plain bools that read false when
        /// unset. StartDate, EndDate and DateOfBirth are nullable.
        /// </summary>
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string NatId { get; set; }
        [DataMember]
        public bool IsSyncedCrewMember { get; set; }
        [DataMember]
        public string PCNNumber { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string CrewPersonalDetailId { get; set; }
        [DataMember]
        public string NationDescription { get; set; }
        [DataMember]
        public string PassPortNo { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public bool WatchKeeping { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string SvlId { get; set; }
        [DataMember]
        public string MaritalStatus { get; set; }
        [DataMember]
        public string RankChangeMessage { get; set; }
        [DataMember]
        public string TeamName { get; set; }
        /// <summary>
        /// RnkId and RankId are carried as separate members, and nothing in this contract keeps
        /// them equal.
        /// </summary>
        [DataMember]
        public string RankId { get; set; }
    }
}

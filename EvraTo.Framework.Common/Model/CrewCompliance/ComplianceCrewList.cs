/*
 * Flat data contract for one crew row in a compliance list. It joins rank, department and
 * nationality, crew names and company number, sign-on and sign-off dates, contract length, and
 * service and berth links. Ordering values and several flags sit at the end.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceCrewList
    {
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        /// <summary>
        /// Sign-on, sign-off and joined dates are nullable, and null means the date is unset for
        /// this row.
        /// </summary>
        [DataMember]
        public DateTime? CrewSignOn { get; set; }
        [DataMember]
        public DateTime? CrewSignOff { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        /// <summary>
        /// Contract length is a nullable number, and its unit is given separately as text in
        /// ContractLengthUnit.
        /// </summary>
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public string CrewCurrentStatus { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string DepartmentDescription { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string CrewOwnerPoolId { get; set; }
        [DataMember]
        public DateTime? CrewJoinedDate { get; set; }
        /// <summary>
        /// RankSequenceNumber and ServiceActiveStatusId are plain ints that default to 0 when
        /// omitted, so a sent 0 can't be told apart from a missing value.
        /// </summary>
        [DataMember]
        public int RankSequenceNumber { get; set; }
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        /// <summary>
        /// These four flags default to false. IsCrewTPA and IsUserTPA are separate values and are
        /// not derived from each other.
        /// </summary>
        [DataMember]
        public bool IsCategoryOfficer { get; set; }
        [DataMember]
        public bool IsCrewTPA { get; set; }
        [DataMember]
        public bool IsUserTPA { get; set; }
        [DataMember]
        public bool IsExcludedRnkId { get; set; }
    }
}

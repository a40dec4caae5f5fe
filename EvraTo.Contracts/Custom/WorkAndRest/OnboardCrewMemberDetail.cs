/*
 * Describes one crew member's onboard assignment as a data contract. It holds names, rank,
 * department and team, and the nullable StartDate and EndDate that bound the assignment. Each
 * property name is also its serialized name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class OnboardCrewMemberDetail
    {
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// IsActive is nullable, so null means no value was supplied and is not the same as false.
        /// </summary>
        [DataMember]
        public bool? IsActive { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string WrkId { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string SvlId { get; set; }
        [DataMember]
        public string TeamName { get; set; }
        /// <summary>
        /// CrewId and CrewIdTp share their names with the members of
        /// OnboardCrewMemberDetailRequest.
        /// </summary>
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewIdTp { get; set; }
    }
}

/*
 * Carries one user's profile: user, rank, crew, role, site and department ids with their display
 * texts, name parts, office details and login fields. Apart from the two flags, every member is a
 * string.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class VesselUserMain
    {
        [DataMember]
        public string UsrId { get; set; }
        [DataMember]
        public string UserDisplayName { get; set; }
        /// <summary>
        /// RankId and EquivalentRankId are separate ids, and RankDescription further down is free
        /// text; the class does not link them.
        /// </summary>
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string Pcnnumber { get; set; }
        [DataMember]
        public string SiteId { get; set; }
        [DataMember]
        public string SiteName { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string OfficeName { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        /// <summary>
        /// IsHOD is nullable, so it can be absent, while IsEmailUsedforLogin is a plain bool that
        /// defaults to false when unset.
        /// </summary>
        [DataMember]
        public bool? IsHOD { get; set; }
        [DataMember]
        public string EquivalentRankId { get; set; }
        [DataMember]
        public bool IsEmailUsedforLogin { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string DepId { get; set; }
        [DataMember]
        public string EmailId { get; set; }
        [DataMember]
        public string OfficeLoginId { get; set; }
        [DataMember]
        public string Password { get; set; }
        [DataMember]
        public string SitLocCode { get; set; }
        /// <summary>
        /// The name is held both in parts (UsrTitle, UsrForename, UsrSurname) and as
        /// UserDisplayName above, and nothing in the class derives one from the other.
        /// </summary>
        [DataMember]
        public string UsrForename { get; set; }
        [DataMember]
        public string UsrOffice { get; set; }
        [DataMember]
        public string UsrSurname { get; set; }
        [DataMember]
        public string UsrTitle { get; set; }
    }
}

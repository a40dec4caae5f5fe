/*
 * Returns one crew member for a certified crew list with identity, names, rank and department,
 * sign-on and due relief dates, certificate names and expiry, and mapping and selection flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class CertifiedCrewListResponse
    {
        [DataMember]
        public bool IsMapped { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        /// <summary>
        /// CrewIdTemp here differs from the CrewIdTp name used in the work and rest contracts, so
        /// the wire names do not match.
        /// </summary>
        [DataMember]
        public string CrewIdTemp { get; set; }
        /// <summary>
        /// LocationIds is a single string here but a List&lt;object&gt; in
        /// CrewAuthorityMappingDetailResponse, so copying between the two needs conversion.
        /// </summary>
        [DataMember]
        public string LocationIds { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CamId { get; set; }
        [DataMember]
        public DateTime? CrewDueRelief { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public DateTime? CrewSignOn { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentShortName { get; set; }
        [DataMember]
        public string MlaId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string OtherCertificates { get; set; }
        [DataMember]
        public DateTime? ExpiryDate { get; set; }
        /// <summary>
        /// IsMapped and IsSelected are plain bool, so omitted values deserialize as false.
        /// </summary>
        [DataMember]
        public bool IsSelected { get; set; }
    }
}

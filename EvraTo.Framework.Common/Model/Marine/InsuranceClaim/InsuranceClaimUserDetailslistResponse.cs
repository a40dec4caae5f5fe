/*
 * Serializable row describing one user attached to a damage report: name parts, display and user
 * names, company, contact text, role identifier and a nullable date, keyed by claim, damage report
 * and vessel ids. Rows of this type fill the UserDetailist of InsuranceClaimDamageDetailsResponse.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InsuranceClaim
{
    [DataContract]
    public class InsuranceClaimUserDetailslistResponse
    {
        /// <summary>
        /// Attribute and AttributeType are free strings; nothing in this class restricts their
        /// values.
        /// </summary>
        [DataMember]
        public string Attribute { get; set; }
        [DataMember]
        public string AttributeType { get; set; }
        [DataMember]
        public string ClaimId { get; set; }
        [DataMember]
        public string DamageReportId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string ContactDetails { get; set; }
        [DataMember]
        public string DamageReportUserId { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        /// <summary>
        /// IsDeleted is non-nullable and reads false when omitted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string UserDisplayName { get; set; }
        [DataMember]
        public string UserId { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string UserRoleIdentifier { get; set; }
    }
}

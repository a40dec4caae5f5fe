/*
 * Records one vetting template as a flat row: identifiers, title, description, document type
 * names, first- and second-level approval roles, validity and renewal periods, and a set of flags.
 * Flags declared as bool always carry a value, false when unset. IsApplicableForAmendment,
 * CreatedOn and the two period counts are nullable and may be absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer
{
    [DataContract]
    public class VettingTemplateValidationDetails
    {
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string DocumentTypNames { get; set; }
        [DataMember]
        public string FirstLevelApprovalRoleIdentifier { get; set; }
        [DataMember]
        public string FirstLevelApprovalRoleName { get; set; }
        [DataMember]
        public bool? IsApplicableForAmendment { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsOneTimeCheck { get; set; }
        [DataMember]
        public bool IsSelected { get; set; }
        [DataMember]
        public bool IsSelfSupplied { get; set; }
        [DataMember]
        public bool IsShowInVmdm { get; set; }
        [DataMember]
        public bool Mapped { get; set; }
        /// <summary>
        /// Nullable count of days; null means no value was given, which is different from zero.
        /// </summary>
        [DataMember]
        public int? Renewal_Days { get; set; }
        [DataMember]
        public string SecondLevelApprovalRoleIdentifier { get; set; }
        [DataMember]
        public string SecondLevelApprovalRoleName { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string VTL_ID { get; set; }
        [DataMember]
        public string VTT_ID { get; set; }
        /// <summary>
        /// Nullable count of months, held separately from Renewal_Days; here too null and zero mean
        /// different things.
        /// </summary>
        [DataMember]
        public int? Validity_Months { get; set; }
        [DataMember]
        public string VettingId { get; set; }
        [DataMember]
        public string VettingTyeName { get; set; }
    }
}

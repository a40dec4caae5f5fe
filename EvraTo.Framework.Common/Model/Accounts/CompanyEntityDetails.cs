/*
 * A serializable record of one company's details for the accounts model. It holds contact and
 * address texts, identifiers, flags and dates, a nested country object, and lists of payment and
 * Compserv details. Every property is a DataMember, so the logo bytes and the nested lists are
 * serialized along with the rest. Many flags and dates are nullable, which lets a sender leave
 * them unset rather than false or a default date. CmpDeleted, CmpIso9000, CmpUpdatedOn and several
 * other members are not nullable, so they always carry a value.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class CompanyEntityDetails
    {
        [DataMember]
        public string CmpTown { get; set; }
        [DataMember]
        public string CmpAddr { get; set; }
        [DataMember]
        public string CmpPostCode { get; set; }
        [DataMember]
        public string CmpState { get; set; }
        [DataMember]
        public string CmpEmail { get; set; }
        [DataMember]
        public string CmpFax { get; set; }
        [DataMember]
        public string CmpTelephone { get; set; }
        [DataMember]
        public string CmpWww { get; set; }
        [DataMember]
        public string CmpMobile { get; set; }
        [DataMember]
        public string CmpName { get; set; }
        /// <summary>
        /// Nested country details, serialized with the company; CntId below holds a country id as
        /// its own separate string member.
        /// </summary>
        [DataMember]
        public CountryEntityDetails Country { get; set; }
        [DataMember]
        public string CntId { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpNote { get; set; }
        [DataMember]
        public string CmpTelex { get; set; }
        [DataMember]
        public DateTime? CmpDateExpiry { get; set; }
        /// <summary>
        /// Nullable, so null means the value was not given, which is different from false.
        /// </summary>
        [DataMember]
        public bool? IsOneTimeSupplier { get; set; }
        [DataMember]
        public string CmpAlternateCode { get; set; }
        [DataMember]
        public string CmpAuxcode { get; set; }
        [DataMember]
        public string CmpAuxiliaryCode { get; set; }
        /// <summary>
        /// Nullable like the other optional flags, so a sender can leave it unset rather than
        /// false.
        /// </summary>
        [DataMember]
        public bool? CmpBlocked { get; set; }
        [DataMember]
        public string CmpCoyId { get; set; }
        /// <summary>
        /// A nullable byte, so it carries either a value from 0 to 255 or null.
        /// </summary>
        [DataMember]
        public byte? CmpCurrent { get; set; }
        [DataMember]
        public DateTime? CmpDateActive { get; set; }
        [DataMember]
        public bool CmpDeleted { get; set; }
        [DataMember]
        public string CmpEcommerceId { get; set; }
        [DataMember]
        public string CmpFacebookId { get; set; }
        [DataMember]
        public string CmpHeadOffice { get; set; }
        [DataMember]
        public string CmpHoldingAccId { get; set; }
        [DataMember]
        public string CmpHoldingCoy { get; set; }
        [DataMember]
        public string CmpImonumber { get; set; }
        [DataMember]
        public string CmpInvTravelType { get; set; }
        /// <summary>
        /// A plain byte, not nullable, so it is 0 when the incoming data leaves it out.
        /// </summary>
        [DataMember]
        public byte CmpIso9000 { get; set; }
        [DataMember]
        public string CmpLegalEntity { get; set; }
        [DataMember]
        public string CmpLocaloffice { get; set; }
        [DataMember]
        public string CmpLocCode { get; set; }
        /// <summary>
        /// The raw logo bytes travel with every serialized copy of this object; IsLogoAvailable is
        /// a separate flag that is not derived from this array here.
        /// </summary>
        [DataMember]
        public byte[] CmpLogo { get; set; }
        [DataMember]
        public string CmpLogoName { get; set; }
        [DataMember]
        public bool CmpBelvito { get; set; }
        [DataMember]
        public int? CmpBelvitoTier { get; set; }
        [DataMember]
        public string CmpMgmtType { get; set; }
        [DataMember]
        public string CmpParentId { get; set; }
        [DataMember]
        public string CmpPreferredCom { get; set; }
        [DataMember]
        public string CmpRatingId { get; set; }
        [DataMember]
        public string CmpRegno { get; set; }
        [DataMember]
        public string CmpShortname { get; set; }
        [DataMember]
        public string CmpSkypeId { get; set; }
        [DataMember]
        public string CmpSuptype { get; set; }
        [DataMember]
        public string CmpTaxnumber { get; set; }
        /// <summary>
        /// Nullable, so null stands for unknown, apart from true or false.
        /// </summary>
        [DataMember]
        public bool? CmpTaxRegistered { get; set; }
        [DataMember]
        public string CmpTitle { get; set; }
        [DataMember]
        public string CmpUpdatedBy { get; set; }
        /// <summary>
        /// Not nullable, so when it is missing from incoming data it deserializes as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime CmpUpdatedOn { get; set; }
        [DataMember]
        public string CmpVesselCostCentre { get; set; }
        [DataMember]
        public bool? NonMarine { get; set; }
        /// <summary>
        /// Not nullable, so it always carries a value when serialized.
        /// </summary>
        [DataMember]
        public Guid Rowguid { get; set; }
        [DataMember]
        public string ProcurementType { get; set; }
        [DataMember]
        public bool IsGroupCompany { get; set; }
        [DataMember]
        public string DefaultCurrency { get; set; }
        [DataMember]
        public bool IsCompanyCertified { get; set; }
        [DataMember]
        public bool IsSDocCompliance { get; set; }
        [DataMember]
        public string SDocComplianceDocumentId { get; set; }
        [DataMember]
        public bool IsLogoAvailable { get; set; }
        [DataMember]
        public bool IsSupplierAuditCompleted { get; set; }
        /// <summary>
        /// The start and end dates are independent nullable members, and this class does not
        /// enforce any order between them.
        /// </summary>
        [DataMember]
        public DateTime? SupplierAuditStartDate { get; set; }
        [DataMember]
        public DateTime? SupplierAuditEndDate { get; set; }
        /// <summary>
        /// This class creates no list of its own, so the member stays null unless it is set or
        /// deserialized, and readers must handle null.
        /// </summary>
        [DataMember]
        public List<CompanyPaymentDetail> CompanyPayments { get; set; }
        /// <summary>
        /// Uses the Purchasing CompservDetails type; like CompanyPayments, it has no default list
        /// and may be null.
        /// </summary>
        [DataMember]
        public List<Purchasing.CompservDetails> Compservs { get; set; }
        [DataMember]
        public string TermsAndConditionDoc { get; set; }
    }
}

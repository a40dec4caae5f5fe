/*
 * Describes one company returned by a company search, combining contact and address details with
 * accounting, supplier, compliance and vessel-management data. Most flags are bool?, so they can
 * be left null, which is separate from false. A few flags near the end are plain bool.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class CompanySearchResponse
    {
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        /// <summary>
        /// Null means no credit period was supplied, while 0 is a real value of zero days.
        /// </summary>
        [DataMember]
        public int? CreditDays { get; set; }
        [DataMember]
        public string CompanyTypeAssigned { get; set; }
        [DataMember]
        public string Email { get; set; }
        [DataMember]
        public bool? IsAPValid { get; set; }
        [DataMember]
        public string Fax { get; set; }
        [DataMember]
        public string Telephone { get; set; }
        [DataMember]
        public string Town { get; set; }
        [DataMember]
        public string PostCode { get; set; }
        [DataMember]
        public string State { get; set; }
        [DataMember]
        public string WebAddress { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public bool? IsBELVITO { get; set; }
        /// <summary>
        /// Nullable enum: null means no rating, which is distinct from the enum's default member.
        /// </summary>
        [DataMember]
        public SupplierRating? SupplierRating { get; set; }
        [DataMember]
        public string SupplierType { get; set; }
        [DataMember]
        public int? NoOfInvoices { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string ManagementType { get; set; }
        /// <summary>
        /// ManagementEndDate and StartDate are nullable, so an unknown date is sent as null rather
        /// than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? ManagementEndDate { get; set; }
        [DataMember]
        public string CompanyComplianceDocId { get; set; }
        [DataMember]
        public bool? IsInterCompany { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
        [DataMember]
        public bool? IsOnHold { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public bool? IsGroupCompany { get; set; }
        [DataMember]
        public string AuxCode { get; set; }
        /// <summary>
        /// Unlike the bool? members above, these four flags cannot be null; an unset value arrives
        /// as false.
        /// </summary>
        [DataMember]
        public bool IsAgent { get; set; }
        [DataMember]
        public bool IsCompanyCertified { get; set; }
        [DataMember]
        public bool IsCompanyCompliance { get; set; }
        [DataMember]
        public bool IsDlAgent { get; set; }
        /// <summary>
        /// Supplier currencies travel as one string, not a list; any splitting is left to the
        /// reader.
        /// </summary>
        [DataMember]
        public string SupplierCurrencies { get; set; }
    }
}

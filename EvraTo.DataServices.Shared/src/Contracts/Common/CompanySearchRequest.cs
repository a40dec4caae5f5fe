/*
 * Holds the criteria for a company search: text and id filters, two lists of company type ids to
 * include or exclude, and a set of switches that ask for extra data or narrower results. It holds
 * no logic; the service that reads it decides how each field is applied.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class CompanySearchRequest
    {
        /// <summary>
        /// Lists are null when the caller does not send them, since nothing here gives them a
        /// starting value.
        /// </summary>
        [DataMember]
        public List<string> CompanyTypeIds { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        /// <summary>
        /// Every flag in this request is a plain bool, so any flag the caller omits reads as false.
        /// </summary>
        [DataMember]
        public bool FetchAPValid { get; set; }
        [DataMember]
        public bool FetchIsSupplierCompliance { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public bool FetchDefaultCredit { get; set; }
        [DataMember]
        public bool FetchDefaultCurrency { get; set; }
        [DataMember]
        public bool FetchOnlyActivatedAccountingCompanies { get; set; }
        [DataMember]
        public bool IsFullTextSearch { get; set; }
        [DataMember]
        public bool FetchOnlyAPEnable { get; set; }
        [DataMember]
        public bool IsAgent { get; set; }
        [DataMember]
        public bool ClientBasedSupplierFlag { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public bool ExcludeDeleteTypeCompanies { get; set; }
        [DataMember]
        public List<string> ExcludedCompanyTypeIds { get; set; }
        [DataMember]
        public bool FetchActiveCompServType { get; set; }
        [DataMember]
        public bool FetchIntercompany { get; set; }
        [DataMember]
        public bool IsCrewVessel { get; set; }
        [DataMember]
        public bool IsTechVessel { get; set; }
        [DataMember]
        public string OwnerId { get; set; }
        [DataMember]
        public string ResponsibleOfficeId { get; set; }
        [DataMember]
        public string CommodityType { get; set; }
        [DataMember]
        public string ContractType { get; set; }
        [DataMember]
        public bool FetchSupplierAssessment { get; set; }
        [DataMember]
        public bool IsDlAgent { get; set; }
        [DataMember]
        public bool IsFetchAuxCode { get; set; }
        /// <summary>
        /// Nullable, so an absent contract type stays null instead of falling back to the enum's
        /// default member.
        /// </summary>
        [DataMember]
        public SupplierContractType? SupplierType { get; set; }
    }
}

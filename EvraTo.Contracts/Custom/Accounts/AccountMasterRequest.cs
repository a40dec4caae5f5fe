/*
 * Filters for an account master search: optional enum filters, free search text, code, description
 * and company id.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccountMasterRequest
    {
        /// <summary>
        /// All four enum filters are nullable, so leaving one null is distinct from asking for its
        /// 0 value.
        /// </summary>
        [DataMember]
        public VesselEntityType? ChartType { get; set; }
        [DataMember]
        public AccountType? PostingSummaryType { get; set; }
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public ChartDetailAccountType? ChartDetailAccType { get; set; }
        [DataMember]
        public VesselTypeAttribute? VesselChartType { get; set; }
    }
}

/*
 * Describes one node of a chart of accounts tree. It holds the header, account code, description,
 * account and currency types, currency, parent and level, and the detail id. It also carries
 * inactive, budget and rebuild-tree flags.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ChartDetailResponse
    {
        [DataMember]
        public string ChhId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public ChartDetailAccountType ChartDetailAccType { get; set; }
        [DataMember]
        public ChartDetailCurrencyType CurrencyType { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string ChdParent { get; set; }
        /// <summary>
        /// Nullable, so a node can arrive without a level even when ChdParent is set.
        /// </summary>
        [DataMember]
        public int? ChdLevel { get; set; }
        [DataMember]
        public string ChartDetailId { get; set; }
        [DataMember]
        public bool IsRebuildTreeRequired { get; set; }
        [DataMember]
        public bool IsInactive { get; set; }
        [DataMember]
        public bool IsChdBudget { get; set; }
    }
}

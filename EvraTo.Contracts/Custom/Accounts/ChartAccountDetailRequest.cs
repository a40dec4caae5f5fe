/*
 * Search request for chart accounts under one chart header. It carries a posting value, free-text
 * search, base and account currency filters, sort details, a ChartDetailAccountType and many
 * boolean switches named for account kinds.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ChartAccountDetailRequest
    {
        [DataMember]
        public string ChartHeaderId { get; set; }
        [DataMember]
        public string ChdPosting { get; set; }
        /// <summary>
        /// Like every plain bool in this request, this defaults to false when the sender omits it.
        /// </summary>
        [DataMember]
        public bool FetchOnlyActiveAccounts { get; set; }
        [DataMember]
        public bool IsPayingAccount { get; set; }
        [DataMember]
        public bool RestrictControlAccounts { get; set; }
        [DataMember]
        public bool IsZPDiscarded { get; set; }
        [DataMember]
        public bool IsDebtorAccountRequired { get; set; }
        [DataMember]
        public bool RestrictRetEarningsAccounts { get; set; }
        [DataMember]
        public string SearchParameter { get; set; }
        [DataMember]
        public string BaseCurrencyId { get; set; }
        [DataMember]
        public bool IsPOAccountsOnly { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public bool IsAccountTaxOutRequired { get; set; }
        /// <summary>
        /// global:: resolves the type from the root namespace.
        /// </summary>
        [DataMember]
        public global::EvraTo.Framework.Common.Model.PagingSortsFieldCore SortDetail { get; set; }
        [DataMember]
        public bool IsForEntityCrewInvoice { get; set; }
        /// <summary>
        /// The only nullable switch here, so it can be left unset rather than false.
        /// </summary>
        [DataMember]
        public bool? IsIncludeFixedAssetOnly { get; set; }
        [DataMember]
        public bool IsRecoveryLine { get; set; }
        [DataMember]
        public bool IsValidForStock { get; set; }
        /// <summary>
        /// Non-nullable enum, so an unset value is the enum's zero value.
        /// </summary>
        [DataMember]
        public ChartDetailAccountType ChartAccountType { get; set; }
    }
}

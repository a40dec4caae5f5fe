/*
 * Holds one line of an entity invoice, as listed in EntityInvoiceHeader.Details. It covers the
 * account, amounts in line, base and USD terms, recharge, tax and recovery data, and flags for
 * credit and seafarer-expense lines.
 */
#region Namespaces
using System.Runtime.Serialization;
#endregion

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class EntityInvoiceDetails
    {
        #region Properties
        [DataMember]
        public string AccountId { get; set; }
        /// <summary>
        /// Amount and AmountBase are plain decimals that read 0 when unset, while AmountUSD,
        /// IndAdvanceAmount and TaxAmount are decimal? and can be null.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public decimal AmountBase { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public int AuxiliaryCount { get; set; }
        [DataMember]
        public string POAccountType { get; set; }
        [DataMember]
        public decimal? AmountUSD { get; set; }
        [DataMember]
        public string RechargeCode { get; set; }
        [DataMember]
        public string RechargeType { get; set; }
        [DataMember]
        public bool HasRecoveryLines { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public decimal? IndAdvanceAmount { get; set; }
        /// <summary>
        /// IsCreditLine and the other bool flags read false unless set.
        /// </summary>
        [DataMember]
        public bool IsCreditLine { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string TaxShortCode { get; set; }
        [DataMember]
        public string TaxDescription { get; set; }
        [DataMember]
        public decimal? TaxAmount { get; set; }
        [DataMember]
        public bool IsSeafarerExpenseLine { get; set; }
        /// <summary>
        /// Nullable int, so null is distinct from 0 here.
        /// </summary>
        [DataMember]
        public int? Attribute { get; set; }
        [DataMember]
        public string IndLineCoyId { get; set; }
        [DataMember]
        public string IndLineCoyIdName { get; set; }
        #endregion
    }
}

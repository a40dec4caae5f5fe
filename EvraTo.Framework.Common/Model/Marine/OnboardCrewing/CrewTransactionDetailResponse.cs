/*
 * Describes a single crew transaction on a vessel as a serializable response. It carries the
 * amount twice, once as entered and once in a base currency, each with its own currency id. Type
 * and account status appear both as ids and as display strings, and nothing in the class keeps
 * those pairs in step.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OnboardCrewing
{
    [DataContract]
    public class CrewTransactionDetailResponse
    {
        [DataMember]
        public string ObaId { get; set; }
        [DataMember]
        public string InterlinkedObaId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public string TransactionTypeId { get; set; }
        [DataMember]
        public string TransactionType { get; set; }
        /// <summary>
        /// Amount as entered, paired with InputCurrencyId. TransactionBaseAmount below holds the
        /// base-currency figure, and this class performs no conversion between the two.
        /// </summary>
        [DataMember]
        public decimal? TransactionInputAmount { get; set; }
        [DataMember]
        public string InputCurrencyId { get; set; }
        [DataMember]
        public decimal? TransactionBaseAmount { get; set; }
        [DataMember]
        public string BaseCurrencyId { get; set; }
        [DataMember]
        public string Remark { get; set; }
        [DataMember]
        public string AccountStatusId { get; set; }
        [DataMember]
        public string AccountStatus { get; set; }
        [DataMember]
        public string TransactionStatus { get; set; }
        [DataMember]
        public string AccountType { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string InterlinkDatId { get; set; }
        /// <summary>
        /// Nullable, unlike IsReceipt, so a missing deletion flag arrives as null rather than
        /// false.
        /// </summary>
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public DateTime? CrewJoiningDate { get; set; }
        [DataMember]
        public DateTime? TransactionMonth { get; set; }
        [DataMember]
        public bool IsReceipt { get; set; }
        /// <summary>
        /// Plain int, so it is 0 when no count is supplied.
        /// </summary>
        [DataMember]
        public int DocumentCount { get; set; }
    }
}

/*
 * One transaction row with date, item name, amount, currency and type.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class CrewTransactionResponse
    {
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public string PayScaleItemName { get; set; }
        /// <summary>
        /// A nullable int rather than a bool, so callers compare numbers and must handle null.
        /// </summary>
        [DataMember]
        public int? IsDeduction { get; set; }
        [DataMember]
        public decimal? TransactionAmount { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string TransactionType { get; set; }
    }
}

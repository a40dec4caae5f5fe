/*
 * A serializable record of extra transaction details: a date, account, credit, debit and input
 * amounts, an exchange rate, descriptions and two currency codes.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class OBCrewTransactionExtraDetails
    {
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public decimal? AccountAmount { get; set; }
        [DataMember]
        public decimal? CreditAmount { get; set; }
        [DataMember]
        public decimal? DebitAmount { get; set; }
        [DataMember]
        public decimal? InputAmount { get; set; }
        /// <summary>
        /// Stored as given; nothing here applies it to InputAmount or checks it against
        /// AccountAmount.
        /// </summary>
        [DataMember]
        public decimal? ExRateInputToAmount { get; set; }
        [DataMember]
        public string PortDescription { get; set; }
        [DataMember]
        public string TransactionDescription { get; set; }
        [DataMember]
        public string AccountCurrency { get; set; }
        [DataMember]
        public string InputCurrency { get; set; }
    }
}

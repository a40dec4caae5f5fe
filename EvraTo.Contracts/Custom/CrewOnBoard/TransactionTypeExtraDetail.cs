/*
 * Adds optional detail to a transaction: port, input currency and exchange rate, supplier, a crew
 * member's name, rank and department, and gratuity fields. Members are strings or nullable values,
 * so any of them can be left null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.CrewOnBoard
{
    [DataContract]
    public class TransactionTypeExtraDetail
    {
        [DataMember]
        public string PortName { get; set; }
        [DataMember]
        public string InputCurrency { get; set; }
        /// <summary>
        /// Nullable decimal, so null means no rate was supplied, which differs from a rate of 0.
        /// </summary>
        [DataMember]
        public decimal? ExchangeRateInputToAccount { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewSurname { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string DepartmentDescription { get; set; }
        [DataMember]
        public string GratuitiesFor { get; set; }
        /// <summary>
        /// Nullable, so an absent count can be told apart from a count of zero.
        /// </summary>
        [DataMember]
        public int? NoOfOfficials { get; set; }
        [DataMember]
        public string GratuitiesReason { get; set; }
        [DataMember]
        public string GratuitiesItemDescription { get; set; }
        [DataMember]
        public string GratuitiesType { get; set; }
        /// <summary>
        /// Three-state: null means not stated, which is distinct from false.
        /// </summary>
        [DataMember]
        public bool? PaidInCash { get; set; }
        [DataMember]
        public string TransactionTypeId { get; set; }
        [DataMember]
        public string PsnId { get; set; }
    }
}

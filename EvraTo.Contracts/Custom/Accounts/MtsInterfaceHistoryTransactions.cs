/*
 * Holds one transaction line for a CoyId: account, currency, type, reference, ApCoy and a nullable
 * record number, alongside two nullable decimal amounts.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class MtsInterfaceHistoryTransactions
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string TimeMasterInv { get; set; }
        [DataMember]
        public string InhVoucher { get; set; }
        [DataMember]
        public string Account { get; set; }
        [DataMember]
        public string Currency { get; set; }
        /// <summary>
        /// AmountOrigin and AmountBaseUsd are carried separately and nothing here converts between
        /// them, so whoever builds the row must fill both.
        /// </summary>
        [DataMember]
        public decimal? AmountOrigin { get; set; }
        [DataMember]
        public decimal? AmountBaseUsd { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string ApCoy { get; set; }
        [DataMember]
        public int? RecordNo { get; set; }
    }
}

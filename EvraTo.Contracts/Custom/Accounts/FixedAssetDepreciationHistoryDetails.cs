/*
 * Records one depreciation run for an accounting company: the date it depreciated to, whether it
 * was committed, who processed it and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class FixedAssetDepreciationHistoryDetails
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public DateTime? DepreciationDate { get; set; }
        /// <summary>
        /// Plain bool here, whereas ExchangeRevalBatchResponse carries its commit flag as a byte.
        /// </summary>
        [DataMember]
        public bool IsCommit { get; set; }
        [DataMember]
        public string EIDID { get; set; }
        [DataMember]
        public string ProcessedBy { get; set; }
        [DataMember]
        public DateTime? ProcessedOn { get; set; }
    }
}

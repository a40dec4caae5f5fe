/*
 * Serializable request filtering financial data by CoyId and account code over an optional date
 * range, where either date may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class HfmFinancialDataRequest
    {
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
    }
}

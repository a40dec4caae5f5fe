/*
 * Bank entry for electronic batch processing, holding the bank name and short code alongside AbgId
 * and BptId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class ElectronicBatchProcessBankDetails
    {
        [DataMember]
        public string AbgId { get; set; }
        [DataMember]
        public string BankName { get; set; }
        [DataMember]
        public string BptId { get; set; }
        [DataMember]
        public string ShortCode { get; set; }
    }
}

/*
 * Identifies an electronic payment batch by accounting company and pay run number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EPaymentBatchDetailsResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string PayRunNumber { get; set; }
    }
}

/*
 * Serializable request holding two strings, an accounting company id and a voucher number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class GetDisputeDetailsFromLogsRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
    }
}

/*
 * Identifies ledger notes by accounting company id and voucher number. Either string may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.TypedListClass
{
    [DataContract]
    public class GetLedgerNotesRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
    }
}

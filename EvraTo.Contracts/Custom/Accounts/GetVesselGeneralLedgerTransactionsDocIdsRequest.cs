/*
 * Serializable request pairing one CoyId with a list of voucher number strings; the list stays
 * null unless the caller sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class GetVesselGeneralLedgerTransactionsDocIdsRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public List<string> VoucherNumber { get; set; }
    }
}

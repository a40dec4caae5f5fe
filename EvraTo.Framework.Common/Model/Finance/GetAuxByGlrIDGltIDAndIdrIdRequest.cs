/*
 * Requests aux data for three separate id lists: ledger transactions, ledger transaction
 * recoveries and invoice detail recharges. Any of the lists may be null or empty.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetAuxByGlrIDGltIDAndIdrIdRequest
    {
        [DataMember]
        public List<string> GeneralLedgerTransactionIds { get; set; }
        [DataMember]
        public List<string> GeneralLedgerTransactionRecoveryIds { get; set; }
        [DataMember]
        public List<string> InvoiceDetailRechargeIds { get; set; }
    }
}

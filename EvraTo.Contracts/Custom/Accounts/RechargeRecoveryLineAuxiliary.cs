/*
 * Attaches an AuxiliaryDetail from the shared accounts contracts to a recovery line, keyed by the
 * same three ids that RechargeRecoveryInvoiceDetail carries.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class RechargeRecoveryLineAuxiliary
    {
        [DataMember]
        public AuxiliaryDetail AuxiliaryDetails { get; set; }
        [DataMember]
        public string GLTransactionRecoveryDetailId { get; set; }
        [DataMember]
        public string GeneralLedgerTransactionId { get; set; }
        [DataMember]
        public string InvoiceDetailRechargeId { get; set; }
    }
}

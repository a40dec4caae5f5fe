/*
 * Answers a voucher mapping lookup with four independent flags: suspense recovery, reverse
 * suspense recovery, bank file journal and prepayment. Each flag reads false when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GLVoucherMappingResponse
    {
        [DataMember]
        public bool IsReverseSuspenseRecoveryVoucher { get; set; }
        [DataMember]
        public bool IsSuspenseRecoveryVoucher { get; set; }
        [DataMember]
        public bool IsAPSBankFileJournalVoucher { get; set; }
        [DataMember]
        public bool IsPrepaymentVoucher { get; set; }
    }
}

/*
 * Asks who receives memos for a ledger voucher, given the accounting company, voucher number and a
 * MemoRecipientType.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GetGLTransactionMemoRecipientRequest
    {
        /// <summary>
        /// The capital ID suffix is also the serialized member name.
        /// </summary>
        [DataMember]
        public string AccountingCompanyID { get; set; }
        [DataMember]
        public MemoRecipientType Recipient { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
    }
}

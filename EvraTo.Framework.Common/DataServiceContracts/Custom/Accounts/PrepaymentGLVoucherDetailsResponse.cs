/*
 * A serializable response row giving a voucher number, its journal type id and an optional
 * transaction date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class PrepaymentGLVoucherDetailsResponse
    {
        [DataMember]
        public string JournalTypeId { get; set; }
        [DataMember]
        public DateTime? TransDate { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
    }
}

/*
 * A serializable request naming a company, an IndId and a voucher number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class RollbackPrepaymentVoucherRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
    }
}

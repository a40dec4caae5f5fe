/*
 * Looks up one voucher by accounting company id and voucher number, both held as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ConsolidatedGLVoucherMappingRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
    }
}

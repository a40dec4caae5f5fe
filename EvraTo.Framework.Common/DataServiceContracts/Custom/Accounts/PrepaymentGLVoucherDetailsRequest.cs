/*
 * A serializable request for prepayment GL voucher details, keyed by account, company, asset and
 * line company ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class PrepaymentGLVoucherDetailsRequest
    {
        [DataMember]
        public string AccId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// This holds several voucher numbers, while VoucherNo holds a single one.
        /// </summary>
        [DataMember]
        public List<string> GlVoucherNo { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
        [DataMember]
        public string AstId { get; set; }
        [DataMember]
        public string LineCoyId { get; set; }
    }
}

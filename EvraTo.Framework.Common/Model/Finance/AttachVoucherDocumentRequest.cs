/*
 * Serializable request that names a company id, a voucher number and an FrdId, all held as
 * strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AttachVoucherDocumentRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string FrdId { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
    }
}

/*
 * Names a voucher by CoyId and VoucherNumber and nests a list of the same type, so each
 * destination may hold its own DestinationVouchers to any depth.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class CopyGLVoucherRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public List<CopyGLVoucherRequest> DestinationVouchers { get; set; }
    }
}

/*
 * Maps a voucher number and a temporary voucher to a fund request FrmId within one company, with
 * an IsDeleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FRVoucherMappingRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
        [DataMember]
        public string FrmId { get; set; }
        [DataMember]
        public string TempVoucher { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}

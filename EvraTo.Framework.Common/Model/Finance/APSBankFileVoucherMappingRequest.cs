/*
 * Serializable request that links a voucher number to an ABFId within one company. It also holds a
 * JV reference number, a TempVoucher value and an IsDeleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class APSBankFileVoucherMappingRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
        [DataMember]
        public string ABFId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string JVReferenceNumber { get; set; }
        [DataMember]
        public string TempVoucher { get; set; }
    }
}

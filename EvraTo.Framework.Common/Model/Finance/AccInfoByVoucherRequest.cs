/*
 * Serializable request that pairs a company id with a voucher number, both held as strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class AccInfoByVoucherRequest
    {
        [DataMember]
        public string coyId { get; set; }
        [DataMember]
        public string voucherNumber { get; set; }
    }
}

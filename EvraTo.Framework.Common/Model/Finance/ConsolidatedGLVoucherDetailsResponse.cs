/*
 * Identifies one voucher together with its journal type, company id and creator id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ConsolidatedGLVoucherDetailsResponse
    {
        [DataMember]
        public string VoucherId { get; set; }
        [DataMember]
        public string JournalTypeId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        /// <summary>
        /// A non-nullable flag, so when it is absent on the wire it deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsChildVoucher { get; set; }
        [DataMember]
        public string CreatedById { get; set; }
    }
}

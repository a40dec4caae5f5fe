/*
 * Returns only a list of voucher numbers, which is null if the sender sets none.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ConsolidatedPrepaymentVoucherDetailRes
    {
        [DataMember]
        public List<string> VoucherNumList { get; set; }
    }
}

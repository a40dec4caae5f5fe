/*
 * Identifies one recent voucher in a consolidated ledger view by company, journal type and voucher
 * number.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class GLConsolidatedRecentVouchersResponse
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string JournalType { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
    }
}

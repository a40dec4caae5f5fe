/*
 * Holds the awaiting-approval voucher count for one company id. A null count stays distinct from
 * zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard
{
    [DataContract]
    public class GlAwaitingApprovalVoucherCountResponse
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public int? VoucherCount { get; set; }
    }
}

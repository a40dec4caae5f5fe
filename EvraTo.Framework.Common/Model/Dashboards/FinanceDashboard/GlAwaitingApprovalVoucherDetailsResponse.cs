/*
 * Identifies one awaiting-approval voucher by company id, GltVoucher and JrnType. JrnType is plain
 * text here, not the JournalType enum used elsewhere.
 */
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard
{
    [DataContract]
    public class GlAwaitingApprovalVoucherDetailsResponse : BaseViewModel
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string GltVoucher { get; set; }
        [DataMember]
        public string JrnType { get; set; }
    }
}

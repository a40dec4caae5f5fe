using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard
{
    /// <summary>
    /// A journal voucher awaiting approval for one accounting company, as the finance dashboard
    /// service returns it.
    /// </summary>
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

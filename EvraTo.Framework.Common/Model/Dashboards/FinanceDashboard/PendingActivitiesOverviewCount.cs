using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard
{
    [DataContract]
    public class PendingActivitiesOverviewCount : BaseViewModel
    {
        [DataMember]
        public decimal AccCompAPPosted { get; set; }
        [DataMember]
        public decimal AccCompAPUnposted { get; set; }
        [DataMember]
        public decimal AccCompARPosted { get; set; }
        [DataMember]
        public decimal UnAccCompAPPosted { get; set; }
        [DataMember]
        public decimal UnAccCompAPUnposted { get; set; }
        [DataMember]
        public decimal UnAccCompARPosted { get; set; }
    }
}

using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard
{
    [DataContract]
    public class EntityAccrualDetailsOverviewRequest
    {
        [DataMember]
        public string UserIdentifier { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public AccrualTypes AccrualType { get; set; }
    }
}

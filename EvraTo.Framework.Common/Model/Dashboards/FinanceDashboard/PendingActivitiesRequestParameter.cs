using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard
{
    [DataContract]
    public class PendingActivitiesRequestParameter
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string MenuItemType { get; set; }
        [DataMember]
        public string PendingActivitySubType { get; set; }
        [DataMember]
        public string PendingActivityType { get; set; }
        [DataMember]
        public int TypeId { get; set; }
        [DataMember]
        public string UserIdentifier { get; set; }
    }
}

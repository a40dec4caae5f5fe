/*
 * Saved search template pairing a name, PcdId and owning user id with the
 * PortPlanningSearchParameters captured under that name.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortPlanningSearchTemplate
    {
        [DataMember]
        public PortPlanningSearchParameters OverviewSearchParameter { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string PcdId { get; set; }
        [DataMember]
        public string UserId { get; set; }
    }
}

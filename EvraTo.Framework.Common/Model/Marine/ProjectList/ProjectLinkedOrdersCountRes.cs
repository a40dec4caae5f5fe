/*
 * Gives order counts per project by stage: a total beside in progress, ordered, delivery on the
 * way and received counts. Each is an int that reads 0 when absent.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.ProjectList
{
    [DataContract]
    public class ProjectLinkedOrdersCountRes
    {
        [DataMember]
        public string prjId { get; set; }
        [DataMember]
        public int totalCount { get; set; }
        [DataMember]
        public int inProgressCount { get; set; }
        [DataMember]
        public int orderedCount { get; set; }
        [DataMember]
        public int deliveryOnTheWayCount { get; set; }
        [DataMember]
        public int receivedCount { get; set; }
    }
}

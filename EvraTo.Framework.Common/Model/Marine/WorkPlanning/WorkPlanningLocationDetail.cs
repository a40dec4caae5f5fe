/*
 * Describes one location entry by PigId and PigDescription, carrying a PigParentId alongside its
 * own id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningLocationDetail
    {
        [DataMember]
        public string PigDescription { get; set; }
        [DataMember]
        public string PigId { get; set; }
        [DataMember]
        public string PigParentId { get; set; }
    }
}

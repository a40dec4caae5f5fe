/*
 * Names one authority attribute by id, name and description; WorkPlanningCurrentUserDetail holds a
 * list of these.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningAuthorityDetail
    {
        [DataMember]
        public string AttributeDescription { get; set; }
        [DataMember]
        public string AttributeId { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
    }
}

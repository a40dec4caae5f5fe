/*
 * Describes an attribute group by id and name, with plain flags for optimiser use and active
 * state.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class AttributeGroupDetail
    {
        [DataMember]
        public string AttributeGroupId { get; set; }
        [DataMember]
        public string AttributeGroupName { get; set; }
        [DataMember]
        public bool IsForOptimiser { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}

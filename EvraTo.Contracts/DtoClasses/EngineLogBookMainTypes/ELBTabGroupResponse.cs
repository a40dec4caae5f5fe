/*
 * Returns a tab group as GroupId, GroupName and an IsActive flag that defaults to false when not
 * set.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes
{
    [DataContract]
    public class ELBTabGroupResponse
    {
        [DataMember]
        public string GroupId { get; set; }
        [DataMember]
        public string GroupName { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
    }
}

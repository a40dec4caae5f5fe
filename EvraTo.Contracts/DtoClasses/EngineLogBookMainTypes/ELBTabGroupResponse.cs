using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.EngineLogBookMainTypes
{
    [DataContract]
    public class ELBTabGroupResponse
    {
        [DataMember]
        public string GroupId { get; set; }
    }
}

using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class EngineLogBookTab
    {
        [DataMember]
        public string TabStructureId { get; set; }
    }
}

using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HotelDefectManager
{
    [DataContract]
    public class MapDefectTypeToComponent
    {
        [DataMember]
        public string HdaIdDefectType { get; set; }
        [DataMember]
        public string DefectType { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}

using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class SeempDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string LoginUserId { get; set; }
        [DataMember]
        public string Remarks { get; set; }
    }
}

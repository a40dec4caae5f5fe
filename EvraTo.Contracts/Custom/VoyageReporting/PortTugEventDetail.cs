using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class PortTugEventDetail
    {
        [DataMember]
        public bool IsCargoAddedFromService { get; set; }
        [DataMember]
        public object PortEventDetail { get; set; }
    }
}

using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JSALibrary
{
    [DataContract]
    public class JsaTaskBreakdownNavigationParameters
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public string JobName { get; set; }
        [DataMember]
        public string JobRefNo { get; set; }
        [DataMember]
        public string PassengerSystemAreaDescription { get; set; }
        [DataMember]
        public string SystemAreaDescription { get; set; }
    }
}

using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.VoyageReporting
{
    [DataContract]
    public class VoyageRob
    {
        [DataMember]
        public string Fo { get; set; }
        [DataMember]
        public string Lsfo { get; set; }
        [DataMember]
        public string Do { get; set; }
        [DataMember]
        public string Go { get; set; }
        [DataMember]
        public string Lng { get; set; }
    }
}

using System.Runtime.Serialization;

namespace Sdcontracts.Custom
{
    [DataContract]
    public class CertificateLite
    {
        [DataMember]
        public string ExpiresEnd { get; set; }
        [DataMember]
        public string Expiry { get; set; }
        [DataMember]
        public string Due { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}

using System.Runtime.Serialization;

namespace Sdcontracts.DtoClasses
{
    [DataContract]
    public class CertificateDetails
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CertificateId { get; set; }
        [DataMember]
        public string ScrId { get; set; }
    }
}

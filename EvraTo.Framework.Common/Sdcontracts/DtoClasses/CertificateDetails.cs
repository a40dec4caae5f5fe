using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace Sdcontracts.DtoClasses
{
    [DataContract]
    public class CertificateDetails : BaseViewModel
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CertificateId { get; set; }
        [DataMember]
        public string ScrId { get; set; }
    }
}

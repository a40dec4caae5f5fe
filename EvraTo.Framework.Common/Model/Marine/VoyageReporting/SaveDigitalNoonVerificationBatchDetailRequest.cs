/*
 * Request contract for one batch id and a certificate flag. The flag is a plain bool, so an
 * omitted value deserializes as false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class SaveDigitalNoonVerificationBatchDetailRequest
    {
        [DataMember]
        public string dvbId { get; set; }
        [DataMember]
        public bool isCertificateUploaded { get; set; }
    }
}

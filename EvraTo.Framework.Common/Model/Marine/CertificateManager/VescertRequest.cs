/*
 * Wraps one vessel certificate in a request, with a RefetchAfterSave flag that defaults to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class VescertRequest
    {
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public VescertificateDetails VescertificateDetail { get; set; }
    }
}

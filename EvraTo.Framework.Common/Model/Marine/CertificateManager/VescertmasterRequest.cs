/*
 * Wraps a single VescertmasterDetails object as the only serialized member of a request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class VescertmasterRequest
    {
        [DataMember]
        public VescertmasterDetails VescertDetail { get; set; }
    }
}

/*
 * Returns a status description together with one certificate status value.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificatesOnVessel
{
    [DataContract]
    public class CertificateStatusResponse
    {
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// Non-nullable enum, so a response that never sets it reads as EXPIRED, value 0.
        /// </summary>
        [DataMember]
        public CertificateActiveStatus CertificateStatus { get; set; }
    }
}

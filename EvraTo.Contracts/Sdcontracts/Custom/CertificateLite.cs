/*
 * Minimal certificate record: the expiry end date, the due date, a text Expiry and the VesId.
 */
using System;
using System.Runtime.Serialization;

namespace Sdcontracts.Custom
{
    [DataContract]
    public class CertificateLite
    {
        [DataMember]
        public DateTime? ExpiresEnd { get; set; }
        [DataMember]
        public string Expiry { get; set; }
        [DataMember]
        public DateTime? Due { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}

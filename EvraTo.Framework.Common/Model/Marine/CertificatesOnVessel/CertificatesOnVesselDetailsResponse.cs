/*
 * Describes one certificate held on a vessel: issuer and recipient names and organisations, issue
 * and expiry dates, a thumbnail key, a deletion flag and who last updated it and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificatesOnVessel
{
    [DataContract]
    public class CertificatesOnVesselDetailsResponse
    {
        [DataMember]
        public string ScdId { get; set; }
        /// <summary>
        /// Nullable, so a certificate without an expiry date can be represented.
        /// </summary>
        [DataMember]
        public DateTime? ExpiresOn { get; set; }
        [DataMember]
        public string IssuedByName { get; set; }
        [DataMember]
        public string IssuedByOrganisation { get; set; }
        [DataMember]
        public DateTime? IssuedOn { get; set; }
        [DataMember]
        public string IssuedToName { get; set; }
        [DataMember]
        public string IssuedToOrganisation { get; set; }
        [DataMember]
        public string ThumbnailKey { get; set; }
        /// <summary>
        /// Plain bool, so a payload that omits it deserializes as not deleted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
    }
}

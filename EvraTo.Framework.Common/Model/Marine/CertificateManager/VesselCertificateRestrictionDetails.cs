/*
 * Carries one certificate restriction record across a data-contract boundary: string identifiers,
 * a nullable delete flag, a nullable date and nullable decimal units, so any of these can be
 * absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class VesselCertificateRestrictionDetails
    {
        [DataMember]
        public string Operator { get; set; }
        [DataMember]
        public string CrtId { get; set; }
        /// <summary>
        /// Nullable, so a payload can leave the delete flag unset, which is distinct from false.
        /// </summary>
        [DataMember]
        public bool? CrtRestDelete { get; set; }
        [DataMember]
        public string CrtRestId { get; set; }
        [DataMember]
        public string CrtRstId { get; set; }
        [DataMember]
        public DateTime? CrtrestDate { get; set; }
        /// <summary>
        /// Nullable decimal, so null means no units were supplied, not zero.
        /// </summary>
        [DataMember]
        public decimal? Units { get; set; }
        [DataMember]
        public string VgtId { get; set; }
        [DataMember]
        public string VtyId { get; set; }
    }
}

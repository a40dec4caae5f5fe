/*
 * Batches certificate-on-vessel detail records into one list for saving.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificatesOnVessel
{
    [DataContract]
    public class SaveCertificatesOnVesselDetail
    {
        /// <summary>
        /// Has no initializer, so the list is null unless it is assigned.
        /// </summary>
        [DataMember]
        public List<CertificatesOnVesselDetailsResponse> ShipsureVesselCertificateDetails { get; set; }
    }
}

/*
 * Pairs a CertificateActiveStatus with SelectedOfficeDetails typed as object. The serializer must
 * therefore know the runtime type of that member in order to deserialize it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Marine.CertificatesOnVessel;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Replication
{
    [DataContract]
    public class CertificateOnVesselDetailGraphList
    {
        [DataMember]
        public CertificateActiveStatus CertificateStatus { get; set; }
        [DataMember]
        public object SelectedOfficeDetails { get; set; }
    }
}

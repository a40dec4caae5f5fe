/*
 * Returns certificate state for one vessel: a CertificateActiveStatus, a StatusColor of type KPI,
 * the vessel id and name, and a version string for that vessel.
 */
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Marine.CertificatesOnVessel;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Replication
{
    [DataContract]
    public class CertificateDetailsByVesselIdsResponse
    {
        [DataMember]
        public CertificateActiveStatus Status { get; set; }
        [DataMember]
        public KPI StatusColor { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string ShipsureVersion { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}

/*
 * Pairs one VesselCertificateStatistic value with its certificate count as a dashboard data
 * contract.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    [DataContract]
    public class VesselCertificateSummaryStatResponse
    {
        [DataMember]
        public VesselCertificateStatistic Statistic { get; set; }
        [DataMember]
        public int CertificateCount { get; set; }
    }
}

/*
 * Carries the filter values for a vessel certificate report: which certificate, impact and type to
 * select, the vessel, and an optional date window.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Reporting.Input
{
    [DataContract]
    public class VesselCertificateReportInput
    {
        [DataMember]
        public string CertificateId { get; set; }

        [DataMember]
        public string CertificateImpactId { get; set; }

        [DataMember]
        public string CertificateType { get; set; }

        [DataMember]
        public bool IncludeWindow { get; set; }

        [DataMember]
        public string RangeType { get; set; }

        /// <summary>
        /// Nullable, so either bound may be left unset.
        /// </summary>
        [DataMember]
        public DateTime? FromDate { get; set; }

        [DataMember]
        public DateTime? ToDate { get; set; }

        [DataMember]
        public string VesselId { get; set; }
    }
}

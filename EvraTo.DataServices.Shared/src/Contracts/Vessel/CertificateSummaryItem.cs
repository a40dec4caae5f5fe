/*
 * Per-vessel certificate summary row: vessel identity, type and status, a UserMenuItem, and
 * nullable counts of total, overdue and in-range certificates.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.DataServices.Shared.Contracts.Vessel
{
    [DataContract]
    public class CertificateSummaryItem
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public UserMenuItem MenuItem { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string VesseltypeId { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselStatusId { get; set; }
        [DataMember]
        public string VesselStatus { get; set; }
        [DataMember]
        public int? TotalCertificates { get; set; }
        [DataMember]
        public int? OverdueCertificates { get; set; }
        [DataMember]
        public int? InRangeCertificates { get; set; }
        /// <summary>
        /// TotalRecords is a member of every item alongside the per-vessel counts. The class does
        /// not check that the overdue and in-range counts add up to TotalCertificates.
        /// </summary>
        [DataMember]
        public int? TotalRecords { get; set; }
    }
}

/*
 * Returns one emission row per charter or voyage leg: company, vessel and voyage codes, ports and
 * dates, at-sea and at-port emission figures, and derived emission, EEOI, cargo, distance and
 * transportation values.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EnvironmentalManagement
{
    [DataContract]
    public class EmissionDetailResponse
    {
        [DataMember]
        public string ChtCompany { get; set; }
        [DataMember]
        public string ChtVessel { get; set; }
        [DataMember]
        public string ChtType { get; set; }
        [DataMember]
        public string ChtVoyCode { get; set; }
        [DataMember]
        public string FromPort { get; set; }
        [DataMember]
        public string ToPort { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        /// <summary>
        /// Emission, cargo and distance figures are nullable floats, so a missing reading stays
        /// null instead of becoming 0.
        /// </summary>
        [DataMember]
        public float? AtseaEmission { get; set; }
        [DataMember]
        public float? AtPortEmission { get; set; }
        [DataMember]
        public string VoyageType { get; set; }
        [DataMember]
        public string VoyageNumber { get; set; }
        [DataMember]
        public string PosId { get; set; }
        [DataMember]
        public string ChtNumber { get; set; }
        [DataMember]
        public int? ChtVoyage { get; set; }
        [DataMember]
        public string CharterReferenceNumber { get; set; }
        /// <summary>
        /// The derived values and Transportation are non-nullable decimals, so an absent value
        /// arrives as 0 and cannot be told apart from a real zero.
        /// </summary>
        [DataMember]
        public decimal DerivedEmission { get; set; }
        [DataMember]
        public decimal DerivedEEOI { get; set; }
        [DataMember]
        public float? Cargo { get; set; }
        [DataMember]
        public float? TotalDistance { get; set; }
        [DataMember]
        public decimal Transportation { get; set; }
    }
}

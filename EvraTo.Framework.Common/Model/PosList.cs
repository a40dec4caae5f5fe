/*
 * One position row holding dates, PosDistGo, crew, pax and supernumerary counts, the cargo total,
 * voyage and charter identifiers, and alert flags for the countries and ports at both ends. Most
 * values are nullable, so an unrecorded figure arrives as nil. IsStartPortLocationSelect and
 * IsEndPortLocationSelect are plain bools and read false when unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model
{
    [DataContract]
    public class PosList
    {
        [DataMember]
        public bool? CountryFromIsAlertAdded { get; set; }
        [DataMember]
        public bool? CountryToIsAlertAdded { get; set; }
        [DataMember]
        public DateTime? CpDate { get; set; }
        [DataMember]
        public bool? PortFromIsAlertAdded { get; set; }
        [DataMember]
        public bool? PortToIsAlertAdded { get; set; }
        [DataMember]
        public decimal? PosCrew { get; set; }
        [DataMember]
        public DateTime? PosDate2 { get; set; }
        [DataMember]
        public DateTime? PosDate3 { get; set; }
        /// <summary>
        /// PosDistGo is a float, so it keeps only about seven significant digits, unlike the
        /// decimal fields beside it.
        /// </summary>
        [DataMember]
        public float? PosDistGo { get; set; }
        /// <summary>
        /// PosGmtdate2 and PosGmtdate3 are decimals, not dates, while PosDate2 and PosDate3 are
        /// DateTime values.
        /// </summary>
        [DataMember]
        public decimal? PosGmtdate2 { get; set; }
        [DataMember]
        public decimal? PosGmtdate3 { get; set; }
        [DataMember]
        public decimal? PosPax { get; set; }
        [DataMember]
        public decimal? PosSupernumeraries { get; set; }
        [DataMember]
        public decimal? PosTotalCargoOnVessel { get; set; }
        [DataMember]
        public int? VoyageCode { get; set; }
        [DataMember]
        public string ChtId { get; set; }
        [DataMember]
        public string CharterType { get; set; }
        [DataMember]
        public bool IsEndPortLocationSelect { get; set; }
        [DataMember]
        public bool IsStartPortLocationSelect { get; set; }
        [DataMember]
        public string VoyId { get; set; }
        [DataMember]
        public string PosType { get; set; }
    }
}

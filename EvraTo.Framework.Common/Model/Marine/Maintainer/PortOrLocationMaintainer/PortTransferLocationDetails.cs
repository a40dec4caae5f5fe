/*
 * Data contract for one port or location record with country, UnLocCode, coordinates, nullable
 * start and end dates, and details of the last update.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.PortOrLocationMaintainer
{
    [DataContract]
    public class PortTransferLocationDetails
    {
        [DataMember]
        public string CountryCode { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Coordinates arrive as separate degree, minute and indicator parts rather than one signed
        /// number. Combining them means adding the minutes as sixtieths of a degree, so 51 degrees
        /// and 30 minutes give 51.5.
        /// </summary>
        [DataMember]
        public decimal? LatDegree { get; set; }
        [DataMember]
        public string LatIndicator { get; set; }
        [DataMember]
        public decimal? LatMin { get; set; }
        [DataMember]
        public decimal? LongDegree { get; set; }
        [DataMember]
        public string LongIndicator { get; set; }
        [DataMember]
        public decimal? LongMin { get; set; }
        [DataMember]
        public string PmhId { get; set; }
        [DataMember]
        public string PrtId { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string UnLocCode { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        /// <summary>
        /// Unlike the other dates, UpdatedDate is non-nullable and serializes as DateTime.MinValue
        /// when unset.
        /// </summary>
        [DataMember]
        public DateTime UpdatedDate { get; set; }
    }
}

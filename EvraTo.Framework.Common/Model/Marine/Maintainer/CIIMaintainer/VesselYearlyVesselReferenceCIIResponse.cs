/*
 * Data contract for one year of a vessel's CII data: calculated and reference CII, reduction
 * factor, rating band fields, and the year as text.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer
{
    [DataContract]
    public class VesselYearlyVesselReferenceCIIResponse
    {
        [DataMember]
        public string YdtId { get; set; }
        [DataMember]
        public decimal? CalculatedCII { get; set; }
        /// <summary>
        /// IsRatingRangeSet is non-nullable and reads false when omitted, while the numeric CII
        /// values are nullable and read null when omitted.
        /// </summary>
        [DataMember]
        public bool IsRatingRangeSet { get; set; }
        [DataMember]
        public string RRGId { get; set; }
        [DataMember]
        public string RatingColor { get; set; }
        [DataMember]
        public string RatingGrade { get; set; }
        [DataMember]
        public decimal? ReductionFactor { get; set; }
        [DataMember]
        public decimal? ReferenceCII { get; set; }
        [DataMember]
        public string VrcId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// YearText is a string, so comparing years as text only orders them correctly while every
        /// value has the same number of digits.
        /// </summary>
        [DataMember]
        public string YearText { get; set; }
    }
}

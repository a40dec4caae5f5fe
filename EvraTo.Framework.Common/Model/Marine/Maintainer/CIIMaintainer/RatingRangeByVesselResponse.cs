/*
 * Data contract for one rating band of a vessel, pairing a capacity range and type with a rating
 * range, grade and colour, keyed by RRGId and YDTId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Maintainer.CIIMaintainer
{
    [DataContract]
    public class RatingRangeByVesselResponse
    {
        /// <summary>
        /// All four bounds are nullable, so either end of a range can arrive empty.
        /// </summary>
        [DataMember]
        public decimal? CapacityFrom { get; set; }
        [DataMember]
        public decimal? CapacityTo { get; set; }
        [DataMember]
        public string CapacityType { get; set; }
        [DataMember]
        public string RRGId { get; set; }
        [DataMember]
        public string RatingColor { get; set; }
        [DataMember]
        public decimal? RatingFrom { get; set; }
        [DataMember]
        public string RatingGrade { get; set; }
        [DataMember]
        public decimal? RatingTo { get; set; }
        [DataMember]
        public string YDTId { get; set; }
    }
}

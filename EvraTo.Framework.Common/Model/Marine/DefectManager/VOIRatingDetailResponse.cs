/*
 * Data contract pairing a VOIRating integer and its VOIRatingId with a Count and a color string,
 * per VesselId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class VOIRatingDetailResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VOIRatingId { get; set; }
        /// <summary>
        /// Both ints are non-nullable and read 0 when missing.
        /// </summary>
        [DataMember]
        public int VOIRating { get; set; }
        [DataMember]
        public int Count { get; set; }
        [DataMember]
        public string VOIRatingColor { get; set; }
    }
}

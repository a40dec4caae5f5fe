/*
 * One entry of the rating scale, keyed by VrmId: value, colour, icon, and meaning, impact and
 * example text, with no vessel attached.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex
{
    [DataContract]
    public class VoiRatingResponse
    {
        /// <summary>
        /// A plain int. Unlike VoiRatingDetailResponse's int?, it cannot express an unset value and
        /// reads as 0 when omitted.
        /// </summary>
        [DataMember]
        public int RatingValue { get; set; }
        [DataMember]
        public string Example { get; set; }
        [DataMember]
        public string Icon { get; set; }
        [DataMember]
        public string Impact { get; set; }
        [DataMember]
        public string Meaning { get; set; }
        [DataMember]
        public string RatingColor { get; set; }
        [DataMember]
        public string VrmId { get; set; }
    }
}

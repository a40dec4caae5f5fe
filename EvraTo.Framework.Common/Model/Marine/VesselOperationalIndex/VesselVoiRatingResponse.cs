/*
 * One rating level for a vessel: its numeric value, id, colour and icon, with text for its
 * meaning, impact and an example.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex
{
    [DataContract]
    public class VesselVoiRatingResponse
    {
        /// <summary>
        /// Example, Icon, Impact and Meaning share names with VoiRatingResponse.
        /// VoiRatingDetailResponse prefixes them with Rating, so copying into that type needs
        /// explicit mapping.
        /// </summary>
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
        public string RatingId { get; set; }
        [DataMember]
        public int RatingValue { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}

/*
 * Rating detail for one source record in a module: the rating value and its descriptive text, the
 * comment, the record's status and a deletion flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex
{
    [DataContract]
    public class VoiRatingDetailResponse
    {
        [DataMember]
        public string RatingId { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string RatingColor { get; set; }
        [DataMember]
        public string RatingExample { get; set; }
        [DataMember]
        public string RatingIcon { get; set; }
        [DataMember]
        public string RatingImpact { get; set; }
        [DataMember]
        public string RatingMeaning { get; set; }
        /// <summary>
        /// Nullable, so a missing rating is kept apart from a rating value of 0.
        /// </summary>
        [DataMember]
        public int? RatingValue { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VlkModuleId { get; set; }
        [DataMember]
        public string VrdId { get; set; }
        [DataMember]
        public string Module { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// A plain bool, so a flag left out of incoming data reads as false.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}

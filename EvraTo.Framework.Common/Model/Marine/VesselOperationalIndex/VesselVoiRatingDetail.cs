/*
 * One rated record in a vessel's VOI list: the source record's number, title, status and due date,
 * the rating's value, colour and comments, and the module it comes from.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselOperationalIndex
{
    [DataContract]
    public class VesselVoiRatingDetail
    {
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// Nullable bool, so an unknown criticality is kept apart from false.
        /// </summary>
        [DataMember]
        public bool? IsComponentCritical { get; set; }
        [DataMember]
        public string RatingColor { get; set; }
        [DataMember]
        public string RatingComments { get; set; }
        [DataMember]
        public string RatingId { get; set; }
        /// <summary>
        /// A plain int here, while VoiRatingDetailResponse carries RatingValue as int?, so a value
        /// left out of incoming data reads as 0.
        /// </summary>
        [DataMember]
        public int RatingValue { get; set; }
        [DataMember]
        public string RecordNumber { get; set; }
        [DataMember]
        public string RecordStatusDescription { get; set; }
        [DataMember]
        public string RecordStatusId { get; set; }
        [DataMember]
        public string RecordStatusShortCode { get; set; }
        [DataMember]
        public string RecordTitle { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VoiModuleId { get; set; }
        [DataMember]
        public string VoiModuleName { get; set; }
    }
}

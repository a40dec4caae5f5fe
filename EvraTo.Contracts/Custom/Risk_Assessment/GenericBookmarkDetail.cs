/*
 * Bookmark row that combines the Bkl fields of BookmarkDetail with RgbId, RghId and RagId, where
 * the last two match field names in GenericHazardsDetail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Risk_Assessment
{
    [DataContract]
    public class GenericBookmarkDetail
    {
        [DataMember]
        public string BklId { get; set; }
        /// <summary>
        /// RgbDeleted is a plain bool, false unless set.
        /// </summary>
        [DataMember]
        public bool RgbDeleted { get; set; }
        [DataMember]
        public string RgbId { get; set; }
        [DataMember]
        public string RghId { get; set; }
        [DataMember]
        public string RagId { get; set; }
        [DataMember]
        public string BklType { get; set; }
        [DataMember]
        public string BklDocumentUrl { get; set; }
        [DataMember]
        public string BklNumber { get; set; }
        [DataMember]
        public string BklTitle { get; set; }
    }
}

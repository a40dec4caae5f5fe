/*
 * Data contract bundling one InspectionRatingPresentDetail and a list of
 * InspectionRatingQuestionDetail items with the string ids around them.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionRatingDetailRequest
    {
        [DataMember]
        public string RatingId { get; set; }
        [DataMember]
        public InspectionRatingPresentDetail Rating { get; set; }
        [DataMember]
        public string SdlId { get; set; }
        [DataMember]
        public string SectionId { get; set; }
        /// <summary>
        /// Uses the fully qualified List type because the namespace is not imported at the top. The
        /// list is null unless set.
        /// </summary>
        [DataMember]
        public System.Collections.Generic.List<InspectionRatingQuestionDetail> Questions { get; set; }
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public string TopLevelSectionId { get; set; }
    }
}

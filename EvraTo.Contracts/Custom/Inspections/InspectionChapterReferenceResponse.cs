/*
 * Data contract of seven strings. It shares several member names with
 * InspectionReferenceQuestionResponse, but Chapter and QuestionNumber are strings here and ints
 * there, so values do not move between the two without conversion.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionChapterReferenceResponse
    {
        [DataMember]
        public string IcrId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string NtyId { get; set; }
        [DataMember]
        public string InspectionReferenceNumber { get; set; }
        [DataMember]
        public string Chapter { get; set; }
        [DataMember]
        public string QuestionNumber { get; set; }
        [DataMember]
        public string RiskAssessmentArea { get; set; }
    }
}

/*
 * Pairs an IncidentId with an OfficeHazOccQuestionnaireResponse object that holds the question
 * details.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class HazOccQuestionnaireRequest
    {
        [DataMember]
        public string IncidentId { get; set; }
        [DataMember]
        public OfficeHazOccQuestionnaireResponse QuestionDetails { get; set; }
    }
}

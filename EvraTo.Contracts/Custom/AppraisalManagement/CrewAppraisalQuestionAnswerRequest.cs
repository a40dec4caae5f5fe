/*
 * Request keys AfmId, CahId and VlkIdSource, the last also present on
 * CrewAppraisalQuestionAnswerResponse.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class CrewAppraisalQuestionAnswerRequest
    {
        [DataMember]
        public string AfmId { get; set; }
        [DataMember]
        public string CahId { get; set; }
        [DataMember]
        public string VlkIdSource { get; set; }
    }
}

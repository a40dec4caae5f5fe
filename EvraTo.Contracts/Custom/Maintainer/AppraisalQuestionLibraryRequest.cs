/*
 * A filter for the appraisal question library by AfmId, question name, QalId and a Maintainer
 * string; every field is a string and may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class AppraisalQuestionLibraryRequest
    {
        [DataMember]
        public string AfmId { get; set; }
        [DataMember]
        public string QuestionName { get; set; }
        [DataMember]
        public string QalId { get; set; }
        [DataMember]
        public string Maintainer { get; set; }
    }
}

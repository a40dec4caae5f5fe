/*
 * Search request for the question library: a description text, a reference number, a source id and
 * the IsRiskRatingApplicableOnly flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class QuestionLibraryRequest
    {
        [DataMember]
        public string QuestionDescription { get; set; }
        /// <summary>
        /// A plain bool, so a request that omits it sends false.
        /// </summary>
        [DataMember]
        public bool IsRiskRatingApplicableOnly { get; set; }
        [DataMember]
        public string QuestionReferenceNumber { get; set; }
        [DataMember]
        public string VlkSourceId { get; set; }
    }
}

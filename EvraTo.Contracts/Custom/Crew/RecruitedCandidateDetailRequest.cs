/*
 * Asks for recruited candidate details by a single recruitment id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class RecruitedCandidateDetailRequest
    {
        [DataMember]
        public string RecruitmentId { get; set; }
    }
}

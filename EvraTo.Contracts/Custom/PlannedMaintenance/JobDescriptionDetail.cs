/*
 * Carries only a job description and its guideline text, with no identifiers, as a serializable
 * contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class JobDescriptionDetail
    {
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string GuidelineText { get; set; }
    }
}

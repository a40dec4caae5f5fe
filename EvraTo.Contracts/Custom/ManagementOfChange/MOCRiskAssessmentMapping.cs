/*
 * Carries only a ModId, marked as a data member.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MOCRiskAssessmentMapping
    {
        [DataMember]
        public string ModId { get; set; }
    }
}

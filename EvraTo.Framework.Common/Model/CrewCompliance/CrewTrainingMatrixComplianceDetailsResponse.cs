/*
 * Pairs a compliance item id with its description; RuleMasterResponseExtensions fills it from a
 * rule's Id and RuleDescription.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class CrewTrainingMatrixComplianceDetailsResponse
    {
        [DataMember]
        public string TmcDescription { get; set; }
        [DataMember]
        public string TmcId { get; set; }
    }
}

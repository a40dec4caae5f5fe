/*
 * Holds a compliance item as id, cell value and colour; RuleMasterResponseExtensions builds one
 * from a rule's Id, RuleShortCode and Color.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class TrainingMatrixComplianceItem
    {
        [DataMember]
        public string TmcId { get; set; }
        [DataMember]
        public string TmcValue { get; set; }
        [DataMember]
        public string TmcColour { get; set; }
    }
}

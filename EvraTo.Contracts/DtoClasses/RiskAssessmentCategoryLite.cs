/*
 * Holds a category record whose IsInternalCategory is bool?, so null, meaning unset, stays
 * distinct from false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class RiskAssessmentCategoryLite
    {
        [DataMember]
        public string RmcId { get; set; }
        [DataMember]
        public bool? IsInternalCategory { get; set; }
        [DataMember]
        public string Name { get; set; }
    }
}

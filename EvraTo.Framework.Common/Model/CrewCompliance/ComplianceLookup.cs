/*
 * Carries the compliance settings for one identifier as a serializable contract: optional validity
 * and grace periods, plus flags for expiry, mandatory and issue-time validity checks.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.CrewCompliance
{
    [DataContract]
    public class ComplianceLookup
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public int? ValidityPeriod { get; set; }
        [DataMember]
        public bool CheckExpiry { get; set; }
        [DataMember]
        public int? GracePeriodWeeks { get; set; }
        [DataMember]
        public bool IsMandatory { get; set; }
        [DataMember]
        public bool ValidityCheckOnIssue { get; set; }
    }
}

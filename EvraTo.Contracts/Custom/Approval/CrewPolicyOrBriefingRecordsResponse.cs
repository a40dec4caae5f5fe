/*
 * Two existence flags; both default to false, so an omitted flag reads the same as no record.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Approval
{
    [DataContract]
    public class CrewPolicyOrBriefingRecordsResponse
    {
        [DataMember]
        public bool IsBriefingRecordExists { get; set; }
        [DataMember]
        public bool IsPolicyRecordExists { get; set; }
    }
}

/*
 * Appraisal due states fixed at 1 to 4. Only the first two carry a Name and a KeyValue matching
 * their integer, and 0 matches no member.
 */
#pragma warning disable S1192 // String literals should not be duplicated

using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum CRWMOAppraisalDueOverDueType
    {
        [EnumValueData(Name = "AppraisalDue", KeyValue = "1")] AppraisalDue = 1,
        [EnumValueData(Name = "AppraisalOverDue", KeyValue = "2")] AppraisalOverDue = 2,
        DueLessThan30Days = 3,
        DueOver30Days = 4,
    }
}

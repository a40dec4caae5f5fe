/*
 * Revaluation modes, DryRun and CommitReval, whose KeyValue strings 0 and 1 match their enum
 * values.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum RevaluationStatus
    {
        [EnumValueData(Name = "Dry Run", KeyValue = "0")]
        DryRun,
        [EnumValueData(Name = "Commit Reval", KeyValue = "1")]
        CommitReval
    }
}

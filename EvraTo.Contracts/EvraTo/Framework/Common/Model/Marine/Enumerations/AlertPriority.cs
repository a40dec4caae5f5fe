/*
 * Alert priority levels, numbered from zero as declared (Low is 0, Critical is 1, High is 2).
 * Numeric order is declaration order only.
 */
namespace EvraTo.Framework.Common.Model.Marine.Enumerations
{
    public enum AlertPriority
    {
        Low,
        Critical,
        High,
        Medium,
        Important,
        Urgent,
        Normal,
        Note,
        Routine,
        VeryHigh,
        HypercriticalImmediateAction,
        HypercriticalOneCallAway,
        Immediate,
        Major,
        Minor,
        Moderate,
        OPS_Biggest_Concern,
        OPS_Concern,
        VeryLow,
    }
}

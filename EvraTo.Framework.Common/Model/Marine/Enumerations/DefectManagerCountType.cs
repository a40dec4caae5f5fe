/*
 * Fourteen members numbered implicitly from Action = 0 to VOI = 13; inserting or reordering
 * members shifts every later value.
 */
namespace EvraTo.Framework.Common.Model.Marine.Enumerations
{
    public enum DefectManagerCountType
    {
        Action,
        AwaitingFlag,
        ClosedByCoC,
        ClosedByFlag,
        Critical,
        All,
        AwaitingCoC,
        DefectWBWidgets,
        LessThanFourVOI,
        SuperintendentCoc,
        SuperintendentCocStanding,
        SuperintendentFlag,
        SuperintendentFlagStanding,
        VOI,
    }
}

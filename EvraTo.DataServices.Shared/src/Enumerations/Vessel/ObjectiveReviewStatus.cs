/*
 * Review states of an objective, numbered in declaration order, so Cancelled is 0 and
 * ImmediateAttention is 6.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum ObjectiveReviewStatus
    {
        Cancelled,
        Closed,
        Completed,
        OnTarget,
        Open,
        Todo,
        ImmediateAttention,
    }
}

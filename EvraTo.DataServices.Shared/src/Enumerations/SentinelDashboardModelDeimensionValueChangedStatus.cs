/*
 * The way a dashboard dimension value moved: Down is 0, NoChange is 1 and Up is 2.
 */
namespace EvraTo.DataServices.Shared.Enumerations
{
    public enum SentinelDashboardModelDeimensionValueChangedStatus
    {
        Down,
        NoChange,
        Up,
    }
}

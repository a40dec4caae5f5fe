/*
 * Public string constants for event names. Each value comes from nameof, so it always equals the
 * member's own name, and renaming a member also changes its string.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Events
{
    /// <summary>
    /// The names under which the dashboard's events record their subscriptions with the navigation service.
    /// </summary>
    public static class EventName
    {
        public const string ChangeDashboardTopStateEvent = nameof(ChangeDashboardTopStateEvent);
        public const string NavigateToDashboardContentEvent = nameof(NavigateToDashboardContentEvent);
        public const string RefreshAllRequestEvent = nameof(RefreshAllRequestEvent);
        public const string RefreshContentRequestEvent = nameof(RefreshContentRequestEvent);
        /// <summary>
        /// BaseTileViewModel records its refresh subscription under a literal with this same text,
        /// so renaming this member would make the two stop matching.
        /// </summary>
        public const string RefreshDashboardContentEvent = nameof(RefreshDashboardContentEvent);
        public const string VesselSelectionChangedEvent = nameof(VesselSelectionChangedEvent);
        public const string VesselSelectionChangedOrderStatusEvent = nameof(VesselSelectionChangedOrderStatusEvent);
    }
}

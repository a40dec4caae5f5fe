namespace EvraTo.Framework.Common.Module.Patterns.Wizard
{
    /// <summary>
    /// Shared size-scope names the wizard steps lay their interval fields out with.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// Shared size scope of a calendar-only interval layout.
        /// </summary>
        public static string CalendarSharedScopeName = "Calendar";

        /// <summary>
        /// Shared size scope of a calendar interval with an event description.
        /// </summary>
        public static string CalendarWithEventDescriptionSharedScopeName = "CalendarWithEventDescription";

        /// <summary>
        /// Shared size scope of a calendar interval with several counters.
        /// </summary>
        public static string CalendarAndMultipleCounterSharedScopeName = "CalendarAndmultipleCounter";
    }
}

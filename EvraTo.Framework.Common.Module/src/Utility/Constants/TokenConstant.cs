namespace EvraTo.Framework.Common.Module.Utility.Constants
{
    /// <summary>
    /// Messenger tokens and shared size-scope names of the copy-job wizard.
    /// </summary>
    public static class TokenConstant
    {
        /// <summary>
        /// Messenger token: the job interval type chosen on the job details step.
        /// </summary>
        public static string ComponentMappingTabToken = "ComponentMappingTabToken";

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

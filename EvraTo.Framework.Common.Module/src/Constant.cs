namespace EvraTo.Framework.Common.Module
{
    /// <summary>
    /// Names and messenger tokens the common module's view models share.
    /// </summary>
    public static class Constant
    {
        /// <summary>
        /// The identifier and caption of an "all" choice in a filter list.
        /// </summary>
        public const string All = "All";

        /// <summary>
        /// The defect form opened when the global settings name none.
        /// </summary>
        public static string Tec01 = "Technical Defect";

        /// <summary>
        /// The caption of a details dialog, followed by the company id.
        /// </summary>
        public const string Details = "Details";

        /// <summary>
        /// The order note type id of a return of goods.
        /// </summary>
        public const string ReturnOfGoods = "ReturnOfGoods";

        /// <summary>
        /// Messenger token: the port alert header reloads its pending details.
        /// </summary>
        public const string RefeshPortAlertHeaderDetails = "RefeshPortAlertHeaderDetails";

        /// <summary>
        /// Messenger token: a job description is copied into the job details step.
        /// </summary>
        public const string CopyDecriptionToken = "CopyDecriptionToken";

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

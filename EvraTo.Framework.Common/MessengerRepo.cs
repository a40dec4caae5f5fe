namespace EvraTo.Framework.Common
{
    /// <summary>
    /// The messenger tokens shared between modules.
    /// </summary>
    public static class MessengerRepo
    {
        /// <summary>
        /// The tokens.
        /// </summary>
        public static class Tokens
        {
            /// <summary>
            /// Asks the work-planning history lists to reload.
            /// </summary>
            public const string RefreshWorkPlanningHistoryList = "RefreshWorkPlanningHistoryList";
        }
    }
}

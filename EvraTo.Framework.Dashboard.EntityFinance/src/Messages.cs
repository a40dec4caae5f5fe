namespace EvraTo.Framework.Dashboard.EntityFinance
{
    /// <summary>
    /// Common source for all messages
    /// </summary>
    public static class Messages
    {  
        /// <summary>
        /// Least aged days message
        /// </summary>
        public const string LeastAgedDaysMessage = "Aged days < 30 days.";

        /// <summary>
        /// Aged days message
        /// </summary>
        public const string AgedDaysNormalRangeMessage = "Aged days is in range 30 - 60 days.";

        /// <summary>
        /// Aged days message
        /// </summary>
        public const string AgedDaysWarningRangeMessage = "Aged days is in range 61 - 90 days.";

        /// <summary>
        /// Aged critical days message
        /// </summary>
        public const string AgedDaysCriticalRangeMessage = "Aged days > 90 days.";        
    }
}

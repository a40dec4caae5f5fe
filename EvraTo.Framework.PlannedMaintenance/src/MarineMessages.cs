namespace EvraTo.Framework.PlannedMaintenance
{
    /// <summary>
    /// Validation texts of the counter readings. The Conditional texts are string.Format
    /// templates: {0} and {1} take the previous and most recent readings, in that order.
    /// </summary>
    public static class MarineMessages
    {
        public const string Required_Reading = "Counter reading cannot be blank.";
        public const string Required_Component_Reading = "The component is inactive, so the counter reading cannot change from the previous reading.";
        public const string Required_Conditional_Component_Reading = "Counter reading should be between {0} and {1}.";
        public const string Required_Conditional_Component_ReadingGreater = "Counter reading should be greater than or equal to {0}.";
        public const string Required_Conditional_Component_ReadingLess = "Counter reading should be less than or equal to {0}.";
        public const string Required_Invalid_Component_Reading = "Counter reading cannot increase by more than 25 hours a day since the previous reading.";
    }
}

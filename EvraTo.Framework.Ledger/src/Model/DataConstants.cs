namespace EvraTo.Framework.Ledger.Model
{
    /// <summary>
    /// Default values the ledger's data entry screens put into amount fields.
    /// </summary>
    public static class DataConstants
    {
        /// <summary>
        /// The value an amount takes when its source amount is cleared: zero, written with the
        /// two decimal places amounts are shown with.
        /// </summary>
        public const decimal GeneralDecimalPlaceValue = 0.00m;
    }
}

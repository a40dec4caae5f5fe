namespace EvraTo.Framework.Common.Model.Crew
{
    /// <summary>
    /// Status of a crew member's travel booking, as held in the travel status ids of a line-up's
    /// crew. Status 30 is the one the travel flags treat as confirmed.
    /// </summary>
    public enum ETravelStatus
    {
        /// <summary>
        /// The booking is confirmed.
        /// </summary>
        Confirmed = 30,

        /// <summary>
        /// The booking awaits confirmation.
        /// </summary>
        AwaitingConfirmation
    }
}

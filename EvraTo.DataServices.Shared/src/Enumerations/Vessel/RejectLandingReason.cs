namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The reasons a landing request is rejected with; "Other" asks for a comment.
    /// </summary>
    public enum RejectLandingReason
    {
        Other,
    }
}

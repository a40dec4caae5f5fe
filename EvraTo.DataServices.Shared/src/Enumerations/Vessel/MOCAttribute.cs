namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The attributes a management-of-change record carries; the key is the member name.
    /// </summary>
    public enum MOCAttribute
    {
        AffectedArea,
        ApprovalRequired,
    }
}

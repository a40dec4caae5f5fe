namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// How the findings of an inspection are selected.
    /// </summary>
    public enum FindingFilter
    {
        FindingsByFindingId,
    }
}

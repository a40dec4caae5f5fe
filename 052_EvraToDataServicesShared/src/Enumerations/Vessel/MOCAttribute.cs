namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The attributes a management-of-change record carries; the key is the member name.
    /// The kinds of attribute a management of change record carries in its attribute list (an
    /// attribute row's MoaId): the areas the change affects and the approvals it needs. Without a
    /// KeyValue, GetKeyValue gives the member name.
    /// </summary>
    public enum MOCAttribute
    {
        AffectedArea,
        ApprovalRequired,
    }
}

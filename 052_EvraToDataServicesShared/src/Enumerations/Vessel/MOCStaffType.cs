namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The kinds of staff a management-of-change task can assign; the key is the member name.
    /// </summary>
    public enum MOCStaffType
    {
        AdditionalStaff,
        Crew,
        Office,
        OnShore,
        Ship,
        ThirdParty,
        VesselStaff,
    }
}

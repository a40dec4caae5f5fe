namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Who a management of change task is assigned to: the ship's own staff, shore or additional
    /// staff named by person, or a third party. A task stores the key value as its StaffTypeId;
    /// without a KeyValue, GetKeyValue gives the member name.
    /// </summary>
    public enum MOCStaffType
    {
        Ship,
        Office,
        ThirdParty,
        /// <summary>
        /// Other names for Ship and Office; without a key each gives its own name, so callers name Ship and Office.
        /// </summary>
        Crew,
        VesselStaff,
        OnShore,
        AdditionalStaff,
    }
}

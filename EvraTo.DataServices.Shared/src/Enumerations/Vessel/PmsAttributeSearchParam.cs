namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// The search parameter of a maintenance attribute lookup: which subset of the attributes is asked for.
    /// </summary>
    public enum PmsAttributeSearchParam
    {
        Active,
        DamagedGood,
        DamagedGoods,
        IncorrectItem,
        IncorrectlySentSpares,
        MaintenanceLandingAndActivityStatus,
    }
}

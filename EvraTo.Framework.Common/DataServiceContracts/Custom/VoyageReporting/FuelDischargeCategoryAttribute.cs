namespace EvraTo.Framework.Common.DataServiceContracts.Custom.VoyageReporting
{
    /// <summary>
    /// The fuel categories of a sea passage report's discharge columns.
    /// </summary>
    public enum FuelDischargeCategoryAttribute
    {
        TotalROB,
    }
}

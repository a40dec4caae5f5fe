namespace EvraTo.Framework.Common.ModuleNavigation.Insurance
{
    /// <summary>
    /// Opens the views of the Insurance area.
    /// </summary>
    public partial interface IInsuranceNavigation
    {
    }
}

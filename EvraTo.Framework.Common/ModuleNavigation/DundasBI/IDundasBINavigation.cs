namespace EvraTo.Framework.Common.ModuleNavigation.DundasBI
{
    /// <summary>
    /// Opens the views of the DundasBI area.
    /// </summary>
    public partial interface IDundasBINavigation
    {
    }
}

namespace EvraTo.Framework.Common.ModuleNavigation.Reports
{
    /// <summary>
    /// Opens the views of the Reports area.
    /// </summary>
    public partial interface IReportsNavigation
    {
    }
}

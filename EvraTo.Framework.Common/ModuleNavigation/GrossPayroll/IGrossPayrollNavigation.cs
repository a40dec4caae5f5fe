namespace EvraTo.Framework.Common.ModuleNavigation.GrossPayroll
{
    /// <summary>
    /// Opens the views of the GrossPayroll area.
    /// </summary>
    public partial interface IGrossPayrollNavigation
    {
    }
}

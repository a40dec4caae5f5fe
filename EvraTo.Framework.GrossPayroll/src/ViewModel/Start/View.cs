namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    /// <summary>
    /// The payroll screens a view model can be shown in, as named by <see cref="ViewAttribute"/>.
    /// </summary>
    public enum View
    {
        PayrollDrillDown,
    }
}

using EvraTo.Framework.GrossPayroll.ViewModel.Start;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    /// <summary>
    /// The bulk adjustment dialog of the multiple-vessel payroll. It takes the same navigation
    /// parameters as the single-vessel dialog (ClientId, PayRollPeriodStartDate,
    /// PayRollPeriodEndDate, PayId, VesselId, Status, Currency) and adds the same adjustments.
    /// </summary>
    public class BulkAdjustmentNavigationDilogViewModel_MV : BulkAdjustmentNavigationDilogViewModel
    {
    }
}

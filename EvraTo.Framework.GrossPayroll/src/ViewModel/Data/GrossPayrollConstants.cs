/*
 * Defines eight string constants whose values are the prefix "GrossPayroll." followed by each
 * constant's own name, so every value differs from the others in this class. A sender and a
 * receiver match only when both use the same constant, and changing a value changes which
 * registrations it reaches.
 */
namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    /// <summary>
    /// Messenger tokens the payroll views send and register under.
    /// </summary>
    public static class GrossPayrollConstants
    {
        public const string SetSyncRequestIdToken = "GrossPayroll.SetSyncRequestIdToken";
        public const string RefreshAfterCrewSummaryChangeToken = "GrossPayroll.RefreshAfterCrewSummaryChangeToken";
        public const string RefreshPayrollCrewListToken = "GrossPayroll.RefreshPayrollCrewListToken";
        public const string ResetPayPeriodToken = "GrossPayroll.ResetPayPeriodToken";
        public const string SendAllotmentToken = "GrossPayroll.SendAllotmentToken";
        public const string ImportAllotmentToken = "GrossPayroll.ImportAllotmentToken";
        public const string ImportAdjustmentToken = "GrossPayroll.ImportAdjustmentToken";
        public const string EditInputsToken = "GrossPayroll.EditInputsToken";
    }
}

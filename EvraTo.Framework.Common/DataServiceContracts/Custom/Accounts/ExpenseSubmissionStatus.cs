/*
 * Expense submission states, serialized by member name. Fix is 0, so it is the default of an unset
 * field.
 */
namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    public enum ExpenseSubmissionStatus
    {
        Fix,
        Paid,
        Hardship,
        OnHold,
        PayBackOnly,
        Submitted,
    }
}

/*
 * Crew expense header statuses; Draft is 0, the default value.
 */
namespace EvraTo.DataServices.Shared.Enumerations
{
    public enum CrewExpenseHeaderStatus
    {
        Draft,
        SentBackToCrew,
        ValidateAwaitingPaymentApproval,
        ValidatePending,
    }
}

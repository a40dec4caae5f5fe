/*
 * Invoice approval states numbered 0 to 16 in declaration order (Disputed 0, New 1); only
 * appending keeps existing numbers unchanged.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum InvoiceApprovalStatus
    {
        Disputed,
        New,
        Pending,
        AwaitingApproval,
        Awaiting,
        Draft,
        DistributionDone,
        PartialyPosted,
        NonCoded,
        Posted,
        Approved,
        Confirmed,
        Master,
        MasterCoded,
        NotApproved,
        PartiallyConfirmed,
        ReadyAndSelected,
    }
}

/*
 * Three accounts-receivable overview request states, numbered 0 to 2 in declaration order, each
 * with a spaced display Name and a KeyValue equal to its identifier.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum AROverviewRequestStatus
    {
        [EnumValueData(Name = "Outstanding Invoice Posted", KeyValue = "OutstandingInvoicePosted")]
        OutstandingInvoicePosted,
        [EnumValueData(Name = "Outstanding Partial Paid", KeyValue = "OutstandingPartialPaid")]
        OutstandingPartialPaid,
        /// <summary>
        /// Its Name writes "to be" in lower case, so the display text is not just the identifier
        /// split into words.
        /// </summary>
        [EnumValueData(Name = "Payments to be Applied Invoice Posted", KeyValue = "PaymentsToBeAppliedInvoicePosted")]
        PaymentsToBeAppliedInvoicePosted
    }
}

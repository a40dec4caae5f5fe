namespace EvraTo.Framework.Common.NavigationArguments
{
    /// <summary>
    /// What the invoice comparator opens on when another screen navigates to it: a company (and
    /// vessel), optionally one comparator invoice, and whether only invoices pending
    /// authorisation are listed.
    /// </summary>
    public class InvoiceComparatorFilter
    {
        public bool ShowAuthorisationPendingInvoiceOnly { get; set; }

        public string AccountingCompanyId { get; set; }

        public string ComparatorInvoiceId { get; set; }

        public string VesselId { get; set; }

        public string VesselName { get; set; }
    }
}

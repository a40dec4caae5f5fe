namespace EvraTo.Framework.Common.ModuleNavigation.Invoicing
{
    /// <summary>
    /// The values a view of the Invoicing area is opened with.
    /// </summary>
    public class EntityInvoiceComparatorFilter
    {
        /// <summary>
        /// Gets or sets ShowAuthorisationPendingInvoiceOnly.
        /// </summary>
        public bool ShowAuthorisationPendingInvoiceOnly { get; set; }

        /// <summary>
        /// Gets or sets AccountingCompanyId.
        /// </summary>
        public string AccountingCompanyId { get; set; }

        /// <summary>
        /// Gets or sets AccountingCompanyName.
        /// </summary>
        public string AccountingCompanyName { get; set; }

        /// <summary>
        /// Releases the objects and callbacks the parameter holds, so that it keeps no view model alive.
        /// </summary>
        public void Cleanup()
        {
            // Nothing to release.
        }
    }
}

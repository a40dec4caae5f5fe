namespace EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing
{
    /// <summary>
    /// The values a view of the SalesInvoicing area is opened with.
    /// </summary>
    public class SalesInvoicingStartParameter
    {
        /// <summary>
        /// Gets or sets Filter.
        /// </summary>
        public SalesInvoicingStartFilter Filter { get; set; } = new SalesInvoicingStartFilter();
    }
}

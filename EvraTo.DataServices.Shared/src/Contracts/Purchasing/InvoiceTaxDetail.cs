namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to identify tax detail through invoice number
    /// </summary>
    public class InvoiceTaxDetail
    {
        /// <summary>
        /// Gets or sets the invoice number.
        /// </summary>
        public string InvoiceNumber { get; set; }

        /// <summary>
        /// Gets or sets the tax account identifier.
        /// </summary>
        public string TaxAccountId { get; set; }

        /// <summary>
        /// Gets or sets the tax amount.
        /// </summary>
        public decimal? TaxAmount { get; set; }
    }
}

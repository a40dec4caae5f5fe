namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to identify total tax through invoice details
    /// </summary>
    public class InvoiceTaxDescriptor
    {
        /// <summary>
        /// Gets or sets the account identifier of tax1.
        /// </summary>
        public string Tax1AccountId { get; set; }

        /// <summary>
        /// Gets or sets the description of tax1.
        /// </summary>
        public string Tax1Description { get; set; }

        /// <summary>
        /// Gets or sets the account identifier of tax2.
        /// </summary>
        public string Tax2AccountId { get; set; }

        /// <summary>
        /// Gets or sets the description of tax2.
        /// </summary>
        public string Tax2Description { get; set; }

        /// <summary>
        /// Gets or sets the account identifier of tax3.
        /// </summary>
        public string Tax3AccountId { get; set; }

        /// <summary>
        /// Gets or sets the description of tax3.
        /// </summary>
        public string Tax3Description { get; set; }

        /// <summary>
        /// Gets or sets the account identifier of tax4.
        /// </summary>
        public string Tax4AccountId { get; set; }

        /// <summary>
        /// Gets or sets the description of tax4.
        /// </summary>
        public string Tax4Description { get; set; }
    }
}

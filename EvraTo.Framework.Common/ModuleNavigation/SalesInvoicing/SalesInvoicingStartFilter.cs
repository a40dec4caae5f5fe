using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing
{
    /// <summary>
    /// What the sales invoicing company list opens filtered to.
    /// </summary>
    public class SalesInvoicingStartFilter
    {
        /// <summary>
        /// Gets or sets the text the accounting companies are searched by.
        /// </summary>
        public string SearchString { get; set; }

        /// <summary>
        /// Gets or sets the menu item (vessel or management) the list is narrowed to.
        /// </summary>
        public UserMenuItem MenuItem { get; set; }
    }
}

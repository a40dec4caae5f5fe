using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data.Helper
{
    /// <summary>
    /// To hold the details of the grid view export request.
    /// </summary>
    public class GridViewExportToExcelRequest
    {
        /// <summary>
        /// Rad Data Grid to be exported
        /// </summary>
        public VGridView VGrid { get; set; }

        /// <summary>
        /// Gets or sets the name of the client.
        /// </summary>
        /// <value>
        /// The name of the client.
        /// </value>
        public string ClientName { get; set; }

        /// <summary>
        /// Gets or sets the transaction date.
        /// </summary>
        /// <value>
        /// The transaction date.
        /// </value>
        public System.DateTime? TransactionDate { get; set; }

        /// <summary>
        /// Gets or sets the status identifier.
        /// </summary>
        /// <value>
        /// The status identifier.
        /// </value>
        public string StatusId { get; set; }
    }
}

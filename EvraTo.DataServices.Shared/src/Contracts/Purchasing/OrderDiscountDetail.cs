using System.Linq;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    /// <summary>
    /// Class is used to get the order details from Supplier statement detail
    /// </summary>
    public class OrderDiscountDetail
    {
        /// <summary>
        /// Gets or sets the RED_REQUISITION_LINE_IDENTITY_ID.
        /// </summary>
        public string RodId { get; set; }

        /// <summary>
        /// Gets or sets the Discount amount of line item.
        /// </summary>
        public decimal Discount { get; set; }

        /// <summary>
        /// Gets or sets the cost per unit of line item.
        /// </summary>
        public decimal UnitPrice { get; set; }

        /// <summary>
        /// Gets or sets the number of items ordered.
        /// </summary>
        public decimal Units { get; set; }
    }
}

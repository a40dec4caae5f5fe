using System.Collections.Generic;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.ModuleNavigation.Purchasing
{
    /// <summary>
    /// What the purchasing list opens filtered to.
    /// </summary>
    public class PurchasingStartFilter
    {
        /// <summary>
        /// Gets or sets whether only overdue orders are listed.
        /// </summary>
        public bool IsShowOverdueOrder { get; set; }

        /// <summary>
        /// Gets or sets whether only orders the supplier hasn't confirmed are listed.
        /// </summary>
        public bool IsNonConfirmedOrder { get; set; }

        /// <summary>
        /// Gets or sets the order types listed; null lists every type.
        /// </summary>
        public List<PurchaseOrderType> PurchaseOrderTypes { get; set; }

        /// <summary>
        /// Gets or sets the accounting company of the orders.
        /// </summary>
        public string CoyId { get; set; }

        /// <summary>
        /// Gets or sets whether the orders of a buyer's fleet are listed rather than a vessel's.
        /// </summary>
        public bool BuyerOrders { get; set; }

        /// <summary>
        /// Gets or sets the fleet or vessel the orders belong to.
        /// </summary>
        public UserMenuItem MenuItem { get; set; }
    }
}

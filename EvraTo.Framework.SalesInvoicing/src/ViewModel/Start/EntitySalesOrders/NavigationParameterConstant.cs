/*
 * Defines string keys for navigation parameters, where each constant's value matches its own name,
 * so the key text and the identifier read the same.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders
{
    /// <summary>
    /// Keys of the navigation parameters the sales order screens pass to one another.
    /// </summary>
    public static class NavigationParameterConstant
    {
        /// <summary>
        /// Because these are const, their values are compiled into every caller, so changing a
        /// value needs every referencing assembly rebuilt.
        /// </summary>
        public const string AccountingCompanyId = "AccountingCompanyId";

        public const string AccountingCompanyName = "AccountingCompanyName";

        public const string Amount = "Amount";

        public const string CurrencyId = "CurrencyId";

        public const string Customer = "Customer";

        public const string DeliveryLocation = "DeliveryLocation";

        public const string Identifier = "Identifier";

        public const string IsEditMode = "IsEditMode";

        public const string OnRefreshComplete = "OnRefreshComplete";

        public const string OrderNumber = "OrderNumber";

        public const string ShipReferenceNumber = "ShipReferenceNumber";

        public const string Type = "Type";
    }
}

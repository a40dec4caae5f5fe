namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class CreateEntityMemoNavigationParameter
    {
        /// <summary>
        /// Gets or sets AccountingCompanyId.
        /// </summary>
        public object AccountingCompanyId { get; set; }

        /// <summary>
        /// Gets or sets EIC_ID.
        /// </summary>
        public object EIC_ID { get; set; }

        /// <summary>
        /// Gets or sets OrderNo.
        /// </summary>
        public object OrderNo { get; set; }

        /// <summary>
        /// Gets or sets SupplierOrderId.
        /// </summary>
        public object SupplierOrderId { get; set; }
    }
}

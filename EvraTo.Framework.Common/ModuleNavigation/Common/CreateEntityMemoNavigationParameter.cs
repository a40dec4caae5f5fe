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
        public string AccountingCompanyId { get; set; }

        /// <summary>
        /// Gets or sets EIC_ID.
        /// </summary>
        public string EIC_ID { get; set; }

        /// <summary>
        /// Gets or sets OrderNo.
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// Gets or sets SupplierOrderId.
        /// </summary>
        public string SupplierOrderId { get; set; }

        /// <summary>
        /// Gets or sets Title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets Selectedcategory.
        /// </summary>
        public string Selectedcategory { get; set; }

        /// <summary>
        /// Gets or sets SelectedMemoTo.
        /// </summary>
        public string SelectedMemoTo { get; set; }

        /// <summary>
        /// Gets or sets IsReplyPending.
        /// </summary>
        public bool IsReplyPending { get; set; }

        /// <summary>
        /// Gets or sets RepliedToMemoId.
        /// </summary>
        public string RepliedToMemoId { get; set; }

        /// <summary>
        /// Gets or sets EosId.
        /// </summary>
        public string EosId { get; set; }
    }
}

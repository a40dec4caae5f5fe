namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The values a view of the Common area is opened with.
    /// </summary>
    public class CreateMemoParameter
    {
        /// <summary>
        /// Gets or sets AccountingCompanyId.
        /// </summary>
        public string AccountingCompanyId { get; set; }

        /// <summary>
        /// Gets or sets OrderNumber.
        /// </summary>
        public string OrderNumber { get; set; }

        /// <summary>
        /// Gets or sets OrderStage.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStage OrderStage { get; set; }

        /// <summary>
        /// Gets or sets RepliedToMemoId.
        /// </summary>
        public string RepliedToMemoId { get; set; }

        /// <summary>
        /// Gets or sets IsFromOffice.
        /// </summary>
        public bool IsFromOffice { get; set; }

        /// <summary>
        /// Gets or sets IsReplied.
        /// </summary>
        public bool IsReplied { get; set; }

        /// <summary>
        /// Gets or sets SupplierId.
        /// </summary>
        public string SupplierId { get; set; }

        /// <summary>
        /// Gets or sets OnMemoSentAction.
        /// </summary>
        public System.Action OnMemoSentAction { get; set; }

        /// <summary>
        /// Gets or sets ParentAction.
        /// </summary>
        public System.Action ParentAction { get; set; }

        /// <summary>
        /// Gets or sets RecipientType.
        /// </summary>
        public EvraTo.DataServices.Shared.Enumerations.Purchasing.RecipientType? RecipientType { get; set; }

        /// <summary>
        /// Gets or sets IsReturnOfGoods.
        /// </summary>
        public bool IsReturnOfGoods { get; set; }

        /// <summary>
        /// Releases the objects and callbacks the parameter holds, so that it keeps no view model alive.
        /// </summary>
        public void Cleanup()
        {
            OnMemoSentAction = null;
            ParentAction = null;
            IsReturnOfGoods = false;
        }
    }
}

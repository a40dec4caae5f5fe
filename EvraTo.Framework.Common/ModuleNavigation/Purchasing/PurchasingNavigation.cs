using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Purchasing
{
    /// <summary>
    /// The navigation of the Purchasing area: each method opens the registered view its name stands for.
    /// </summary>
    public class PurchasingNavigation : BaseModuleNavigation, IPurchasingNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public PurchasingNavigation(IModuleService moduleService)
            : base("Purchasing", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateCreateEntityRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Purchasing", "CreateEntityRequisitionView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntMergePurchaseBasketItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("Purchasing", "EntMergePurchaseBasketItemView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityAddEditSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, bool isView)
        {
            NavigateToView("Purchasing", "EntityAddEditSpareView", navigationContext, text, text2, text3, isView);
        }

        /// <inheritdoc />
        public void NavigateEntityProcurementItemView(string text, string text2)
        {
            NavigateToView("Purchasing", "EntityProcurementItemView", text, text2);
        }

        /// <inheritdoc />
        public void NavigateToPendingOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("Purchasing", "PendingOrdersView", navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void NavigateToPendingSalesOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            NavigateToView("Purchasing", "PendingSalesOrdersView", navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void NavigateViewEntityOrderLineAttachment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("Purchasing", "ViewEntityOrderLineAttachmentView", navigationContext, value);
        }

        /// <inheritdoc />
        public void PurchasingNavigateCreateFreightOrder(EvraTo.Framework.Common.ModuleNavigation.Purchasing.PurchasingFreightOrderParameter parameter)
        {
            NavigateToView("Purchasing", "PurchasingNavigateCreateFreightOrderView", parameter);
        }

        /// <inheritdoc />
        public void PurchasingNavigateCreateRequisition(object value)
        {
            NavigateToView("Purchasing", "PurchasingNavigateCreateRequisitionView", value);
        }

        /// <inheritdoc />
        public void PurchasingNavigateEditDelivery(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag)
        {
            NavigateToView("Purchasing", "PurchasingNavigateEditDeliveryView", navigationContext, text, text2, flag);
        }

        /// <inheritdoc />
        public void PurchasingNavigateItem(string text, string text2)
        {
            NavigateToView("Purchasing", "PurchasingNavigateItemView", text, text2);
        }

        /// <inheritdoc />
        public void PurchasingNavigateItemExisting(object value, object value2)
        {
            NavigateToView("Purchasing", "PurchasingNavigateItemExistingView", value, value2);
        }

        /// <inheritdoc />
        public void PurchasingNavigateItemInvoicesTabSelection(string text, string text2, bool flag)
        {
            NavigateToView("Purchasing", "PurchasingNavigateItemInvoicesTabSelectionView", text, text2, flag);
        }

        /// <inheritdoc />
        public void PurchasingNavigateItemsMemoTab(string text, string text2)
        {
            NavigateToView("Purchasing", "PurchasingNavigateItemsMemoTabView", text, text2);
        }

        /// <inheritdoc />
        public void PurchasingNavigateStart(EvraTo.Framework.Common.ModuleNavigation.Purchasing.PurchasingStartParameter parameter)
        {
            NavigateToView("Purchasing", "PurchasingNavigateStartView", parameter);
        }

        /// <inheritdoc />
        public void PurchasingNavigationVesselOwnerPartSearch(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, string> items)
        {
            NavigateToView("Purchasing", "PurchasingNavigationVesselOwnerPartSearchView", navigationContext, items);
        }

        /// <inheritdoc />
        public void PurchasingProcurementOverviewView()
        {
            NavigateToView("Purchasing", "PurchasingProcurementOverviewView");
        }
    }
}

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
            Navigate(nameof(NavigateCreateEntityRequisition), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntMergePurchaseBasketItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateEntMergePurchaseBasketItemView), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateEntityAddEditSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, bool isView)
        {
            Navigate(nameof(NavigateEntityAddEditSpare), navigationContext, text, text2, text3, isView);
        }

        /// <inheritdoc />
        public void NavigateEntityProcurementItemView(string text, string text2)
        {
            Navigate(nameof(NavigateEntityProcurementItemView), text, text2);
        }

        /// <inheritdoc />
        public void NavigateToPendingOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            Navigate(nameof(NavigateToPendingOrdersView), navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void NavigateToPendingSalesOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            Navigate(nameof(NavigateToPendingSalesOrdersView), navigationContext, text, text2);
        }

        /// <inheritdoc />
        public void NavigateViewEntityOrderLineAttachment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateViewEntityOrderLineAttachment), navigationContext, value);
        }

        /// <inheritdoc />
        public void PurchasingNavigateCreateFreightOrder(EvraTo.Framework.Common.ModuleNavigation.Purchasing.PurchasingFreightOrderParameter parameter)
        {
            Navigate(nameof(PurchasingNavigateCreateFreightOrder), parameter);
        }

        /// <inheritdoc />
        public void PurchasingNavigateCreateRequisition(object value)
        {
            Navigate(nameof(PurchasingNavigateCreateRequisition), value);
        }

        /// <inheritdoc />
        public void PurchasingNavigateEditDelivery(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag)
        {
            Navigate(nameof(PurchasingNavigateEditDelivery), navigationContext, text, text2, flag);
        }

        /// <inheritdoc />
        public void PurchasingNavigateItem(string text, string text2)
        {
            Navigate(nameof(PurchasingNavigateItem), text, text2);
        }

        /// <inheritdoc />
        public void PurchasingNavigateItemExisting(object value, object value2)
        {
            Navigate(nameof(PurchasingNavigateItemExisting), value, value2);
        }

        /// <inheritdoc />
        public void PurchasingNavigateItemInvoicesTabSelection(string text, string text2, bool flag)
        {
            Navigate(nameof(PurchasingNavigateItemInvoicesTabSelection), text, text2, flag);
        }

        /// <inheritdoc />
        public void PurchasingNavigateItemsMemoTab(string text, string text2)
        {
            Navigate(nameof(PurchasingNavigateItemsMemoTab), text, text2);
        }

        /// <inheritdoc />
        public void PurchasingNavigateStart(EvraTo.Framework.Common.ModuleNavigation.Purchasing.PurchasingStartParameter parameter)
        {
            Navigate(nameof(PurchasingNavigateStart), parameter);
        }

        /// <inheritdoc />
        public void PurchasingNavigationVesselOwnerPartSearch(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, string> items)
        {
            Navigate(nameof(PurchasingNavigationVesselOwnerPartSearch), navigationContext, items);
        }

        /// <inheritdoc />
        public void PurchasingProcurementOverviewView()
        {
            Navigate(nameof(PurchasingProcurementOverviewView));
        }
    }
}

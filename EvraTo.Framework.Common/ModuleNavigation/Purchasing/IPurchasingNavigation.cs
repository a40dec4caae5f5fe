namespace EvraTo.Framework.Common.ModuleNavigation.Purchasing
{
    /// <summary>
    /// Opens the views of the Purchasing area.
    /// </summary>
    public interface IPurchasingNavigation
    {
        /// <summary>
        /// Opens the view NavigateCreateEntityRequisition stands for.
        /// </summary>
        void NavigateCreateEntityRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateEntMergePurchaseBasketItemView stands for.
        /// </summary>
        void NavigateEntMergePurchaseBasketItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items);

        /// <summary>
        /// Opens the view NavigateEntityAddEditSpare stands for.
        /// </summary>
        void NavigateEntityAddEditSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, bool isView);

        /// <summary>
        /// Opens the view NavigateEntityProcurementItemView stands for.
        /// </summary>
        void NavigateEntityProcurementItemView(string text, string text2);

        /// <summary>
        /// Opens the view NavigateToPendingOrdersView stands for.
        /// </summary>
        void NavigateToPendingOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2);

        /// <summary>
        /// Opens the view NavigateToPendingSalesOrdersView stands for.
        /// </summary>
        void NavigateToPendingSalesOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2);

        /// <summary>
        /// Opens the view NavigateViewEntityOrderLineAttachment stands for.
        /// </summary>
        void NavigateViewEntityOrderLineAttachment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value);

        /// <summary>
        /// Opens the view PurchasingNavigateCreateFreightOrder stands for.
        /// </summary>
        void PurchasingNavigateCreateFreightOrder(EvraTo.Framework.Common.ModuleNavigation.Purchasing.PurchasingFreightOrderParameter parameter);

        /// <summary>
        /// Opens the view PurchasingNavigateCreateRequisition stands for.
        /// </summary>
        void PurchasingNavigateCreateRequisition(object value);

        /// <summary>
        /// Opens the view PurchasingNavigateEditDelivery stands for.
        /// </summary>
        void PurchasingNavigateEditDelivery(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, bool flag);

        /// <summary>
        /// Opens the view PurchasingNavigateItem stands for.
        /// </summary>
        void PurchasingNavigateItem(string text, string text2);

        /// <summary>
        /// Opens the view PurchasingNavigateItemExisting stands for.
        /// </summary>
        void PurchasingNavigateItemExisting(object value, object value2);

        /// <summary>
        /// Opens the view PurchasingNavigateItemInvoicesTabSelection stands for.
        /// </summary>
        void PurchasingNavigateItemInvoicesTabSelection(string text, string text2, bool flag);

        /// <summary>
        /// Opens the view PurchasingNavigateItemsMemoTab stands for.
        /// </summary>
        void PurchasingNavigateItemsMemoTab(string text, string text2);

        /// <summary>
        /// Opens the view PurchasingNavigateStart stands for.
        /// </summary>
        void PurchasingNavigateStart(EvraTo.Framework.Common.ModuleNavigation.Purchasing.PurchasingStartParameter parameter);

        /// <summary>
        /// Opens the view PurchasingNavigationVesselOwnerPartSearch stands for.
        /// </summary>
        void PurchasingNavigationVesselOwnerPartSearch(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, string> items);

        /// <summary>
        /// Opens the view PurchasingProcurementOverviewView stands for.
        /// </summary>
        void PurchasingProcurementOverviewView();
    }
}

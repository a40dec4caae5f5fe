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
        void NavigateCreateEntityRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateEntMergePurchaseBasketItemView stands for.
        /// </summary>
        void NavigateEntMergePurchaseBasketItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateEntityAddEditSpare stands for.
        /// </summary>
        void NavigateEntityAddEditSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string coyId, string eppId, string epiId, bool isView);

        /// <summary>
        /// Opens the view NavigateEntityProcurementItemView stands for.
        /// </summary>
        void NavigateEntityProcurementItemView(string orderNumber, string accountingCompanyId);

        /// <summary>
        /// Opens the view NavigateToPendingOrdersView stands for.
        /// </summary>
        void NavigateToPendingOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string coyId, string epiId);

        /// <summary>
        /// Opens the view NavigateToPendingSalesOrdersView stands for.
        /// </summary>
        void NavigateToPendingSalesOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string coyId, string epiId);

        /// <summary>
        /// Opens the view NavigateViewEntityOrderLineAttachment stands for.
        /// </summary>
        void NavigateViewEntityOrderLineAttachment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view PurchasingNavigateCreateFreightOrder stands for.
        /// </summary>
        void PurchasingNavigateCreateFreightOrder(EvraTo.Framework.Common.ModuleNavigation.Purchasing.PurchasingFreightOrderParameter parameter);

        /// <summary>
        /// Opens the view PurchasingNavigateCreateRequisition stands for.
        /// </summary>
        void PurchasingNavigateCreateRequisition(object parameter);

        /// <summary>
        /// Opens the view PurchasingNavigateEditDelivery stands for.
        /// </summary>
        void PurchasingNavigateEditDelivery(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string orderNumber, bool flag);

        /// <summary>
        /// Opens the view PurchasingNavigateItem stands for.
        /// </summary>
        void PurchasingNavigateItem(string orderNumber, string accountingCompanyId);

        /// <summary>
        /// Opens the view PurchasingNavigateItemExisting stands for.
        /// </summary>
        void PurchasingNavigateItemExisting(object orderNo, object coyId);

        /// <summary>
        /// Opens the view PurchasingNavigateItemInvoicesTabSelection stands for.
        /// </summary>
        void PurchasingNavigateItemInvoicesTabSelection(string orderNumber, string coyId, bool flag);

        /// <summary>
        /// Opens the view PurchasingNavigateItemsMemoTab stands for.
        /// </summary>
        void PurchasingNavigateItemsMemoTab(string orderNumber, string coyId);

        /// <summary>
        /// Opens the view PurchasingNavigateStart stands for.
        /// </summary>
        void PurchasingNavigateStart(EvraTo.Framework.Common.ModuleNavigation.Purchasing.PurchasingStartParameter parameter);

        /// <summary>
        /// Opens the view PurchasingNavigationVesselOwnerPartSearch stands for.
        /// </summary>
        void PurchasingNavigationVesselOwnerPartSearch(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, string> parameter);

        /// <summary>
        /// Opens the view PurchasingProcurementOverviewView stands for.
        /// </summary>
        void PurchasingProcurementOverviewView();
    }
}

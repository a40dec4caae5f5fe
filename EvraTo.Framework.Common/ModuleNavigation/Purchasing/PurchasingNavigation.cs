/*
 * Routes Purchasing navigation requests to the inherited NavigateToView under the "Purchasing"
 * area. Each call passes a fixed view name and the caller's arguments unchanged, in the order of
 * the method's parameters. Methods that take a navigation context forward it right after the view
 * name, and the others use the overloads without one. Views for methods starting with Purchasing
 * are mostly named as the method plus "View". Those for methods starting with Navigate drop the
 * Navigate or NavigateTo prefix.
 */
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
        public void NavigateCreateEntityRequisition(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The dictionary is forwarded as the caller built it, so its keys are whatever the
            // caller chose.
            NavigateToView("Purchasing", "CreateEntityRequisitionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntMergePurchaseBasketItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("Purchasing", "EntMergePurchaseBasketItemView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEntityAddEditSpare(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string coyId, string eppId, string epiId, bool isView)
        {
            // The four values are forwarded positionally: coyId, eppId, epiId, then the isView
            // flag. Reordering the parameters here changes which value the view reads in each
            // position.
            NavigateToView("Purchasing", "EntityAddEditSpareView", navigationContext, coyId, eppId, epiId, isView);
        }

        /// <inheritdoc />
        public void NavigateEntityProcurementItemView(string orderNumber, string accountingCompanyId)
        {
            // No context is passed, and the order number comes before the company id.
            NavigateToView("Purchasing", "EntityProcurementItemView", orderNumber, accountingCompanyId);
        }

        /// <inheritdoc />
        public void NavigateToPendingOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string coyId, string epiId)
        {
            // Pending orders and pending sales orders take the same coyId and epiId pair but open
            // separate views.
            NavigateToView("Purchasing", "PendingOrdersView", navigationContext, coyId, epiId);
        }

        /// <inheritdoc />
        public void NavigateToPendingSalesOrdersView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string coyId, string epiId)
        {
            NavigateToView("Purchasing", "PendingSalesOrdersView", navigationContext, coyId, epiId);
        }

        /// <inheritdoc />
        public void NavigateViewEntityOrderLineAttachment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is typed object, so no particular shape is enforced at this step.
            NavigateToView("Purchasing", "ViewEntityOrderLineAttachmentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void PurchasingNavigateCreateFreightOrder(EvraTo.Framework.Common.ModuleNavigation.Purchasing.PurchasingFreightOrderParameter parameter)
        {
            // The freight order parameter object goes through whole and without a context, so the
            // view reads AccountingCompanyId, VesselId, VesselName and WarehouseId from that one
            // object.
            NavigateToView("Purchasing", "PurchasingNavigateCreateFreightOrderView", parameter);
        }

        /// <inheritdoc />
        public void PurchasingNavigateCreateRequisition(object parameter)
        {
            // Any value reaches the view here, since the parameter is typed object and no context
            // is attached.
            NavigateToView("Purchasing", "PurchasingNavigateCreateRequisitionView", parameter);
        }

        /// <inheritdoc />
        public void PurchasingNavigateEditDelivery(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string accountingCompanyId, string orderNumber, bool flag)
        {
            // Here the accounting company comes before the order number, the reverse of
            // PurchasingNavigateItem, and the flag follows last.
            NavigateToView("Purchasing", "PurchasingNavigateEditDeliveryView", navigationContext, accountingCompanyId, orderNumber, flag);
        }

        /// <inheritdoc />
        public void PurchasingNavigateItem(string orderNumber, string accountingCompanyId)
        {
            // The order number comes first and the accounting company second, opposite to the
            // edit-delivery call above.
            NavigateToView("Purchasing", "PurchasingNavigateItemView", orderNumber, accountingCompanyId);
        }

        /// <inheritdoc />
        public void PurchasingNavigateItemExisting(object orderNo, object coyId)
        {
            // Order number and company are taken as object, unlike PurchasingNavigateItem's
            // strings, but they are forwarded in the same order.
            NavigateToView("Purchasing", "PurchasingNavigateItemExistingView", orderNo, coyId);
        }

        /// <inheritdoc />
        public void PurchasingNavigateItemInvoicesTabSelection(string orderNumber, string coyId, bool flag)
        {
            // The flag is forwarded third, after the order number and company, and its meaning is
            // left to the receiving view.
            NavigateToView("Purchasing", "PurchasingNavigateItemInvoicesTabSelectionView", orderNumber, coyId, flag);
        }

        /// <inheritdoc />
        public void PurchasingNavigateItemsMemoTab(string orderNumber, string coyId)
        {
            NavigateToView("Purchasing", "PurchasingNavigateItemsMemoTabView", orderNumber, coyId);
        }

        /// <inheritdoc />
        public void PurchasingNavigateStart(EvraTo.Framework.Common.ModuleNavigation.Purchasing.PurchasingStartParameter parameter)
        {
            // The start parameter object is forwarded whole, with no context.
            NavigateToView("Purchasing", "PurchasingNavigateStartView", parameter);
        }

        /// <inheritdoc />
        public void PurchasingNavigationVesselOwnerPartSearch(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, string> parameter)
        {
            // A string-to-string dictionary is forwarded here, unlike the object-valued
            // dictionaries of the other Purchasing calls.
            NavigateToView("Purchasing", "PurchasingNavigationVesselOwnerPartSearchView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void PurchasingProcurementOverviewView()
        {
            // The view name equals the method name, and neither an argument nor a context is
            // passed.
            NavigateToView("Purchasing", "PurchasingProcurementOverviewView");
        }
    }
}

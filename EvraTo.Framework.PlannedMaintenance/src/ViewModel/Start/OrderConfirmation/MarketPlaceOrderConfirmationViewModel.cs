/*
 * Loads the order-confirmation status lookups from the vessel service and shows each one as an
 * OrderConfirmationResponse row. When a row is confirmed, it builds a CreateRequisitionRequest and
 * hands it to the callback supplied in the navigation parameter, then closes the view.
 * RefreshAsync stores that callback before the list is built. Each row holds SetOrderStatus, which
 * reads the callback at the moment of confirmation. The status collection is the only state this
 * view model owns, and Cleanup releases it.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.View;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using System.Linq;
using EvraTo.DataServices.Shared.Common;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.OrderConfirmation
{
    public class MarketPlaceOrderConfirmationViewModel : BaseNavigationViewModel
    {
        #region Properties and Attributes
        /// <summary>
        /// Callback taken from the navigation parameter and invoked by SetOrderStatus with the
        /// built request. If it is null, the view still closes, but the choice is passed to no one.
        /// </summary>
        public Action<CreateRequisitionRequest> OrderConfirmationStatusSelected;

        private SpecialisedObservableCollection<OrderConfirmationResponse> _orderConfirmationStatuses;
        public SpecialisedObservableCollection<OrderConfirmationResponse> OrderConfirmationStatuses
        {
            get { return _orderConfirmationStatuses; }
            set { Set(() => this.OrderConfirmationStatuses, ref _orderConfirmationStatuses, value); }
        }

        #endregion

        #region Constructor and overrides

        public MarketPlaceOrderConfirmationViewModel()
           : base("Requisition", "Requisition", null)
        {
            if (IsInDesignMode)
            {
            }

        }

        /// <summary>
        /// Extracts the callback before fetching, so rows created by the fetch confirm through the
        /// current callback.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            this.ExtractNavigationParameter(parameter);
            await GetOrderConfirmationStatuses();
        }

        /// <summary>
        /// A parameter that is not a PMSNavigationParameter leaves the existing callback as it was.
        /// </summary>
        private void ExtractNavigationParameter(object parameter)
        {
            var param = parameter as PMSNavigationParameter;

            if (param != null)
            {
                OrderConfirmationStatusSelected = param.OrderConfirmationStatusSelected;
            }
        }

        private async Task GetOrderConfirmationStatuses()
        {
            AddIsBusy();
            // Each fetch replaces the current cancellation token before sending the lookup
            // request. A cancelled request is caught below and leaves response null.
            ReleaseCurrentCancelationToken();
            var cancellationToken = CreateCurrentCancelationToken();
            var lookupCodes = new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.OrderConfirmationStatus };
            List<MaintenanceAttributeLookup> response = null;

            try
            {
                if (lookupCodes != null && lookupCodes.Any())
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCodes, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty lookup result keeps the previous OrderConfirmationStatuses instead
            // of clearing it.
            if (response != null && response.Any())
            {
                // MlaParams is mapped to a PurchaseOrderStatus name through EnumsHelper and then
                // parsed, and Enum.Parse throws if that name is not a member. Only the
                // TenderAwaitingReview row sets IsTenderAwaitingReview and reads the
                // PlannedMaintenance security key for HasAuthoriseRequisitionAccess. Every other
                // row gets false for both.
                OrderConfirmationStatuses = new SpecialisedObservableCollection<OrderConfirmationResponse>(NavigationContext, response.Select(y =>
                new OrderConfirmationResponse(NavigationContext, SetOrderStatus)
                {
                    StatusName = y.AttributeName,
                    StatusDescription = y.AttributeDescription,
                    OrderStatus = (PurchaseOrderStatus)Enum.Parse(typeof(PurchaseOrderStatus), EnumsHelper.GetEnumItemFromKeyValue(typeof(PurchaseOrderStatus),y.MlaParams)),
                    IsTenderAwaitingReview = y.MlaParams == EnumsHelper.GetKeyValue(PurchaseOrderStatus.TenderAwaitingReview),
                    HasAuthoriseRequisitionAccess = y.MlaParams == EnumsHelper.GetKeyValue(PurchaseOrderStatus.TenderAwaitingReview) ? VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "58A9485F-A958-4A61-AE2A-9B7A4CA29734").Permission : false
                }));
            }
        }

        /// <summary>
        /// Run through a row's ConfirmCommand. Sent maps to the ConfirmedOrder stage and
        /// TenderAwaitingReview to the stage of the same name. Any other status leaves OrderStage
        /// at its default. A null selection still sends an empty request and closes.
        /// </summary>
        private void SetOrderStatus(OrderConfirmationResponse selectedOrderStatus)
        {

            var request = new CreateRequisitionRequest();
            
            if (selectedOrderStatus != null)
            {
                request.OrderStatus = selectedOrderStatus.OrderStatus;
                if (selectedOrderStatus.OrderStatus == PurchaseOrderStatus.Sent)
                    request.OrderStage = PurchaseOrderStage.ConfirmedOrder;
                else if (selectedOrderStatus.OrderStatus == PurchaseOrderStatus.TenderAwaitingReview)
                    request.OrderStage = PurchaseOrderStage.TenderAwaitingReview;
            }

            if (OrderConfirmationStatusSelected != null)
            {
                OrderConfirmationStatusSelected(request);
            }

            CloseAfterSave();

        }
        
        /// <summary>
        /// Cleans up the collection it owns before the base cleanup. Nulling the field means a
        /// later fetch builds a new collection.
        /// </summary>
        public override void Cleanup()
        {
            if (_orderConfirmationStatuses != null)
            {
                _orderConfirmationStatuses.Cleanup();
                _orderConfirmationStatuses = null;
            }

            base.Cleanup();

        }

        #endregion
    }
}

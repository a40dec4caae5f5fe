/*
 * Shows one ODS gas supply log record for a vessel and offers submit, edit and spare-part
 * navigation commands for it. The constructor starts a background load that fetches the record,
 * then the first linked purchase order if there is one, and only then builds the supply list, so
 * the list receives the order entity. Submitting does not call a service directly: after
 * confirmation it broadcasts a status-change request on the default messenger for another
 * component to handle. Whether edit and submit are enabled is decided entirely by flags on the
 * `Parameter` passed in.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Requisition;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.EnvironmentalManagement.ViewModel.Data;
using System.Threading;
using System.Threading.Tasks;
using System;
using System.Linq;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.Common;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;
using VesselOrderSearchResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel;


namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Summary
{
    public class ODSGasSupplyLogSummaryViewModel : BaseViewModel
    {
        #region Private Property
        private VesselOrderSearchResponseViewModel _orderDetails;
        private VesselDischargeDetailsResponseViewModel _parameter;
        private ODSGasSupplyLogDetailViewModel _odsGasSupplyDetail;
        private SupplyDetailsCollectionViewModel _supplyList;
        /// <summary>
        /// Becomes true only when the loaded record carries at least one purchase order link. It is
        /// then passed to the supply list and into the edit navigation parameter.
        /// </summary>
        private bool _isRequisitionAdded;
        

        #endregion Private Property

        #region Public Property
        public VesselOrderSearchResponseViewModel OrderDetails
        {
            get { return _orderDetails; }
            set { Set(() => OrderDetails, ref _orderDetails, value); }
        }
        public VesselDischargeDetailsResponseViewModel Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); }
        }
        public ODSGasSupplyLogDetailViewModel OdsGasSupplyDetail
        {
            get { return _odsGasSupplyDetail; }
            set { Set(() => OdsGasSupplyDetail, ref _odsGasSupplyDetail, value); }
        }
        public SupplyDetailsCollectionViewModel SupplyList
        {
            get { return _supplyList; }
            set { Set(() => SupplyList, ref _supplyList, value); }
        }
        public bool IsRequisitionAdded
        {
            get { return _isRequisitionAdded; }
            set { Set(() => IsRequisitionAdded, ref _isRequisitionAdded, value); }
        }

        #endregion Public Property

        #region Command 
        /// <summary>
        /// Created on first access. It passes the selected row's `VivId` and the current vessel to
        /// the planned-maintenance spares screen.
        /// </summary>
        RelayCommand<ODSGasSupplytoShipDetailViewModel> _navigateToPartViewCommand;
        public RelayCommand<ODSGasSupplytoShipDetailViewModel> NavigateToPartViewCommand
        {
            get
            {
                return _navigateToPartViewCommand
                       ?? (_navigateToPartViewCommand = new RelayCommand<ODSGasSupplytoShipDetailViewModel>(
                          (selectedItem) =>
                          {
                              VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(this.NavigationContext, Parameter.SelectedVessel, selectedItem.VivId);
                          }));
            }
        }

        /// <summary>
        /// Created lazily on first get. `CanSubmit` decides whether the bound control is enabled.
        /// </summary>
        RelayCommand _submitCommand;
        public RelayCommand SubmitCommand
        {
            get
            {
                return _submitCommand
                       ?? (_submitCommand = new RelayCommand(
                          Submit, CanSubmit
                          ));
            }
        }

        /// <summary>
        /// False for the design-time instance, where `Parameter` is never set.
        /// </summary>
        bool CanSubmit()
        {
            return Parameter != null && Parameter.HasSubmitRight;
        }
        /// <summary>
        /// The attachment check runs before the confirmation dialog, so a record needing a
        /// certificate never reaches the prompt. The callback continues only for an explicit true;
        /// a null or false result cancels silently. The request is sent with the token
        /// "SubmitForApprovalToken", so only recipients registered under that token receive it.
        /// </summary>
        void Submit()
        {
            if (Parameter != null && Parameter.IsAttachmentRequired)
            {
                VMService.DialogService.Alert("Kindly attach the port discharge certificate to submit the record for an approval.");
                return;
            }
            VMService.DialogService.Confirm("This entry cannot be amended once submitted for approval.\nContinue?",
                (confirmed) => {
                    if (confirmed != null && confirmed.Value == true)
                    {
                        ChangeWasteDischargeStatusRequest request = new ChangeWasteDischargeStatusRequest();
                        request.DischargeType = (DischargeType)Parameter.DischargeType;
                        request.Status = EnvironmentalStatus.Submitted;
                        request.WasteId = this.Parameter.DischargeId;
                        Messenger.Default.Send<ChangeWasteDischargeStatusRequest>(request, "SubmitForApprovalToken");
                    }
                });
        }

        RelayCommand _editCommand;
        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand
                       ?? (_editCommand = new RelayCommand(
                          EditOzoneDischarge, CanEditOzoneDischarge
                          ));
            }
        }
        #endregion Command

        #region Constructor

        /// <summary>
        /// `Parameter` is assigned first because the load reads `_parameter` for the vessel and
        /// discharge id. Any earlier cancellation token is released before a new one is created.
        /// The load task is kept in a local and not awaited, so the constructor returns while
        /// loading continues and properties fill in through change notifications.
        /// </summary>
        public ODSGasSupplyLogSummaryViewModel(VesselDischargeDetailsResponseViewModel parameter, INavigationContext context)
                : base(context)
        {
            Parameter = parameter;

            // Nothing is loaded unless both the vessel identifier and the discharge id contain
            // non-whitespace text; otherwise the detail and supply list stay null.
            if (!string.IsNullOrWhiteSpace(parameter.SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(parameter.DischargeId))
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                var task = SetOzoneDischargeAsync(parameter.DischargeId, token);
            }
            // Commands are created lazily, so this only affects commands a binding has already
            // requested. Commands created later evaluate their can-execute state on their own.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Design-time constructor. `Parameter` stays null, so no load runs and submit and edit
        /// stay disabled.
        /// </summary>
        public ODSGasSupplyLogSummaryViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        #endregion Constructor

        #region Private Methods

        /// <summary>
        /// The finally block always undoes the `AddIsBusy` call, even on cancellation. A
        /// cancellation is swallowed, which can leave the detail set while the supply list is still
        /// null.
        /// </summary>
        private async Task SetOzoneDischargeAsync(string ozoneDischargeId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                var response = await VMService.DataService.VesselEnvManService.GetODSGasSupplyLogDetail(ozoneDischargeId, token);
                if (response != null)
                {
                    OdsGasSupplyDetail = new ODSGasSupplyLogDetailViewModel(response, NavigationContext, false);
                    if (response.PurchaseOrderLinkingDetail != null && response.PurchaseOrderLinkingDetail.Any())
                    {
                        IsRequisitionAdded = true;
                        // This is awaited before `SupplyList` is built so that `OrderDetails` is
                        // ready to pass in. Only the first link is used; a record with two links
                        // shows only the first order.
                        await GetOrderDetails(response.PurchaseOrderLinkingDetail.FirstOrDefault(), token);
                    }
                    // `OrderDetails?.Entity` is null when the record has no link or the order
                    // lookup returned nothing.
                    SupplyList = new SupplyDetailsCollectionViewModel(NavigationContext, _parameter.SelectedVessel.Identifier, _parameter.DischargeId, OrderDetails?.Entity, IsRequisitionAdded);
                    if (SupplyList != null && response.SupplyToShipDetail != null)
                    {
                        // Each supply-to-ship row is wrapped in its own view model.
                        // `SetActualCount` is called only after all rows have been added.
                        SupplyList.AddRange(response.SupplyToShipDetail.Select(x => new ODSGasSupplytoShipDetailViewModel(x, NavigationContext, false)));
                        SupplyList.SetActualCount();
                    }
                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Looks up the order by the link's `CoyId` and `OrderNo`. A cancellation leaves `response`
        /// null, so the mapping below is skipped. Any other exception propagates to
        /// `SetOzoneDischargeAsync` after the busy flag is removed.
        /// </summary>
        private async Task GetOrderDetails(VesModuleAssociationDetail detail, CancellationToken token)
        {
            AddIsBusy();
            OrderPreview response = null;
            try
            {
                response = await VMService.DataService.PurchasingDataserviceAPI.GetOrdersByAccountingCompanyIdAndOrderNumber(new GetOrdersByAccountingCompanyIdAndOrderNumberRequest() { AccountingCompanyId = detail.CoyId, OrderNumber = detail.OrderNo }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null)
            {
                // Several source fields feed two targets each: `ReceivedDate` becomes both the
                // expected delivery date and the received date, `ReceivedPort` both ports,
                // `RequisitionDate` both requisition and requested dates, and `AccountId` both the
                // id and the code description.
                VesselOrderSearchResponse detResponse = new VesselOrderSearchResponse()
                {
                    AccountCodeDescription = response.AccountId,
                    AccountId = response.AccountId,
                    CoyId = response.AccountingCompanyId,
                    ExpectDeliveryDate = response.ReceivedDate,
                    ExpectedDeliveryPort = response.ReceivedPort,
                    OrderDate = response.OrderDate,
                    OrderName = response.OrderTitle,
                    OrderNumber = response.OrderNumber,
                    OrderReceivedDate = response.ReceivedDate,
                    OrdId = response.OrderId,
                    PurchaseOrderPriority = response.OrderPriority,
                    PurchaseOrderStage = response.OrderStage,
                    PurchaseOrderStatus = response.OrderStatus,
                    PurchaseOrderType = response.OrderType,
                    ReceivedAtPort = response.ReceivedPort,
                    RequestedDate = response.RequisitionDate,
                    RequisitionDate = response.RequisitionDate
                };
                // `VesselId` is not part of the search response, so it is set on the wrapping view
                // model instead.
                OrderDetails = new VesselOrderSearchResponseViewModel(detResponse, NavigationContext, false) { VesselId = response.VesselId };
            }
        }

        /// <summary>
        /// Does nothing unless the discharge type is `ODSGasSupply`. Otherwise it opens the add
        /// screen in edit mode for the same vessel and discharge id, carrying whether a requisition
        /// is linked.
        /// </summary>
        private void EditOzoneDischarge()
        {
            if (_parameter.DischargeType == DischargeType.ODSGasSupply)
            {
                var vesselOrderParameter = new EnvironmentalManagementParameter()
                {
                    MenuItem = _parameter.SelectedVessel,                    
                    VesselId = _parameter.SelectedVessel.Identifier,
                    WasteDischargeId = _parameter.DischargeId,
                    IsRequisitionMode = IsRequisitionAdded,
                    IsEditMode = true
                };
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToAddODSGasSupplyLog(this.NavigationContext, vesselOrderParameter);
            }
        }

        /// <summary>
        /// Status is compared by description text. A record that is editable, not deleted and
        /// described as Pending or Rejected can be edited; a Submitted one returns false.
        /// </summary>
        private bool CanEditOzoneDischarge()
        {
            var BasicConditions = _parameter != null && _parameter.IsEditable;
            return 
                   BasicConditions &&
                   _parameter != null && 
                   !_parameter.IsDeleted &&
                   (_parameter.DischargeStatusDescription == EnvironmentalStatus.Pending.GetDescription()
                   || _parameter.DischargeStatusDescription == EnvironmentalStatus.Rejected.GetDescription());
        }
       
        /// <summary>
        /// Null checks skip commands that have not been created yet through their getters.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_editCommand != null)
            {
                _editCommand.RaiseCanExecuteChanged();
            }
            if (_submitCommand != null)
            {
                _submitCommand.RaiseCanExecuteChanged();
            }            
        }

        #endregion Private Methods

        /// <summary>
        /// The detail view model is cleaned and released before the base cleanup runs. The edit
        /// command is dropped, so a later get would create a fresh one.
        /// </summary>
        public override void Cleanup()
        {
            
            if (OdsGasSupplyDetail != null)
            {
                OdsGasSupplyDetail.Cleanup();
                OdsGasSupplyDetail = null;
            }          
            if (_editCommand != null)
            {
                _editCommand = null;
            }
            base.Cleanup();
        }

    }
}

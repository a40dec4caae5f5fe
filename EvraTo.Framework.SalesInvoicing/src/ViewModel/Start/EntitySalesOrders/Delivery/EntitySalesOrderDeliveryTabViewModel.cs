/*
 * Drives the "DELIVERY" tab of an entity sales order preview. Refresh sets the button and group
 * visibility flags from the order's status, stage and two security keys, empties the shipment and
 * linked PO lists, and starts four loads that share one cancellation token. Commands open the
 * shipment detail, confirm-shipment and PO search views, unlink the selected PO after a
 * confirmation, or print a packing list by queuing a report request. GetCurrentUser fills
 * _userName for the report's ApprovedBy parameter, and each print command sets _isPdf just before
 * calling PrintPackingList, which reads it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Module.ViewModelBase.SalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Delivery
{
    public class EntitySalesOrderDeliveryTabViewModel : TabItemViewModel<EntitySalesOrdersPreviewViewModel>
    {
        #region Variables
        /// <summary>
        /// Display name of the current user, stored by GetCurrentUser and later written into any
        /// report parameter whose name contains "ApprovedBy". It stays null until that load returns
        /// a user.
        /// </summary>
        private string _userName;
        /// <summary>
        /// Output format flag shared by the two print commands: each sets it right before
        /// PrintPackingList, which uses it to pick both the report file and the export type.
        /// </summary>
        private bool _isPdf;

        #region Relay Command
        private RelayCommand<SalesShipmentHeaderDetailViewModel> _navigateViewDetailsCommand;
        private RelayCommand _confirmShipment;
        private RelayCommand _printExcelPackingListCommand;
        private RelayCommand _linkPurchaseOrder;
        private RelayCommand _unLinkPurchaseOrder;
        private RelayCommand _printPdfPackingListCommand;
        #endregion
        #endregion 
        #region Properties

        #region Collections
        private SpecialisedObservableCollection<SalesShipmentHeaderDetailViewModel> _shipments;
        public SpecialisedObservableCollection<SalesShipmentHeaderDetailViewModel> Shipments 
        { 
            get{ return _shipments; }
            set{ Set(() => Shipments, ref _shipments, value); }
        }
#endregion

        #region Variables
        private bool _isConfirmShipmentVisible;
        public bool IsConfirmShipmentVisible 
        { 
            get{ return _isConfirmShipmentVisible; }
            set{ Set(() => IsConfirmShipmentVisible, ref _isConfirmShipmentVisible , value);} }

        private bool _isConfirmShipmentEnable;
        public bool IsConfirmShipmentEnable 
        { 
            get{ return _isConfirmShipmentEnable; }
            set{ Set(() => IsConfirmShipmentEnable, ref _isConfirmShipmentEnable , value);} }

        private bool _canLinkPo;
        public bool CanLinkPo 
        { 
            get{ return _canLinkPo; }
            set{ Set(() => CanLinkPo, ref _canLinkPo , value);} }

        private SpecialisedObservableCollection<SalesLinkedPODetailsViewModel> _linkedOrdersList;
        public SpecialisedObservableCollection<SalesLinkedPODetailsViewModel> LinkedOrdersList 
        {
            get{ return _linkedOrdersList; }
            set{ Set(() => LinkedOrdersList, ref _linkedOrdersList , value); }
        }

        private bool _isUrgentOrder;
        public bool IsUrgentOrder 
        { 
            get{ return _isUrgentOrder; }
            set{ Set(() => IsUrgentOrder, ref _isUrgentOrder , value);} 
        }

        private bool _isPrintPackingListVisible;
        public bool IsPrintPackingListVisible 
        { 
            get{ return _isPrintPackingListVisible; }
            set{ Set(() => IsPrintPackingListVisible, ref _isPrintPackingListVisible , value);} }

        private bool _isConfirmShipmentGroupBoxVisible;
        public bool IsConfirmShipmentGroupBoxVisible 
        { 
            get{ return _isConfirmShipmentGroupBoxVisible; }
            set{ Set(() => IsConfirmShipmentGroupBoxVisible, ref _isConfirmShipmentGroupBoxVisible , value);} }
        #endregion

        #region Properties
        /// <summary>
        /// Commands are created lazily on first read. Cleanup sets the backing fields back to null,
        /// so a later read builds a new instance.
        /// </summary>
        public RelayCommand<SalesShipmentHeaderDetailViewModel> NavigateViewDetailsCommand { get { return _navigateViewDetailsCommand ?? (_navigateViewDetailsCommand = new RelayCommand<SalesShipmentHeaderDetailViewModel>(ViewShipmentDetails)); } }
        public RelayCommand ConfirmShipment { get { return _confirmShipment ?? (_confirmShipment = new RelayCommand(ConfirmShipments, CanConfirmShipments)); } }
        public RelayCommand PrintExcelPackingListCommand { get { return _printExcelPackingListCommand ?? (_printExcelPackingListCommand = new RelayCommand(PrintExcelPackingList, CanPrintPackingList)); } }
        public RelayCommand LinkPurchaseOrder { get { return _linkPurchaseOrder ?? (_linkPurchaseOrder = new RelayCommand(LinkPurchaseOrders)); } }
        public RelayCommand UnLinkPurchaseOrder { get { return _unLinkPurchaseOrder ?? (_unLinkPurchaseOrder = new RelayCommand(UnLinkPurchaseOrders, CanUnLinkPurchaseOrders)); } }
        public RelayCommand PrintPdfPackingListCommand { get { return _printPdfPackingListCommand ?? (_printPdfPackingListCommand = new RelayCommand(PrintPdfPackingList, CanPrintPackingList)); } }
        #endregion

        #endregion

        /// <summary>
        /// The tab is registered under the key "DELIVERY". The Messenger registration lets any
        /// sender of a bool with token "Refresh Delivery" trigger RefreshTab, which reloads only
        /// when the value is true.
        /// </summary>
        public EntitySalesOrderDeliveryTabViewModel(INavigationContext context)
            : base(context, "DELIVERY", false)
        {
            Messenger.Default.Register<bool>(this, "Refresh Delivery", RefreshTab);
            
        }

        #region Method
        public override void Refresh(EntitySalesOrdersPreviewViewModel parameter)
        {
            // Visible only with a parameter, a status that is neither Cancelled nor Closed, stage
            // Delivery and permission on the first security key. For example, an order in stage
            // Delivery with status Closed gets false, whatever the permission.
            this.IsConfirmShipmentVisible = this.Parameter != null && (this.Parameter.StatusId != EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Cancelled) && this.Parameter.StatusId != EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Closed)) && this.Parameter.StageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.Delivery) && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "C9D5E17A-41E9-43E9-901B-349CD617BF33").Permission;
            
            // Unlike confirm, linking is blocked only by Closed: a Cancelled order can still link
            // a PO if the second security key grants permission, and the stage is not checked.
            this.CanLinkPo = this.Parameter != null && this.Parameter.StatusId != EnumsHelper.GetKeyValue(EntitySalesOrderStatus.Closed) && VMService.ModuleService.GetSecurityKey("SalesInvoicing", "BC927496-B352-4703-9326-97B65D1D1E11").Permission;
            this.IsPrintPackingListVisible = this.Parameter != null && this.Parameter.StageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.Delivery);
            this.IsConfirmShipmentGroupBoxVisible = this.Parameter != null && this.Parameter.StageId == EnumsHelper.GetKeyValue(EntitySalesOrderStage.Delivery);

            // The collections are created once and then reused. Later refreshes call CleanupItems
            // on the existing items and clear them, so stale rows never show while the new data is
            // loading.
            if(_shipments == null)
            {
                this.Shipments = new SpecialisedObservableCollection<SalesShipmentHeaderDetailViewModel>(NavigationContext);

            }

            if(this.Shipments != null && this.Shipments.Any())
            {
                this.Shipments.CleanupItems();
                this.Shipments.Clear();
            }


            if(_linkedOrdersList == null)
            {
                this.LinkedOrdersList = new SpecialisedObservableCollection<SalesLinkedPODetailsViewModel>(NavigationContext);

            }

            if(this.LinkedOrdersList != null && this.LinkedOrdersList.Any())
            {
                this.LinkedOrdersList.CleanupItems();
                this.LinkedOrdersList.Clear();
            }

            // Each selection change in the linked PO list re-evaluates whether UnLinkPurchaseOrder
            // can run.
            this.LinkedOrdersList.OnSelectedItemChanged += SelectedItemChanged;


            // Any token from an earlier refresh is released and a new one is created. All four
            // loads below receive this same token.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();

            // The combined task is not awaited, so base.Refresh runs while the loads are still in
            // flight. Each load fills its own collection or flag whenever it completes.
            Task.WhenAll(GetShipments(parameter, token),GetSalesOrderDetails(token), GetCurrentUser(token), GetLinkedPoDetails(parameter, token));

            base.Refresh(parameter);

        }

        /// <summary>
        /// Called from the linked PO list's selection event. It re-queries CanUnLinkPurchaseOrders
        /// so the unlink button follows the current selection.
        /// </summary>
        public void SelectedItemChanged(SalesLinkedPODetailsViewModel obj)
        {
            if(UnLinkPurchaseOrder != null) UnLinkPurchaseOrder.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Loads shipment headers for the order. Nothing is fetched when the parameter, company id
        /// or order number is missing or blank, and the list then stays as Refresh left it.
        /// </summary>
        private async Task GetShipments(EntitySalesOrdersPreviewViewModel parameter,CancellationToken token)
        {
            if (parameter != null && !String.IsNullOrWhiteSpace(parameter.AccountingCompanyId) && !String.IsNullOrWhiteSpace(parameter.OrderNumber))
            {
                List<SalesShipmentHeaderDetail> shipments = null;

                // The busy counter is raised before the call and lowered in finally, so it stays
                // balanced even when the call throws or is cancelled.
                this.AddIsBusy();
                try
                {

                    shipments = await this.VMService.DataService.SalesOrderServiceCoreAPI.GetSalesShipmentHeaderDetails(parameter.AccountingCompanyId, parameter.OrderNumber,token);

                }
                catch(OperationCanceledException)
                {
                }
                finally
                {
                     this.RemoveIsBusy();
                }

                // An empty or null result leaves the list empty. Only a non-empty result rebuilds
                // it, wrapping each header in its own row view model.
                if(shipments != null && shipments.Any())
                {
                    if(_shipments == null) this.Shipments = new SpecialisedObservableCollection<SalesShipmentHeaderDetailViewModel>(this.NavigationContext);

                    if(this.Shipments != null && this.Shipments.Any()) 
                    {
                        this.Shipments.CleanupItems();
                        this.Shipments.Clear();
                    }

                    this.Shipments.AddRange(shipments.Select(x => new SalesShipmentHeaderDetailViewModel(x,this.NavigationContext)));
                    // Hooks shipment selection to RaiseCommandChanged so both print commands
                    // re-check CanPrintPackingList, which needs a selected shipment.
                    this.Shipments.OnSelectedItemChanged += RaiseCommandChanged;

                }
            }

        }

        /// <summary>
        /// Opens the shipment detail view only for a row with a non-blank SshId. Order number,
        /// company and currency come from the tab's parameter, while shipment number, type,
        /// customer, amount, delivery location and identifier come from the selected row.
        /// </summary>
        private void ViewShipmentDetails(SalesShipmentHeaderDetailViewModel selectedItem)
        {
            if(selectedItem != null && !String.IsNullOrWhiteSpace(selectedItem.SshId) && this.Parameter != null)
            {
                var parameter = new Dictionary<string,object>();
                parameter.Add("CoyId", this.Parameter.AccountingCompanyId);
                parameter.Add("OrderNumber",this.Parameter.OrderNumber);
                parameter.Add("ShipReferenceNumber",selectedItem.ShipmentNo);
                parameter.Add("Type",selectedItem.ShipmentTypeName);
                parameter.Add("Customer",selectedItem.ShipmentCmpName);
                parameter.Add("CurrencyId",this.Parameter.CurrencyId);
                parameter.Add("Amount",selectedItem.ShipAmount);
                parameter.Add(NavigationParameterConstant.DeliveryLocation, selectedItem.DeliveryLocation);
                parameter.Add("Identifier",selectedItem.SshId);

                this.VMService.ModuleNavigationService.SalesInvoicing.NavigateSalesShipmentDetailView(this.NavigationContext,parameter);
            }
        }

        private void RefreshOnAddOrderLine()
        {
         
        }

        /// <summary>
        /// Always true, so this command never blocks execution itself. Whether confirming is
        /// offered depends only on the IsConfirmShipment properties.
        /// </summary>
        private bool CanConfirmShipments()
        {
            return true;
        }

        /// <summary>
        /// Passes only company id and order number to the confirm-shipment view. Nothing happens
        /// when the tab has no parameter.
        /// </summary>
        private void ConfirmShipments()
        {
            if(this.Parameter != null)
            {
                var parameter = new Dictionary<string, object>();
                parameter.Add("AccountingCompanyId", this.Parameter.AccountingCompanyId);
                parameter.Add("OrderNumber", this.Parameter.OrderNumber);

                this.VMService.ModuleNavigationService.SalesInvoicing.NavigateEntityConfirmShipment(this.NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Fetches the order detail from this.Parameter rather than the Refresh argument, to decide
        /// whether confirming is enabled.
        /// </summary>
        public async Task GetSalesOrderDetails(CancellationToken token)
        {
            if(this.Parameter != null)
            {
                SalesOrderDetailResponse salesOrderDetail = null;

                var request = new SalesOrderRequest()
                {
                    AccountingCompanyId = this.Parameter.AccountingCompanyId,
                    OrderNumber = this.Parameter.OrderNumber
                };

                this.AddIsBusy();
                try
                {
                    salesOrderDetail = await this.VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderDetails(request, token);
                }
                catch(OperationCanceledException)
                {

                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if(salesOrderDetail != null)
                {
                    // Enabled for every status except PartiallyConfirmed. When the detail is null,
                    // for example after cancellation, the flag keeps its previous value.
                    this.IsConfirmShipmentEnable = salesOrderDetail.StatusId != EnumsHelper.GetKeyValue(EntitySalesOrderStatus.PartiallyConfirmed);
                }
   
            }
        }

        /// <summary>
        /// The token is accepted but not passed to GetCurrentUser. A null user leaves _userName
        /// unchanged.
        /// </summary>
        private async Task GetCurrentUser(CancellationToken token)
        {
            DataServices.Shared.Contracts.Common.User user = null;
            this.AddIsBusy();

            try
            {
                user = await this.VMService.UserSessionData.GetCurrentUser();


            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            if (user != null)
            {

                _userName = user.UserDisplayName;

            }
        }

        /// <summary>
        /// Both print commands share this check: a shipment must be selected. RaiseCommandChanged
        /// re-runs it whenever the selection changes.
        /// </summary>
        private bool CanPrintPackingList()
        {
            return this.Shipments != null && this.Shipments.SelectedItem != null;
        }

        private void PrintExcelPackingList()
        {
            _isPdf = false;

            this.PrintPackingList();
        }

        private void PrintPdfPackingList()
        {
            _isPdf = true;

            this.PrintPackingList();
        }

        /// <summary>
        /// async void, so the caller cannot await it and any exception other than cancellation is
        /// not returned to it. Reads SelectedItem directly, which relies on CanPrintPackingList
        /// having allowed the command.
        /// </summary>
        private async void PrintPackingList()
        {
            if (!String.IsNullOrWhiteSpace(this.Shipments.SelectedItem.SshId))
            {
                this.AddIsBusy();

                // Replaces the current token with a new one, so the report lookup and request
                // share a token separate from the one Refresh created.
                this.ReleaseCurrentCancelationToken();
                CancellationToken token = this.CreateCurrentCancelationToken();
                var reportRequest = new ReportLight();
                try
                {
                    // Chooses between the PDF and Excel variants of the forwarder shipping request
                    // report, based on the _isPdf flag the calling command just set.
                    if (_isPdf)
                        reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.D_FORWADER_SHIPPING_REQUEST),
                        token);
                    else
                        reportRequest = await VMService.DataService.ReportMaintainerService
                        .GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.D_FORWADER_SHIPPING_REQUEST_EXCEL), token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A null lookup result gives the "No details found." alert and no request is
                // queued.
                if (reportRequest != null)
                {
                    var reportRequestId = string.Empty;
                    // The export format must match the template chosen above: PDF for the PDF
                    // file, Excel otherwise.
                    reportRequest.ReportFormat = _isPdf ? EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.Pdf : EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.Excel;
                    foreach (ReportParameter param in reportRequest.ReportParameters)
                    {
                        // Parameters are matched by substring, so every parameter whose name
                        // contains "@ShipmentId" or "ApprovedBy" gets its value. ApprovedBy takes
                        // whatever _userName holds at this moment.
                        if (param.ParameterName.Contains("@ShipmentId"))
                        {
                            param.ValueToSet = new List<object> { this.Shipments.SelectedItem.SshId };
                        }
                        if (param.ParameterName.Contains("ApprovedBy"))
                        {
                            param.ValueToSet = new List<object> { _userName };
                        }
                    }

                    this.AddIsBusy();
                    try
                    {
                        reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        this.RemoveIsBusy();
                    }

                    // A blank request id counts as failure, including after cancellation, because
                    // reportRequestId then stays string.Empty.
                    if (String.IsNullOrWhiteSpace(reportRequestId))
                        this.VMService.DialogService.AlertOnUI(MessageType.Failure, "The request could not be completed. Please try again.");
                    else
                    {
                        this.VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                        // The request id is broadcast only after the success alert, so a listener
                        // can follow the queued report.
                        this.SendRequestMessenger(reportRequestId);
                    }
                }
                else
                    this.VMService.DialogService.AlertOnUI(MessageType.Failure, "No details found.");
            }
        }

        /// <summary>
        /// Wraps the request id in a CustomQueueRequest that asks for a download message and
        /// carries its own success text. It is sent as an Add change tagged with this tab's
        /// navigation context ID.
        /// </summary>
        private void SendRequestMessenger(string reportRequestId)
        {
            var customRequest = new CustomQueueRequest();
            customRequest.RequestId = reportRequestId;
            customRequest.ShowFileDownloadedMessage = true;
            customRequest.SuccessMessage = "Report generated successfully.";

            Messenger.Default.Send<EntityChangedMessage<CustomQueueRequest>>(new EntityChangedMessage<CustomQueueRequest>(customRequest, ChangeTypes.Add, this.NavigationContext.ID));
        }

        /// <summary>
        /// The null checks matter because the commands are built lazily. A command nobody has read
        /// yet has no bound control to notify.
        /// </summary>
        private void RaiseCommandChanged(SalesShipmentHeaderDetailViewModel item)
        {
            if( _printPdfPackingListCommand != null) _printPdfPackingListCommand.RaiseCanExecuteChanged();
            if( _printExcelPackingListCommand != null) _printExcelPackingListCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Opens the shared order search dialog in linked-PO mode for this order, flagged with
        /// IsLinkedPurchaseOrder = true.
        /// </summary>
        private void LinkPurchaseOrders()
        {
            if(this.Parameter != null)
            {
                 var parameter = new Dictionary<string,object>();
		        parameter.Add("AccountingCompanyId", this.Parameter.AccountingCompanyId);
		        parameter.Add("IsLinkedPurchaseOrder",true);
		        parameter.Add("OrderNumber",this.Parameter.OrderNumber);
                
                this.VMService.ModuleNavigationService.Common.NavigateToEntityOrderSearchDialogView(this.NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Needs a non-empty linked PO list with a selected row. SaveAsync reads
        /// SelectedItem.Entity and relies on that row being present.
        /// </summary>
        private bool CanUnLinkPurchaseOrders()
        {
            return this.LinkedOrdersList != null && this.LinkedOrdersList.Any() && this.LinkedOrdersList.SelectedItem != null;
        }

        /// <summary>
        /// The callback receives a nullable bool, and only an explicit true starts the unlink. The
        /// returned task is stored but not awaited.
        /// </summary>
        private void UnLinkPurchaseOrders()
        {
            this.VMService.DialogService.Confirm("Are you sure you want to unlink the selected PO?",async obj =>
            {
                if(obj.HasValue && obj.Value)
                {
                    Task task = this.SaveAsync();
                }
            });
        }

        /// <summary>
        /// Sends the selected link's SlpId to the link/unlink service, using the tab's current
        /// cancellation token rather than a new one.
        /// </summary>
        private async Task SaveAsync()
        {
            var response = new UpdateResponse<string>();

            var request = new LinkedUnlinkedSalesPORequest
            {
                SlpId = this.LinkedOrdersList.SelectedItem.Entity.SlpId
            };

            this.AddIsBusy();

            try
            {
                response = await this.VMService.DataService.SalesOrderServiceCoreAPI.LinkedUnlinkedSalesPO(request, this.GetCurrentCancellationToken());
            }
            catch(OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // Three outcomes: success with a blank Result shows the success alert and broadcasts
            // "RefreshList". A non-blank Result is shown as-is, whatever OperationSuccess says.
            // Anything else shows the generic failure alert.
            if(response != null && response.OperationSuccess && String.IsNullOrWhiteSpace(response.Result))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Purchase order unlinked successfully");
                Messenger.Default.Send(true, "RefreshList");
            }
            else if (response != null && !String.IsNullOrWhiteSpace(response.Result))
            {
                this.VMService.DialogService.Alert(response.Result);
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Failure,"Failed to unlink purchase order");
            }
            // The tab reloads after every outcome, so the linked PO list reflects the server state
            // even when unlinking failed.
            Refresh(Parameter);
        }

        /// <summary>
        /// Follows the same pattern as GetShipments: it needs a parameter with a non-blank company
        /// id and order number, and only a non-empty result replaces the list. Unlike GetShipments
        /// it adds no handler, since Refresh already hooks selection changes for this list.
        /// </summary>
        private async Task GetLinkedPoDetails(EntitySalesOrdersPreviewViewModel parameter,CancellationToken token)
        {
            if (parameter != null && !String.IsNullOrWhiteSpace(parameter.AccountingCompanyId) && !String.IsNullOrWhiteSpace(parameter.OrderNumber))
            {
                List<EvraTo.Framework.Common.DataServiceContracts.Custom.EntityPurchasing.SalesLinkedPODetails> result = null;

                this.AddIsBusy();

                try
                {
                    result = await this.VMService.DataService.PurchasingDataserviceAPI.GetSalesLinkedPODetails(parameter.AccountingCompanyId, parameter.OrderNumber,token);
                }
                catch(OperationCanceledException)
                {

                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if(result != null && result.Any())
                {
                    if(_linkedOrdersList == null) this.LinkedOrdersList = new SpecialisedObservableCollection<SalesLinkedPODetailsViewModel>(this.NavigationContext);

                    if(this.LinkedOrdersList != null && this.LinkedOrdersList.Any())
                    {
                        this.LinkedOrdersList.CleanupItems();
                        this.LinkedOrdersList.Clear();
                    }

                    this.LinkedOrdersList.AddRange(result.Select(x => new SalesLinkedPODetailsViewModel(x,this.NavigationContext)));
                }
            }
        }

        /// <summary>
        /// Handler for the "Refresh Delivery" message. A false value is ignored.
        /// </summary>
        private void RefreshTab(bool isRefresh)
        {
            if(isRefresh) this.Refresh(this.Parameter);
        }

        /// <summary>
        /// Releases both collections and drops every cached command so they are rebuilt on next
        /// use. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            // Shipment List
            if (_shipments != null)
            {
                _shipments.Cleanup();
                // The handler is removed through the property before the field is set to null.
                // Once _shipments is null, Shipments would return null and the handler could no
                // longer be detached.
                this.Shipments.OnSelectedItemChanged -= RaiseCommandChanged;
                _shipments = null;
            }

            _navigateViewDetailsCommand = null;

            _linkPurchaseOrder = null;
            _unLinkPurchaseOrder = null;

            if (_linkedOrdersList != null)
            {
                _linkedOrdersList.Cleanup();
                _linkedOrdersList = null;
            }
            _confirmShipment = null;
            _printPdfPackingListCommand = null;
            _printExcelPackingListCommand = null;

	        base.Cleanup();
		}
#endregion
    }
}

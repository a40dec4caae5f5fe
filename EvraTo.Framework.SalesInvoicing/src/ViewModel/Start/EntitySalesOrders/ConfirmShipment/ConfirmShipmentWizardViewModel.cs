/*
 * Drives a three-step wizard that confirms shipment for one sales order, identified by an
 * accounting company id and an order number. Refresh reads those ids from a dictionary parameter
 * and loads the order lines. It then fetches the order header and the line-status lookup
 * concurrently and passes the results into the steps built by CreateItems. Every step shares
 * SharedData, whose Entity is what Finish saves. After a successful save, Finish uploads
 * attachments against the order's SloId, broadcasts an update message and closes the wizard;
 * Cleanup releases every collection and step it owns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Purchasing;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.Purchasing;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.ConfirmShipment
{
    public class ConfirmShipmentWizardViewModel : WizardViewModel<EntityConfirmShipmentResponseViewModel>
    {
        #region Fields

        /// <summary>
        /// Set from the last dictionary passed to Refresh; these two ids feed both the order-line
        /// collection and the header request in GetSalesOrderDetails.
        /// </summary>
        string _coyId;
        string _orderNo;
        /// <summary>
        /// Created once and reused across refreshes; it is handed to the shipping-details step and
        /// receives the status lookup list.
        /// </summary>
        ShippingOrderLineEditableCollection _orderLineCollection;
        /// <summary>
        /// Created lazily in Refresh, shown by the notes step, and uploaded by UploadAttachments
        /// only after the save succeeds.
        /// </summary>
        DocumentDetailCollectionViewModel _attachments;
        /// <summary>
        /// The step references stay null until CreateItems runs, which is why Refresh null-checks
        /// them before wiring data in.
        /// </summary>
        EntityShippingDetailsWizardStepViewModel _entityShippingDetailsWizardStepViewModel;
        EntityNotesAttachmentWizardStepViewModel _entityNotesAttachmentWizardStepViewModel;
        EntityDeliveryAddressStepViewModel _entityDeliveryAddressStepViewModel;
        #endregion

        #region Constructor

        /// <summary>
        /// SharedData is built here with an empty request so the steps CreateItems creates always
        /// receive a non-null shared object.
        /// </summary>
        public ConfirmShipmentWizardViewModel() :
            base(
                    "Confirm Shipment",
                    "Confirm Shipment",
                    new Common.Model.Icons.ResourceIcon("ReceiptOfOrderGeometry"))
        {
            SharedData = new EntityConfirmShipmentResponseViewModel(new ConfirmShipmentDetailRequest(), NavigationContext);
        }

        /// <summary>
        /// Does its work only for a non-null parameter, and always ends with base.Refresh.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The "as" cast yields null for anything but a dictionary; in that case the ids
                // from the previous call are kept.
                var param = parameter as Dictionary<string, object>;

                if (SharedData == null)
                {
                    SharedData = new EntityConfirmShipmentResponseViewModel(new ConfirmShipmentDetailRequest(), NavigationContext);
                }

                if (param != null)
                {
                    // A missing key gives null, while a present value that is not a string makes
                    // the cast throw InvalidCastException.
                    _coyId = param.ContainsKey("AccountingCompanyId") ? (string)param["AccountingCompanyId"] : null;
                    _orderNo = param.ContainsKey("OrderNumber") ? (string)param["OrderNumber"] : null;
                }

                if (_orderLineCollection == null)
                {
                    _orderLineCollection = new ShippingOrderLineEditableCollection(NavigationContext);
                }

                if (parameter != null)
                {
                    // The ids must be set before the collection's Refresh below, so the fetch
                    // targets this order.
                    _orderLineCollection.SetData(this._coyId, this._orderNo);
                }
                else
                {
                    _orderLineCollection.SetData(null, null);
                }
                
                //fetch order line
                _orderLineCollection.Refresh();

                //assign to the first step
                if (_entityShippingDetailsWizardStepViewModel != null)
                {
                    // Re-assigned on every refresh because the step may have been created after
                    // the collection or rebuilt after Cleanup.
                    _entityShippingDetailsWizardStepViewModel.ShippingOrderLineEditableCollection = _orderLineCollection;
                }

                // Both loads share one new token and run concurrently. Each one swallows its own
                // cancellation, so the await finishes normally even when cancelled.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                await Task.WhenAll(
                                    GetSalesOrderDetails(token),
                                    GetEntitySalesOrderLineStatus(token));

                //Refresh 
                if (_attachments == null)
                {
                    // Built once with the sub-module, the confirm-shipment category and a fixed
                    // EtxId; UploadAttachments later requires these Parameters to be non-null.
                    _attachments = new DocumentDetailCollectionViewModel(NavigationContext,
                                                                       new Common.ModuleNavigation.Common.AttachmentParameters()
                                                                       {
                                                                           DocumentSubModule = DataServices.Shared.Enumerations.Common.SubModule.EntitySalesOrders,
                                                                           Category = DataServices.Shared.Enumerations.Document.DocumentCategory.EntityConfirmShipment,
                                                                           EtxId = "GLAS00000243"
                                                                       });
                }
                // Reloaded on every refresh even when the instance is reused.
                _attachments.Refresh();

                if (_entityNotesAttachmentWizardStepViewModel != null)
                {
                    _entityNotesAttachmentWizardStepViewModel.Attachments = _attachments;
                }

                // Moves selection back to the first step and raises Steps changed so the view
                // reflects the reset.
                if (Steps != null && Steps.Any())
                {
                    CurrentStep = Steps.FirstOrDefault();
                    CurrentStep.IsSelected = true;
                    RaisePropertyChanged(() => this.Steps);
                }
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Builds the steps in a fixed order; the post-increment numbers them 1, 2 and 3. All of
        /// them share SharedData, so it must already exist, which the constructor ensures.
        /// </summary>
        protected override IEnumerable<WizardStepViewModel<EntityConfirmShipmentResponseViewModel>> CreateItems(Common.Services.INavigationContext navigationContext)
        {
            int stepCount = 1;

            var steps = new List<WizardStepViewModel<EntityConfirmShipmentResponseViewModel>>();

            //create the steps
            _entityShippingDetailsWizardStepViewModel = new EntityShippingDetailsWizardStepViewModel(navigationContext, this.SharedData, stepCount++);
            steps.Add(_entityShippingDetailsWizardStepViewModel);

            _entityNotesAttachmentWizardStepViewModel = new EntityNotesAttachmentWizardStepViewModel(navigationContext, this.SharedData, stepCount++);
            steps.Add(_entityNotesAttachmentWizardStepViewModel);

            _entityDeliveryAddressStepViewModel = new EntityDeliveryAddressStepViewModel(navigationContext, this.SharedData, stepCount++);
            steps.Add(_entityDeliveryAddressStepViewModel);

            return steps;
        }

        /// <summary>
        /// Does nothing when SharedData or its Entity is null; otherwise the steps saved below run
        /// in sequence.
        /// </summary>
        protected override async Task Finish()
        {
            if (SharedData != null && SharedData.Entity != null)
            {
                //1. save confirm shipment
                UpdateResponse<string> response = null;

                AddIsBusy();
                try
                {
                    // A fresh token replaces the current one so this save does not share the token
                    // used by the loads.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    response = await VMService.DataService.SalesOrderServiceCoreAPI.SaveConfirmShipmentDetails(this.SharedData.Entity, cancelToken);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                    // The finally block always resets the dirty flags, whether the save succeeded,
                    // failed or was cancelled, so the state is clean before Close runs on either
                    // branch.
                    PrepareCancel();

                    ClearAllIsDirty();
                }

                // Success is judged only by a non-blank Result, which is also the new shipment
                // number shown in the alert; a cancelled save leaves response null and takes the
                // error branch.
                if (response != null && string.IsNullOrWhiteSpace(response.Result) == false)
                {   //if success, proceed to upload attachment
                    // Runs only after the save because attachments are stored against the order's
                    // SloId.
                    await UploadAttachments(this.SharedData.Entity.SloId);

                    //send message to the previous screen to reload
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(
                        new EntityChangedMessage<EntitySalesOrderPreview>(
                        new EntitySalesOrderPreview() { AccountingCompanyId = this.SharedData.Entity.CoyId, OrderNumber = this.SharedData.Entity.OrderNo },
                        ChangeTypes.Update,
                        NavigationContext != null ? NavigationContext.ID : string.Empty));

                    // The wizard is closed before the confirmation alert is raised.
                    this.Close();

                    VMService.DialogService.AlertOnUI(MessageType.Information, string.Format(
                        "Shipment has been confirmed successfully. A new shipment {0} has been created for order {1} - {2}.",
                        response.Result, this.SharedData.Entity.CoyId, this.SharedData.Entity.OrderNo));
                }
                else
                {
                    // Reached on a null response, including a cancelled save, or on a blank
                    // result; the wizard closes in this case too.
                    VMService.DialogService.AlertOnUI(MessageType.Error, string.Format(
                        "Unable to confirm shipment. Required information is missing or invalid."));
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Uploads only when at least one attachment is dirty or has a blank EttId, and only when
        /// Parameters is set. Cancellation is swallowed, and the busy counter is balanced in
        /// finally.
        /// </summary>
        private async Task UploadAttachments(string sloId)
        {
            AddIsBusy();
            try
            {
                if (this._attachments != null && this._attachments.Any(x => x.IsDirty || string.IsNullOrWhiteSpace(x.EttId)) && this._attachments.Parameters != null)
                {
                    await this._attachments.UploadAttachments(null, sloId, DocumentCategory.EntityConfirmShipment);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Requests the header using the ids stored by Refresh. A cancelled or empty call leaves
        /// salesOrderDetail null, so nothing in SharedData is overwritten.
        /// </summary>
        public async Task GetSalesOrderDetails(CancellationToken token)
        {
            //call web service

            SalesOrderDetailResponse salesOrderDetail = null;
            var request = new SalesOrderRequest
            {
                AccountingCompanyId = this._coyId,
                OrderNumber = this._orderNo,
            };

            AddIsBusy();
            try
            {
                salesOrderDetail =
                    await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesOrderDetails(request, token);

            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            //show data
            if (salesOrderDetail != null && this.SharedData != null)
            {
                // Copies the header into the shared object that every step reads.
                this.SharedData.CoyId = salesOrderDetail.AccountingCompanyId;
                this.SharedData.OrderNo = salesOrderDetail.OrderNumber;
                this.SharedData.QuoteCreatedDate = salesOrderDetail.CreatedDate;
                this.SharedData.OrderDate = salesOrderDetail.OrderDate;
                this.SharedData.OrderName = salesOrderDetail.SloName;
                this.SharedData.StatusId = salesOrderDetail.StatusId;
                this.SharedData.SloId = salesOrderDetail.SloId;
                this.SharedData.CurrencyId = salesOrderDetail.CurId;
                // The delivery address goes straight to the third step rather than through
                // SharedData.
                this._entityDeliveryAddressStepViewModel.DeliveryAddress = salesOrderDetail.SloDeliveryLocation;

                // The company name needs a second call, made only for a non-blank company id.
                if (string.IsNullOrWhiteSpace(salesOrderDetail.AccountingCompanyId) == false)
                {
                    AddIsBusy();
                    try
                    {
                        var entityAccDetail = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAccountingCompanyByCoyId(salesOrderDetail.AccountingCompanyId, GetCurrentCancellationToken());
                        if (entityAccDetail != null)
                        {
                            // When no company is found, CoyName keeps whatever value it had
                            // before.
                            this.SharedData.CoyName = entityAccDetail.AccountingCompanyName;
                        }
                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }
                }
            }
        }

        /// <summary>
        /// Loads the status lookup used by the order lines.
        /// </summary>
        public async Task GetEntitySalesOrderLineStatus(CancellationToken token)
        {
            // The list starts empty, so a cancelled call leaves it empty, Any() is false and the
            // collection keeps its previous statuses; a null result is skipped the same way.
            List<PurchasingAttributeLookupCodeDetail> _orderLineStatus = new List<PurchasingAttributeLookupCodeDetail>();

            AddIsBusy();
            try
            {
                //get Status for dropdown
                _orderLineStatus = await VMService.DataService.PurchasingDataserviceAPI.GetPurchAttributeByLookupCode(new GetPurchAttributeByLookupCodeRequest
                {
                    LookupCodeList = new List<PurchAttributeLookupCode> { PurchAttributeLookupCode.SOSTATUS }
                }, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (_orderLineStatus != null && _orderLineStatus.Any())
            {
                if (this._orderLineCollection != null)
                {
                    this._orderLineCollection.OrderLineStatus = _orderLineStatus;
                }

            }
        }

        /// <summary>
        /// Clears the wizard's own dirty state first, then the navigation context's, before the
        /// base cancel logic runs.
        /// </summary>
        public override void PrepareCancel()
        {
            ClearWizardIsDirty();

            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            base.PrepareCancel();
        }

        /// <summary>
        /// Resets the shared entity's flags as well as the wizard-wide ones.
        /// </summary>
        private void ClearWizardIsDirty()
        {
            if (this.SharedData != null)
            {
                this.SharedData.ClearIsDirty();
            }

            ClearAllIsDirty();
        }

        /// <summary>
        /// Each owned object is cleaned up and then nulled, so a later Refresh rebuilds the
        /// collections through its null checks. The steps stay unwired until CreateItems runs
        /// again.
        /// </summary>
        public override void Cleanup()
        {
            if (this._orderLineCollection != null)
            {
                this._orderLineCollection.Cleanup();
                this._orderLineCollection = null;
            }

            if (this._attachments != null)
            {
                this._attachments.Cleanup();
                this._attachments = null;
            }

            if (_entityShippingDetailsWizardStepViewModel != null)
            {
                _entityShippingDetailsWizardStepViewModel.Cleanup();
                _entityShippingDetailsWizardStepViewModel = null;
            }

            if (_entityNotesAttachmentWizardStepViewModel != null)
            {
                _entityNotesAttachmentWizardStepViewModel.Cleanup();
                _entityNotesAttachmentWizardStepViewModel = null;
            }

            if (_entityDeliveryAddressStepViewModel != null)
            {
                _entityDeliveryAddressStepViewModel.Cleanup();
                _entityDeliveryAddressStepViewModel = null;
            }

            // Base cleanup runs last, after every field this class owns has been released.
            base.Cleanup();
        }

        #endregion
    }
}

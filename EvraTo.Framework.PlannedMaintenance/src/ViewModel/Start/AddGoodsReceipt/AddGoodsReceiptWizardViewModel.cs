/*
 * Drives a multi-step wizard that records receipt of goods or services against a purchase order,
 * from loading order data through saving it. Refresh takes the order-line parameters, builds the
 * editable receipt wrapper and starts five loads at the same time; their results land in private
 * fields and are then copied onto the wrapper. When the part list finishes refreshing, the wizard
 * steps are rebuilt from those parts. Finish either opens the order confirmation view, whose reply
 * arrives through the messenger, or decides the close flag itself; both paths call
 * SaveGoodsReceipt. The wrapper's SaveExecuted event then triggers the attachment uploads, a
 * "Create Requisition" message and closing of the wizard.
 */
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.OrderConfirmation;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Enumerations;
using System.IO;
using EvraTo.Framework.Common.Events;
using PurchaseOrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddGoodsReceipt
{
    /// <summary>
    /// Wizard whose steps all edit one shared GoodReceiptViewModelWrapper; which steps appear
    /// depends on the order type and on the units of the loaded parts.
    /// </summary>
    public class AddGoodsReceiptWizardViewModel : WizardViewModel<GoodReceiptViewModelWrapper>
    {
        #region --Members--

        /// <summary>
        /// Filled by GetVesselOrderHeaderDetail and copied onto RequisitionDetails once every load
        /// has finished.
        /// </summary>
        OrderPreviewViewModel _orderHeaderDetail;
        ComponentSearchResponse _componentDetails;
        VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Component hierarchy from GetSystemAreaPath, in descending Index order; null when the
        /// service returned nothing.
        /// </summary>
        List<ComponentHierarchyResponseViewModel> _systemAreaHierarchyList;
        /// <summary>
        /// Loaded only for service orders; stays null for any other order type.
        /// </summary>
        VesselServiceRequest _serviceDetails;
        /// <summary>
        /// Parameters received in Refresh; every loader reads its ids from here, so it must be set
        /// before GetGoodsReceiptDetailsAsync runs.
        /// </summary>
        OrderLineParameters _goodsReceiptParameter;
        /// <summary>
        /// Part lines for the order; CreateItems filters them by unit into the service and quantity
        /// steps, and RefreshComplete reads receipt summary values from it.
        /// </summary>
        GoodReceiptDetailResponseEditableCollectionViewModel _parts;

        GoodReceiptViewModelWrapper _requisitionDetails;
        /// <summary>
        /// The receipt being edited, shared by reference with every step that CreateItems builds;
        /// Refresh replaces it with a new instance.
        /// </summary>
        public GoodReceiptViewModelWrapper RequisitionDetails
        {
            get { return _requisitionDetails; }
            set { Set(() => RequisitionDetails, ref _requisitionDetails, value); }
        }

        #endregion

        #region --Constructors--

        public AddGoodsReceiptWizardViewModel()
            : base("Receipt of Order", "Receipt of Order", new ResourceIcon(Constant.ReceiptOfOrderGeometry))
        {
            // Uses the wizard's ID as the message token, the same ID that Finish passes to the
            // confirmation view as itemID. A confirmation response sent with that token reaches
            // CreateReceiptOfOrder; Cleanup removes the registration.
            Messenger.Default.Register<OrderConfirmationResponse>(this, base.ID, CreateReceiptOfOrder);

            // In the designer there is no Refresh call, so an empty wrapper and design-time steps
            // are built here to give the view something to render.
            if (IsInDesignMode)
            {
                RequisitionDetails = new GoodReceiptViewModelWrapper();
                Steps.AddRange(CreateItems(Common.Services.Default.NavigationContext.DesignContext()));
                CurrentStep = Steps.FirstOrDefault();
            }
        }

        #endregion

        #region --Functions--

        /// <summary>
        /// Callback for the "continue without delivery note/service report" prompt; the wizard
        /// advances only on an explicit true, so a null or false answer leaves it on the current
        /// step.
        /// </summary>
        private void GoToNextStep(bool? confirm)
        {
            if (confirm != null && confirm.Value)
            {
                base.Next();
            }
        }

        /// <summary>
        /// Same rule as GoToNextStep, used for the prompt about missing line documents on the
        /// quantity step.
        /// </summary>
        private void GoToLocationStep(bool? confirm)
        {
            if (confirm != null && confirm.Value)
            {
                base.Next();
            }
        }

        /// <summary>
        /// Handler for the order confirmation view's reply. The order is closed only when the
        /// returned status name equals the key value of OrderConfirmationTypes.CloseOrder. A null
        /// reply leaves CloseOrder as it was, but the save still runs.
        /// </summary>
        private void CreateReceiptOfOrder(OrderConfirmationResponse result)
        {
            if (result != null)
            {
                RequisitionDetails.CloseOrder = result.StatusName == EnumsHelper.GetKeyValue(OrderConfirmationTypes.CloseOrder);
            }
            _ = SaveGoodsReceipt();
        }

        /// <summary>
        /// Loads all header data for the receipt; Refresh calls it only once _goodsReceiptParameter
        /// is non-null, which the loaders below depend on.
        /// </summary>
        private async Task GetGoodsReceiptDetailsAsync()
        {
            // A fresh token is made for this batch of loads after the current one is released, and
            // the same token is passed to each cancellable loader.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // The five loads run concurrently and write to separate fields, so the wrapper is
            // filled only after all of them finish.
            await Task.WhenAll(new List<Task>()
            {
               GetSystemAreaPath(token),
               GetVesselHeaderDetail(),
               GetCompomponentDetails(token),
               GetVesselOrderHeaderDetail(_goodsReceiptParameter.AccountingCompanyId, _goodsReceiptParameter.OrderNumber, token),
               GetServiceDetailsByCoyIdOrderNumber(token)
            });

            RequisitionDetails.SystemAreaHierarchyList = _systemAreaHierarchyList;
            RequisitionDetails.VesselHeaderDetail = _vesselHeaderDetail;
            RequisitionDetails.ComponentDetails = _componentDetails;
            RequisitionDetails.OrderHeaderDetail = _orderHeaderDetail;
            // Completion of the save is reported through this event, which leads on to
            // RequisitionDetails_SaveExecuted and the document uploads.
            RequisitionDetails.SaveExecuted += RequisitionDetails_SaveExecuted;
            // Falls back to empty names when the vessel or component lookup produced nothing, for
            // example after a cancelled load.
            RequisitionDetails.VesselName = _vesselHeaderDetail?.VesselDetail is null ? string.Empty : _vesselHeaderDetail.VesselDetail.Name;
            RequisitionDetails.ComponentName = _componentDetails != null ? _componentDetails.ComponentName : string.Empty;
            RequisitionDetails.ServiceDetails = _serviceDetails;
            // The part collection receives the last flag as true only for service orders. Steps
            // are not built yet: RefreshComplete builds them once this collection has finished
            // loading.
            _parts = new GoodReceiptDetailResponseEditableCollectionViewModel(NavigationContext, RequisitionDetails.VesselId, RequisitionDetails.CoyId,
                                                                              RequisitionDetails.OrderNo, RequisitionDetails.IsForSave, RequisitionDetails.OrderType == PurchaseOrderType.ServiceOrder);
            _parts.OnRefreshComplete += RefreshComplete;

            _parts.Refresh();
        }

        /// <summary>
        /// Fetches the order header by company id and order number. A cancelled request leaves the
        /// local value null, so _orderHeaderDetail keeps its previous value rather than being
        /// cleared.
        /// </summary>
        private async Task GetVesselOrderHeaderDetail(string coyId, string orderNumber, CancellationToken token)
        {
            OrderPreview orderHeaderDetail = null;
            AddIsBusy();
            try
            {
                orderHeaderDetail = await VMService.DataService.PurchasingDataserviceAPI.GetOrdersByAccountingCompanyIdAndOrderNumber(new GetOrdersByAccountingCompanyIdAndOrderNumberRequest { AccountingCompanyId = coyId, OrderNumber = orderNumber }, token);
            }
            catch (OperationCanceledException) // operation has been cancelled
            {
                // the operation has been cancelled, so do nothing and let it fall out of scope
            }
            finally
            {
                // In the finally block, so every AddIsBusy gets a matching RemoveIsBusy even when
                // the call is cancelled or throws.
                RemoveIsBusy();
            }
            if (orderHeaderDetail != null)
            {
                _orderHeaderDetail = new OrderPreviewViewModel(orderHeaderDetail, NavigationContext);
            }
        }

        /// <summary>
        /// Runs after RequisitionDetails.Save completes. If the sender is not a
        /// GoodReceiptViewModelWrapper, an error alert is shown and the wizard is closed without
        /// uploading any documents.
        /// </summary>
        private void RequisitionDetails_SaveExecuted(object sender, EventArgs<bool> eventArg)
        {
            GoodReceiptViewModelWrapper result = sender as GoodReceiptViewModelWrapper;

            if (result != null)
            {
                _ = SaveOrderDocuments(result);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Goods Receipt add fail.");
                RemoveIsBusy();
                ClearAllIsDirty();
                if (NavigationContext != null)
                {
                    NavigationContext.ClearIsDirty();
                }
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Final stage of a save: uploads the new or changed attachments from the notes step, then
        /// each part's own attachments, announces the order number and closes the wizard. The dirty
        /// flags are cleared and the wizard closes even when the wrapper is null.
        /// </summary>
        private async Task SaveOrderDocuments(GoodReceiptViewModelWrapper result)
        {
            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken cancellationToken = CreateCurrentCancelationToken();

            if (result != null)
            {
                // Looks up the step by exact type, so a subclass of the attachments step would not
                // be found and no attachments would be saved.
                AddGoodsNotesAttachmentsWizardStepViewModel attachmentStep = (AddGoodsNotesAttachmentsWizardStepViewModel)
                                                                   Steps.Where(x => x.GetType() == typeof(AddGoodsNotesAttachmentsWizardStepViewModel)).FirstOrDefault();

                if (attachmentStep != null)
                {
                    AddIsBusy();
                    try
                    {
                        List<DocumentDetail> documents = new List<DocumentDetail>();
                        foreach (SupportingDocumentViewModel item in attachmentStep.Items)
                        {
                            // Only items that have changed or have never been saved are sent;
                            // unchanged saved documents are skipped.
                            if (item.IsDirty || string.IsNullOrWhiteSpace(item.DocId))
                            {
                                item.Title = item.DocumentTitle;
                                item.OrderNo = result.OrderNo;
                                item.CoyId = result.CoyId;
                                // Every attachment saved here gets the Undefined technical
                                // document category.
                                item.TdcId = EnumsHelper.GetKeyValue(TechnicalDocumentCategory.Undefined);
                                TechnicalDocumentEntityDetail request = new TechnicalDocumentEntityDetail
                                {
                                    DocId = item.DocId,
                                    CloudStatus = item.CloudStatus,
                                    Comment = item.Comment,
                                    CoyId = item.CoyId,
                                    DctId = item.DctId,
                                    Source = item.Source,
                                    SourceId = item.SourceId,
                                    TdcId = item.TdcId,
                                    Title = item.Title,
                                    FileData = item.FileData,
                                    FileSize = item.FileSize,
                                    FileType = item.FileType,
                                    OrderNo = item.OrderNo,
                                    DatRequiredToSync = item.DatRequiredToSync,
                                    RefetchAfterSave = true
                                };

                                // The service call runs on a worker thread through Task.Run; a
                                // cancelled token lands in the OperationCanceledException catch
                                // below and skips the remaining items.
                                UpdateResponse<TechnicalDocumentEntityDetail> savedTechnicalDocument = await Task.Run(() =>
                                    VMService.DataService.PurchasingDataserviceAPI.SaveTechnicalDocument(request, cancellationToken));

                                // Only documents that had no DocId before this save are queued for
                                // cloud upload, linked to the DocId that the save returned. For
                                // example, a new item whose FileName is "reports/note.pdf" is
                                // queued with Title "note.pdf", and with RequiredToSync false when
                                // DatRequiredToSync is null.
                                if (item.DocId == null && savedTechnicalDocument != null)
                                {
                                    documents.Add(new DocumentDetail()
                                    {
                                        EtxId = "GLAS00000013",
                                        VesId = result.VesselId,
                                        SourceId = savedTechnicalDocument.Result.DocId,
                                        FilePath = item.FileName,
                                        IsDeleted = item.IsDeleted,
                                        Title = Path.GetFileName(item.FileName),
                                        RequiredToSync = item.DatRequiredToSync ?? false
                                    });
                                }

                            }
                        }

                        if (documents != null && documents.Any())
                        {
                            // A single upload call covers the whole batch, filed under the
                            // ServiceReceipt document category.
                            await attachmentStep.Items.UploadCloudDocuments(documents, "Document(s) uploaded successfully.", "Document deleted successfully.", DocumentCategory.ServiceReceipt);
                        }
                    }
                    catch (OperationCanceledException) { } // operation has been cancelled
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                // Part attachments upload one at a time, each wrapped in its own busy pair, so a
                // slow part delays the ones after it.
                if (RequisitionDetails != null && RequisitionDetails.PartList != null)
                {
                    foreach (GoodReceiptDetailResponseViewModelWrapper part in RequisitionDetails.PartList)
                    {
                        AddIsBusy();
                        await part.UploadAttachments();
                        RemoveIsBusy();
                    }
                }

                if (result != null)
                {
                    // Broadcasts the saved order number on the "Create Requisition" channel for
                    // whoever listens to it.
                    Messenger.Default.Send(result.OrderNo, "Create Requisition");
                }
            }

            RemoveIsBusy();
            ClearAllIsDirty();
            if (NavigationContext != null)
            {
                //Clear the dirty flags
                NavigationContext.ClearIsDirty();
            }
            //Return to grid
            CloseAfterSave();
        }

        /// <summary>
        /// Loads the hierarchy path only when the vessel, component and system area ids are all
        /// present; otherwise the field keeps whatever it already held.
        /// </summary>
        private async Task GetSystemAreaPath(CancellationToken token)
        {
            if (_goodsReceiptParameter != null && !string.IsNullOrWhiteSpace(_goodsReceiptParameter.VesselId)
                                               && !string.IsNullOrWhiteSpace(_goodsReceiptParameter.ComponentId) &&
                                                !string.IsNullOrWhiteSpace(_goodsReceiptParameter.SystemAreaId))
            {
                List<ComponentHierarchyResponse> systemAreaPath = null;
                AddIsBusy();
                try
                {
                    systemAreaPath = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy
                               (new GetComponentHierarchyRequest { VesselId = _goodsReceiptParameter.VesselId, ComponentId = _goodsReceiptParameter.ComponentId, SystemAreaId = _goodsReceiptParameter.SystemAreaId }, token);
                }
                catch (OperationCanceledException) { } // operation has been cancelled
                finally
                {
                    RemoveIsBusy();
                }
                if (systemAreaPath != null && systemAreaPath.Any())
                {
                    // Sorted by descending Index before wrapping; for example, entries with Index
                    // 0, 1 and 2 end up in the order 2, 1, 0.
                    _systemAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(systemAreaPath.OrderByDescending(y => y.Index).Select(x => new ComponentHierarchyResponseViewModel
                                              (x, NavigationContext)));
                }
                else
                {
                    _systemAreaHierarchyList = null;
                }
            }
        }

        /// <summary>
        /// Reuses the existing header view model when there is one and only updates its vessel id
        /// before refreshing. This load takes no cancellation token.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (_vesselHeaderDetail == null)
            {
                _vesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            _vesselHeaderDetail.VesselId = _goodsReceiptParameter.VesselId;
            AddIsBusy();
            await _vesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        /// <summary>
        /// Looks up the component header by id. A null result, including one caused by
        /// cancellation, leaves any earlier _componentDetails in place.
        /// </summary>
        private async Task GetCompomponentDetails(CancellationToken token)
        {
            ComponentSearchResponse componentSearchDetails = null;
            AddIsBusy();
            try
            {
                componentSearchDetails = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_goodsReceiptParameter.ComponentId, token);
            }
            catch (OperationCanceledException) { } // operation has been cancelled
            finally
            {
                RemoveIsBusy();
            }

            if (componentSearchDetails != null)
            {
                _componentDetails = componentSearchDetails;
            }
        }

        /// <summary>
        /// Stamps the wrapper's vessel id onto its entity and saves it; the rest of the flow
        /// continues from the SaveExecuted event. Without a wrapper there is nothing to save, so
        /// the wizard clears its dirty flags and closes straight away.
        /// </summary>
        private async Task SaveGoodsReceipt()
        {
            AddIsBusy();
            if (RequisitionDetails != null)
            {
                RequisitionDetails.Entity.VesselId = RequisitionDetails.VesselId;
                await RequisitionDetails.Save();
            }
            else
            {
                RemoveIsBusy();
                ClearAllIsDirty();
                if (NavigationContext != null)
                {
                    //Clear the dirty flags
                    NavigationContext.ClearIsDirty();
                }
                //Return to grid
                CloseAfterSave();
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Only service orders that have both an order number and a company id fetch service
        /// details; the component id is sent with them.
        /// </summary>
        private async Task GetServiceDetailsByCoyIdOrderNumber(CancellationToken cancelToken)
        {
            if (_goodsReceiptParameter != null && _goodsReceiptParameter.OrderType == PurchaseOrderType.ServiceOrder
                && !string.IsNullOrWhiteSpace(_goodsReceiptParameter.OrderNumber) &&
                !string.IsNullOrWhiteSpace(_goodsReceiptParameter.AccountingCompanyId))
            {
                AddIsBusy();
                try
                {
                    GetServiceDetailByCoyIdOrderNoRequest request = new GetServiceDetailByCoyIdOrderNoRequest
                    {
                        CoyId = _goodsReceiptParameter.AccountingCompanyId,
                        OrderNo = _goodsReceiptParameter.OrderNumber,
                        ComponentId = _goodsReceiptParameter.ComponentId
                    };
                    _serviceDetails = await VMService.DataService.PurchasingDataserviceAPI.GetServiceDetailByCoyIdOrderNo(request, cancelToken);
                }
                catch (OperationCanceledException) { } // operation has been cancelled
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Called when _parts has finished loading. It copies the receipt summary values onto the
        /// wrapper and then rebuilds the steps, because CreateItems needs the loaded parts to
        /// choose and fill them.
        /// </summary>
        private void RefreshComplete()
        {
            if (RequisitionDetails != null && _parts != null)
            {
                // A missing last received date becomes default(DateTime), not null.
                RequisitionDetails.LastReceivedDate = _parts.LastReceivedDate != null ? _parts.LastReceivedDate.Value : default(DateTime);
                RequisitionDetails.LastReceivedPort = _parts.LastReceivedPort;
                RequisitionDetails.OrderCertificateRequired = _parts.OrderCertificateRequired;
                Steps.Clear();
                Steps.AddRange(CreateItems(NavigationContext));
                RaisePropertyChanged(() => Steps);
                CurrentStep = Steps.FirstOrDefault();
                // CreateItems always adds the notes and summary steps, so the list is never empty
                // at this point and CurrentStep is not null.
                CurrentStep.IsSelected = true;
            }
        }

        protected override void Initialise()
        {
            CurrentStep = Steps.FirstOrDefault();
        }

        /// <summary>
        /// Builds the step list in order: the received-service step for service orders, then the
        /// quantity and location steps, then the notes/attachments and summary steps, which are
        /// always present. Lines are split on the unit "serv": service lines go to the service step
        /// and all other lines go to the quantity step.
        /// </summary>
        protected override IEnumerable<WizardStepViewModel<GoodReceiptViewModelWrapper>> CreateItems(Common.Services.INavigationContext navigationContext)
        {
            int step = 1;
            List<WizardStepViewModel<GoodReceiptViewModelWrapper>> result = new List<WizardStepViewModel<GoodReceiptViewModelWrapper>>();

            if (_goodsReceiptParameter != null && _goodsReceiptParameter.OrderType == PurchaseOrderType.ServiceOrder)
            {
                result.Add(new ReceivedServiceWizardStepViewModel(NavigationContext, RaiseCommandChanges, RequisitionDetails, _parts.Where(x => x.Unit == "serv").ToList(),
                           _parts.OrderNotes, step));
            }

            // Because && binds tighter than ||, the quantity and location steps appear when any
            // part has a unit other than "serv", or when the order is not a service order. For
            // example, a service order whose parts are all "serv" gets only the service, notes and
            // summary steps.
            if (_parts != null && _parts.Any(x => x.Unit != "serv") || _goodsReceiptParameter != null && _goodsReceiptParameter.OrderType != PurchaseOrderType.ServiceOrder)
            {
                // For a non-service order, step numbers run 1 to 4 across quantity, location,
                // notes and summary.
                result.Add(new AddGoodsQuantityWizardStepViewModel(NavigationContext, RaiseCommandChanges, RequisitionDetails, _parts.Where(x => x.Unit != "serv").ToList(), step++));
                result.Add(new AddGoodsLocationWizardStepViewModel(NavigationContext, RaiseCommandChanges, RequisitionDetails, step++));
            }
            result.Add(new AddGoodsNotesAttachmentsWizardStepViewModel(NavigationContext, RaiseCommandChanges, RequisitionDetails, step++));
            result.Add(new AddGoodsReceiptSummaryWizardStepViewModel(NavigationContext, RaiseCommandChanges, RequisitionDetails, step++));

            return result;
        }

        /// <summary>
        /// Entry point for navigation. A parameter of any other type leaves _goodsReceiptParameter
        /// null, so nothing is loaded and no steps are built.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            _goodsReceiptParameter = parameter as OrderLineParameters;
            if (_goodsReceiptParameter != null)
            {
                GoodReceipt entity = new GoodReceipt();
                entity.CoyId = _goodsReceiptParameter.AccountingCompanyId;
                entity.OrderNo = _goodsReceiptParameter.OrderNumber;

                // A new wrapper is created for each call; the entity carries only the company id
                // and order number until the loads fill in the rest.
                RequisitionDetails =
                    new GoodReceiptViewModelWrapper(entity, NavigationContext, isForCloud: false)
                    {
                        VesselId = _goodsReceiptParameter.VesselId,
                        IsForSave = true,
                        OrderType = _goodsReceiptParameter.OrderType,
                        RequestedDate = _goodsReceiptParameter.RequestedDate,
                        OrderId = _goodsReceiptParameter.OrderId
                    };
                // The load is started without awaiting it, so Refresh returns before the data
                // arrives and the steps appear later, in RefreshComplete.
                _ = GetGoodsReceiptDetailsAsync();
            }
        }

        /// <summary>
        /// Decides how the order should be closed and starts the save; the returned task completes
        /// at once and does not wait for the save.
        /// </summary>
        protected override Task Finish()
        {
            #region --Close Order--
            bool closeRequisition;
            // For a service order, the user is asked when any selected-for-nothing,
            // receipt-enabled "serv" line remains unselected and the order certificate is either
            // received or not yet recorded (null).
            if (RequisitionDetails.IsService)
            {
                closeRequisition = RequisitionDetails.PartList.Any(x => !x.IsSelect
                                     && x.IsGoodsReceiptEnable
                                     && x.Unit == "serv")
                                     && (RequisitionDetails.Entity.CertificateReceived == null || RequisitionDetails.Entity.CertificateReceived == true);
            }
            else
            {
                // For goods, delivered lines are ignored. The user is asked when some remaining
                // line has ordered and received quantities that differ, and no selected line has a
                // certificate marked as not received without its certificate selected. For
                // example, a line with 5 ordered and 3 received and no such certificate gap opens
                // the confirmation view.
                closeRequisition = RequisitionDetails.PartList.Where(x => x.Status != PurchaseOrderStatus.Delivered).Any(x => x.QuantityOrdered != x.ReceivedQty)
                   && !RequisitionDetails.PartList.Where(x => x.Status != PurchaseOrderStatus.Delivered).Any(x => x.IsSelect && x.CertificateReceived == false && !x.IsCertificateSelected);
            }

            if (closeRequisition)
            {
                // The reply comes back through the messenger to CreateReceiptOfOrder, which sets
                // CloseOrder and saves.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateVesselOrderConfirmationView(NavigationContext, isClosing: false, itemID: ID);
            }
            else
            {
                bool keepOrderOpen;

                if (RequisitionDetails.IsService)
                {
                    // For a service order, the order is kept open only when its certificate is
                    // explicitly marked as not received.
                    keepOrderOpen = RequisitionDetails.Entity.CertificateReceived == false;
                }
                else
                {
                    // For goods, the order stays open when an undelivered line has its certificate
                    // marked not received, or requires one with no receipt recorded, and the
                    // line's certificate is not selected. For example, CertificateRequired true,
                    // CertificateReceived null and IsCertificateSelected false keeps the order
                    // open.
                    keepOrderOpen = RequisitionDetails.PartList.Where(x => x.Status != PurchaseOrderStatus.Delivered)
                                    .Any(x => (x.CertificateReceived == false || (x.CertificateRequired == true && x.CertificateReceived == null))
                                    && !x.IsCertificateSelected);
                }

                if (keepOrderOpen)
                {
                    RequisitionDetails.CloseOrder = false;
                    _ = SaveGoodsReceipt();
                }
                else
                {
                    RequisitionDetails.CloseOrder = true;
                    _ = SaveGoodsReceipt();
                }
            }
            #endregion

            return Task.FromResult<GoodReceiptViewModelWrapper>(null);
        }

        /// <summary>
        /// Adds a confirmation prompt before leaving two specific steps; every other step, and a
        /// null CurrentStep, advances directly.
        /// </summary>
        protected override void Next()
        {
            if (CurrentStep != null)
            {
                if (CurrentStep.GetType() == typeof(AddGoodsNotesAttachmentsWizardStepViewModel))
                {
                    // The prompt appears only when the attachment list exists and is empty. A null
                    // list skips the prompt and advances. The wording depends on whether this is a
                    // service order.
                    if (((AddGoodsNotesAttachmentsWizardStepViewModel)CurrentStep).Items != null && !((AddGoodsNotesAttachmentsWizardStepViewModel)CurrentStep).Items.Any())
                    {
                        VMService.DialogService.Confirm(_goodsReceiptParameter != null && _goodsReceiptParameter.OrderType == PurchaseOrderType.ServiceOrder ?
                            "Adding service report is recommended." + "\n" + "Do you want to continue without service report?" :
                            "Adding delivery note is recommended." + "Do you want to" + "\n" + "continue without delivery note?",
                        GoToNextStep);
                    }
                    else
                    {
                        base.Next();
                    }
                }
                else if (CurrentStep.GetType() == typeof(AddGoodsQuantityWizardStepViewModel))
                {
                    AddGoodsQuantityWizardStepViewModel step = CurrentStep as AddGoodsQuantityWizardStepViewModel;
                    // When the quantity step reports missing line documents, the user must confirm
                    // before the wizard moves on to the location step.
                    if (step.HasNoRequiredDocuments())
                    {
                        VMService.DialogService.Confirm("Adding docs and images in orderline is recommended." + "\n" +
                                    "Do you want to continue without docs and images?", GoToLocationStep);
                    }
                    else
                    {
                        base.Next();
                    }
                }
                else
                {
                    base.Next();
                }
            }
            else
            {
                base.Next();
            }
        }

        /// <summary>
        /// Clears the dirty flags on the wizard and on its navigation context before the wizard is
        /// cancelled.
        /// </summary>
        public override void PrepareCancel()
        {
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }

        #endregion

        #region --Cleanup--

        /// <summary>
        /// Undoes the wiring made during loading: the messenger registration and the SaveExecuted
        /// and OnRefreshComplete handlers. It also cleans up the child view models before the base
        /// cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<OrderConfirmationResponse>(this, base.ID, CreateReceiptOfOrder);

            if (_orderHeaderDetail != null)
            {
                _orderHeaderDetail.Cleanup();
                _orderHeaderDetail = null;
            }

            if (_requisitionDetails != null)
            {
                // The handler is detached before Cleanup, so a save that completes late cannot
                // call back into this disposed wizard.
                _requisitionDetails.SaveExecuted -= RequisitionDetails_SaveExecuted;
                _requisitionDetails.Cleanup();
                _requisitionDetails = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_systemAreaHierarchyList != null)
            {
                _systemAreaHierarchyList.Clear();
                _systemAreaHierarchyList = null;
            }

            if (_componentDetails != null)
            {
                _componentDetails = null;
            }

            if (_serviceDetails != null)
            {
                _serviceDetails = null;
            }

            if (_goodsReceiptParameter != null)
            {
                _goodsReceiptParameter.Cleanup();
                _goodsReceiptParameter = null;
            }

            if (_parts != null)
            {
                // Detaching RefreshComplete first stops a pending refresh from rebuilding steps
                // after the fields have been nulled.
                _parts.OnRefreshComplete -= RefreshComplete;
                _parts.Cleanup();
                _parts = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}

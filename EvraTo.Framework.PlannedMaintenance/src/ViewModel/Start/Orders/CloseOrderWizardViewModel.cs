/*
 * Runs a two-step wizard that closes a purchase order and files close-out documents against it.
 * RefreshAsync takes the order parameters and loads component, hierarchy, vessel header, order
 * header and feedback data in parallel. It then builds the shared wrapper and attachment list,
 * loads the part lines, rebuilds the steps and fetches the allowed upload extensions. Attachment
 * add and edit messages arrive through the default messenger on tokens keyed by this wizard's ID.
 * Finish closes the order only when the reason step is acknowledged and valid, then starts saving
 * the attachments, which ends by broadcasting the order number and closing the wizard.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition;
using System.IO;
using EvraTo.DataServices.Shared.Enumerations;
using GetOrdersByAccountingCompanyIdAndOrderNumberRequest = EvraTo.Framework.Common.Model.Purchasing.GetOrdersByAccountingCompanyIdAndOrderNumberRequest;
using GetReceiptFeedbackTypeRequest = EvraTo.Framework.Common.Model.Purchasing.GetReceiptFeedbackTypeRequest;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders
{
    public class CloseOrderWizardViewModel : Common.Module.Patterns.Wizard.WizardViewModel<CreateRequisitionRequestViewModelWrapper>
    {
        /// <summary>
        /// Part lines built by GetPartLists from the goods receipt; stays null when no lines come
        /// back, and is handed to the lines step in CreateItems.
        /// </summary>
        private SpecialisedObservableCollection<Common.Module.ViewModelBase.GoodReceiptDetailResponseViewModel> _allParts = null;
        /// <summary>
        /// Created once and reused on later refreshes; only its VesselId changes between loads.
        /// </summary>
        private Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Component header for the parameter's ComponentId, with SerialNo trimmed and ComponentId
        /// stamped by GetCompomponentDetails.
        /// </summary>
        private ComponentSearchResponse _componentDetails;


        /// <summary>
        /// Raw hierarchy rows; RefreshAsync wraps them and orders them by Index descending for the
        /// shared data.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        private Common.Module.ViewModelBase.OrderPreviewViewModel _orderHeaderDetails;
        /// <summary>
        /// Set by RefreshAsync and read by nearly every loader and by CloseOrder and
        /// SaveOrderDocuments, mostly without null checks, so RefreshAsync must have run with a
        /// real OrderLineParameters first.
        /// </summary>
        private OrderLineParameters _createRequisitionParameter;
        /// <summary>
        /// Extensions the cloud store accepts, loaded last in RefreshAsync; while null,
        /// SaveOrderDocuments uploads no files.
        /// </summary>
        private List<CloudEntityExtensionDetail>  _cloudEntityExtensionDetails;
        #region Public Properties     

        /// <summary>
        /// Built in CreateItems; its OrderNotes become the close notes and its IsAcknowledged and
        /// Validate gate Finish.
        /// </summary>
        private CloseOrderReasonForClosureWizardStepViewModel _reasonForClosureStep;
        public CloseOrderReasonForClosureWizardStepViewModel ReasonForClosureStep { get => _reasonForClosureStep; set => Set(() => ReasonForClosureStep, ref _reasonForClosureStep, value); }
        #endregion

        #region Constructor
        /// <summary>
        /// Message tokens combine this.ID with a suffix, so only messages addressed to this wizard
        /// instance reach the handlers; Cleanup unregisters the same type, token and handler pairs.
        /// </summary>
        public CloseOrderWizardViewModel() : base("Close PD Order", "Close PD Order")
        {
            Messenger.Default.Register<EntityChangedMessage<SupportingDocumentViewModel>>(this, this.ID + "AddDocument", this.DocumentAdded);
            Messenger.Default.Register<EntityChangedMessage<SupportingDocumentViewModel>>(this, this.ID + "UpdateDocument", this.UpdateDocument);

            // Gives the designer a non-null SharedData, since no RefreshAsync runs there.
            if (IsInDesignMode)
            {
                SharedData = new CreateRequisitionRequestViewModelWrapper();
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Builds the close request from the reason notes, company and order number, sends it, and
        /// branches on the result. A null result, whether from cancellation or from the service,
        /// shows the error alert and saves no documents. On success the document save is started
        /// but not awaited, so the success alert appears before any per-document alerts.
        /// </summary>
        private async Task CloseOrder()
        {
            UpdateResponse<Contracts.Custom.PlannedMaintenance.CloseOrderDetail> result = null;
            var objCloseOrder = new Contracts.Custom.PlannedMaintenance.CloseOrderDetail()
            {
                CloseOrderNotes = this._reasonForClosureStep != null ? this._reasonForClosureStep.OrderNotes : null,
                CoyId = _createRequisitionParameter.AccountingCompanyId,
                OrderNo = _createRequisitionParameter.OrderNumber,
            };  

            
            // Swaps in a fresh token from the base class, so this request is not tied to the token
            // used by the loaders in RefreshAsync.
            this.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = this.CreateCurrentCancelationToken();

            this.AddIsBusy();
            try
            {
                var request = new CloseOrderRequest()
                {
                    Item = objCloseOrder,
                    RefetchAfterSave = true
                };
                // A cancellation is swallowed below and leaves result null, which routes to the
                // error alert.
                result = await this.VMService.DataService.PurchasingDataserviceAPI.CloseOrder(request, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result != null)
            {
                // Not awaited; SaveOrderDocuments closes the wizard itself once its loop ends.
                var task = this.SaveOrderDocuments();
                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Order closed successfully.");
            }
            else
            {

                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Order closed fail.");
            }

        }


        /// <summary>
        /// Walks every attachment and stamps it with the order and company. It saves each
        /// attachment's metadata and file data through the purchasing service, then uploads the
        /// file to the cloud store only for new documents with an allowed extension. After the loop
        /// it broadcasts the order number and closes the wizard, even if some saves or uploads
        /// failed or were cancelled. Cancellation at any point jumps out of the whole loop, so
        /// later attachments are skipped.
        /// </summary>
        private async Task SaveOrderDocuments()
        {
            // Replaces the token again; CloseOrder's request has already finished by the time this
            // runs.
            this.ReleaseCurrentCancelationToken();
            var cancellationToken = this.CreateCurrentCancelationToken();

            this.AddIsBusy();
            try
            {
                // AttachmentsList is assumed non-null here; RefreshAsync always assigns one before
                // Finish can run.
                foreach (var item in this.SharedData.AttachmentsList)
                {
                    EvraTo.DataServices.Shared.Contracts.UpdateResponse<Common.Model.Purchasing.TechnicalDocumentEntityDetail> savedTechnicalDocument = null;
                    {
                        // The display title is copied into Title first, so the saved record
                        // carries what the user typed.
                        item.Title = item.DocumentTitle;
                        item.OrderNo = this._createRequisitionParameter.OrderNumber;
                        item.CoyId= this._createRequisitionParameter.AccountingCompanyId;

                        var request = new Common.Model.Purchasing.TechnicalDocumentEntityDetail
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

                        // The save runs inside Task.Run, and its UpdateResponse is awaited from
                        // the returned task.
                        savedTechnicalDocument = 
                            await Task.Run(() => this.VMService.DataService.PurchasingDataserviceAPI.SaveTechnicalDocument(request, cancellationToken));
                    }


                    // Uploads only for documents that were new before this save. For example, an
                    // item with an empty DocId whose save returns DocId "D1" is uploaded under
                    // "D1", while an item that already had a DocId gets its metadata saved and
                    // nothing uploaded.
                    if (savedTechnicalDocument != null && savedTechnicalDocument.Result != null && !string.IsNullOrWhiteSpace(savedTechnicalDocument.Result.DocId) && string.IsNullOrWhiteSpace(item.DocId))
                    {
                        ApiCloudDocumentUploadResponse documentUploadResponse = new Common.Model.DocumentAPI.ApiCloudDocumentUploadResponse();
                        CloudEntityExtensionDetail extDetail = null;
                        // The match is case-insensitive on both sides, so "Report.PDF" and
                        // "report.pdf" find the same entry. A file whose extension matches no
                        // entry is skipped silently, with no upload and no alert.
                        if (this._cloudEntityExtensionDetails != null && this._cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new System.IO.FileInfo(System.IO.Path.GetFileName(item.FileName)).Extension.ToLower()))                            {
                            extDetail = this._cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension!=null && x.DetExtension.ToLower() ==System.IO.Path.GetExtension(System.IO.Path.GetFileName(item.FileName)).ToLower());
                        }
                        if (extDetail!=null)
                        {
                            try
                            {
                                // Uploads the local file under the server-issued DocId, tagged
                                // with the vessel and the same entity type identifier used in
                                // GetAllowedExtension.
                                documentUploadResponse = await this.VMService.DataService.SolmeLixDocumentServiceAPI
                                    .UploadCloudDocument(new Common.Model.DocumentAPI.CloudFileRequestNew() {
                                        VesselId = this._createRequisitionParameter.VesselId ,
                                        EtxId= "GLAS00000013"
                                    },
                                    savedTechnicalDocument.Result.DocId,
                                    item.FileName,
                                    System.IO.Path.GetFileName(item.FileName),
                                    false, extDetail, cancellationToken);
                            }
                            catch (OperationCanceledException)
                            {
                            }
                            finally
                            {
                            }
                            // One alert per attempted upload; after a cancellation, the empty
                            // response object created above is what gets tested.
                            if (documentUploadResponse!=null && documentUploadResponse.OperationSuccess)
                                this.VMService.DialogService.AlertOnUI(MessageType.Success, "Document saved successfully.");
                            else
                                this.VMService.DialogService.AlertOnUI(MessageType.Error, "Could not save document.");
                        }
                        extDetail = null;
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Sends the order number on the "Create Requisition" token through the default
            // messenger before the wizard closes.
            if (this._createRequisitionParameter != null)
            {
                Messenger.Default.Send<string>(this._createRequisitionParameter.OrderNumber, "Create Requisition");
            }
            this.CloseAfterSave();
        }

        /// <summary>
        /// Replaces the allowed-extension list; a cancellation leaves the previous list in place.
        /// </summary>
        private async Task GetAllowedExtension(CancellationToken token)
        {            

            this.AddIsBusy();
            try
            {
                // Uses the same entity type identifier as the upload call, so the list applies to
                // that kind of upload.
                this._cloudEntityExtensionDetails = await this.VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000013", null, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Copies the edited fields onto the currently selected attachment and does nothing when
        /// there is no list, no selection or no message. A null DatRequiredToSync becomes false.
        /// Title comes from Entity.Title here, whereas DocumentAdded writes DocumentTitle into both
        /// fields.
        /// </summary>
        private void UpdateDocument(EntityChangedMessage<SupportingDocumentViewModel> selectedDocument)
        {
            if (this.SharedData.AttachmentsList != null && this.SharedData.AttachmentsList.SelectedItem != null && selectedDocument != null)
            {
                this.SharedData.AttachmentsList.SelectedItem.Title = selectedDocument.Entity.Title;
                this.SharedData.AttachmentsList.SelectedItem.DocumentTitle = selectedDocument.Entity.DocumentTitle;
                this.SharedData.AttachmentsList.SelectedItem.Comment = selectedDocument.Entity.Comment;
                this.SharedData.AttachmentsList.SelectedItem.DatRequiredToSync = selectedDocument.Entity.DatRequiredToSync ?? false;
                this.SharedData.AttachmentsList.SelectedItem.DctId = selectedDocument.Entity.DctId;
                this.SharedData.AttachmentsList.SelectedItem.CategoryName = selectedDocument.Entity.CategoryName;

            }
        }

        /// <summary>
        /// Builds an attachment list if none exists, then adds the incoming document unless one
        /// with the same NewDocId is already present. A duplicate instead updates the list's
        /// SelectedItem. Dirty state and command availability are raised in every case, including a
        /// null message.
        /// </summary>
        private void DocumentAdded(EntityChangedMessage<SupportingDocumentViewModel> selectedDocument)
        {
            if (this.SharedData.AttachmentsList == null)
            {
                string dctId = null;
                if (this.SharedData != null)
                {
                    // A work request maps to the work-request close-out category key, and any
                    // other order type to the work-order close-out key.
                    dctId = this.SharedData.OrderType == PurchaseOrderType.WorkRequest ? EnumsHelper.GetKeyValue(DocumentCategoryType.WorkRequestCloseOut) : EnumsHelper.GetKeyValue(DocumentCategoryType.WorkOrderCloseOut);
                }

                // This fallback list has no company or order number, unlike the one RefreshAsync
                // creates.
                this.SharedData.AttachmentsList = new SupportingDocumentsListViewModel(this.NavigationContext, null, null, false, SubModule.PurchaseOrder, dctId, this.ID, null)
                {
                    VesselId = this._createRequisitionParameter != null ? this._createRequisitionParameter.VesselId : null,
                };
            }


            if (selectedDocument != null)
            {
                // Duplicates are detected by NewDocId, so re-sending the same new document does
                // not add a second row.
                if (!this.SharedData.AttachmentsList.Any(x => x.NewDocId == selectedDocument.Entity.NewDocId))
                {
                    this.SharedData.AttachmentsList.Add(selectedDocument.Entity);
                }
                else
                {
                    // The edit lands on whichever row is selected, not necessarily the row whose
                    // NewDocId matched.
                    if (this.SharedData.AttachmentsList.SelectedItem != null)
                    {
                        this.SharedData.AttachmentsList.SelectedItem.Title = selectedDocument.Entity.DocumentTitle;
                        this.SharedData.AttachmentsList.SelectedItem.DocumentTitle = selectedDocument.Entity.DocumentTitle;
                        this.SharedData.AttachmentsList.SelectedItem.Comment = selectedDocument.Entity.Comment;
                        this.SharedData.AttachmentsList.SelectedItem.DatRequiredToSync = selectedDocument.Entity.DatRequiredToSync ?? false;
                        this.SharedData.AttachmentsList.SelectedItem.DctId = selectedDocument.Entity.DctId;
                        this.SharedData.AttachmentsList.SelectedItem.CategoryName = selectedDocument.Entity.CategoryName;
                    }
                }
            }

            this.AddIsDirty();
            this.RaiseCommandChanges();
            
        }

        

        #region Get Apis Methods

        /// <summary>
        /// Skips the call when there is no ComponentId and leaves the field unchanged. On success
        /// it trims SerialNo and stamps the requested ComponentId onto the response, so later
        /// readers see the id that was asked for.
        /// </summary>
        private async Task GetCompomponentDetails(CancellationToken cancelToken)
        {
            if (this._createRequisitionParameter != null && !string.IsNullOrWhiteSpace(this._createRequisitionParameter.ComponentId))
            {
                this.AddIsBusy();
                try
                {
                    this._componentDetails = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(this._createRequisitionParameter.ComponentId, cancelToken);

                    if (this._componentDetails != null && !string.IsNullOrWhiteSpace(this._componentDetails.SerialNo))
                    {
                        this._componentDetails.SerialNo = this._componentDetails.SerialNo.Trim();
                    }

                    if (this._componentDetails != null)
                    {
                        this._componentDetails.ComponentId = this._createRequisitionParameter.ComponentId;
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

        }

        private async Task GetComponentAreaHierarcyPath(CancellationToken cancelToken)
        {
            // All three of vessel, component and system area must be non-blank; otherwise no
            // request is made and the field keeps its previous value, null on first load.
            if (this._createRequisitionParameter != null && !string.IsNullOrWhiteSpace(this._createRequisitionParameter.VesselId) && !string.IsNullOrWhiteSpace(this._createRequisitionParameter.ComponentId) && !string.IsNullOrWhiteSpace(this._createRequisitionParameter.SystemAreaId))
            {
                this.AddIsBusy();
                try
                {
                    this._componentHierarchy = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = this._createRequisitionParameter.VesselId, ComponentId = this._createRequisitionParameter.ComponentId, SystemAreaId = this._createRequisitionParameter.SystemAreaId }, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Points the reused vessel header view model at the given vessel and refreshes it; an
        /// exception other than cancellation propagates up to the Task.WhenAll in RefreshAsync.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId, CancellationToken cancelToken)
        {
            if (this._vesselHeaderDetail == null)
            {
                this._vesselHeaderDetail = new Common.Module.ViewModel.Marine.VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }
            this._vesselHeaderDetail.VesselId = vesselId;
            this.AddIsBusy();
            // Cancellation is not passed on here; a failure still lowers the busy counter.
            try
            {
                await this._vesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Fetches the order by company and order number; the field is only replaced when a result
        /// arrives, so a cancelled or empty call keeps any earlier value.
        /// </summary>
        private async Task GetOrderHeaderDetails(CancellationToken cancelToken)
        {
            OrderPreview orderHeaderDetail = null;
            this.AddIsBusy();
            try
            {
                orderHeaderDetail = await this.VMService.DataService.PurchasingDataserviceAPI.GetOrdersByAccountingCompanyIdAndOrderNumber(new GetOrdersByAccountingCompanyIdAndOrderNumberRequest { AccountingCompanyId = this._createRequisitionParameter.AccountingCompanyId, OrderNumber = this._createRequisitionParameter.OrderNumber }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (orderHeaderDetail != null)
            {
                this._orderHeaderDetails = new Common.Module.ViewModelBase.OrderPreviewViewModel(orderHeaderDetail, this.NavigationContext);
            }

        }

        private async Task GetFeedbackList(CancellationToken cancelToken)
        {
            this.AddIsBusy();
            List<ReceiptFeedbackType> data = null;
            try
            {
                // The feedback types are requested for the parameter's order type.
                data = await this.VMService.DataService.PurchasingDataserviceAPI.GetReceiptFeedbackType(new GetReceiptFeedbackTypeRequest { OrderType = this._createRequisitionParameter.OrderType }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Re-evaluates command availability on any property change from the sender.
        /// </summary>
        private void OrderFeedbackList_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Needs SharedData.OrderHeaderDetail, which is why RefreshAsync awaits this only after
        /// assigning SharedData rather than inside the parallel loads. A null or empty result
        /// leaves _allParts unchanged.
        /// </summary>
        private async Task GetPartLists(CancellationToken token)
        {
            if (SharedData != null && SharedData.OrderHeaderDetail != null)
            {
                GoodReceiptHeaderDetail result = null;
                var request = new GoodReceiptDetailRequest
                {
                    CoyId = SharedData.OrderHeaderDetail.AccountingCompanyId,
                    IsForSave = false,
                    OrderNo = SharedData.OrderHeaderDetail.OrderNumber,
                    VesselId = SharedData.OrderHeaderDetail.VesselId
                };
                this.AddIsBusy();
                try
                {
                    if (request != null)
                    {
                        result = await this.VMService.DataService.PurchasingDataserviceAPI.GetGoodReceipt(request, token);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                var data = result != null ? result.GoodReceiptDetail : null;
                if (data != null && data.Any())
                {
                    // Keeps the warranty date only for Received, Cancelled and PartialReceived
                    // lines; a line in any other status has its warranty date cleared to null
                    // before wrapping.
                    data.ForEach(x => { x.WarrantyDate = (x.Status == PurchaseOrderStatus.Received || x.Status == PurchaseOrderStatus.Cancelled || x.Status == PurchaseOrderStatus.PartialReceived) ? x.WarrantyDate : new DateTime?(); });
                    this._allParts = new SpecialisedObservableCollection<Common.Module.ViewModelBase.GoodReceiptDetailResponseViewModel>(this.NavigationContext, data.Select(x => new Common.Module.ViewModelBase.GoodReceiptDetailResponseViewModel(x, false, this.NavigationContext)
                    {
                        IsGoodsReceiptEnable = (x.Status == PurchaseOrderStatus.Received && x.CertificateReceived.HasValue && x.CertificateReceived.Value == false && x.QuantityOrdered != 0) ? true : false,
                        OrderStatusColor = GetOrderColor(x.Status),
                        VesselId = this.SharedData.OrderHeaderDetail.VesselId
                    }
                    ).ToList());
                }
            }
        }

        /// <summary>
        /// Maps a line status to its colour: Received is green, Cancelled is red, PartialReceived
        /// is orange, and anything else, including null, is blue.
        /// </summary>
        private KPI GetOrderColor(PurchaseOrderStatus? status)
        {
            switch (status)
            {
                case PurchaseOrderStatus.Received:
                    return KPI.Green;
                case PurchaseOrderStatus.Cancelled:
                    return KPI.Red;
                case PurchaseOrderStatus.PartialReceived:
                    return KPI.Orange;
                default:
                    return KPI.Blue;
            }
        }

        #endregion

        #endregion

        #region Overrideable Method    

        /// <summary>
        /// A null parameter does nothing. Otherwise the parameter is expected to be an
        /// OrderLineParameters, since the as-cast result is read without checks after the parallel
        /// loads.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                this._createRequisitionParameter = parameter as OrderLineParameters;

                this.ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = this.CreateCurrentCancelationToken();


                // The five loads share one token, and each pairs its own busy increment and
                // decrement. They write separate fields, so completion order does not matter; all
                // must finish before the shared wrapper is built from them.
                await Task.WhenAll(new Task[] { this.GetCompomponentDetails(cancelToken), this.GetComponentAreaHierarcyPath(cancelToken),
                                                this.GetVesselHeaderDetail(this._createRequisitionParameter.VesselId, cancelToken),
                                                this.GetOrderHeaderDetails(cancelToken),
                                                this.GetFeedbackList(cancelToken)});

                string dctId = null;
                if (this._createRequisitionParameter != null)
                    dctId = this._createRequisitionParameter.OrderType == PurchaseOrderType.WorkRequest ? EnumsHelper.GetKeyValue(DocumentCategoryType.WorkRequestCloseOut) : EnumsHelper.GetKeyValue(DocumentCategoryType.WorkOrderCloseOut);
                // A new wrapper is built on every refresh, so steps created by an earlier call
                // keep the old one until the steps are rebuilt below.
                var shared = new CreateRequisitionRequestViewModelWrapper(new CreateRequisitionRequest(), this.NavigationContext)
                {
                    ComponentDetails = this._componentDetails, 
                    VesselHeaderDetail = this._vesselHeaderDetail,
                    OrderType = this._createRequisitionParameter.OrderType
                };

                // Example: hierarchy rows with Index 0, 1 and 2 are stored as 2, 1, 0.
                shared.SystemAreaHierarchyList = this._componentHierarchy != null ? new List<Common.Module.ViewModelBase.ComponentHierarchyResponseViewModel>(this._componentHierarchy.Select(x => new Common.Module.ViewModelBase.ComponentHierarchyResponseViewModel(x, this.NavigationContext))).OrderByDescending(x => x.Index).ToList() : null;                
                shared.OrderHeaderDetail = this._orderHeaderDetails;

                // Unlike the fallback in DocumentAdded, this list carries the company and order
                // number.
                shared.AttachmentsList = new SupportingDocumentsListViewModel(this.NavigationContext, this._createRequisitionParameter.AccountingCompanyId, this._createRequisitionParameter.OrderNumber, false, 
                                                                              SubModule.PurchaseOrder, dctId, this.ID, null )
                {
                    VesselId = this._createRequisitionParameter != null ? this._createRequisitionParameter.VesselId : null,
                };

                this.SharedData = shared;

                this.SharedData.AttachmentsList.Refresh();

                this.RaiseCommandChanges();

                this.SharedData.SetStartMarkDirty();

                // Must run before CreateItems, which passes _allParts to the lines step.
                await this.GetPartLists(cancelToken);

                // Old steps are cleaned up and replaced, and the first new step (the lines step
                // when SharedData is set) becomes current.
                if (this.Steps != null)
                {
                    this.Steps.Cleanup();
                    this.Steps.AddRange(this.CreateItems(this.NavigationContext));

                    this.RaisePropertyChanged(() => Steps);

                    this.CurrentStep = this.Steps.FirstOrDefault();
                }
                // Runs after the steps are shown, so the extension list may still be loading while
                // the user works in the wizard.
                await GetAllowedExtension(cancelToken);                
            }

        }
        #endregion

        #region Abstract Method
        /// <summary>
        /// Yields the lines step followed by the reason step, or no steps when SharedData is null.
        /// ReasonForClosureStep is rebuilt on each call and receives RaiseCommandChanges as a
        /// callback.
        /// </summary>
        protected override IEnumerable<Common.Module.Patterns.Wizard.WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>> CreateItems(Common.Services.INavigationContext navigationContext)
        {
            var items = new List<Common.Module.Patterns.Wizard.WizardStepViewModel<CreateRequisitionRequestViewModelWrapper>>();
            if (SharedData != null)
            {
                this.ReasonForClosureStep = new CloseOrderReasonForClosureWizardStepViewModel(this.NavigationContext, this.RaiseCommandChanges, this.SharedData, this._createRequisitionParameter != null ? this._createRequisitionParameter.VesselId : null);
                items.Add(new CloseOrderLinesWizardStepViewModel(this.NavigationContext, SharedData, this._allParts));
                items.Add(this.ReasonForClosureStep);
            }
            return items;
        }

        /// <summary>
        /// Without an acknowledged, valid reason step, Finish returns without closing the order and
        /// without any alert.
        /// </summary>
        protected override async Task Finish()
        {
            if (_reasonForClosureStep != null && _reasonForClosureStep.IsAcknowledged && _reasonForClosureStep.Validate())
            {
                await this.CloseOrder();
            }
        }

        /// <summary>
        /// Clears dirty state on the shared data, on the wizard and on the navigation context, so
        /// cancelling leaves no unsaved-changes flag behind.
        /// </summary>
        public override void PrepareCancel()
        {
            if (this.SharedData != null)
            {
                this.SharedData.ClearIsDirty();
            }

            this.ClearAllIsDirty();

            if (this.NavigationContext != null)
            {
                this.NavigationContext.ClearIsDirty();
            }
        }
        #endregion

        #region Cleaupable       

        /// <summary>
        /// Unregisters the same two message registrations made in the constructor, releases the
        /// cached data and child view models, and calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<EntityChangedMessage<SupportingDocumentViewModel>>(this, this.ID + "AddDocument", this.DocumentAdded);
            Messenger.Default.Unregister<EntityChangedMessage<SupportingDocumentViewModel>>(this, this.ID + "UpdateDocument", this.UpdateDocument);

            if (this._vesselHeaderDetail != null)
            {
                this._vesselHeaderDetail.Cleanup();
                this._vesselHeaderDetail = null;
            }

            if (this._componentDetails != null)
            {
                this._componentDetails = null;
            }

            if (this._componentHierarchy != null)
            {
                this._componentHierarchy.Clear();
                this._componentHierarchy = null;
            }

            if (this._createRequisitionParameter != null)
            {
                this._createRequisitionParameter.Cleanup();
                this._createRequisitionParameter = null;
            }

            if(this._orderHeaderDetails!=null)
            {
                this._orderHeaderDetails.Cleanup();
                this._orderHeaderDetails = null;
            }

            if (this._reasonForClosureStep != null)
            {
                this._reasonForClosureStep.Cleanup();
                this._reasonForClosureStep = null;
            }

            if (this._cloudEntityExtensionDetails != null)
            {
                this._cloudEntityExtensionDetails.Clear();
                this._cloudEntityExtensionDetails = null;
            }

            base.Cleanup();         

        }
        #endregion


    }
}

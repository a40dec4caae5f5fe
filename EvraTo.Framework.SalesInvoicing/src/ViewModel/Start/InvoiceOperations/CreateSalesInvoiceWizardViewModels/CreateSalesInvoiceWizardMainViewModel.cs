/*
 * Runs a wizard that builds a sales invoice or credit note and saves it. Initialise creates one
 * shared header wrapper, and CreateItems hands that same instance to every step, so all steps edit
 * the same header and lines. Refresh reads a dictionary of navigation parameters to set the
 * invoice type, company and currency fields. It then loads lookup data and, depending on flags,
 * sales order, recharge recovery or HOB lines into the wrapper. Finish builds a save request from
 * the wrapper, posts it and uploads supporting documents against the returned invoice id. It then
 * calls PrepareCancel, broadcasts refresh messages and closes the wizard.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels
{
    /// <summary>
    /// Wizard for creating a sales invoice
    /// - General Details
    /// - Attachments
    /// - Review
    /// </summary>
    public class CreateSalesInvoiceWizardMainViewModel : WizardViewModel
    {
        /// <summary>
        /// Set from the "Sales Invoice Type" parameter in Refresh. Only the exact, case-sensitive
        /// text "Sales Credit Invoice" switches to credit-note mode, both in Refresh and in Finish.
        /// Any other value, including null, is treated as a normal invoice.
        /// </summary>
        private string _selectedInvoiceType;

        private bool _isHob = false;
        public bool IsHob
        {
            get
            {
                return _isHob;
            }
            set
            {
                // Change notification is raised only when the value really changes, so assigning
                // the same value twice fires no event.
                if (_isHob != value)
                {
                    _isHob = value;
                    RaisePropertyChanged(() => IsHob);
                }
            }
        }

        /// <summary>
        /// Captured in Refresh when the invoice comes from a sales order. While it is non-null,
        /// Refresh fetches that order's header and lines, and Finish sends it back on the
        /// "RefreshSalesOrderInvoiceTab" message.
        /// </summary>
        private EntitySalesOrdersPreviewViewModel _orderSummaryDetailsForRefresh = null;

        #region Constructors
        /// <summary>
        /// Passes the title, description and icon resource key to the base wizard. In the designer
        /// it navigates at once with a design-time context instead of waiting for real navigation.
        /// </summary>
        public CreateSalesInvoiceWizardMainViewModel() : base("Create Sales Invoice", "Create Sales Invoice", new EvraTo.Framework.Common.Model.Icons.ResourceIcon("CreateInvoiceGeometry"))
        {
            if (IsInDesignMode)
            {
                NavigateTo(new NavigationInfo(NavigationContext.DesignContext(), false));
            }
        }
        #endregion

        protected override void Initialise()
        {
            // Each Initialise replaces SharedData with a new wrapper around an empty temporary
            // header, so nothing from an earlier run is carried over. CreateItems passes
            // SharedData to every step, so it is assigned before base.Initialise runs.
            SharedData = new SalesInvoiceHeaderWrapperViewModel(NavigationContext, new InvoiceHeaderTemporaryMain(), false, null, false, true, false, false, false);

            // Resets the guard that stops Finish from running twice at once.
            _isRequestSent = false;

            base.Initialise();
        }
        #region Step Creations

        protected override IEnumerable<WizardStepViewModel> CreateItems(INavigationContext navigationContext)
        {
            // Array order is step order, and Refresh makes the first element the current step.
            // Each step gets the RaiseCommandChanges callback so it can make the wizard
            // re-evaluate its commands. The last two steps cast SharedData to the concrete wrapper
            // type.
            var result = new WizardStepViewModel[]
                         {
                             new GeneralDetailsStepViewModel(NavigationContext, RaiseCommandChanges, SharedData),
                             new AttachmentsStepViewModel(NavigationContext, RaiseCommandChanges,(SalesInvoiceHeaderWrapperViewModel)SharedData),
                             new ReviewStepViewModel(NavigationContext, RaiseCommandChanges, (SalesInvoiceHeaderWrapperViewModel)SharedData),
                         };

            return result;
        }
        #endregion

        /// <summary>
        /// Because this is async void, the caller cannot await it or observe its exceptions.
        /// ClearAllIsDirty and base.Refresh run only after every load below has finished. A
        /// parameter that is not a dictionary skips straight to those two calls.
        /// </summary>
        protected async override void Refresh(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                var inputParameter = parameter as Dictionary<string, object>;
                if (inputParameter != null)
                {
                    // Required keys, including "Sales Invoice Type", "AccountingCompanyId",
                    // "ChartHeaderId", "AccountingCompanyName", "SupplierCompanyId" and
                    // "BaseCurrency", are read with the indexer, so a missing one throws
                    // KeyNotFoundException. Optional keys are checked with ContainsKey first.
                    _selectedInvoiceType = (string)inputParameter["Sales Invoice Type"];
                    Description = _selectedInvoiceType;

                    if (SharedData != null)
                    {
                        if (inputParameter.ContainsKey("IsHOB"))
                        {
                            // The "IsHOB" value is broadcast as given. It is checked again
                            // further down.
                            Messenger.Default.Send((bool)inputParameter["IsHOB"], "IsHOB");
                        }

                        var isCreditNote = false;
                        var sharedInvoiceHeader = SharedData as SalesInvoiceHeaderWrapperViewModel;

                        // Determine which credit note is needed
                        if (_selectedInvoiceType == "Sales Credit Invoice")
                        {
                            isCreditNote = true;
                        }
                        else
                        {
                            isCreditNote = false;
                        }

                        // Set the title according to what is needed
                        if (isCreditNote)
                        {
                            Title = "Create credit note invoice";
                        }
                        else
                        {
                            Title = "Create Sales Invoice";
                        }

                        // The accounting company id fills both CoyId and
                        // SupplierAccountingCompanyId, and the accounting company's name becomes
                        // SupplierCompanyName.
                        sharedInvoiceHeader.CoyId = (string)inputParameter["AccountingCompanyId"];
                        sharedInvoiceHeader.ChartHeaderId = (string)inputParameter["ChartHeaderId"];
                        sharedInvoiceHeader.SupplierCompanyName = (string)inputParameter["AccountingCompanyName"];
                        sharedInvoiceHeader.SupplierCompanyId = (string)inputParameter["SupplierCompanyId"];
                        sharedInvoiceHeader.SupplierAccountingCompanyId = (string)inputParameter["AccountingCompanyId"];
                        sharedInvoiceHeader.BaseCurrency = (string)inputParameter["BaseCurrency"];

                        // Order data is taken only when IsSalesOrderInvoice is present and true
                        // and "OrderSummaryDetails" is also present. A null order summary leaves
                        // the currency and order number unchanged.
                        if (inputParameter.ContainsKey("IsSalesOrderInvoice"))
                        {
                            sharedInvoiceHeader.IsSalesOrderInvoice = (bool)inputParameter["IsSalesOrderInvoice"];

                            if (sharedInvoiceHeader.IsSalesOrderInvoice
                                && inputParameter.ContainsKey("OrderSummaryDetails"))
                            {
                                _orderSummaryDetailsForRefresh = (EntitySalesOrdersPreviewViewModel)inputParameter["OrderSummaryDetails"];

                                if (_orderSummaryDetailsForRefresh != null)
                                {
                                    sharedInvoiceHeader.CurrencyId = _orderSummaryDetailsForRefresh.CurrencyId;
                                    sharedInvoiceHeader.SalesOrderNo = _orderSummaryDetailsForRefresh.OrderNumber;
                                }
                            }
                        }

                        // Runs after the company, chart and currency fields are set, and receives
                        // the credit-note flag worked out above.
                        await sharedInvoiceHeader.LoadRequiredDetails(isCreditNote);

                        if (_orderSummaryDetailsForRefresh != null)
                        {
                            // fetch details return from SO preview screen
                            ReleaseCurrentCancelationToken();
                            // The previous token is released before a new one is created. The same
                            // token goes to both order fetches, which run concurrently.
                            // Task.WhenAll waits for both and rethrows if either fails.
                            var token = CreateCurrentCancelationToken();

                            // fetch so header details and lines
                            await Task.WhenAll(new Task[] {
                                sharedInvoiceHeader.GetSalesOrderDetails(token),
                                sharedInvoiceHeader.GetSalesOrderLineDetails(token)
                            });
                        }

                        // Recharge recovery needs "InvoiceSummaryDetails" and
                        // "RechargeRecoveryInvoiceDetails". The details are copied out of the
                        // caller's observable collection into a new list, and the casts throw if
                        // the values have other types.
                        if (inputParameter.ContainsKey("IsRechargeRecovery"))
                        {
                            if ((bool)inputParameter["IsRechargeRecovery"])
                            {
                                sharedInvoiceHeader.IsRechargeRecovery = true;
                                sharedInvoiceHeader.IsRechargeRecoveryDialogOpen = true;
                                // Get the main summary and pass it to header VM.
                                sharedInvoiceHeader.RechargeRecoveryInvoiceSummary = (EntityRechargeRecoverySummaryResultViewModel)inputParameter["InvoiceSummaryDetails"];
                                // Get the details and pass them to header VM.
                                sharedInvoiceHeader.RechargeRecoveryInvoiceDetails = new List<EntityRechargeRecoveryLinesResultViewModel>((EvraTo.Framework.Common.ViewModel.SpecialisedObservableCollection<EntityRechargeRecoveryLinesResultViewModel>)inputParameter["RechargeRecoveryInvoiceDetails"]);

                                await sharedInvoiceHeader.LoadRechargeRecoveryLines(CreateCurrentCancelationToken());
                            }
                        }

                        // In this branch "InvoiceSummaryDetails" carries a HOB summary, cast to a
                        // different type than in the recharge recovery branch above. The HOB
                        // details list is assigned directly rather than copied, so the wrapper
                        // holds the caller's own list.
                        if (inputParameter.ContainsKey("IsHOB"))
                        {
                            if ((bool)inputParameter["IsHOB"])
                            {
                                sharedInvoiceHeader.IsHOB = true;
                                sharedInvoiceHeader.HOBInvoiceSummary = (HOBBillingInputSummaryResponseViewModel)inputParameter["InvoiceSummaryDetails"];
                                sharedInvoiceHeader.HOBInvoiceDetails = (List<HOBBillingInputDetailsResponseViewModel>)inputParameter["HOBInvoiceDetails"];

                                await sharedInvoiceHeader.LoadHOBLines(CreateCurrentCancelationToken());
                            }
                        }

                        // Runs last, after every source of lines has been loaded.
                        await sharedInvoiceHeader.GetUpdatedAuxDetails();
                    }

                    // On every dictionary refresh the wizard is reset to its first step.
                    RaisePropertyChanged(() => SharedData);
                    CurrentStep = Steps.FirstOrDefault();
                }
            }

            // Dirty flags are cleared after loading, so loaded values do not count as user edits.
            ClearAllIsDirty();
            base.Refresh(parameter);
        }

        #region Finish Code
        /// <summary>
        /// Set at the start of Finish and cleared in its finally block. A second call made while a
        /// save is still running returns at once, and a failed save can be retried.
        /// </summary>
        private bool _isRequestSent;
        protected async override Task Finish()
        {
            // The early return also skips PrepareCancel, the broadcasts and Close, which are left
            // to the call already running.
            if (_isRequestSent)
            {
                return;
            }

            _isRequestSent = true;

            AddIsBusy();
            try
            {
                var sharedInvoiceHeader = SharedData as SalesInvoiceHeaderWrapperViewModel;
                if (sharedInvoiceHeader != null && sharedInvoiceHeader.InvoiceDetails != null)
                {
                    // The header is marked as missing aux data if any line is. An empty line list
                    // gives false.
                    if (sharedInvoiceHeader.InvoiceDetails.Any(x => x.IsAuxMissing))
                    {
                        sharedInvoiceHeader.IsAuxMissing = true;
                    }
                    else
                    {
                        sharedInvoiceHeader.IsAuxMissing = false;
                    }

                    // Only ever sets the flag to true; a normal invoice leaves it as it was.
                    if (_selectedInvoiceType == "Sales Credit Invoice")
                    {
                        sharedInvoiceHeader.IsCreditInvoice = true;
                    }

                    // Example: lines of 100.00 and 25.50 give a TotalAmount of 125.50; with no
                    // lines the total is 0.
                    sharedInvoiceHeader.TotalAmount = (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails.Sum(x => x.HeaderCurrencyAmount);

                    ReleaseCurrentCancelationToken();
                    // The old token is released and then read back through
                    // GetCurrentCancellationToken for the save call.
                    var token = GetCurrentCancellationToken();
                    PostingResult result = null;
                    try
                    {
                        SalesInvoiceSaveRequest saveRequest = new SalesInvoiceSaveRequest();
                        saveRequest.InvoiceTemporaryHeader = sharedInvoiceHeader.Entity;
                        saveRequest.InvoiceTemporaryDetail = sharedInvoiceHeader.InvoiceDetails.Select(x => x.Entity).ToList();
                        // Deleted line ids are sent only when at least one exists.
                        if (sharedInvoiceHeader.DeletedInvoiceDetailLineRowGuid != null && sharedInvoiceHeader.DeletedInvoiceDetailLineRowGuid.Any())
                        {
                            saveRequest.InvoiceDetailLinesRowGuidToDelete = sharedInvoiceHeader.DeletedInvoiceDetailLineRowGuid;
                        }

                        // A schedule is included only when it has at least one child invoice.
                        if (sharedInvoiceHeader.ScheduleRequest != null
                            && sharedInvoiceHeader.ScheduleRequest.Entity != null
                            && sharedInvoiceHeader.ScheduleRequest.Entity.ChildInvoices != null
                            && sharedInvoiceHeader.ScheduleRequest.Entity.ChildInvoices.Any())
                        {
                            saveRequest.InvoiceScheduleDetail = sharedInvoiceHeader.ScheduleRequest.Entity;
                        }

                        if (sharedInvoiceHeader.Documents != null && sharedInvoiceHeader.Documents.Any(x => x.IsRechargeRecoverySupportingDoc))
                        {
                            // Recharge recovery documents are not uploaded. They travel in the
                            // save request as references made of the cloud id, the
                            // include-on-invoice flag and the cloud flag. SaveDocuments skips them
                            // outside HOB mode.
                            List<RechargeRecoveryDocumentResponse> rechargeRecoveryDocuments = sharedInvoiceHeader.Documents.Where(x => x.IsRechargeRecoverySupportingDoc)
                                                        .Select(y => new RechargeRecoveryDocumentResponse
                                                        {
                                                            DocumentId = y.CloudDocumentIdentifier,
                                                            IncludeOnInvoice = y.IsIncludeOnInvoice,
                                                            IsCloudDoc = y.IsCloudDocument
                                                        }).ToList();

                            saveRequest.RechargeRecoveryDocuments = rechargeRecoveryDocuments;
                        }

                        // Cancellation is swallowed here, which leaves result null and leads to
                        // the "Invoice saving failed." alert.
                        result = await VMService.DataService.AccountsServiceCoreAPI.SaveSalesInvoice(saveRequest, token);
                    }
                    catch (OperationCanceledException)
                    {

                    }

                    // A save counts as successful when a result came back whose validation error
                    // list is null or empty.
                    if (result != null && (result.ValidationErrors == null || !result.ValidationErrors.Any()))
                    {
                        try
                        {
                            // Documents are uploaded only after the save because they need the new
                            // invoice header id. HOB attachment follows, and only when HOB lines
                            // exist.
                            await SaveDocuments(result.InvoiceHeaderId);

                            if (sharedInvoiceHeader.HOBInvoiceDetails != null && sharedInvoiceHeader.HOBInvoiceDetails.Any())
                            {
                                await AutoAttachHOBDocumentToInvoice(sharedInvoiceHeader.CoyId,
                                                                     result.InvoiceHeaderId,
                                                                     sharedInvoiceHeader.HOBInvoiceDetails.Select(x => x.HBI_ID).ToList());
                            }
                        }
                        catch (OperationCanceledException)
                        {

                        }

                        // This alert appears even when some uploads failed; SaveDocuments reports
                        // those failures in its own alert.
                        VMService.DialogService.Alert(string.Format("Invoice saved successfully with Invoice Id '{0}'.", result.InvoiceHeaderId));
                    }
                    else
                    {
                        // Validation errors are shown as they came back. Any other failure,
                        // including a cancelled save, gets a generic critical message.
                        if (result != null && result.ValidationErrors.Any())
                            VMService.DialogService.Alert(result.ValidationErrors);
                        else
                            VMService.DialogService.AlertOnUI(MessageType.Critical, "Invoice saving failed.");
                    }
                }
            }
            finally
            {
                RemoveIsBusy();
                // Clearing the guard in finally means an exception in the save cannot leave Finish
                // locked.
                _isRequestSent = false;
            }

            // This code runs after success and after failure alike, unless an exception escaped.
            // PrepareCancel drops the invoice lines before the wizard closes.
            PrepareCancel();
            // Broadcasts a null header wrapper and a true "RefreshList" flag to any registered
            // recipients.
            Messenger.Default.Send<SalesInvoiceHeaderWrapperViewModel>(null);
            Messenger.Default.Send<bool>(true, "RefreshList");
            if (_orderSummaryDetailsForRefresh != null)
            {
                Messenger.Default.Send<EntitySalesOrdersPreviewViewModel>(_orderSummaryDetailsForRefresh, "RefreshSalesOrderInvoiceTab");
            }
            Close();
        }

        /// <summary>
        /// This will save every document in a separate call because a file might contain an invalid characters which will causing all the files not to upload.
        /// </summary>
        private async Task<bool> SaveDocuments(string invoiceId)
        {
            // Chooses the documents to upload. In HOB mode these are all documents except HOB
            // documents; otherwise all except recharge recovery documents. For example, three
            // documents with one recharge recovery document give two uploads. The method always
            // returns true.
            var sharedInvoiceHeader = SharedData as SalesInvoiceHeaderWrapperViewModel;
            List<SalesInvoicingSupportingDocumentWrapper> documentsToUpload = new List<SalesInvoicingSupportingDocumentWrapper>();
            if (sharedInvoiceHeader.IsHOB)
            {
                if (sharedInvoiceHeader != null && sharedInvoiceHeader.Documents != null && sharedInvoiceHeader.Documents.Any(x => !x.IsHOBDoc))
                    documentsToUpload = sharedInvoiceHeader.Documents.Where(x => !x.IsHOBDoc).ToList();
            }
            else {
                if (sharedInvoiceHeader != null && sharedInvoiceHeader.Documents != null && sharedInvoiceHeader.Documents.Any(x => !x.IsRechargeRecoverySupportingDoc))
                    documentsToUpload = sharedInvoiceHeader.Documents.Where(x => !x.IsRechargeRecoverySupportingDoc).ToList();
            }

            if (documentsToUpload != null && documentsToUpload.Any())
            {
                var documentsSavedSuccessfully = 0;

                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                foreach (var headerDocument in documentsToUpload)
                {
                    ApiCloudDocumentUploadResponse response = null;
                    try
                    {
                        CloudEntityExtensionDetail extDetail = null;
                        // FileInfo.Extension keeps the leading dot, so "Scan.PDF" becomes ".pdf".
                        // A detail matches only if its DetExtension, lowercased, also has the dot.
                        // The first match is passed to the upload; if none matches, null is
                        // passed.
                        if (headerDocument.CloudEntityExtensionDetails != null && headerDocument.CloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(headerDocument.FileName).Extension.ToLower()))
                        {
                            extDetail = headerDocument.CloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(headerDocument.FileName).Extension.ToLower());
                        }

                        // Each document is uploaded in its own call, so one failing file does not
                        // stop the rest. A cancelled or unsuccessful upload just goes uncounted.
                        // Exceptions other than cancellation are not caught here.
                        response = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew() { CoyId = sharedInvoiceHeader.CoyId }, invoiceId, headerDocument.FileName, headerDocument.DocumentDescription, false, extDetail, token);
                        extDetail = null;
                    }
                    catch (OperationCanceledException)
                    {

                    }

                    if (response != null && response.OperationSuccess)
                    {
                        documentsSavedSuccessfully++;
                    }

                    response = null;
                }

                // Example: four documents with three uploaded produce "Could not save 1 out of 4
                // document(s)."
                if (documentsToUpload != null && documentsSavedSuccessfully != documentsToUpload.Count)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Critical, string.Format("Could not save {0} out of {1} document(s).", (documentsToUpload.Count - documentsSavedSuccessfully), documentsToUpload.Count));
                }
            }

            return true;
        }

        /// <summary>
        /// Sends the HBI_ID of every HOB line to the service for the saved invoice. It returns true
        /// when the service replies with a non-empty string, and false after a cancellation.
        /// </summary>
        private async Task<bool> AutoAttachHOBDocumentToInvoice(string coyId, string invoiceId, List<string> hbiIds)
        {
            string result = null;
            AddIsBusy();
            try
            {
                result = await VMService.DataService.SSFinanceAPI.SaveHobAttachmentProcess(coyId, invoiceId, hbiIds, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            return !string.IsNullOrEmpty(result);
        }

        #endregion
        /// <summary>
        /// Clears the wrapper's dirty state, cleans up the line collection and then sets it to
        /// null. It then clears the navigation context and every remaining dirty flag, so closing
        /// raises no unsaved-changes state.
        /// </summary>
        public override void PrepareCancel()
        {
            if (SharedData != null && SharedData is SalesInvoiceHeaderWrapperViewModel)
            {
                (SharedData as SalesInvoiceHeaderWrapperViewModel).ClearIsDirty();
                if ((SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails != null)
                {
                    (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails.Cleanup();
                    (SharedData as SalesInvoiceHeaderWrapperViewModel).InvoiceDetails = null;
                }
            }

            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                NavigationContext.ClearIsDirty();
            }

            ClearAllIsDirty();
        }
    }
}

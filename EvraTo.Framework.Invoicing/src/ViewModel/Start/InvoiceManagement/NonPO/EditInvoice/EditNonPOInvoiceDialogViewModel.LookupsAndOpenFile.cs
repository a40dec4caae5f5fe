/*
 * Part of the edit dialog for a non-PO invoice. It loads the invoice and fills the vessel,
 * parent-vessel, accounting-company and supplier lookups from it, builds the supplier's currency
 * and department choices, and opens or previews invoice documents. Refresh depends on the lookups
 * InitialiseLookups creates, and null-checks each one before selecting into it. The service calls
 * all use the base class's current cancellation token, and most replace it first. Cancellation is
 * caught and treated as an empty result. Busy state is added and removed in pairs, and CanClose
 * refuses to close the dialog while it is set.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using System.IO;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.DocumentAPI;
using System.Threading;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    public partial class EditNonPOInvoiceDialogViewModel : BaseNavigationViewModel
    {
        #region Methods

        /// <summary>
        /// Reloads the invoice and then restores the lookup selections from it. A fresh token is
        /// created before the load, and again before the accounting-company fetch. Supplier,
        /// currency and credit-note setup only run when _accountingCompanyId is set.
        /// </summary>
        public async Task Refresh()
        {
            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.CreateCurrentCancelationToken();
            AddIsBusy();          
            await GetInvoice(token);

            string matchingInvoiceId = null;
            // The early return still calls RemoveIsBusy, keeping the busy state balanced with the
            // AddIsBusy above.
            if (InvoiceHeader == null)
            {
                RemoveIsBusy();
                return;
            }

            if (_accountingCompanyId != null)
            {
                AccCompanyDetail accountinCompany = null;
                base.ReleaseCurrentCancelationToken();
                token = base.CreateCurrentCancelationToken();
                try
                {
                    // If this call is cancelled, accountinCompany stays null and both selection
                    // branches below are skipped.
                    accountinCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(_accountingCompanyId, token);
                }
                catch (OperationCanceledException) { }
                // A company with vessel-management rows selects a vessel. A company without them
                // selects the accounting company itself (the else-if below).
                if (accountinCompany != null && accountinCompany.VesselManagementDetail.Any() && InvoiceHeader != null)
                {
                    // Prefers the management row whose aux code matches the invoice's vessel, and
                    // falls back to the first row. The Any() check above ensures the fallback is
                    // not null.
                    var vesManagement = accountinCompany.VesselManagementDetail.Where(x => x.WelnerenAuxcode == InvoiceHeader.InhVessel).FirstOrDefault();
                    if (vesManagement == null)
                    {
                        vesManagement = accountinCompany.VesselManagementDetail.FirstOrDefault();
                    }
                    var vesName = vesManagement.WelnerenVesselName;

                    if (VesselLookupControl != null)
                        VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new ManagementVesselDetail
                        {
                            AccountingCompanyId = _accountingCompanyId,
                            VesselId = vesManagement.VesId,
                            VesselName = vesName
                        }));
                    
                    // In multi-invoice mode the parent lookup may not exist yet, so it is created
                    // here before a selection is pushed into it.
                    if (IsMultiInvoiceNonPo && ParentVesselLookup == null)
                        ParentVesselLookup = new ParentAccountingCompanyLookupControlViewModel(NavigationContext, ParentVesselLookup_SelectedItemChanged);

                    if (IsMultiInvoiceNonPo && ParentVesselLookup != null)
                        ParentVesselLookup.SelectedItem = new BaseScrollItem<ParentAccountingCompanyLookupWrapper>(new ParentAccountingCompanyLookupWrapper(new ParentAccountingCompanyResponse
                        {
                            AccountingCompanyId = _accountingCompanyId,
                            VesselName = vesName,
                            VesselManagements = new List<VesManagementDetail>() { new VesManagementDetail { VesselId = vesManagement.VesId} }
                        }, NavigationContext));
                }
                else if (accountinCompany != null)
                {
                    if (AccountingCompanyLookup != null)
                        AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel { Entity = new AccountingCompanyPreview { AccountingCompanyId = _accountingCompanyId, AccountingCompanyName = accountinCompany.CoyName } };
                }
                if (InvoiceHeader != null)
                {
                    AccountsPayableInvoice matchingInvoice = null;

                    if (!string.IsNullOrEmpty(matchingInvoiceId))
                    {
                        matchingInvoice = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceHeaderByInvoiceId(matchingInvoiceId, token);
                    }

                    // These seed the invoice lookup request with the invoice's supplier and
                    // company. _existingCurrency is what GetCurrencyListByCompany later restores
                    // for an invoice that is not new.
                    _invoiceLookupRequest.SupplierId = InvoiceHeader.CmpId;
                    _invoiceLookupRequest.AccountingCompanyId = InvoiceHeader.CoyId;
                    _existingCurrency = InvoiceHeader.CurId;

                    CompanySearchResponse selectedSupplier = new CompanySearchResponse();
                    selectedSupplier.CompanyId = InvoiceHeader.CmpId;
                    selectedSupplier.CompanyName = InvoiceHeader.Company.CmpName;
                    if (SupplierLookup != null)
                    {
                        SupplierLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(selectedSupplier);
                        // Stores the selected item in the backing field as well as on the lookup.
                        _supplierLookupSelectedItem = SupplierLookup.SelectedItem;
                    }
                    
                    // Copying to a credit note clears the document id, upload file name, supplier
                    // invoice number and voucher, so the copy starts with no attached document.
                    // With an empty voucher GetDocumentPathToMerge does nothing, and with a null
                    // document id OpenFileWithDrag never asks about appending. Missing credit days
                    // fall back to the default.
                    if (_isCopyToCreditNote)
                    {
                        InvoiceHeader.InhIndid = null;
                        UploadInvoiceFileName = null;
                        InvoiceHeader.InhSupInv = null;
                        IsCreditNote = true;
                        InvoiceHeader.InhVoucher = string.Empty;
                        if (InvoiceHeader.CreditDays == null)
                            InvoiceHeader.CreditDays = InvoiceHeader.DefaultCreditDays;
                    }

                    _invoiceOldFileName = InvoiceHeader.Entity.InhIndid;
                    // The file name was set directly above, so the UI is notified explicitly.
                    RaisePropertyChanged(() => UploadInvoiceFileName);
                }
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// Thin async wrapper that only awaits VesselCashAccountDetails.
        /// </summary>
        private async Task getcashaccountdetails()
        {
            await VesselCashAccountDetails();
        }

        /// <summary>
        /// Builds the lookups in one of two modes. For an entity accounting company, the supplier
        /// lookup lists activated accounting companies and an accounting-company lookup is added.
        /// Otherwise the supplier lookup lists suppliers and agents, and a vessel lookup (plus a
        /// parent-vessel lookup in multi-invoice mode) is created instead.
        /// </summary>
        private void InitialiseLookups()
        {
            if (_isForEntityAccountingCompany)
            {
                CompanyLookupParameters lookupRequest = new CompanyLookupParameters();
                lookupRequest.CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.AccountingCompany };
                lookupRequest.ShowCredit = true;
                lookupRequest.FetchOnlyActivatedAccountingCompanies = true;
                SupplierLookup = new CompanyLookupControlViewModel(NavigationContext, lookupRequest, SupplierLookup_SelectedItemChanged, false);
                AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompanyLookup_SelectedItemChanged);
            }
            else
            {
                CompanyLookupParameters lookupRequest = new CompanyLookupParameters();
                lookupRequest.CompanyTypes = new List<CompanyTypeEnum> { CompanyTypeEnum.Supplier, CompanyTypeEnum.Agent };
                lookupRequest.ShowCredit = true;
                lookupRequest.FetchOnlyActivatedAccountingCompanies = true;
                lookupRequest.IsAgent = true;
                lookupRequest.FetchActiveCompServType = true;
                IsAgent = true;

                // Client-based supplier filtering is only ever switched on here, never off.
                if (_clientBasedSupplier)
                {
                    lookupRequest.ClientBasedSupplier = true;
                }

                SupplierLookup = new CompanyLookupControlViewModel(NavigationContext, lookupRequest, SupplierLookup_SelectedItemChanged, false);

                VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, VesselLookupControl_SelectedItemChanged, false,isNonPoyAddEditInvoice:true);  
                if (IsMultiInvoiceNonPo && ParentVesselLookup == null)
                    ParentVesselLookup = new ParentAccountingCompanyLookupControlViewModel(NavigationContext, ParentVesselLookup_SelectedItemChanged);
            }
        }

        /// <summary>
        /// Warns when the chosen matching invoice is smaller than this credit note. For example, a
        /// header total of 500 against a matching invoice of 400 shows the prompt. A zero on either
        /// side skips the check. The callback is empty, so the selection is not changed here.
        /// </summary>
        private void OnMatchingInvoiceSelection(InvoiceLookupResponseViewModel lookupControlSelection)
        {
            if (lookupControlSelection != null && InvoiceHeader != null)
            {
                if (InvoiceHeader.InhTotalCurr != 0 && lookupControlSelection.InvoiceAmount != 0 && lookupControlSelection.InvoiceAmount < InvoiceHeader.InhTotalCurr)
                {
                    VMService.DialogService.Confirm("Credit note amount is greater than matching invoice amount. Are you sure you want to proceed?", userChoice =>
                    {
                    });
                }
            }
        }

        /// <summary>
        /// To Get Currency List Based On companyId
        /// </summary>
        private async Task GetCurrencyListByCompany(string companyId)
        {
            // Each call replaces the current token, so the supplier currency fetch below runs
            // under a fresh one.
            base.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = base.CreateCurrentCancelationToken();

            try
            {
                // Currencies are looked up for the selected supplier's company id; with no
                // supplier selected nothing changes.
                if (SupplierLookupSelectedItem != null)
                {
                    string defaultInterGroupCurrency = null;
                    List<string> supplierCompanyIds = new List<string>() { SupplierLookupSelectedItem.Entity.CompanyId };
                    List<CmpCurrDetail> supplierCurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(supplierCompanyIds, cancelToken);

                    if (supplierCurrencyList != null && supplierCurrencyList.Any())
                    {
                        // If the invoice's current currency is not offered by the supplier, it is
                        // appended so that it stays selectable.
                        bool invoiceCurrencyFound = supplierCurrencyList.Any(ac => ac.CurId == InvoiceHeader.CurId);
                        if (!invoiceCurrencyFound)
                        {
                            if (InvoiceHeader != null && !string.IsNullOrEmpty(InvoiceHeader.CurId))
                            {
                                supplierCurrencyList.Add(new CmpCurrDetail()
                                {
                                    CurId = InvoiceHeader.CurId
                                });
                            }
                        }
                        // Sorting descending on CmcDefault puts the supplier's default currency
                        // first, so FirstOrDefault below picks it. For example, rows EUR (default)
                        // and USD give ["EUR","USD"].
                        CurrencyList = supplierCurrencyList.OrderByDescending(x => x.CmcDefault).Select(x => x.CurId).ToList();
                        InvoiceHeader.AvailableCurrencies = CurrencyList;
                        // An e-group supplier invoiced by an internal accounting company is
                        // restricted to _eGroupINVCurrRestriction as its default currency.
                        if (InvoiceHeader.IsSupplierEgroupCompany
                            && InvoiceHeader.Acccompany != null
                            && InvoiceHeader.Acccompany.CoyCoyType == AccountingCompanyType.Internal)
                        {
                            defaultInterGroupCurrency = _eGroupINVCurrRestriction;
                        }
                        // For a saved invoice the currency is reset to the one loaded in Refresh.
                        // If that currency is not in the list, CurId becomes null and falls
                        // through to the default choice below.
                        if (InvoiceHeader != null && !InvoiceHeader.IsNew)
                        {
                            InvoiceHeader.CurId = CurrencyList.Where(x => x == _existingCurrency).FirstOrDefault();
                        }
                        // Picks a fallback currency. With no restriction it takes the first entry
                        // (the supplier default). With a restriction it takes that currency, or
                        // null if the list lacks it.
                        if (InvoiceHeader != null && InvoiceHeader.CurId == null)
                        {
                            if (defaultInterGroupCurrency == null)
                            {
                                InvoiceHeader.CurId = CurrencyList.FirstOrDefault();
                            }
                            else
                            {
                                InvoiceHeader.CurId = CurrencyList.Where(x => x == defaultInterGroupCurrency).FirstOrDefault();
                            }
                        }
                    }
                    else
                    {
                        // With no supplier currencies, only the invoice's own currency is offered.
                        CurrencyList = new List<string>() { InvoiceHeader.CurId };
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        /// <summary>
        /// Marks the header as an e-group supplier if any of the company's service types matches
        /// the EGroupCompany key. If the fetch is cancelled (null result), the flag and CmpId are
        /// left unchanged.
        /// </summary>
        private async Task SetIsEGroupCompany(string companyId)
        {
            var companyServices = await GetCompanyServicesByCompanyId(companyId);
            if (companyServices != null)
            {
                InvoiceHeader.IsSupplierEgroupCompany = companyServices.Any(cs => cs.CmtId == EnumsHelper.GetKeyValue(CompanyTypeEnum.EGroupCompany));
                InvoiceHeader.CmpId = companyId;
            }
        }

        /// <summary>
        /// Returns null when the call is cancelled, which callers treat as "no data".
        /// </summary>
        private async Task<List<CompanyService>> GetCompanyServicesByCompanyId(string companyId)
        {
            base.ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = base.CreateCurrentCancelationToken();
            List<CompanyService> companyServices = null;
            try
            {
                companyServices = await VMService.DataService.ShipsureMaintainerService.GetCompanyServices(companyId, cancelToken);
            }
            catch (OperationCanceledException) { }
            return companyServices;
        }

        /// <summary>
        /// Loads only departments valid for AP invoices, using the current token without replacing
        /// it. The finally ensures the busy state is cleared even if the load fails.
        /// </summary>
        public async Task GetDepartmentList()
        {
            AddIsBusy();
            try
            {
                DepartmentList = await this.VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter() { IsValidAPInvoice = true }, false, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// A null selection leaves the previous department in place. Otherwise both DepId and a new
        /// Department detail are set from the lookup's identifier and description.
        /// </summary>
        private void OnDepartmentListSelectionChanged(Lookup selectedValue)
        {
            if (selectedValue != null)
            {
                InvoiceHeader.DepId = selectedValue.Identifier;
                InvoiceHeader.Department = new DepartmentEntityDetail
                {
                    DepId = selectedValue.Identifier
                };
                InvoiceHeader.Department.DepName = selectedValue.Description;
            }
        }

        #region Command Callbacks
        /// <summary>
        /// Checks the backing fields, so commands that have not been created yet are skipped.
        /// </summary>
        private void RaiseInvoiceCommandChanges()
        {
            if (_openFileCommand != null)
            {
                OpenFileCommand.RaiseCanExecuteChanged();
            }
            if (_viewDocumentCommand != null)
            {
                ViewDocumentCommand.RaiseCanExecuteChanged();
            }            
        }

        private bool CanOpenFile()
        {
            return true;
        }

        private void OpenFile()
        {
            OpenFileWithDrag(false);
        }

        /// <summary>
        /// Asks whether to append to the stored document only when all of these hold: the invoice
        /// already has a document id, the upload name still equals it (no new file chosen), no old
        /// file has been downloaded, and the question has not been answered before.
        /// </summary>
        private void OpenFileWithDrag(bool isDrag)
        {
            if (InvoiceHeader != null && !string.IsNullOrWhiteSpace(InvoiceHeader.InhIndid)
               && string.Equals(UploadInvoiceFileName, InvoiceHeader.InhIndid)
               && string.IsNullOrWhiteSpace(_oldFilePath)
               && !_isDocumentDecisiionMade
               )
            {
                DialogParameters dialogParameters = new DialogParameters
                {
                    Content = "Do you want to append to the existing document?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        // Yes maps to true, which fetches the existing document for merging. No,
                        // or a closed dialog (null), maps to false. OpenFileAsync is started
                        // without awaiting, and the flag then stops the question from being asked
                        // again.
                        OpenFileAsync(value.GetValueOrDefault(), isDrag);
                        _isDocumentDecisiionMade = true;
                    }
                };
                VMService.DialogService.Confirm(dialogParameters);
            }
            else
            {
                 OpenFileAsync(false, isDrag);
            }
        }

        /// <summary>
        /// Builds the attachment list and opens the add-document view. _documentPath persists
        /// across calls, so a downloaded old file added here is offered again on later opens.
        /// Dragged files are included only for a drop.
        /// </summary>
        private async Task OpenFileAsync(bool isFetchDocument, bool isDrop)
        {
            if (_documentPath == null)
            {
                _documentPath = new List<Lookup>();
            }
            if (isFetchDocument)
            {
                // Downloads the existing invoice document, which sets _oldFilePath on success and
                // clears it when no path comes back.
                await GetDocumentPathToMerge(UploadInvoiceFileName);
                if (!string.IsNullOrWhiteSpace(_oldFilePath))
                {
                    // The file is only attached if the download actually left it on disk.
                    if (File.Exists(_oldFilePath))
                    {
                        if (_documentPath == null)
                        {
                            _documentPath = new List<Lookup>();
                        }
                        _documentPath.Add(new Lookup
                        {
                            Description = Path.GetFileNameWithoutExtension(_oldFilePath),
                            Identifier = _oldFilePath
                        });
                    }
                }
            }
            List<Lookup> filesToUpload = new List<Lookup>();
            if (_documentPath != null && _documentPath.Any())
            {
                // The entries are copied into new Lookup objects, so the navigation target does
                // not share instances with _documentPath.
                filesToUpload.AddRange(_documentPath.Select(x => new Lookup() { Identifier = x.Identifier, Description = x.Description }));
            }
            if (isDrop && _draggedFiles != null && _draggedFiles.Any())
            {
                filesToUpload.AddRange(_draggedFiles.Select(x => new Lookup() { Identifier = x.Identifier, Description = x.Description }));
            }
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("Attachments", filesToUpload);
            // ParentId ties the new attachments to this dialog's ID.
            parameters.Add("ParentId", ID);
            parameters.Add("IsDrop", isDrop);
            parameters.Add("IsOpenPreviousSelectedLocation", false);
            parameters.Add("CloudDocExtensions", _cloudEntityExtensionDetails);
            VMService.ModuleNavigationService.Invoicing.NavigateEntityAddNonPoDocument(NavigationContext, parameters);
        }

        /// <summary>
        /// Only runs when there is a file name, an accounting company and a voucher, because the
        /// download request is keyed by company and voucher.
        /// </summary>
        private async Task GetDocumentPathToMerge(string uploadInvoiceFileName)
        {
            if (!string.IsNullOrEmpty(uploadInvoiceFileName) && !string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(InvoiceHeader.InhVoucher))
            {
                AddIsBusy();
                try
                {                    
                    string path = string.Empty;
                    // Saves the file under the user's application-data folder as <old document
                    // id>.pdf, and hides the download from the UI queue.
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument( new DownloadInvoiceDocumentRequest
                    {
                        EttId = _docEttId,
                        CoyId = _accountingCompanyId,
                        InhVoucher = InvoiceHeader.InhVoucher
                    }, new CustomQueueRequest { HideDownloadedDocumentOnUI = true, FilePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), _invoiceOldFileName + ".pdf") },GetCurrentCancellationToken());
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        _oldFilePath = path;
                    }
                    else
                    {
                        _oldFilePath = null;
                    }
                }
                catch (OperationCanceledException) { }
                // On cancellation the catch lets RemoveIsBusy still run.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// With no cash-account line selected, a file-name change opens a preview. With a line
        /// selected, it only refreshes that line's view-document command.
        /// </summary>
        private void OnInvoiceFileNameChanged()
        {
            if (_selecetdVcaLine == null)
            {
                OpenDocumentViewPopup();
            }
            else
            {
                if (_viewCashAccountDocumentCommand != null)
                {
                    _viewCashAccountDocumentCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// The preview shows just the current upload file and does not allow adding more files.
        /// </summary>
        private void OpenDocumentViewPopup()
        {
            DocumentPreviewRequest documentPreviewRequest = new DocumentPreviewRequest()
            {
                Files = new List<string>() { UploadInvoiceFileName },
                CanAddNewFiles = false
            };
            VMService.ModuleNavigationService.Common.NavigateToDocumentPreviewView(NavigationContext, documentPreviewRequest);
        }
        #endregion

        /// <summary>
        /// Returns false while IsBusy is set, so the dialog cannot close during a load or download.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        #endregion
    }
}

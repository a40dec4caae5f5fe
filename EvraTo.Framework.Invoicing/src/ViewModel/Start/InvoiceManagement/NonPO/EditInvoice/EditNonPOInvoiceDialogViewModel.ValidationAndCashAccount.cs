/*
 * Handles the save rules, the validation rules and the vessel cash account (VCA) side of the
 * non-PO invoice edit dialog. It decides when Save is enabled and registers or removes the field
 * validations. It fills the vessel or accounting company lookup and the supplier lookup from the
 * loaded invoice header. It also pulls the selected VCA line's documents and auto-attaches them,
 * writes the voucher back to that line, and checks for or requests the OBCA document. The methods
 * share `_accountingCompanyId`, `_accountingCompanyDetails`, `_selecetdVcaLine` and
 * `vcaDocuments`, so the company details must be loaded before `VesselCashAccountDetails` can
 * pre-select lookups. Every service call wraps `AddIsBusy`/`RemoveIsBusy` in try/finally, so the
 * busy counter is balanced even when a call is cancelled.
 */
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Invoicing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using System.IO;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    public partial class EditNonPOInvoiceDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// In cash-invoice mode, Save needs at least one detail line, and an empty or null detail
        /// collection disables it. Otherwise it follows the navigation context's dirty flag, and
        /// with no context Save stays disabled.
        /// </summary>
        private bool CanSave()
        {
            if (IsGenerateCashInvoice)
            {
                return InvoiceHeader?.InvoiceDetails != null && InvoiceHeader.InvoiceDetails.Any();
            }
            else if (NavigationContext != null)
            {
                return NavigationContext.IsDirty;
            }

            return false;
        }

        /// <summary>
        /// Each rule is registered only when its control is present, so a dialog without a supplier
        /// lookup never reports a missing supplier. The vessel rule and the parent rule are
        /// mutually exclusive through `IsMultiInvoiceNonPo`. The vessel, parent, accounting company
        /// and supplier rules return an empty string when valid, while the document and department
        /// rules return null.
        /// </summary>
        private void AddValidationRules()
        {
            if (IsInvoiceDocumentMandatory)
            {
                AddPropertyValidation(() => UploadInvoiceFileName, () =>
                {
                    return string.IsNullOrWhiteSpace(UploadInvoiceFileName) ? "Document is missing." : null;
                });

            }

            if (!IsMultiInvoiceNonPo && VesselLookupControl != null)
            {
                AddPropertyValidation(() => SelectedVessel, () =>
                {
                    return SelectedVessel == null ? "Accounting company is missing." : "";
                });
            }

            if (IsMultiInvoiceNonPo && ParentVesselLookup != null)
            {
                AddPropertyValidation(() => SelectedParent, () =>
                {
                    return SelectedParent == null ? "Accounting company is missing." : "";
                });
            }

            if (AccountingCompanyLookup != null)
            {
                AddPropertyValidation(() => SelectedAccountingCompany, () =>
                {
                    return SelectedAccountingCompany == null ? "Accounting company is missing." : "";
                });
            }

            if (SupplierLookup != null)
            {
                AddPropertyValidation(() => SupplierLookupSelectedItem, () =>
                {
                    return SupplierLookupSelectedItem == null ? "Supplier is missing." : "";
                });
            }

            // The department becomes mandatory only for invoices not created outside invoice
            // approval, and only when a header is loaded.
            if (InvoiceHeader != null && !InvoiceHeader.IsInvoiceCreatedOutsideInvoiceApproval)
            {
                AddPropertyValidation(() => SelectedDepartment, () =>
                {
                    return SelectedDepartment == null ? "Department is missing." : null;
                });
            }

            // Clears `_addValidationRules` once the rules above are registered.
            _addValidationRules = false;
        }

        /// <summary>
        /// Removes all six possible rules whatever `AddValidationRules` actually registered, so it
        /// can be called whichever branches ran.
        /// </summary>
        private void ClearValidationRules()
        {
            RemovePropertyValidation(() => UploadInvoiceFileName);
            RemovePropertyValidation(() => SelectedVessel);
            RemovePropertyValidation(() => SelectedAccountingCompany);
            RemovePropertyValidation(() => SupplierLookupSelectedItem);
            RemovePropertyValidation(() => SelectedDepartment);
            RemovePropertyValidation(() => SelectedParent);
        }

        /// <summary>
        /// Each command is refreshed only if it has been created, so this can be called before the
        /// commands exist without a null reference.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }

            if (_displayBankDetailCommand != null)
            {
                _displayBankDetailCommand.RaiseCanExecuteChanged();
            }

            if (InvoiceHeader != null && InvoiceHeader.InvoiceDetails != null)
            {
                // Also refreshes the custom properties of the detail lines, so bindings on the
                // lines are re-evaluated along with the commands.
                InvoiceHeader.InvoiceDetails.RaiseCustomProperties();
            }

            _downloadVCADocumentCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Guards `ShowBankDetail`: it needs a selected supplier whose entity carries a company id,
        /// because that id is the navigation argument.
        /// </summary>
        public bool CanShowBankDetail()
        {
            return SupplierLookupSelectedItem != null
                    && SupplierLookupSelectedItem.Entity != null
                    && SupplierLookupSelectedItem.Entity.CompanyId != null;
        }

        public void ShowBankDetail()
        {
            // Opens the bank detail view for the supplier's company id and name, under the current
            // navigation context.
            VMService.ModuleNavigationService.Common.NavigateBankDetailView(NavigationContext, SupplierLookupSelectedItem.Entity.CompanyId, SupplierLookupSelectedItem.Entity.CompanyName);
        }

        /// <summary>
        /// Clears the uploaded file name. If the document list has entries, it replaces them with
        /// the previous file, but only when that file still exists on disk. For example, an old
        /// path ending in "scan.pdf" is listed as "scan", with the full path as identifier. If the
        /// old file is gone, the list is left empty.
        /// </summary>
        private void RejectDocumentAction()
        {
            UploadInvoiceFileName = string.Empty;

            if (_documentPath != null && _documentPath.Any())
            {
                _documentPath.Clear();

                if (!string.IsNullOrWhiteSpace(_oldFilePath) && File.Exists(_oldFilePath))
                {
                    _documentPath.Add(new Lookup
                    {
                        Description = Path.GetFileNameWithoutExtension(_oldFilePath),
                        Identifier = _oldFilePath
                    });
                }
            }
        }

        /// <summary>
        /// Awaits the accounting line detail first and returns early when no header is loaded. With
        /// an accounting company id, it pre-selects the vessel lookup when the company has vessel
        /// management entries, and otherwise the accounting company lookup. It then rebuilds the
        /// supplier selection from the header and applies the copy-to-credit-note reset.
        /// </summary>
        public async System.Threading.Tasks.Task VesselCashAccountDetails()
        {
            CancellationToken token = GetCurrentCancellationToken();
            await GetAccountingLineDetailBySelectedLine(token);

            string matchingInvoiceId = null;

            if (InvoiceHeader != null)
            {
            }
            else return;

            if (_accountingCompanyId != null)
            {
                if (_accountingCompanyDetails != null
                    && _accountingCompanyDetails.VesselManagementDetail.Any() && InvoiceHeader != null)
                {
                    // Prefers the management entry whose aux code equals the header's vessel and
                    // falls back to the first entry. For example, a header vessel matching no
                    // entry selects entry 0.
                    var vesManagement = _accountingCompanyDetails.VesselManagementDetail.Where(x => x.WelnerenAuxcode == InvoiceHeader.InhVessel).FirstOrDefault();
                    if (vesManagement == null)
                    {
                        vesManagement = _accountingCompanyDetails.VesselManagementDetail.FirstOrDefault();
                    }

                    string vesName = vesManagement.WelnerenVesselName;

                    if (VesselLookupControl != null)
                    {
                        // Builds a fresh scroll item instead of searching the lookup, so the
                        // control shows the chosen vessel at once.
                        VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>
                        {
                            Entity = new VesselLookupWrapper(new ManagementVesselDetail
                            {
                                AccountingCompanyId = _accountingCompanyId,
                                VesselId = vesManagement.VesId,
                                VesselName = vesName
                            })
                        };
                    }
                }
                else if (_accountingCompanyDetails != null)
                {
                    if (AccountingCompanyLookup != null)
                    {
                        // Reached only when the company details have no vessel management entries,
                        // so the company itself is selected instead of a vessel.
                        AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel
                        {
                            Entity = new AccountingCompanyPreview
                            {
                                AccountingCompanyId = _accountingCompanyId,
                                AccountingCompanyName = _accountingCompanyDetails.CoyName
                            }
                        };
                    }
                }

                if (InvoiceHeader != null)
                {
                    AccountsPayableInvoice matchingInvoice = null;
                    if (!string.IsNullOrEmpty(matchingInvoiceId))
                    {
                        AddIsBusy();
                        try
                        {
                            matchingInvoice = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceHeaderByInvoiceId(matchingInvoiceId, token);
                        }
                        catch (OperationCanceledException) { }
                        finally { RemoveIsBusy(); }
                    }

                    // Scopes later invoice lookups to the header's supplier and accounting
                    // company, and remembers the current currency.
                    _invoiceLookupRequest.SupplierId = InvoiceHeader.CmpId;
                    _invoiceLookupRequest.AccountingCompanyId = InvoiceHeader.CoyId;
                    _existingCurrency = InvoiceHeader.CurId;

                    // Creates the supplier item straight from the header's company id, name and
                    // credit days, so no supplier search is needed.
                    CompanySearchResponse selectedSupplier = new CompanySearchResponse();

                    selectedSupplier.CompanyId = InvoiceHeader.CmpId;
                    selectedSupplier.CompanyName = InvoiceHeader.Company.CmpName;
                    selectedSupplier.CreditDays = InvoiceHeader.CreditDays;

                    if (SupplierLookup != null)
                    {
                        SupplierLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(selectedSupplier);
                        // Writes the backing field rather than the property, so the
                        // `SupplierLookupSelectedItem` setter is not run here.
                        _supplierLookupSelectedItem = this.SupplierLookup.SelectedItem;
                    }

                    if (matchingInvoice != null)
                    {
                    }

                    // Copying to a credit note clears the document id, file name, supplier invoice
                    // number and voucher, and flags the invoice as a credit note. Missing credit
                    // days fall back to the header's default.
                    if (_isCopyToCreditNote)
                    {
                        this.InvoiceHeader.InhIndid = null;
                        UploadInvoiceFileName = null;
                        InvoiceHeader.InhSupInv = null;
                        IsCreditNote = true;
                        InvoiceHeader.InhVoucher = string.Empty;

                        if (!InvoiceHeader.CreditDays.HasValue)
                        {
                            InvoiceHeader.CreditDays = InvoiceHeader.DefaultCreditDays;
                        }
                    }

                    // Read after the credit-note reset, so in that case the stored old document id
                    // is null.
                    _invoiceOldFileName = this.InvoiceHeader.Entity.InhIndid;

                    // Notifies the view of the upload file name explicitly so the document field
                    // reflects the header's current state.
                    this.RaisePropertyChanged(() => this.UploadInvoiceFileName);

                }
            }
        }

        /// <summary>
        /// Releases the current token and creates a new one, which cancels any earlier pending
        /// request. If the call is cancelled, `_accountingCompanyDetails` keeps its previous value.
        /// </summary>
        public async Task GetAccountingCompnayDetailByCoyId()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                _accountingCompanyDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(this._accountingCompanyId, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Fetches the document list for the selected VCA line's account header. When nothing comes
        /// back, `vcaDocuments` keeps its previous contents, and the auto-attach step below still
        /// runs on them.
        /// </summary>
        public async Task GetVcaLineDocuments()
        {
            List<DocumentSearchResponse> documentSearchResponses = null;
            AddIsBusy();
            try
            {
                documentSearchResponses = await VMService.DataService.SSFinanceAPI.GetVesselCashAccountDocument(_selecetdVcaLine.AccountHeaderId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            if (documentSearchResponses != null && documentSearchResponses.Any())
            {
                // Maps each result to a Lookup whose identifier is the cloud document id, which
                // the auto-attach step downloads.
                vcaDocuments = documentSearchResponses.Select(x => new Lookup
                {
                    Description = x.DocumentDescription,
                    Identifier = x.CloudDocumentIdentifier
                }).ToList();
            }
            await AutoAttachVcaLineDocToInv();
        }

        /// <summary>
        /// Downloads each VCA document one after another with the current token. The downloaded
        /// value becomes the identifier, and its file name becomes the description. The documents
        /// are merged only after every download finishes, so a cancellation mid-loop merges none of
        /// them.
        /// </summary>
        private async System.Threading.Tasks.Task AutoAttachVcaLineDocToInv()
        {
            List<Lookup> documents = new List<Lookup>();
            AddIsBusy();
            try
            {
                if (vcaDocuments != null && vcaDocuments.Any())
                {
                    CancellationToken token = GetCurrentCancellationToken();
                    foreach (var item in vcaDocuments)
                    {
                        var document = await VMService.DataService.DocumentService.GetCloudEntityDocument(new CloudDocumentDownloadRequest { Identifier = item.Identifier }, new ProgressIndicator(), token);
                        var doucment = new Lookup()
                        {
                            Identifier = document,
                            Description = Path.GetFileName(document)
                        };
                        documents.Add(doucment);
                    }

                    MergeDocument(documents);
                }
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }

        /// <summary>
        /// Stores the voucher on the selected VCA line's account header. An empty voucher does
        /// nothing. It uses a default token, so the view model's cancellation does not reach this
        /// call. Only `OperationCanceledException` is caught here, and other exceptions propagate
        /// to the caller.
        /// </summary>
        private async System.Threading.Tasks.Task SaveVoucherToVcaLine(string voucher)
        {
            if (!string.IsNullOrEmpty(voucher))
            {
                AddIsBusy();
                CancellationToken cancellationToken = default(CancellationToken);
                try
                {
                    await VMService.DataService.SSFinanceAPI.UpdateCrewAccountHeaderVocuher(new UpdateCrwAccHdrRequest
                    {
                        OahId = _selecetdVcaLine.AccountHeaderId,
                        VoucherNumber = voucher
                    }, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    VMService.DialogService.Alert("Failed to upload the invoice document.");
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Viewing the cash account document is enabled only when an invoice file name is set.
        /// </summary>
        private bool CanViewCashAccountDocument()
        {
            return !string.IsNullOrWhiteSpace(UploadInvoiceFileName);
        }

        /// <summary>
        /// One flag drives the toolbar, the project code, the invoice amount and the description
        /// together. Note that the project code is hidden rather than made read-only.
        /// </summary>
        private void SetDefaultProperties(bool isReadOnly)
        {
            IsToolBarDisable = isReadOnly;
            IsProjectCodeHidden = isReadOnly;
            IsInvAmtReadOnly = isReadOnly;
            IsDescReadOnly = isReadOnly;
        }

        /// <summary>
        /// Opens the vessel cash account view for the selected vessel, the header currency and the
        /// VCA line's account type. The transaction month is built as "01/" + month + "/" + year
        /// and parsed with the current culture, giving the first day of the line's month.
        /// </summary>
        private void ViewVCA()
        {
            if (InvoiceHeader != null
                && !string.IsNullOrWhiteSpace(SelectedVessel.Entity.VesselId)
                && !string.IsNullOrWhiteSpace(InvoiceHeader.CurId)
                && _selecetdVcaLine != null
                )
            {
                Dictionary<string, object> parameter = new Dictionary<string, object>()
                {
                    { "VesselId", SelectedVessel.Entity.VesselId },
                    { "CurrencyId", InvoiceHeader.CurId },
                    {"IsNavigationFromOverviewScreen",true},
                    { "TransactionMonth",DateTime.Parse("01/"+_selecetdVcaLine.MonthDesc+"/"+_selecetdVcaLine.YearDesc)},
                    { "AccountType",_selecetdVcaLine?.AccountType}
                };
                VMService.ModuleNavigationService.OnboardCrewing.NavigateVesselCashAccountView(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Deduplicates the company ids before the call. Null or empty input, or any exception,
        /// yields an empty list, so callers never receive null.
        /// </summary>
        private async Task<List<AccCompanyApplicableRateRes>> IsAccountingCompanyRateApplicable(List<string> coyIds, CancellationToken cancellationToken)
        {
            List<AccCompanyApplicableRateRes> result = null;
            try
            {
                if (coyIds != null && coyIds.Any())
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI.IsAccountingCompanyRateApplicable(coyIds.Distinct().ToList(), cancellationToken);
                }
            }
            catch (Exception)
            {
            }
            return result ?? new List<AccCompanyApplicableRateRes>();
        }

        /// <summary>
        /// The OBCA download is offered only when a document was found and the invoice source type
        /// is port disbursements.
        /// </summary>
        private bool CanDownloadVCADocument()
        {
            return _isObcaDocumentAvailable && InvoiceHeader != null && InvoiceHeader.AstId == EnumsHelper.GetKeyValue(AccountsSourceType.PortDisbursements);
        }

        /// <summary>
        /// Needs a VCA line with an account header id and uses a fresh token, cancelling earlier
        /// requests. A non-empty request id counts as success. A cancelled call leaves the id
        /// empty, so the error message is shown.
        /// </summary>
        private async void DownloadVCADocument()
        {
            if (_selecetdVcaLine != null && !string.IsNullOrWhiteSpace(_selecetdVcaLine.AccountHeaderId))
            {
                string requestId = string.Empty;

                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    requestId = await VMService.DataService.AccountsServiceCoreAPI.DownloadCashAccountDocByVoucherAndCoy(new CashAccountHeaderReq
                    {
                        OahId = _selecetdVcaLine.AccountHeaderId
                    }, cancelToken);

                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }

                if (!String.IsNullOrWhiteSpace(requestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Confirmation, "Download request sent successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The request could not be completed. Please try again.");
                }
            }
        }

        /// <summary>
        /// Sends a single-item request for the given account header with a default token. It
        /// returns true when at least one document comes back and false on cancellation or an empty
        /// result.
        /// </summary>
        private async Task<bool> IsOBCADocumentAvailable(string oahId)
        {

            CancellationToken token = default(CancellationToken);
            List<CashAccountHeaderDocumentRes> cashAccountHeaderRes = null;
            List<CashAccountHeaderReq> request = new List<CashAccountHeaderReq>()
            {
                new CashAccountHeaderReq {
                    OahId = oahId
                }
            };

            AddIsBusy();
            try
            {
                cashAccountHeaderRes = await VMService.DataService.AccountsServiceCoreAPI.GetCashAccountDocByVoucherAndCoy(request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            return cashAccountHeaderRes != null && cashAccountHeaderRes.Any();
        }
    }
}

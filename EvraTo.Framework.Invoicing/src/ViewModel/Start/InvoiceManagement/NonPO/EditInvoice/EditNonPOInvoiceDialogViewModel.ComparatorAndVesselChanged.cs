/*
 * Turns a non-PO invoice entry into a PO invoice or credit note in the comparator, and handles
 * vessel, parent, project and dialog-close events for the edit dialog. A save first checks the
 * header, asks the user to confirm, then in order looks up the uploaded document path, checks for
 * a duplicate, deletes the existing invoice details and calls the comparator or credit-note
 * endpoint. Once that succeeds, it uploads the document, broadcasts an entity-changed message to
 * the parent context and closes. Each service helper releases the shared cancellation token and
 * creates a new one, and wraps its call in the AddIsBusy/RemoveIsBusy busy counter. Choosing a
 * vessel checks how long ago its management ended, sets the lookup's accounting company, builds a
 * project lookup, picks a department and loads the accounting company into InvoiceHeader.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Invoicing.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Document;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using System.Dynamic;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts.Custom;
using System.Reflection;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using System.Security.Cryptography;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.Finance;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    public partial class EditNonPOInvoiceDialogViewModel : BaseNavigationViewModel
    {

        #region Private Methods
        /// <summary>
        /// IsFreightOrder only decides whether the header total is sent as the freight amount or as
        /// the goods amount. The other amount is sent as zero.
        /// </summary>
        private void CreatePOInvoiceInComparator(bool IsFreightOrder)
        {
            // Fields are checked in a fixed order: supplier reference, currency, supplier,
            // supplier date. Only the first missing one is reported, and nothing is saved.
            if (string.IsNullOrEmpty(this.InvoiceHeader.InhSupInv))
            {
                VMService.DialogService.Alert("Supplier reference number is missing.");
            }
            else if (string.IsNullOrEmpty(this.InvoiceHeader.CurId))
            {
                VMService.DialogService.Alert("Invoice currency is missing.");
            }
            else if (string.IsNullOrEmpty(this.InvoiceHeader.CmpId))
            {
                VMService.DialogService.Alert("Supplier is missing.");
            }
            else if (!this.InvoiceHeader.InhDateSupInv.HasValue)
            {
                VMService.DialogService.Alert("Supplier date is missing.");
            }
            else
            {
                // All saving happens inside the async Closed callback of the confirmation dialog.
                // This method returns as soon as the dialog is shown, before any service call
                // runs.
                var paramter = new DialogParameters
                {

                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Content=string.Format("{0} entry will be saved in comparator as PO invoice.\n Do you want to continue?",(IsCreditNote? "Credit note" :"Invoice")),
                    Closed = async response =>
                    {
                        // A null response (dialog dismissed) is treated like "No" and falls
                        // through to the branch that clears OrderNumber.
                        if (response.HasValue && response.Value)
                        {
                            // Both flags start false, so any failed step ends at the generic
                            // failure alert further down.
                            var isInvoiceDeletedSuccessfully = false;
                            var isInvoiceExistInComparator = false;
                            //get uploaded document path
                            if (!string.IsNullOrEmpty(InvoiceHeader.InhIndid))
                            {
                                // The path is written to the backing field, so no property-changed
                                // notification is raised here. It is fetched only when the header
                                // has a document id.
                                this._uploadInvoiceFileName = await GetDocumentPath(this.InvoiceHeader.InhIndid);
                            }
                            isInvoiceExistInComparator = await CheckIfInvoiceExistInComaparatorOrInvHeader(this.InvoiceHeader.CoyId, this.InvoiceHeader.InhSupInv);
                            if (isInvoiceExistInComparator)
                            {
                                // Because the delete step is skipped, isInvoiceDeletedSuccessfully
                                // stays false and the generic failure alert below is shown after
                                // this one.
                                VMService.DialogService.Alert(string.Format(" Cannot create {0}. {0} already exists.", (IsCreditNote ? "Credit note" : "Invoice")));
                            }
                            else
                            {
                                // The existing invoice details for the header voucher are removed
                                // before the comparator save. Only a true result lets the save go
                                // ahead.
                                isInvoiceDeletedSuccessfully = await DeleteInvoiceDetails(this.InvoiceHeader.CoyId, this.InvoiceHeader.InhVoucher);
                            }

                            if (isInvoiceDeletedSuccessfully)
                            {
                                // The helpers above each replaced the shared token, so it is
                                // released again before this save takes its own.
                                this.ReleaseCurrentCancelationToken();
                                var token = this.GetCurrentCancellationToken();

                                EvraTo.DataServices.Shared.Contracts.Accounts.SaveInvoiceRequest invoiceRequest = new EvraTo.DataServices.Shared.Contracts.Accounts.SaveInvoiceRequest();

                                invoiceRequest.AccountingCompanyId = this.InvoiceHeader.CoyId;
                                invoiceRequest.OrderNumber = this.OrderNumber;
                                invoiceRequest.SupplierReferenceNumber = this.InvoiceHeader.InhSupInv;
                                invoiceRequest.CurrencyId = this.InvoiceHeader.CurId;
                                // The supplier name and id come from the lookup selection rather
                                // than the header, so a supplier must be selected in the lookup at
                                // this point.
                                invoiceRequest.SupplierName = this.SupplierLookupSelectedItem.Entity.CompanyName;
                                invoiceRequest.SupplierId = this.SupplierLookupSelectedItem.Entity.CompanyId;
                                // The date comes from the entity's InhDateSupInv; the validation
                                // above required the header's supplier date to be set.
                                invoiceRequest.InvoiceDate = InvoiceHeader.Entity.InhDateSupInv.Value;
                                // The sign follows the document type. For example, a credit note
                                // with a total of 250 on a freight order sends FreightAmount -250
                                // and GoodsAmount 0. InhTotalCurr must have a value, or .Value
                                // throws.
                                if (IsFreightOrder)
                                {
                                    invoiceRequest.FreightAmount = IsCreditNote ? (-1) * InvoiceHeader.InhTotalCurr.Value : InvoiceHeader.InhTotalCurr.Value;
                                    invoiceRequest.GoodsAmount = 0;
                                }
                                else
                                {
                                    invoiceRequest.GoodsAmount = IsCreditNote ? (-1) * InvoiceHeader.InhTotalCurr.Value : InvoiceHeader.InhTotalCurr.Value;
                                    invoiceRequest.FreightAmount = 0;
                                }
                                // Marks the record as a manual on-site entry for the comparator
                                // service.
                                invoiceRequest.Source = ComparatorSource.OnSiteManualEntry;
                                EvraTo.DataServices.Shared.Contracts.Accounts.SaveInvoiceResponse invoiceResponse = null;
                                // Busy is raised before the rate lookup and lowered in the finally
                                // block after the save call.
                                AddIsBusy();

                                var accCompRateApplicable = await this.IsAccountingCompanyRateApplicable(
                                                                    coyIds: new List<string>() { invoiceRequest.AccountingCompanyId },
                                                                    cancellationToken: this.GetCurrentCancellationToken()
                                                                );

                                // The flag is true only if the returned list has an entry for this
                                // exact company with IsAccCompanyRateApplicable true. A null or
                                // empty result gives false.
                                var isAccRateApplicable = accCompRateApplicable != null && accCompRateApplicable.Any(x => x.IsAccCompanyRateApplicable == true && x.CoyId == invoiceRequest.AccountingCompanyId);

                                invoiceRequest.IsApplicableForAccCompanyRate = isAccRateApplicable;

                                try
                                {
                                    // Invoices and credit notes go to separate endpoints. Both
                                    // take the same request and return a SaveInvoiceResponse.
                                    if (!IsCreditNote)
                                    {
                                        invoiceResponse = await VMService.DataService
                                              .AccountsServiceCoreAPI.SaveComparatorInvoice(invoiceRequest, token);
                                    }
                                    else
                                    {
                                        invoiceResponse = await VMService.DataService
                                              .AccountsServiceCoreAPI.SaveCreditNote(invoiceRequest, token);
                                    }


                                }
                                catch (OperationCanceledException)
                                {
                                }
                                finally
                                {
                                    RemoveIsBusy();
                                }


                                // A cancelled save is swallowed above, leaving invoiceResponse
                                // null, so cancellation ends in the failure alert rather than the
                                // success path.
                                if (invoiceResponse != null)
                                {
                                    //save the uploaded file to vgroupdocument
                                    if (!string.IsNullOrEmpty(invoiceResponse.InvoiceDocumentIdentifier))
                                    {
                                        // The uploaded file is linked to the new voucher only when
                                        // the service returned a document identifier.
                                        UploadDocument(invoiceResponse.InvoiceDocumentIdentifier, this.InvoiceHeader.CoyId, invoiceResponse.VoucherNumber);

                                    }
                                    // When the record landed in the invoice header, the message
                                    // also shows the new voucher number. Otherwise it only says
                                    // the entry was saved in the comparator. In both formats the
                                    // last argument is the "Invoice" or "Credit note" label.
                                    VMService.DialogService.Alert(invoiceResponse.IsCreatedInInvoiceHeader
                                          ? string.Format("{2} '{0}' created successfully.\n{2} Voucher number : {1}\nSaved in Invoice Header.",
                                                          invoiceRequest
                                                           .SupplierReferenceNumber,
                                                          invoiceResponse.VoucherNumber, (IsCreditNote ? "Credit note" : "Invoice"))
                                          : string.Format("{1} '{0}' created successfully.\n{1} saved in comparator.",
                                                          invoiceRequest.SupplierReferenceNumber, (IsCreditNote ? "Credit note" : "Invoice")));

                                    // Sends a change message built from an empty
                                    // InvoiceForApproval, keyed by the parent navigation context
                                    // ID, to the listeners registered for that parent context.
                                    Messenger.Default.Send(
                                                new EvraTo.Framework.Common.Messaging.EntityChangedMessage<
                                                        EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.NonPOInvoiceForApprovalViewModel>(
                                                    new NonPOInvoiceForApprovalViewModel(new InvoiceForApproval(),
                                                                                this.NavigationContext.ParentNavigationContext,
                                                                                null, null, this.IsForEntityAccountingCompany),
                                                    ChangeTypes.Edited,(this.NavigationContext != null) ? this.NavigationContext.ParentNavigationContext.ID : string.Empty));

                                    this.CloseAfterSave();
                                }
                                else
                                {
                                    VMService.DialogService.Alert("Failed to create an invoice in comparator.");
                                }
                            }
                            else
                            {
                                VMService.DialogService.Alert("Failed to create an invoice in comparator.");
                            }


                        }
                        else
                        {
                            // Declining clears OrderNumber, so the next attempt does not reuse the
                            // order number from this one.
                            this.OrderNumber = null;
                        }
                    }
                };
                VMService.DialogService.Confirm(paramter);
            }
        }

        /// <summary>
        /// Downloads the invoice document for the header voucher and returns its path. documentId
        /// only decides whether the call is made; the request itself uses _accountingCompanyId and
        /// InhVoucher. Returns null when the id is empty or the call is cancelled.
        /// </summary>
        private async Task<string> GetDocumentPath(string documentId)
        {
            // Releasing then creating the token gives this call its own token, replacing the one
            // held by the previous call.
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            string path = null;
            AddIsBusy();
            try
            {
                // The download is requested with HideDownloadedDocumentOnUI set, so the file is
                // fetched for its path without being shown to the user.
                var customQueueRequest = new CustomQueueRequest
                {
                    HideDownloadedDocumentOnUI = true
                };
                if (!string.IsNullOrEmpty(documentId))
                {
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(
                     new DownloadInvoiceDocumentRequest
                     {
                         CoyId = _accountingCompanyId,
                         InhVoucher = this.InvoiceHeader.InhVoucher,

                     }, customQueueRequest, token);

                    return path;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // Reached on an empty id or after cancellation, in which case path is still null.
            return path;
        }

        /// <summary>
        /// Returns true when a matching invoice or credit note already exists for the order. It
        /// returns false when either argument is empty or the call is cancelled. The arguments only
        /// decide whether the lookup runs; the request is built from _accountingCompanyId,
        /// OrderNumber and the header fields.
        /// </summary>
        private async Task<bool> CheckIfInvoiceExistInComaparatorOrInvHeader(string coyId, string inhSupInv)
        {
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            var result = false;
            if (!string.IsNullOrEmpty(coyId) && !string.IsNullOrEmpty(inhSupInv))
            {
                try
                {
                    // Credit notes and invoices are checked against separate endpoints, with
                    // identical requests. InvoiceComparatorId is sent empty.
                    if (IsCreditNote)
                    {
                        result = await VMService.DataService.AccountsServiceCoreAPI
                        .CheckCreditNoteExistsForPO(new DuplicateInvoiceSearchRequest
                        {
                            AccountingCompanyId = _accountingCompanyId,
                            OrderNumber = this.OrderNumber,
                            ReferenceNumber = this.InvoiceHeader.InhSupInv,
                            SupplierId = this.InvoiceHeader.CmpId,
                            InvoiceHeaderId = this.InvoiceHeader.InhId,
                            InvoiceComparatorId = ""
                        }, token);
                    }
                    else
                    {
                        result = await VMService.DataService.AccountsServiceCoreAPI
                        .CheckInvoiceExistsForPO(new DuplicateInvoiceSearchRequest
                        {
                            AccountingCompanyId = _accountingCompanyId,
                            OrderNumber = this.OrderNumber,
                            ReferenceNumber = this.InvoiceHeader.InhSupInv,
                            SupplierId = this.InvoiceHeader.CmpId,
                            InvoiceHeaderId = this.InvoiceHeader.InhId,
                            InvoiceComparatorId = ""
                        }, token);
                    }

                }
                catch (OperationCanceledException)
                {
                }
            }
            // Cancellation is caught without rethrowing, so it is reported as "no duplicate".
            return result;
        }

        /// <summary>
        /// Returns the service's result. It returns false without calling the service when either
        /// argument is empty: an invoice header with no voucher number yet never gets past this
        /// step, and the caller shows its failure alert.
        /// </summary>
        private async Task<bool> DeleteInvoiceDetails(string coyId, string voucherNumber)
        {
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            var result = false;
            if (!string.IsNullOrEmpty(coyId) && !string.IsNullOrEmpty(voucherNumber))
            {
                // Busy is raised only when the service call is actually made, and the finally
                // block always lowers it.
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.AccountsServiceCoreAPI
                                     .DeleteInvoiceDetails(new DeleteInvoiceDetailRequest
                                     {
                                         CoyId = coyId,
                                         VoucherNumber = voucherNumber
                                     }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

            }
            return result;
        }

        /// <summary>
        /// Handles a bool message for this dialog. It first notifies the parent context that
        /// invoices changed. A false response then closes the dialog; a true response resets the
        /// form in place for a new entry.
        /// </summary>
        private void CloseDialogView(bool response)
        {
            if (this.NavigationContext != null)
            {
                Messenger.Default.Send(
                                   new EvraTo.Framework.Common.Messaging.EntityChangedMessage<
                                           EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.NonPOInvoiceForApprovalViewModel>(
                                       new NonPOInvoiceForApprovalViewModel(new InvoiceForApproval(),
                                                                   this.NavigationContext.ParentNavigationContext,
                                                                   null, null, this.IsForEntityAccountingCompany),
                                       ChangeTypes.Edited, (this.NavigationContext != null) ? this.NavigationContext.ParentNavigationContext.ID : string.Empty));
            }

            if (!response)
            {
                // Unregistering from messages keyed by this context's ID stops this handler from
                // running again for later messages once the dialog closes.
                Messenger.Default.Unregister<bool>(this, this.NavigationContext.ID,
                                               this.CloseDialogView);
                this.CloseAfterSave();
            }
            else

            {
                // The handler is removed on the reset path too, so each dialog instance handles
                // the message at most once.
                Messenger.Default.Unregister<bool>(this, this.NavigationContext.ID,
                                               this.CloseDialogView);
                // Validation rules are cleared before the invoice is cleaned up and the lookup
                // selections are dropped.
                ClearValidationRules();
                CleanupInvoice();
                if (SupplierLookupSelectedItem != null)
                {
                    // Each lookup selection is cleaned up before its reference is set to null.
                    SupplierLookupSelectedItem.Cleanup(); SupplierLookupSelectedItem = null;
                }
                if (SelectedVessel != null)
                {
                    SelectedVessel.Cleanup(); SelectedVessel = null;
                }
                if (SelectedParent != null)
                {
                    SelectedParent.Cleanup();
                    SelectedParent = null;
                }

                // The file names are cleared through their backing fields, so the change
                // notification is raised by hand. This happens only when a file name was set.
                if (!string.IsNullOrEmpty(UploadInvoiceFileName))
                {
                    this._uploadInvoiceFileName = null;
                    this._invoiceOldFileName = null;
                    this.RaisePropertyChanged(() => this.UploadInvoiceFileName);
                }
                // Refresh re-initialises the view model with the registration title and the flag
                // key, spelled as it stands here.
                this.Refresh(new Dictionary<string, object>
                {

                    {"Title", "Register Vessel Invoice / Credit Note"},
                    {"IsCalledForEntitynvoiceManagement",false}
                });
            }
        }

      
        /// <summary>
        /// Stores the vessel picked in the lookup control.
        /// </summary>
        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.VesselLookupWrapper> selectedVessel)
        {
            this.SelectedVessel = selectedVessel;
        }
        /// <summary>
        /// Stores the parent accounting company picked in the lookup control.
        /// </summary>
        private void ParentVesselLookup_SelectedItemChanged(BaseScrollItem<EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.ParentAccountingCompanyLookupWrapper> selectedItem)
        {
            this.SelectedParent = selectedItem;
        }



        /// <summary>
        /// A selection without an Entity is treated like no selection, so ProjectCode never holds
        /// an empty wrapper.
        /// </summary>
        private void ProjectLookupControl_SelectedItemChanged(EvraTo.Framework.Common.Module.ViewModel.Marine.ProjectLookupSearchResponseViewModel projectCode)
        {
            if (projectCode != null && projectCode.Entity != null)
            {
                this.ProjectCode = projectCode;
            }
            else
            {
                this.ProjectCode = null;
            }
        }

        /// <summary>
        /// A null vessel clears the lookup's company, the project lookup and the header company. A
        /// vessel with an entity runs the management check, then builds the project lookup, picks
        /// the department and loads the accounting company.
        /// </summary>
        private async void VesselChanged(BaseScrollItem<EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.VesselLookupWrapper> selectedVessel)
        {
            if (selectedVessel == null)
            {
                this._invoiceLookupRequest.AccountingCompanyId = null;
                this.ProjectCodeLookupControl = null;
                if (this.InvoiceHeader != null)
                {

                    this.InvoiceHeader.Acccompany = null;
                    this.InvoiceHeader.CoyId = null;
                }
            }
            else
            {

                // A null entity or a missing end date makes the comparison false, so the check
                // runs only for vessels whose management has already ended.
                if (selectedVessel.Entity?.ManagementEndDate < DateTime.Now.Date)
                {
                    // The two lookups run in parallel. Between them they fill _loggedInUser and
                    // _priAccContactUser, which the check below compares.
                    await Task.WhenAll(this.GetCurrentUser(), this.GetVesselResponsibility(selectedVessel.Entity.AccountingCompanyId, selectedVessel.Entity.VesselId));
                    // The vessel's primary accounting contact can keep processing invoices
                    // whatever the end date.
                    if (_loggedInUser != _priAccContactUser)
                    {
                        // _vesselExtensionDays sets the grace period. For example, management
                        // ending 10 days ago with 7 extension days is 3 days past, so the alert is
                        // shown; with 30 extension days, no alert.
                        if (selectedVessel.Entity.ManagementEndDate.Value.AddDays(_vesselExtensionDays) < DateTime.Now.Date)
                        {
                            if (!string.IsNullOrWhiteSpace(_priAccContactUser))
                            {
                                // The contact's details are loaded only when a contact id exists.
                                // They give _priAccContactUserName for the message, which omits
                                // the name when it is empty.
                                await GetUserDetailsAsync(_priAccContactUser);
                            }
                            // The alert is not awaited. The rest of this method still fills in the
                            // header, and the dialog closes when OK is pressed.
                            VMService.DialogService.Alert(new DialogParameters
                            {
                                Content = $"The vessel has left management past {_vesselExtensionDays} days. Please contact VFC{(string.IsNullOrEmpty(_priAccContactUserName) ? "" : " " + _priAccContactUserName)} for invoice processing.",
                                OkButtonContent = "OK",
                                Closed = (response) =>
                                {
                                    this.CloseAfterSave();
                                }

                            });
                        }
                    }
                }
                // A vessel item without an entity clears the company and stops here.
                this._invoiceLookupRequest.AccountingCompanyId = selectedVessel.Entity?.AccountingCompanyId;
                if (selectedVessel.Entity == null)
                {
                    return;
                }

                if (selectedVessel.Entity != null)
                {
                    // A new project lookup is built for each selected vessel, limited to that
                    // vessel's id.
                    this.ProjectCodeLookupControl = new MarineProjectLookupControlViewModel(this.NavigationContext, this.ProjectLookupControl_SelectedItemChanged, selectedVessel.Entity.VesselId);
                }

                // A description of "Crew Mgmt" selects the CREW department, and any other
                // non-empty description selects TECH. An empty description leaves the department
                // unchanged but still raises the property change.
                if (selectedVessel.Entity.Entity != null)
                {
                    if (DepartmentList != null && DepartmentList.Any())
                    {
                        if (selectedVessel.Entity.Entity != null)
                        {
                            if (!string.IsNullOrEmpty(selectedVessel.Entity.Entity.VesselManagementOfficeTypeDescription))
                            {
                                if (selectedVessel.Entity.Entity.VesselManagementOfficeTypeDescription == "Crew Mgmt")
                                {
                                    this._selectedDepartment = DepartmentList.Where(x => x.Identifier == "CREW").FirstOrDefault();

                                }
                                else
                                {
                                    this._selectedDepartment = DepartmentList.Where(x => x.Identifier == "TECH").FirstOrDefault();

                                }
                                if (this._selectedDepartment != null)
                                {
                                    // The backing field is set directly, so the selection handler
                                    // is called explicitly to run its follow-up logic. It is
                                    // skipped when the list has no matching identifier.
                                    OnDepartmentListSelectionChanged(this._selectedDepartment);
                                }
                            }
                            this.RaisePropertyChanged(() => this.SelectedDepartment);
                        }
                    }
                }

                // The company is fetched only when the header has none or holds a different
                // company, so re-selecting a vessel from the same company makes no call.
                if (this.InvoiceHeader.Acccompany == null
                    || (this.InvoiceHeader.Acccompany != null
                        && this.InvoiceHeader.Acccompany.CoyId != selectedVessel.Entity.AccountingCompanyId))
                {
                    this.ReleaseCurrentCancelationToken();
                    var token = this.CreateCurrentCancelationToken();

                    AccCompanyDetail accountingCompany = null;
                    try
                    {
                        accountingCompany =
                            await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(
                                    selectedVessel.Entity.AccountingCompanyId, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    // Nothing is written to the header unless the company came back with at least
                    // one vessel-management row.
                    if (accountingCompany != null &&
                        accountingCompany.VesselManagementDetail.Any())
                    {
                        // An empty ChhId means the company has no chart of accounts mapped, as the
                        // alert says. The vessel and company selections are then cleared.
                        if (!string.IsNullOrWhiteSpace(accountingCompany.ChhId))
                        {
                            // The management row for this vessel is preferred, with the company's
                            // first row used otherwise. Its WelnerenAuxcode becomes the header's
                            // InhVessel.
                            var vesManagement =
                                accountingCompany.VesselManagementDetail.Where(x => x.VesId == selectedVessel.Entity.VesselId).
                                                  FirstOrDefault();
                            if (vesManagement == null)
                            {
                                vesManagement = accountingCompany.VesselManagementDetail.FirstOrDefault();
                            }
                            this.InvoiceHeader.Acccompany = accountingCompany;
                            this.InvoiceHeader.InhVessel = vesManagement.WelnerenAuxcode;
                            this.InvoiceHeader.CoyId = accountingCompany.CoyId;
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Selected accounting company does not have chart of accounts mapped.");
                            this.SelectedVessel = null;
                            this.InvoiceHeader.Acccompany = null;
                            this.InvoiceHeader.CoyId = null;
                        }

                        // This runs once, for the first company load after navigating in with an
                        // accounting company id. The flag is reset and the header is marked with
                        // SetStartMarkDirty.
                        if (this._isNavigatedWithAccountingCompanyId)
                        {
                            this._isNavigatedWithAccountingCompanyId = false;
                            this.InvoiceHeader.SetStartMarkDirty();
                        }
                    }
                }


            }
        }
        #endregion

    }
}

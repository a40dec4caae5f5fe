/*
 * Collects a reason and a reason category for reversing a sales invoice, then either builds and
 * posts a full credit note or opens a copy of the invoice for a partial credit. Refresh reads the
 * selected invoice from a parameter dictionary and loads header attribute definitions, detail
 * attribute definitions and active reason categories in parallel. Validation rules are added only
 * after those loads finish. The command first validates, may ask whether to break a multi-part
 * group, then runs CreateReverse. For a full credit, GetInvoiceDetails clones the invoice, resets
 * its identity and flags, and refreshes auxiliary codes before the save request is posted.
 */
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Resource.Properties;
using GalaSoft.MvvmLight.Command;
namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.SubViewModels
{
    public class ReasonForReverseAndCreditNoteDialogViewModel : BaseNavigationViewModel
    {
        #region Variables declaration
        private bool _isFullCredit;
        private string _reverseReason;
        /// <summary>
        /// Holds only categories whose IsActive is true, wrapped in view models; it is set to null
        /// when the service returns nothing.
        /// </summary>
        private List<InvoiceReasonCategoryResponseViewModel> _reasonCategoryList;
        private InvoiceReasonCategoryResponseViewModel _selectedReason;
        private bool _isPartialReverse;
        /// <summary>
        /// Id of the invoice being reversed, taken from the Refresh parameter; it feeds both the
        /// full-credit clone and the copy-tab navigation.
        /// </summary>
        private string _selectedInvoiceId;
        private string _selectedInvoiceNo;
        private string _selectedVoucherNo;
        private string _selectedCustomer;
        /// <summary>
        /// Attribute definitions for the "InvHeader" table, loaded in Refresh; every
        /// AttributeManager on a header in GetInvoiceDetails is built from this list.
        /// </summary>
        private List<TableAttribute> _attributeDefinitionsForInvoiceHeader;
        /// <summary>
        /// Attribute definitions for the "INVDETAIL" table, used to read and clear flags on each
        /// detail line of the credit note.
        /// </summary>
        private List<TableAttribute> _attributeDefinitionsForInvoiceDetail;
        /// <summary>
        /// True when the invoice belongs to a multi-part group; together with a full reversal, this
        /// triggers the group-break confirmation.
        /// </summary>
        private bool _isMultiPartInvoice;
        /// <summary>
        /// Passed unchanged to the copy-invoice tab when a partial credit is chosen.
        /// </summary>
        private SalesInvoicingAccountingCompanyPreviewViewModel _salesInvoiceCompanyPreview;
        #endregion

        #region Property accessors 

        public bool IsFullCredit
        {
            get => _isFullCredit;
            set
            {
                // MvvmLight's Set returns true only when the value actually changed, so AddIsDirty
                // runs only on a real change.
                if (Set(() => IsFullCredit, ref _isFullCredit, value))
                    AddIsDirty();
            }
        }

        public string ReverseReason
        {
            get => _reverseReason;
            set
            {
                if (Set(() => ReverseReason, ref _reverseReason, value))
                    AddIsDirty();
            }
        }

        public List<InvoiceReasonCategoryResponseViewModel> ReasonCategoryList
        {
            get => _reasonCategoryList;
            // Changing the list does not call AddIsDirty, so loading categories never enables the
            // command on its own.
            set => Set(() => ReasonCategoryList, ref _reasonCategoryList, value);
        }

        public InvoiceReasonCategoryResponseViewModel SelectedReason
        {
            get => _selectedReason;
            set
            {
                if (Set(() => SelectedReason, ref _selectedReason, value))
                    AddIsDirty();
            }
        }

        public bool IsPartialReverse
        {
            get => _isPartialReverse;
            // Set from the Refresh parameter, not by the user, so it calls no AddIsDirty.
            set => Set(() => IsPartialReverse, ref _isPartialReverse, value);
        }

        public string SelectedInvoiceNo
        {
            get => _selectedInvoiceNo;
            set => Set(() => SelectedInvoiceNo, ref _selectedInvoiceNo, value);
        }

        public string SelectedVoucherNo
        {
            get => _selectedVoucherNo;
            set => Set(() => SelectedVoucherNo, ref _selectedVoucherNo, value);
        }
        public string SelectedCustomer
        {
            get => _selectedCustomer;
            set => Set(() => SelectedCustomer, ref _selectedCustomer, value);
        }
        #endregion

        #region Notification command implementations

        RelayCommand _reverseAndCreditNote;
        public RelayCommand ReverseAndCreditNote
        {
            get
            {
                // The command is created lazily on first access; RaiseCommandChanges and Cleanup
                // both allow for it being null.
                return _reverseAndCreditNote
                  ?? (_reverseAndCreditNote = new RelayCommand(
                      CreateReverseAndCreditNote,
                      CanCreateReverseAndCreditNote));
            }
        }
        #endregion

        #region call constructor and pass name and icon
        public ReasonForReverseAndCreditNoteDialogViewModel() : base("Reverse And Create Credit Note", "Reverse and create credit note", new ResourceIcon("SalesInvoicingGeometry"))
        {
            // Design-mode samples go through the IsFullCredit and ReverseReason setters, while the
            // three read-only labels are written to their fields directly.
            if (IsInDesignMode)
            {
                IsFullCredit = true;
                ReverseReason = "Testing for reverse to create credit note";
                _selectedVoucherNo = "Sample Voucher 123";
                _selectedCustomer = "Sample Customer";
                _selectedInvoiceNo = "Invoice No 123";
            }
            // Writing the field and raising the change by hand makes full credit the default
            // without calling AddIsDirty, so the command stays disabled until the user edits
            // something.
            _isFullCredit = true;
            RaisePropertyChanged(() => IsFullCredit);
        }
        #endregion

        #region BaseViewModel implementations
        /// <summary>
        /// Async void, so exceptions other than cancellation are not returned to the caller. With a
        /// null parameter nothing is loaded and no validation rules are added, but base.Refresh
        /// still runs.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // A parameter that is not a Dictionary<string, object> skips the field reads, but
                // the loads below still run.
                var inputParameter = parameter as Dictionary<string, object>;
                if (inputParameter != null)
                {
                    // Every key read here must be present with the cast type; a missing key throws
                    // KeyNotFoundException, and a wrong type throws InvalidCastException.
                    _selectedInvoiceId = (string)inputParameter["SelectedInvoiceId"];
                    SelectedInvoiceNo = (string)inputParameter["SelectedInvoiceNo"];
                    SelectedVoucherNo = (string)inputParameter["SelectedVoucherNo"];
                    SelectedCustomer = (string)inputParameter["SelectedCustomerName"];
                    _isMultiPartInvoice = (bool)inputParameter["IsMultiPartInvoice"];
                    IsPartialReverse = (bool)inputParameter["IsPartialReverse"];
                    // A partial reverse forces IsFullCredit to false through the field. This
                    // avoids AddIsDirty, so the forced value does not count as a user edit.
                    if (IsPartialReverse)
                    {
                        _isFullCredit = !IsPartialReverse;
                        RaisePropertyChanged(() => IsFullCredit);
                    }
                    _salesInvoiceCompanyPreview = (SalesInvoicingAccountingCompanyPreviewViewModel)inputParameter["SalesInvoiceCompanyPreview"];
                }
                var token = CreateCurrentCancelationToken();

                AddIsBusy();
                try
                {
                    // The three loads share one token and run at the same time. AddValidationRules
                    // runs only if all of them complete, so a cancelled load leaves the dialog
                    // without its Reason and Category rules.
                    await Task.WhenAll(GetAttributeValue(token), GetDetailsAttributeValue(token), GetCategory(token));
                    AddValidationRules();
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();

                }
            }

            base.Refresh(parameter);
        }
        private async Task GetCategory(CancellationToken cancelToken)
        {
            // The result is null-checked but not cancellation-guarded here, because the caller's
            // Task.WhenAll catches OperationCanceledException.
            List<InvoiceReasonCategoryResponse> invoiceReasonCategoryResponse = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceReasonCategory(cancelToken);
            if (invoiceReasonCategoryResponse != null)
            {
                //Only Active
                ReasonCategoryList = new List<InvoiceReasonCategoryResponseViewModel>(invoiceReasonCategoryResponse.Where(x => x.IsActive == true).Select(category => new InvoiceReasonCategoryResponseViewModel(category, NavigationContext)).ToArray());
            }
            else
            {
                ReasonCategoryList = null;
            }
        }
        private bool CanCreateReverseAndCreditNote()
        {
            // The command is enabled only after some change has made the navigation context dirty.
            // The default full-credit value and the loaded data do not count.
            return NavigationContext != null && NavigationContext.IsDirty;
        }
        #endregion

        #region Command methods

        private void CreateReverseAndCreditNote()
        {
            // Validate is assumed to apply the rules added in AddValidationRules, so a blank
            // reason or a missing category stops the flow here.
            if (Validate())
            {
                // Built on every run but shown only for a multi-part full reversal. Yes deletes
                // the group's non-issued invoices, and No keeps the group.
                var dialogParameter = new DialogParameters
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group.\n Do you want to break the group & delete all non-issued invoices in the group?",
                    Closed = (returnValue) =>
                    {
                        // Equals is used because the returned value is boxed. Any value other than
                        // true or false, such as a dialog closed without a choice, triggers no
                        // reversal.
                        if (Equals(returnValue, true))
                        {
                            CreateReverse(true);
                        }

                        else if (Equals(returnValue, false))
                        {
                            CreateReverse(false);
                        }
                    }
                };

                // For a partial reverse, the group question is never asked, and
                // isDeleteMultiPartGroup is false.
                if (_isMultiPartInvoice && !IsPartialReverse)
                {
                    VMService.DialogService.Confirm(dialogParameter);
                }
                else
                    CreateReverse(false);
            }
        }

        /// <summary>
        /// Async void that runs after the dialog closes. The full-credit path posts a cloned credit
        /// note here, while the partial path hands the work to the copy-invoice tab.
        /// </summary>
        private async void CreateReverse(bool isDeleteMultiPartGroup)
        {
            if (IsFullCredit)
            {
                var newinvoice = await GetInvoiceDetails(_selectedInvoiceId);
                // A null result covers negative detail amounts, a cancelled or failed load, and
                // missing detail lines. In each case nothing is saved and the dialog stays open.
                if (newinvoice != null)
                {
                    SalesInvoiceSaveRequest saveRequest = new SalesInvoiceSaveRequest();
                    saveRequest.InvoiceTemporaryHeader = newinvoice.InvoiceTemporaryHeader;
                    saveRequest.InvoiceTemporaryDetail = newinvoice.Entity.InvoiceTemporaryDetail;
                    // The group-deletion choice travels to the server as IsMultiPartInvoiceEdited.
                    saveRequest.IsMultiPartInvoiceEdited = isDeleteMultiPartGroup;
                    var token = CreateCurrentCancelationToken();
                    PostingResult saveResult = null;
                    AddIsBusy();
                    try
                    {
                        //POST Sales invoice
                        saveResult = await VMService.DataService.AccountsServiceCoreAPI.SaveSalesInvoice(saveRequest, token);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // If the save is cancelled, saveResult stays null and neither message is
                    // shown. A non-null but empty ValidationErrors list matches neither branch, so
                    // no success message appears and the dirty state is not cleared.
                    if (saveResult != null && saveResult.ValidationErrors != null && saveResult.ValidationErrors.Any())
                        VMService.DialogService.Alert(string.Join("\n", saveResult.ValidationErrors));
                    else if (saveResult != null && saveResult.ValidationErrors == null)
                    {
                        // InvoiceHeaderId of the posted result is shown as the credit invoice id.
                        VMService.DialogService.AlertOnUI(MessageType.Information, string.Format("Invoice reversed successfully with Credit Invoice Id '{0}'.", saveResult.InvoiceHeaderId));
                        ClearIsDirty();
                    }


                    // Sent on every full-credit attempt that reached the save, whatever its
                    // outcome, so the invoice list is reloaded before the dialog closes.
                    Messenger.Default.Send<SalesInvoiceHeaderWrapperViewModel>(null, "Refresh invoice list without changing search parameter");

                    Close();

                }
            }
            else
            {
                // The dialog closes before navigating. SelectedReason is dereferenced here, which
                // is only sound because the Category rule made Validate reject a null selection.
                CloseAfterSave();
                //To Copy the Invoice
                VMService.ModuleNavigationService.SalesInvoicing.NavigateToCopyInvoiceTab(_selectedInvoiceId, _salesInvoiceCompanyPreview, true, ReverseReason, SelectedReason.ReasonCategoryId, isDeleteMultiPartGroup);
            }
        }

        /// <summary>
        /// Loads the original invoice and turns a copy into an unsaved credit note: identity
        /// cleared, note prefixed, flags reset, and auxiliary codes refreshed. Returns null when
        /// the invoice cannot be fully reversed or could not be loaded.
        /// </summary>
        private async Task<SalesInvoiceHeaderDetailViewModel> GetInvoiceDetails(string invoiceId)
        {
            var token = CreateCurrentCancelationToken();
            SalesInvoiceHeaderDetail parentInvoiceResult = null;
            AddIsBusy();
            try
            {
                parentInvoiceResult = await VMService.DataService.AccountsServiceCoreAPI.GetSalesInvoiceHeaderDetail(invoiceId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // One detail line with a negative amount, for example -10, blocks the whole full
            // reversal with a warning.
            if (parentInvoiceResult != null && parentInvoiceResult.InvoiceTemporaryDetail != null && parentInvoiceResult.InvoiceTemporaryDetail.Any(x => x.Amount < 0))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "The invoice contains detail lines with negative amount. \nInvoice cannot be fully reversed!");
            }
            else if (parentInvoiceResult != null && parentInvoiceResult.InvoiceTemporaryDetail != null)
            {
                // This manager works on the original invoice's attribute value.
                // StartNumberingFresh is added before the value is read, so the stored
                // ReversedInvoiceAttribute always includes that flag.
                var attributeManagerParentInvoice = new AttributeManager<TemporaryInvoiceHeaderAttribute>(_attributeDefinitionsForInvoiceHeader, parentInvoiceResult.InvoiceTemporaryHeader.Attribute);
                attributeManagerParentInvoice.AddAttribute(TemporaryInvoiceHeaderAttribute.StartNumberingFresh);

                int originalInvoiceAttribute = (int)attributeManagerParentInvoice.CurrentAttributeValue;
                var newInvoice = new SalesInvoiceHeaderDetailViewModel(parentInvoiceResult, NavigationContext);

                // The cleared id, voucher number and issue date make the save create a new invoice
                // rather than update the original. The invoice date becomes today at midnight with
                // an unspecified kind.
                newInvoice.InvoiceTemporaryHeader.InvoiceId = null;
                newInvoice.InvoiceTemporaryHeader.VoucherNumber = null;
                newInvoice.InvoiceTemporaryHeader.IssueDate = null;
                newInvoice.InvoiceTemporaryHeader.InvoiceDate = DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified);
                // The original InvoiceNumber is read here before it is nulled below, so these two
                // steps must stay in this order. For example, invoice "INV-7" with note "abc"
                // becomes "CREDIT NOTE REVERSING INVOICE INV-7", a dashed line, then "abc".
                var invoiceNote = "CREDIT NOTE REVERSING INVOICE " + (newInvoice.InvoiceTemporaryHeader.InvoiceNumber ?? string.Empty) + "\n --------------------------- \n" + (newInvoice.InvoiceTemporaryHeader.InvoiceNoteNote ?? string.Empty);
                //If after merge, note cross the max length 2000 characters
                if (invoiceNote != null)
                    newInvoice.InvoiceTemporaryHeader.InvoiceNoteNote = invoiceNote.Length > 2000 ? invoiceNote.Substring(0, 2000) : invoiceNote;
                newInvoice.InvoiceTemporaryHeader.InvoiceNumber = null;

                // Links the credit note to the invoice it reverses.
                newInvoice.InvoiceTemporaryHeader.ReversedInvoiceId = invoiceId;
                newInvoice.InvoiceTemporaryHeader.ReversedInvoiceAttribute = originalInvoiceAttribute;
                // Detail lines lose their parent id so they are saved under the new header.
                newInvoice.Entity.InvoiceTemporaryDetail.ForEach(x => x.InvoiceId = null);
                newInvoice.InvoiceTemporaryHeader.InvoiceCreditNoteReason = ReverseReason;
                newInvoice.InvoiceTemporaryHeader.InvoiceCreditNoteReasonCategoryId = SelectedReason != null ? SelectedReason.ReasonCategoryId : null;

                // This second manager works on the new header's value; its result is written back
                // to the header only at the end of the method, after a possible
                // HasMissingMandatoryXtraCodes flag is added.
                var attributeManager = new AttributeManager<TemporaryInvoiceHeaderAttribute>(_attributeDefinitionsForInvoiceHeader, newInvoice.InvoiceTemporaryHeader.Attribute);
                // remove NumberingAssigned flag 
                attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.NumberingAssigned);
                // remove TotalAmountMismatch flag
                attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.TotalAmountMismatch);
                // remove Lost Money Flag
                attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.LostMoney);
                // remove Used For Invoicing
                attributeManager.RemoveAttribute(TemporaryInvoiceHeaderAttribute.UsedForInvoicing);
                // add is credit note attribute
                attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.CreditNote);
                // Both numbering flags are added, so the credit note gets fresh numbering.
                attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.IsIssuedZonOffsetStartNumberingFresh);
                attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute.StartNumberingFresh);

                //Update Applicable Account Auxilaries for Credit
                await GetUpdatedAuxDetails(newInvoice);

                bool isLackAuxCodes = false;
                if (newInvoice?.Entity?.InvoiceTemporaryDetail != null && newInvoice.Entity.InvoiceTemporaryDetail.Any())
                {
                    foreach (var item in newInvoice.Entity.InvoiceTemporaryDetail)
                    {
                        var attributeDetailManager = new AttributeManager<TemporaryInvoiceDetailAttribute>(_attributeDefinitionsForInvoiceDetail, item.Attribute);
                        // The flags are tested before they are removed below. Any one of the three
                        // clears the line's ItemReference.
                        if (attributeDetailManager.AttributeExists(TemporaryInvoiceDetailAttribute.UsedForInvoicing) || attributeDetailManager.AttributeExists(TemporaryInvoiceDetailAttribute.NumberingAssigned) || attributeDetailManager.AttributeExists(TemporaryInvoiceDetailAttribute.LostMoney))
                        {
                            item.ItemReference = null;
                        }
                        attributeDetailManager.RemoveAttribute(TemporaryInvoiceDetailAttribute.UsedForInvoicing);
                        // remove NumberingAssigned flag 
                        attributeDetailManager.RemoveAttribute(TemporaryInvoiceDetailAttribute.NumberingAssigned);
                        // remove Lost Money Flag
                        attributeDetailManager.RemoveAttribute(TemporaryInvoiceDetailAttribute.LostMoney);

                        // Each line's cleaned flag value is written back right away, since the
                        // manager is local to one iteration.
                        item.Attribute = (int)attributeDetailManager.CurrentAttributeValue;

                        if (CheckIsAuxMissing(item))
                        {
                            isLackAuxCodes = true;
                            // The loop goes on past a line with a missing auxiliary code, so
                            // later lines are still stripped of their flags and rewritten.
                            continue;
                        }
                    }
                    // One line with a missing mandatory auxiliary code is enough to flag the whole
                    // header.
                    if (isLackAuxCodes)
                    {
                        attributeManager.AddAttribute(TemporaryInvoiceHeaderAttribute
                            .HasMissingMandatoryXtraCodes);
                    }
                }
                newInvoice.InvoiceTemporaryHeader.Attribute = (int)attributeManager.CurrentAttributeValue;
                return newInvoice;
            }
            return null;
        }

        /// <summary>
        /// For each distinct account on the detail lines, asks which auxiliary codes apply under
        /// the supplier company, then keeps only the applicable codes that are non-empty. Lines
        /// whose account is absent from the response keep their codes and get no
        /// ApplicableAccountAuxiliaries.
        /// </summary>
        public async Task GetUpdatedAuxDetails(SalesInvoiceHeaderDetailViewModel newInvoice)
        {
            if (newInvoice != null && newInvoice.Entity != null && newInvoice.Entity.InvoiceTemporaryDetail != null && newInvoice.Entity.InvoiceTemporaryDetail.Any())
            {
                var coyId = newInvoice.Entity.InvoiceTemporaryHeader != null ? newInvoice.Entity.InvoiceTemporaryHeader.SupplierAccountingCompanyId : null;
                List<string> accountIds = newInvoice.Entity.InvoiceTemporaryDetail.Where(x => !string.IsNullOrWhiteSpace(x.AccountId)).Select(y => y.AccountId).Distinct().ToList();
                // Nothing is requested when no line has an account, or when the header has no
                // company id.
                if (accountIds != null && accountIds.Any() && !string.IsNullOrWhiteSpace(coyId))
                {
                    List<ApplicableAccountAuxiliaries> accountAuxiliariesFlagList = new List<ApplicableAccountAuxiliaries>();
                    // The current token is released and replaced, so this request gets its own
                    // token, not the one used to load the invoice.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    accountAuxiliariesFlagList = await UpdateAuxiliaryForExtistingVoucher(accountIds, coyId, token);
                    if (accountAuxiliariesFlagList != null && accountAuxiliariesFlagList.Any())
                    {
                        accountAuxiliariesFlagList.ToList().ForEach(x =>
                        {
                            var removeData = newInvoice.Entity.InvoiceTemporaryDetail.Where(y => y.AccountId == x.AccountCode).ToList();
                            if (removeData != null && removeData.Any())
                            {
                                removeData.ForEach(z =>
                                {
                                    // Each code survives only if its flag is true and it already
                                    // has a value. For example, with Aux7 true a nationality of
                                    // "GR" stays, but with Aux7 false it becomes null; an empty
                                    // string becomes null in either case.
                                    z.AuxiliaryNationality = x.Aux7 == true && !string.IsNullOrEmpty(z.AuxiliaryNationality) ? z.AuxiliaryNationality : null;
                                    z.AuxiliaryRank = x.Aux8 == true && !string.IsNullOrEmpty(z.AuxiliaryRank) ? z.AuxiliaryRank : null;
                                    z.AuxiliaryShortCode = x.Aux9 == true && !string.IsNullOrEmpty(z.AuxiliaryShortCode) ? z.AuxiliaryShortCode : null;
                                    z.AuxiliarySeasonal = x.Expense == true && !string.IsNullOrEmpty(z.AuxiliarySeasonal) ? z.AuxiliarySeasonal : null;
                                    z.AuxiliaryVesselAux = x.Group == true && !string.IsNullOrEmpty(z.AuxiliaryVesselAux) ? z.AuxiliaryVesselAux : null;
                                    z.AuxiliaryGeneral3 = x.Project == true && !string.IsNullOrEmpty(z.AuxiliaryGeneral3) ? z.AuxiliaryGeneral3 : null;
                                    z.AuxiliaryGeneral2 = x.Employee == true && !string.IsNullOrEmpty(z.AuxiliaryGeneral2) ? z.AuxiliaryGeneral2 : null;
                                    z.AuxiliaryGeneral1 = x.Department == true && !string.IsNullOrEmpty(z.AuxiliaryGeneral1) ? z.AuxiliaryGeneral1 : null;
                                    z.AuxiliaryVessel = x.Vessel == true && !string.IsNullOrEmpty(z.AuxiliaryVessel) ? z.AuxiliaryVessel : null;
                                    z.AuxiliaryHfmc1 = x.Hfmc1 == true && !string.IsNullOrEmpty(z.AuxiliaryHfmc1) ? z.AuxiliaryHfmc1 : null;
                                    z.AuxiliaryHfmc3 = x.Hfmc3 == true && !string.IsNullOrEmpty(z.AuxiliaryHfmc3) ? z.AuxiliaryHfmc3 : null;

                                    // The flag set is kept on the line so CheckIsAuxMissing can
                                    // test it afterwards.
                                    z.ApplicableAccountAuxiliaries = x;
                                });
                            }
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Returns the service's auxiliary flag list for the given accounts. If the call is
        /// cancelled, the initial empty list is returned instead.
        /// </summary>
        private async Task<List<ApplicableAccountAuxiliaries>> UpdateAuxiliaryForExtistingVoucher(List<string> accountList, string coyId, CancellationToken token)
        {
            AuxiliarySearchRequest auxRequest = new AuxiliarySearchRequest();
            auxRequest.MultipleAccountCodes = new List<string>();
            auxRequest.MultipleAccountCodes = accountList;
            auxRequest.AccountingCompanyId = coyId;
            List<ApplicableAccountAuxiliaries> accountAuxiliariesFlagList = new List<ApplicableAccountAuxiliaries>();
            AddIsBusy();
            try
            {
                accountAuxiliariesFlagList = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCodes(auxRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return accountAuxiliariesFlagList;
        }

        /// <summary>
        /// True when any auxiliary flag on the line is true while its paired value is null or
        /// empty. A line with no ApplicableAccountAuxiliaries never counts as missing.
        /// </summary>
        private bool CheckIsAuxMissing(InvoiceDetailTemporaryMain item)
        {
            return item != null && item.ApplicableAccountAuxiliaries != null && (
                        (item.ApplicableAccountAuxiliaries.Aux7 == true && string.IsNullOrEmpty(item.AuxiliaryNationality)) ||
                        (item.ApplicableAccountAuxiliaries.Aux8 == true && string.IsNullOrEmpty(item.AuxiliaryRank)) ||
                        (item.ApplicableAccountAuxiliaries.Aux9 == true && string.IsNullOrEmpty(item.AuxiliaryShortCode)) ||
                        (item.ApplicableAccountAuxiliaries.Expense == true && string.IsNullOrEmpty(item.AuxiliarySeasonal)) ||
                        (item.ApplicableAccountAuxiliaries.Group == true && string.IsNullOrEmpty(item.AuxiliaryVesselAux)) ||
                        (item.ApplicableAccountAuxiliaries.Project == true && string.IsNullOrEmpty(item.AuxiliaryGeneral3)) ||
                        (item.ApplicableAccountAuxiliaries.Employee == true && string.IsNullOrEmpty(item.AuxiliaryGeneral2)) ||
                        (item.ApplicableAccountAuxiliaries.Department == true && string.IsNullOrEmpty(item.AuxiliaryGeneral1)) ||
                        (item.ApplicableAccountAuxiliaries.Vessel == true && string.IsNullOrEmpty(item.AuxiliaryVessel)) ||
                        (item.ApplicableAccountAuxiliaries.Hfmc1 == true && string.IsNullOrEmpty(item.AuxiliaryHfmc1)) ||
                        (item.ApplicableAccountAuxiliaries.Hfmc3 == true && string.IsNullOrEmpty(item.AuxiliaryHfmc3))
                        );
        }

        /// <summary>
        /// The header definitions must be loaded before GetInvoiceDetails builds its
        /// AttributeManagers.
        /// </summary>
        private async Task GetAttributeValue(CancellationToken cancelToken)
        {
            _attributeDefinitionsForInvoiceHeader = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("InvHeader", cancelToken);
        }

        private async Task GetDetailsAttributeValue(CancellationToken cancelToken)
        {
            _attributeDefinitionsForInvoiceDetail = await VMService.DataService.SSSharedAPI.GetTableAttributesByName("INVDETAIL", cancelToken);
        }

        /// <summary>
        /// Adds the two rules that Validate checks: a non-blank reason and a chosen category. Each
        /// rule returns a message when it fails and null when it passes.
        /// </summary>
        private void AddValidationRules()
        {
            string reverseReasonHeaderPropertyName = GetPropertyName(() => ReverseReason);
            ValidationRules.Add(reverseReasonHeaderPropertyName, () =>
            {
                if (string.IsNullOrWhiteSpace(ReverseReason))
                {
                    return "Reason is missing.";
                }
                return null;
            });

            string reasonCategoryPropertyName = GetPropertyName(() => SelectedReason);
            ValidationRules.Add(reasonCategoryPropertyName, () =>
            {
                if (SelectedReason == null)
                {
                    return "Category is missing.";
                }
                return null;
            });
        }
        /// <summary>
        /// Only a command that has already been created is refreshed.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_reverseAndCreditNote != null)
            {
                _reverseAndCreditNote.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Re-evaluates the command, because CanCreateReverseAndCreditNote depends on the dirty
        /// state.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            RaiseCommandChanges();
            base.OnIsDirtyChanged();
        }

        public override bool CanClose()
        {
            // The dialog cannot be closed while any load or save holds it busy.
            return !IsBusy && base.CanClose();
        }
        #endregion

        /// <summary>
        /// Clears the loaded lists and cleans up the selected category before the base cleanup,
        /// dropping the command so it is rebuilt on next access.
        /// </summary>
        public override void Cleanup()
        {
            _reverseAndCreditNote = null;
            if (_attributeDefinitionsForInvoiceHeader != null)
            {
                _attributeDefinitionsForInvoiceHeader.Clear();
                _attributeDefinitionsForInvoiceHeader = null;
            }
            if (_attributeDefinitionsForInvoiceDetail != null)
            {
                _attributeDefinitionsForInvoiceDetail.Clear();
                _attributeDefinitionsForInvoiceDetail = null;
            }
            if (_reasonCategoryList != null)
            {
                _reasonCategoryList.Clear();
                _reasonCategoryList = null;
            }
            if (_selectedReason != null)
            {
                _selectedReason.Cleanup();
                _selectedReason = null;
            }

            base.Cleanup();
        }
    }
}

/*
 * Handles the customer side of a sales invoice header. When the customer lookup selection changes,
 * it checks the pick against the supplier, the client and the AP rules, then copies the customer's
 * identifiers into the header and the line collection. It then loads the customer's company
 * services and, for vessel customers, accounting details, and derives defaults: payment term,
 * currency, routing department and address preamble. The loaded services are kept in
 * _selectedCustomerLookupCompanyDetails, which the currency, routing and additional-info steps
 * read, so the load must finish before those steps run. It also appends basic line items after the
 * current highest line number and recomputes the header total from the lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Interface;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;

#nullable disable

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data;
public partial class SalesInvoiceHeaderWrapperViewModel : InvoiceHeaderTemporaryMainViewModel
{
    /// <summary>
    /// Runs as async void from the lookup's selection change, and every await uses
    /// ConfigureAwait(true) so property updates resume on the captured context. A null item or null
    /// entity takes the else branch, which clears the customer fields.
    /// </summary>
    public async void CustomerLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
    {
        string addressPreamble = null;
        // Stays null on the edit path and for non-vessel customers; ShowLeftManagementAlert
        // fetches it again when it receives null.
        AccountingCompanyDetail additionalDetails = null;
        // Reset first so a rejected or cleared selection does not keep the previous customer's
        // vessel flag.
        _isCustomerCompanyTypeVessel = false;

        if (selectedItem != null && selectedItem.Entity != null)
        {
            // The supplier check only applies while the invoice type is hidden, and it restores
            // the previous customer instead of clearing, unlike the client and AP checks below.
            if (selectedItem.Entity.CompanyId == SupplierCompanyId && !IsInvoiceTypeVisible)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Customer and Supplier cannot be same.");

                if (_oldCustomer != null)
                {
                    CustomerLookup.SelectedItem = _oldCustomer;
                }
                else
                {
                    CustomerLookup.Clear();
                }

                return;
            }
            else if (selectedItem.Entity.CompanyId != null && selectedItem.Entity.CompanyId == ClientCompanyId)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Customer and Client cannot be same.");
                CustomerLookup.Clear();
                return;
            }
            else if (selectedItem.Entity.CompanyId != null && selectedItem.Entity.IsAPValid != true && Indirect)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "For indirect invoice customer must always be AP enabled.");
                CustomerLookup.Clear();
                return;
            }
            else
            {
                CustomerCompanyName = selectedItem.Entity.CompanyName;
                CustomerCompanyId = selectedItem.Entity.CompanyId;
                CustomerAccountingCompanyId = selectedItem.Entity.AccountingCompanyId;
                // The customer counts as a vessel when its assigned types contain the Vessel key;
                // a null CompanyTypeAssigned gives false.
                _isCustomerCompanyTypeVessel = selectedItem.Entity.CompanyTypeAssigned != null && selectedItem.Entity.CompanyTypeAssigned.Contains(EnumsHelper.GetKeyValue(CompanyTypeEnum.Vessel));
                // Passes both customer and client identities to the existing lines so their
                // per-line settings follow the new customer.
                if (InvoiceLinesCollection != null)
                {
                    InvoiceLinesCollection.SetCustomerDetails(CustomerCompanyId, CustomerAccountingCompanyId, ClientAccountingCompanyId, ClientCompanyId, _isCustomerCompanyTypeVessel, _isClientCompanyTypeVessel);
                }

                UpdateCreateAPFlag(selectedItem);
            }

            if (_isDetailsLoaded && IsAdd)
            {
                // Defaulted only on new invoices after details load. For example, CreditDays 30
                // gives 30, and a null CreditDays gives 15.
                PaymentTermValue = selectedItem.Entity.CreditDays.HasValue ? selectedItem.Entity.CreditDays.Value : 15;
            }

            // The previous customer's services are dropped before reloading, so a cancelled load
            // leaves null rather than stale data for the later steps.
            if (_selectedCustomerLookupCompanyDetails != null)
            {
                _selectedCustomerLookupCompanyDetails.Clear();
                _selectedCustomerLookupCompanyDetails = null;
            }

            // The edit path loads only the company services; other modes also fetch vessel
            // accounting details and rebuild the preamble.
            if (IsEdit)
            {
                try
                {
                    AddIsBusy();
                    var token = CreateCurrentCancelationToken();
                    // Cancellation is swallowed below, leaving the services null and the busy
                    // count balanced by finally.
                    _selectedCustomerLookupCompanyDetails = await VMService.DataService.ShipsureMaintainerService.GetCompanyServices(selectedItem.Entity.CompanyId, token).ConfigureAwait(true);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            else
            {
                try
                {
                    AddIsBusy();
                    var token = CreateCurrentCancelationToken();
                    await GetCustomerCompanyDetails(selectedItem.Entity.CompanyId, token).ConfigureAwait(true);
                    // Must follow the load on the line above, because this call only queries the
                    // service when the freshly loaded services include the Vessel type.
                    var result = await GetCustomerCompanyAdditionalInfo(selectedItem.Entity.AccountingCompanyId, token).ConfigureAwait(true);
                    additionalDetails = result;
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (additionalDetails != null) addressPreamble = $"The Masters and Owners {additionalDetails.AccountingCompanyName ?? ""} of {selectedItem.Entity.VesselName ?? ""}.";
                // Capped at 96 characters. A 120-character preamble keeps its first 96, while
                // null, whitespace or text of 96 or fewer passes unchanged. A non-vessel customer
                // therefore sets the preamble to null.
                InvoiceAddressPreamblePreamble = !(string.IsNullOrWhiteSpace(addressPreamble) || addressPreamble.Length <= 96) ? addressPreamble.Substring(0, 96) : addressPreamble;
            }

            // USD becomes the default only on a new invoice from an inter-company supplier whose
            // customer has the banking collecting and disbursing service. USD must also be in the
            // currency list, and no lines may exist yet.
            if (_isDetailsLoaded && IsAdd && _isSupplierInterCompany && _selectedCustomerLookupCompanyDetails != null && _selectedCustomerLookupCompanyDetails.Any(x => x.CmtId == EnumsHelper.GetKeyValue(CompanyTypeEnum.BankingCollectingAndDisbursing)) && CurrencyList != null && CurrencyList.Any(x => x.Identifier == "USD") && InvoiceLinesCollection != null && !InvoiceLinesCollection.Any())
            {
                CurrencyId = "USD";
                // The currency change handler is called directly only when SetHeaderCurrency is
                // null.
                if (SetHeaderCurrency == null && !string.IsNullOrWhiteSpace(CurrencyId))
                {
                    OnHeaderCurrencyChanged(CurrencyId);
                }
            }

            // A routing entry for the banking type takes precedence. Otherwise the first entry, in
            // _defInvRoutingForEntity order, whose CustomerType matches any of the customer's
            // services is used. With no match DepartmentId is left unchanged.
            if (_defInvRoutingForEntity != null && _defInvRoutingForEntity.Any() && _selectedCustomerLookupCompanyDetails != null && _selectedCustomerLookupCompanyDetails.Any())
            {
                string _defRouting = null;

                if (_selectedCustomerLookupCompanyDetails.Any(x => x.CmtId == EnumsHelper.GetKeyValue(CompanyTypeEnum.BankingCollectingAndDisbursing)))
                    _defRouting = _defInvRoutingForEntity.Where(x => x.CustomerType == EnumsHelper.GetKeyValue(CompanyTypeEnum.BankingCollectingAndDisbursing)).Select(x => x.DefaultRouting).FirstOrDefault();
                else if (_selectedCustomerLookupCompanyDetails.Any(x => _defInvRoutingForEntity.Any(y => y.CustomerType == x.CmtId)))
                    _defRouting = _defInvRoutingForEntity.Where(x => _selectedCustomerLookupCompanyDetails.Any(y => y.CmtId == x.CustomerType)).Select(x => x.DefaultRouting).FirstOrDefault();

                if (_defRouting != null)
                {
                    DepartmentId = _defRouting;
                }
            }
        }
        else
        {
            // Clearing the selection also disables AP creation and wipes the PO number.
            CreateAPInvoice = false;
            IsCreateAPEnabled = false;
            CustomerCompanyName = null;
            CustomerCompanyId = null;
            CustomerAccountingCompanyId = null;
            PoNumber = null;
        }

        // Asks only when switching from an earlier customer to a different company while the group
        // is still intact. Answering No restores _oldCustomer. The left-management check runs
        // inside the callback, after this dialog closes, so the two prompts never overlap.
        if (IsMultiPart && !IsMultiPartInvoiceChanged && selectedItem != null && selectedItem.Entity != null && _oldCustomer != null && selectedItem.Entity.CompanyId != _oldCustomer.Entity.CompanyId)
        {
            DialogParameters parameter = new DialogParameters
            {
                OkButtonContent = "Yes",
                CancelButtonContent = "No",
                Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                Closed = new Action<bool?>(userSelection =>
                {
                    if (userSelection.HasValue && userSelection.Value)
                    {
                        IsMultiPartInvoiceChanged = true;
                    }
                    else
                    {
                        CustomerLookup.SelectedItem = _oldCustomer;
                    }

                    // Same mode and dialog conditions as the direct call below; it still checks
                    // the newly picked customer even if the user declined.
                    if ((IsAdd || IsEdit || (IsCopy && _isCopyAuxDialogClosed)) && !IsHOB && !_isRechargeRecoveryDialogOpen)
                        ShowLeftManagementAlert(additionalDetails, selectedItem.Entity.AccountingCompanyId);

                })
            };

            VMService.DialogService.Confirm(parameter);
        }
        else if (selectedItem != null && selectedItem.Entity != null && (IsAdd || IsEdit || (IsCopy && _isCopyAuxDialogClosed)) && !IsHOB && !_isRechargeRecoveryDialogOpen)
        {
            ShowLeftManagementAlert(additionalDetails, selectedItem.Entity.AccountingCompanyId);
        }

        // A negative payment term is clamped to zero whichever branch ran above.
        if (PaymentTerm < 0)
        {
            PaymentTerm = 0;
        }

        // In copy mode, once lines exist and none carry auxiliaries, the auxiliary dialog is
        // marked closed so later selections can show the left-management prompt.
        if (IsCopy && !_isCopyAuxDialogClosed && InvoiceLinesCollection != null && InvoiceLinesCollection.Any() && !InvoiceLinesCollection.Any(x => x.AuxiliaryCount > 0))
        {
            IsCopyAuxDialogClosed = true;
        }
    }

    /// <summary>
    /// Prompts when the company is not deleted (null counts as not deleted), its management ended
    /// before now, and its purchasing management end date is missing or falls today or later. For
    /// example, management ended yesterday with purchasing ending tomorrow gives a prompt. Only an
    /// explicit No clears the lookup; closing with null keeps the selection.
    /// </summary>
    private async void ShowLeftManagementAlert(AccountingCompanyDetail additionalDetails, string accountingCompanyId)
    {
        if (additionalDetails == null && !string.IsNullOrWhiteSpace(accountingCompanyId))
        {
            // Goes through the same vessel-only rule, so customers without the Vessel service
            // never reach the prompt.
            additionalDetails = await GetCustomerCompanyAdditionalInfo(accountingCompanyId, GetCurrentCancellationToken()).ConfigureAwait(true);
        }

        if (additionalDetails != null)
        {
            bool isDeletedValid = !additionalDetails.WelnerenDeleted.HasValue || !(additionalDetails.WelnerenDeleted.Value);

            // Management end is compared with the current time, but purchasing end with today's
            // date at midnight, so a purchasing end date of today still passes.
            bool isManagementEndDateValid = (additionalDetails.ManagementEndDate.HasValue ? additionalDetails.ManagementEndDate < DateTime.Now : false);
            bool isPurchMgmtEndDateValid = (additionalDetails.PurchMgmtEndDate.HasValue ? additionalDetails.PurchMgmtEndDate >= DateTime.Now.Date : true);
            if (isDeletedValid && isManagementEndDateValid && isPurchMgmtEndDateValid)
            {
                VMService.DialogService.Confirm(new DialogParameters()
                {
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Content = $"Are you sure you want to proceed with LEFT MANAGEMENT customer?",
                    Closed = new Action<bool?>(value =>
                    {
                        if (object.Equals(value, false))
                        {
                            CustomerLookup.Clear();
                        }
                    })
                });
            }
        }
    }

    /// <summary>
    /// Does nothing until details are loaded. After that, IsAPValid true enables and ticks AP
    /// creation, while false or null turns both off.
    /// </summary>
    private void UpdateCreateAPFlag(BaseScrollItem<CompanySearchResponse> selectedItem)
    {
        if (_isDetailsLoaded)
        {
            IsCreateAPEnabled = selectedItem.Entity.IsAPValid.HasValue ? selectedItem.Entity.IsAPValid.Value : false;
            if (IsCreateAPEnabled)
            {
                if (!CreateAPInvoice)
                {
                    CreateAPInvoice = true;
                }
            }
            else
            {
                CreateAPInvoice = false;
            }
        }
    }

    /// <summary>
    /// Returns null unless the id is non-blank and the already loaded services for this customer
    /// include the Vessel type.
    /// </summary>
    private async Task<AccountingCompanyDetail> GetCustomerCompanyAdditionalInfo(string accountingCompanyId, System.Threading.CancellationToken token)
    {
        AccountingCompanyDetail additionalDetails = null;

        if (!string.IsNullOrWhiteSpace(accountingCompanyId) && _selectedCustomerLookupCompanyDetails != null && _selectedCustomerLookupCompanyDetails.Any(x => x.CmtId == EnumsHelper.GetKeyValue(CompanyTypeEnum.Vessel)))
        {
            additionalDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccCompanyAdditionalInfo(accountingCompanyId, token).ConfigureAwait(true);
        }

        return additionalDetails;
    }

    /// <summary>
    /// A blank company id leaves the field as the caller left it, which is null after the reset in
    /// the selection handler.
    /// </summary>
    private async Task GetCustomerCompanyDetails(string companyId, System.Threading.CancellationToken token)
    {
        if (!string.IsNullOrWhiteSpace(companyId))
        {
            _selectedCustomerLookupCompanyDetails = await VMService.DataService.ShipsureMaintainerService.GetCompanyServices(companyId, token).ConfigureAwait(true);
        }
    }

    /// <summary>
    /// On an edit of an intact multi-part group, the items are added only if the user confirms
    /// breaking the group; answering No discards them. RaiseCommandChanges runs straight away,
    /// before the dialog is answered.
    /// </summary>
    private void ConfirmAddBasicLineItems(List<InvoiceDetailTemporaryMainWrapperViewModel> basicLineItems)
    {
        if (IsEdit)
        {
            if (IsMultiPart && !IsMultiPartInvoiceChanged)
            {
                DialogParameters d = new DialogParameters
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                    Closed = new Action<bool?>(userSelection =>
                    {
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            IsMultiPartInvoiceChanged = true;
                            AddBasicLineItems(basicLineItems);
                        }
                    })
                };

                VMService.DialogService.Confirm(d);
            }
            else
            {
                AddBasicLineItems(basicLineItems);
            }
        }
        else
        {
            AddBasicLineItems(basicLineItems);
        }

        this.RaiseCommandChanges();
    }

    /// <summary>
    /// Does nothing for a null or empty list or a missing line collection. Each item is wired to
    /// the header before the whole batch is added in one AddRange.
    /// </summary>
    private void AddBasicLineItems(List<InvoiceDetailTemporaryMainWrapperViewModel> basicLineItems)
    {
        if (basicLineItems != null && basicLineItems.Any() && InvoiceLinesCollection != null)
        {
            int maxLineNumber = 0;
            foreach (var item in basicLineItems)
            {
                // Every added line recalculates the header total through UpdateTotalHeaderAmount
                // when its own total changes.
                item.AttachOnLineTotalChanged(new Action(UpdateTotalHeaderAmount));
                item.HeaderCurrency = CurrencyId;
                item.BaseCurrency = BaseCurrency;

                if (InvoiceLinesCollection != null && InvoiceLinesCollection.UnitOfMeasureList != null && InvoiceLinesCollection.UnitOfMeasureList.Any())
                {
                    // A unit of measure missing from the known list is cleared. The check is
                    // skipped when that list is empty, so the value is kept.
                    if (!InvoiceLinesCollection.UnitOfMeasureList.Select(x => x.UnitOfMeasureDesciption).Contains(item.UnitOfMeasure))
                    {
                        item.UnitOfMeasure = null;
                    }
                }

                if (maxLineNumber == 0 && InvoiceLinesCollection != null && InvoiceLinesCollection.Any())
                {
                    maxLineNumber = InvoiceLinesCollection.Max(x => x.LineNumber);
                }

                maxLineNumber++;

                item.SetCustomerDetails(CustomerCompanyId, CustomerAccountingCompanyId, ClientAccountingCompanyId, ClientCompanyId, _isCustomerCompanyTypeVessel, _isClientCompanyTypeVessel);
                item.LineNumber = maxLineNumber;

                if (item.AccountLookup != null && item.ApplicableAccountAuxiliaries == null)
                {
                    // Starts an account search by account id only when the line's auxiliaries are
                    // not yet known.
                    item.AccountLookup.SearchBySearchText(item.AccountId);
                }

                item.SetAuxMissingAttributeValue(true);

                item.AttachAuxChangedAction(InvoiceLinesCollection.CheckForAuxMissing);
                item.AddTaxAction(InvoiceLinesCollection.UpdateTaxLine);

                item.IsShowRateApplyWarning = false;
            }

            InvoiceLinesCollection.AddRange(basicLineItems);
        }
    }

    /// <summary>
    /// IsRechargeRecovery is true when any line is a recharge, recovery or GL recovery. The total
    /// sums the header-currency amounts, so an empty collection gives false and 0.
    /// </summary>
    public void UpdateTotalHeaderAmount()
    {
        if (InvoiceLinesCollection != null)
        {
            IsRechargeRecovery = InvoiceLinesCollection.Any(x => (x.IsRecharge || x.IsRecovery || x.IsGLRecovery));
            TotalAmount = InvoiceLinesCollection.Sum(x => x.HeaderCurrencyAmount);
        }
    }
}

/*
 * Refreshes the auxiliary flags on invoice lines, handles purchase-order number changes and
 * duplicates the selected lines of this sales invoice header. GetUpdatedAuxDetails collects the
 * distinct account codes on the lines and asks UpdateAuxiliaryForExtistingVoucher for each
 * account's applicable auxiliaries under a newly created token. It then clears every auxiliary
 * value the account does not allow and re-runs the missing-auxiliary checks. DuplicateLines may
 * first ask the user to confirm breaking a multi-part group, then PerformLineDuplication copies
 * each selected line and renumbers it after the current highest line. BasicLineItems opens a
 * dialog with the header's context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public partial class SalesInvoiceHeaderWrapperViewModel : InvoiceHeaderTemporaryMainViewModel
    {
        public async Task GetUpdatedAuxDetails()
        {
            // Needs at least one line with an account and a supplier accounting company; otherwise
            // nothing runs and existing auxiliary values stay as they are.
            if (InvoiceLinesCollection != null && InvoiceLinesCollection.Any(x => !string.IsNullOrWhiteSpace(x.AccountId)) && !string.IsNullOrWhiteSpace(SupplierAccountingCompanyId))
            {
                // Distinct sends each account once, e.g. three lines on account A and one on B
                // give the two codes [A, B].
                var accountIds = InvoiceLinesCollection.Where(x => !string.IsNullOrWhiteSpace(x.AccountId)).Select(y => y.AccountId).Distinct().ToList();
                if (accountIds != null && accountIds.Any())
                {
                    List<ApplicableAccountAuxiliaries> accountAuxiliariesFlagList = new List<ApplicableAccountAuxiliaries>();

                    // A new current token is created for this request after releasing the previous
                    // one. A cancelled request comes back as an empty list, so no line is changed.
                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();
                    accountAuxiliariesFlagList = await UpdateAuxiliaryForExtistingVoucher(accountIds, SupplierAccountingCompanyId, token);
                    if (accountAuxiliariesFlagList != null && accountAuxiliariesFlagList.Any())
                    {
                        accountAuxiliariesFlagList.ToList().ForEach(x =>
                        {
                            // Flags are matched to lines by account code, so one flag entry can
                            // update several lines.
                            var temp = InvoiceLinesCollection.Where(y => y.AccountId == x.AccountCode).ToList();
                            if (temp != null && temp.Any())
                            {
                                temp.ForEach(z =>
                                {
                                    // Each value is kept only when its flag is true and the value
                                    // is non-empty; otherwise it becomes null. For example, Aux7
                                    // null or false clears a nationality that is set, and Aux7
                                    // true with an empty nationality also gives null.
                                    z.Entity.AuxiliaryNationality = x.Aux7.HasValue && x.Aux7.Value && string.IsNullOrEmpty(z.Entity.AuxiliaryNationality) == false ? z.Entity.AuxiliaryNationality : null;
                                    z.Entity.AuxiliaryRank = x.Aux8.HasValue && x.Aux8.Value && string.IsNullOrEmpty(z.Entity.AuxiliaryRank) == false ? z.Entity.AuxiliaryRank : null;
                                    z.Entity.AuxiliaryShortCode = x.Aux9.HasValue && x.Aux9.Value && string.IsNullOrEmpty(z.Entity.AuxiliaryShortCode) == false ? z.Entity.AuxiliaryShortCode : null;
                                    z.Entity.AuxiliarySeasonal = x.Expense.HasValue && x.Expense.Value && string.IsNullOrEmpty(z.Entity.AuxiliarySeasonal) == false ? z.Entity.AuxiliarySeasonal : null;
                                    z.Entity.AuxiliaryVesselAux = x.Group.HasValue && x.Group.Value && string.IsNullOrEmpty(z.Entity.AuxiliaryVesselAux) == false ? z.Entity.AuxiliaryVesselAux : null;
                                    z.Entity.AuxiliaryGeneral3 = x.Project.HasValue && x.Project.Value && string.IsNullOrEmpty(z.Entity.AuxiliaryGeneral3) == false ? z.Entity.AuxiliaryGeneral3 : null;
                                    z.Entity.AuxiliaryGeneral2 = x.Employee.HasValue && x.Employee.Value && string.IsNullOrEmpty(z.Entity.AuxiliaryGeneral2) == false ? z.Entity.AuxiliaryGeneral2 : null;
                                    z.Entity.AuxiliaryGeneral1 = x.Department.HasValue && x.Department.Value && string.IsNullOrEmpty(z.Entity.AuxiliaryGeneral1) == false ? z.Entity.AuxiliaryGeneral1 : null;
                                    z.Entity.AuxiliaryVessel = x.Vessel.HasValue && x.Vessel.Value && string.IsNullOrEmpty(z.Entity.AuxiliaryVessel) == false ? z.Entity.AuxiliaryVessel : null;
                                    z.Entity.AuxiliaryHfmc1 = x.Hfmc1.HasValue && x.Hfmc1.Value && string.IsNullOrEmpty(z.Entity.AuxiliaryHfmc1) == false ? z.Entity.AuxiliaryHfmc1 : null;
                                    z.Entity.AuxiliaryHfmc3 = x.Hfmc3.HasValue && x.Hfmc3.Value && string.IsNullOrEmpty(z.Entity.AuxiliaryHfmc3) == false ? z.Entity.AuxiliaryHfmc3 : null;
                                    // The flag is stored on the entity, and the line gets a new
                                    // flag view model. Only after the clears and the new flag
                                    // objects are in place do the count and missing-auxiliary
                                    // checks run.
                                    z.Entity.ApplicableAccountAuxiliaries = x;
                                    z.AccountFlag = new ApplicableAccountAuxiliariesViewModel(x, NavigationContext);
                                    z.CheckAuxiliaryCount();
                                    z.SetAuxMissingAttributeValue(z.CheckIsAuxMissing());
                                    // Also updates the collection-level missing-auxiliary state
                                    // for this line.
                                    InvoiceLinesCollection.CheckForAuxMissing(z);
                                });
                            }
                        });
                    }
                }
            }
        }

        private async Task<List<ApplicableAccountAuxiliaries>> UpdateAuxiliaryForExtistingVoucher(List<string> accountList, string coyId, CancellationToken token)
        {
            // The empty list from the initializer is replaced by accountList right after, so the
            // request carries the caller's codes.
            var auxRequest = new AuxiliarySearchRequest
            {
                MultipleAccountCodes = new List<string>()
            };
            auxRequest.MultipleAccountCodes = accountList;
            auxRequest.AccountingCompanyId = coyId;
            List<ApplicableAccountAuxiliaries> accountAuxiliariesFlagList = new List<ApplicableAccountAuxiliaries>();
            // Busy is removed in finally, so the indicator is cleared on success, cancellation or
            // error alike.
            AddIsBusy();
            try
            {
                // On cancellation the catch below swallows the exception and the empty list made
                // above is returned. Other exceptions pass to the caller after RemoveIsBusy.
                accountAuxiliariesFlagList = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCodes(auxRequest, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            // May be null if the service returns null; GetUpdatedAuxDetails checks for that.
            return accountAuxiliariesFlagList;
        }

        /// <summary>
        /// Searches companies by id and type list with the AP-valid flag and a default page
        /// request. It returns null when the service response is null.
        /// </summary>
        private async Task<List<CompanySearchResponse>> GetSelectedCustomerCompanyDetails(CancellationToken token, string companyId, List<string> companyTypes)
        {
            var companySearchRequest = new CompanySearchRequest
            {
                CompanyId = companyId,
                FetchAPValid = true,
                CompanyTypeIds = companyTypes,
            };
            var request = new PagedRequest();
            var data = await VMService.DataService.ShipsureMaintainerService.SearchCompaniesPaged(new SearchCompaniesPagedRequest { SearchRequest = companySearchRequest, PageRequest = request }, token);
            return data?.Result;
        }

        private void OnPoNumberChange(string value)
        {
            // Only validates; the confirmed path is handled by OnPONumberChangeConfirmed.
            ValidatePONumber(value);
        }

        private void OnPONumberChangeConfirmed(bool response)
        {
            // The current PoNumber is recorded as the edited value whatever the user answered.
            _poNumberEdited = PoNumber;
            RaisePropertyChanged(() => this.PoNumberEdited);
            // Only a confirmed change copies CurrencyId into the selected currency. Line rates are
            // refreshed only if that currency is non-empty and lines exist.
            if (response)
            {
                SelectedInvoiceCurrency = CurrencyId;
                RaisePropertyChanged(() => this.SelectedInvoiceCurrency);
                if (!string.IsNullOrEmpty(SelectedInvoiceCurrency))
                {
                    if (InvoiceLinesCollection != null)
                    {
                        GetCurrencyRateForLine();
                    }
                }
            }
        }

        private bool CanDuplicateLine()
        {
            // Requires at least one selected line and the grid not in edit mode. A selection that
            // includes any tax line disables duplication entirely.
            return InvoiceLinesCollection != null &&
                   InvoiceLinesCollection.SelectedItemCount > 0 &&
                   !InvoiceLinesCollection.IsInEditMode &&
                   (InvoiceLinesCollection.SelectedItems != null &&
                   InvoiceLinesCollection.SelectedItems.Any() && !InvoiceLinesCollection.SelectedItems.Any(x => x.IsTaxLine));
        }

        private void DuplicateLines()
        {
            // Only an edited multi-part invoice not yet marked as changed asks first. New invoices
            // and already-broken groups duplicate at once.
            if (IsEdit)
            {
                if (IsMultiPart && !IsMultiPartInvoiceChanged)
                {
                    var parameters = new DialogParameters
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = "Selected invoice is part of group." + "\n" + "Changes made will break the group & delete all non-issued invoices in the group." + "\n" + "Are you sure you want to make changes?",
                        Closed = userSelection =>
                        {
                            // Yes sets IsMultiPartInvoiceChanged, so later duplications skip the
                            // prompt. No or closing the dialog leaves the lines unchanged.
                            if (userSelection.HasValue && userSelection.Value)
                            {
                                IsMultiPartInvoiceChanged = true;
                                PerformLineDuplication();
                            }
                        }
                    };
                    VMService.DialogService.Confirm(parameters);
                }
                else
                {
                    PerformLineDuplication();
                }
            }
            else
            {
                PerformLineDuplication();
            }
        }

        private void PerformLineDuplication()
        {
            // Checked again here because on the dialog path duplication happens after the user
            // answers, when the selection or edit state may differ.
            if (CanDuplicateLine())
            {
                // New numbers continue from the current maximum: with a highest line of 5 and two
                // selected lines, the copies get 6 and 7 in selection order.
                int newLineNumber = InvoiceLinesCollection.Max(i => i.LineNumber);
                if (InvoiceLinesCollection.SelectedItems != null && InvoiceLinesCollection.SelectedItems.Any())
                {
                    foreach (var invoiceDetailLine in InvoiceLinesCollection.SelectedItems)
                    {
                        // The entity is copied through SetInvoiceDetailsForCopy and given the
                        // header's chart, company and currency. The credit argument is true for
                        // credit, partial credit or reverse invoices.
                        InvoiceDetailTemporaryMainWrapperViewModel newLine = new InvoiceDetailTemporaryMainWrapperViewModel(NavigationContext, SetInvoiceDetailsForCopy(invoiceDetailLine.Entity),
                                                                                ChartHeaderId, SupplierAccountingCompanyId, CurrencyId, BaseCurrency, null, null, UpdateTotalHeaderAmount, false, false, false, IsCreditInvoice || IsPartialCreditInvoice || IsReverse, true, _deferredIncomeAccount, ShowServiceDateMandatoryRequired);

                        // When the copy has an account lookup but no auxiliary flags, it searches
                        // by its account id to load them.
                        if (newLine.AccountLookup != null && newLine.ApplicableAccountAuxiliaries == null)
                        {
                            newLine.AccountLookup.SearchBySearchText(newLine.AccountId);
                        }

                        // Later auxiliary edits on the copy re-run the collection's
                        // missing-auxiliary check.
                        newLine.AttachAuxChangedAction(InvoiceLinesCollection.CheckForAuxMissing);
                        if (TaxCodeList != null && TaxCodeList.Any())
                        {
                            // The source line's tax code is looked up by id; FirstOrDefault passes
                            // null when none matches.
                            newLine.SetTaxCode(TaxCodeList.Where(x => x.TaxCodeId == invoiceDetailLine.TaxCode).FirstOrDefault());
                        }
                        newLine.LineNumber = ++newLineNumber;
                        newLine.AddTaxAction(InvoiceLinesCollection.UpdateTaxLine);
                        // The missing-auxiliary state is checked before the line joins the
                        // collection.
                        InvoiceLinesCollection.CheckForAuxMissing(newLine);
                        InvoiceLinesCollection.Add(newLine);
                        // Marks the header dirty once, on the first copied line.
                        if (!IsDirty)
                        {
                            AddIsDirty();
                        }
                    }
                }
                // The tax line is recomputed once, after all copies are added.
                InvoiceLinesCollection.UpdateTaxLine();
            }
        }

        private bool CanBasicLineItems()
        {
            // Unlike duplication, no selection is needed; only the grid must not be in edit mode.
            return InvoiceLinesCollection != null &&
              !InvoiceLinesCollection.IsInEditMode;
        }

        private void BasicLineItems()
        {
            // Invoice date and client ids travel by name in this dictionary, while the other
            // header values go as separate arguments.
            Dictionary<string, object> basicLines = new Dictionary<string, object>();
            basicLines.Add("InvoiceDate", InvoiceDate);
            basicLines.Add("ClientCoyId", ClientAccountingCompanyId);
            basicLines.Add("ClientCmpId", ClientCompanyId);
            VMService.ModuleNavigationService.SalesInvoicing.BasicLineItemsDialogView(NavigationContext, SupplierAccountingCompanyId, ChartHeaderId, CustomerCompanyId, CustomerAccountingCompanyId, BaseCurrency, basicLines, _deferredIncomeAccount, ShowServiceDateMandatoryRequired);
        }
    }
}

/*
 * Builds the editable collection of sales invoice line view models from temporary detail rows and
 * wires each line back to header callbacks for totals, tax lines, auxiliary checks and edit
 * status. It also provides async lookups that fetch currencies, tax codes, table attributes,
 * company, bank and routing data from the data services. PrepareInvoiceCollection is the central
 * path: it wraps each row, assigns tax codes, flags recharge, recovery and tax lines from
 * attributes, and for copies can open a dialog whose callbacks clear or keep auxiliary values.
 * Lines only receive tax codes and attribute flags when TaxCodeList and
 * AttributeDefinitionsForInvoiceDetail are already populated when it runs. For reverse invoices,
 * OutStandingAmount is read at that point, so CalculateOutStandingAmount has to finish first for
 * the remaining amount to be based on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Events;
using System.ComponentModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public partial class SalesInvoiceHeaderWrapperViewModel : InvoiceHeaderTemporaryMainViewModel
    {
        #region Private Methods
        /// <summary>
        /// Replaces InvoiceLinesCollection with a new collection of wrapped lines, then configures
        /// every line and the collection from header state. The rate list is copied per line with
        /// ToList, so each line gets its own list instance.
        /// </summary>
        private void PrepareInvoiceCollection(InvoiceDetailLinesCollectionViewModel invoiceDetailTemporaries, List<CurrencyHistoryDetail> rateList, List<TableAttribute> attributeDefinitionsForInvoiceDetail, bool isCreateCreditNote)
        {
            // Reverse invoices and copies both pass each entity through SetInvoiceDetailsForCopy.
            // Only the plain edit case wraps x.Entity as it is. The credit flag passed to the
            // lines and the collection is true when any of create credit note, credit, partial
            // credit or reverse applies.
            if (IsReverse)
            {
                InvoiceLinesCollection = new InvoiceLinesEditableCollectionViewModel(NavigationContext, invoiceDetailTemporaries.Select(x => new InvoiceDetailTemporaryMainWrapperViewModel(NavigationContext, rateList.ToList(), SetInvoiceDetailsForCopy(x.Entity), ChartHeaderId, SupplierAccountingCompanyId, CurrencyId, BaseCurrency, null, null, (() => UpdateTotalHeaderAmount()), false, false, isCreateCreditNote || IsCreditInvoice || IsPartialCreditInvoice || IsReverse, x.CurrType, x.ChartCurrrencyId, false, _deferredIncomeAccount, () => ShowServiceDateMandatoryRequired())).ToList(), SupplierAccountingCompanyId,
            ChartHeaderId, (() => RaiseValueChanges()), CurrencyId, BaseCurrency, InvoiceDate, (() => RaiseValueChanges()), (() => UpdateTotalHeaderAmount()), isCreateCreditNote || IsCreditInvoice || IsReverse || IsPartialCreditInvoice, attributeDefinitionsForInvoiceDetail, _defaultTaxAccount, SetSelectedTaxCode, _deferredIncomeAccount, () => ShowServiceDateMandatoryRequired());
            }
            else
            {
                if (!_isCopy)
                    InvoiceLinesCollection = new InvoiceLinesEditableCollectionViewModel(NavigationContext, invoiceDetailTemporaries.Select(x => new InvoiceDetailTemporaryMainWrapperViewModel(NavigationContext, rateList.ToList(), x.Entity, ChartHeaderId, SupplierAccountingCompanyId, CurrencyId, BaseCurrency, null, null, (() => UpdateTotalHeaderAmount()), false, false, isCreateCreditNote || IsCreditInvoice || IsPartialCreditInvoice || IsReverse, x.CurrType, x.ChartCurrrencyId, false, _deferredIncomeAccount, () => ShowServiceDateMandatoryRequired())).ToList(), SupplierAccountingCompanyId,
            ChartHeaderId, (() => RaiseValueChanges()), CurrencyId, BaseCurrency, InvoiceDate, (() => RaiseValueChanges()), (() => UpdateTotalHeaderAmount()), isCreateCreditNote || IsCreditInvoice || IsReverse || IsPartialCreditInvoice, attributeDefinitionsForInvoiceDetail, _defaultTaxAccount, SetSelectedTaxCode, _deferredIncomeAccount, () => ShowServiceDateMandatoryRequired());
                else
                    InvoiceLinesCollection = new InvoiceLinesEditableCollectionViewModel(NavigationContext, invoiceDetailTemporaries.Select(x => new InvoiceDetailTemporaryMainWrapperViewModel(NavigationContext, rateList.ToList(), SetInvoiceDetailsForCopy(x.Entity), ChartHeaderId, SupplierAccountingCompanyId, CurrencyId, BaseCurrency, null, null, (() => UpdateTotalHeaderAmount()), false, false, isCreateCreditNote || IsCreditInvoice || IsPartialCreditInvoice || IsReverse, x.CurrType, x.ChartCurrrencyId, false, _deferredIncomeAccount, () => ShowServiceDateMandatoryRequired())).ToList(), SupplierAccountingCompanyId,
            ChartHeaderId, (() => RaiseValueChanges()), CurrencyId, BaseCurrency, InvoiceDate, (() => RaiseValueChanges()), (() => UpdateTotalHeaderAmount()), isCreateCreditNote || IsCreditInvoice || IsReverse || IsPartialCreditInvoice, attributeDefinitionsForInvoiceDetail, _defaultTaxAccount, SetSelectedTaxCode, _deferredIncomeAccount, () => ShowServiceDateMandatoryRequired());
            }
            ShowServiceDateMandatoryRequired();
            // FirstOrDefault yields null when no tax code matches a line's TaxCode, so such a line
            // receives a null tax code rather than being skipped.
            if (InvoiceLinesCollection != null && InvoiceLinesCollection.Any() && TaxCodeList != null && TaxCodeList.Any())
            {
                foreach (var invoiceLine in InvoiceLinesCollection)
                {
                    invoiceLine.SetTaxCode(TaxCodeList.Where(x => x.TaxCodeId == invoiceLine.TaxCode).FirstOrDefault());
                }
            }
            // For reverse invoices the collection gets the header's outstanding amount before
            // CalculateRemainingAmount runs, so the remaining amount starts from whatever
            // OutStandingAmount holds at this moment.
            if (IsReverse)
            {
                if (InvoiceLinesCollection != null)
                {
                    InvoiceLinesCollection.OutStanding = OutStandingAmount;
                    InvoiceLinesCollection.IsReverse = IsReverse;
                    InvoiceLinesCollection.CalculateRemainingAmount();
                }
            }

            if (InvoiceLinesCollection != null)
            {
                foreach (var line in InvoiceLinesCollection)
                {
                    // Assigning each property to itself invokes its setter again with the current
                    // value, so any setter logic runs now that the line is inside the collection.
                    line.ChartCurrrencyId = line.ChartCurrrencyId;
                    line.CurrType = line.CurrType;
                    line.UpdateAccountSelectedItem();
                    // These hooks let later line changes call back into the collection. The direct
                    // CheckForAuxMissing call below sets the initial auxiliary state before any
                    // change happens.
                    line.AttachMultiPartDetailsChangedAction(InvoiceLinesCollection.ChangeEditStatus);
                    line.AttachAuxChangedAction(InvoiceLinesCollection.CheckForAuxMissing);
                    line.AddTaxAction(InvoiceLinesCollection.UpdateTaxLine);
                    InvoiceLinesCollection.CheckForAuxMissing(line);
                    if (AttributeDefinitionsForInvoiceDetail != null)
                    {
                        var tempInvoiceDetailAttributeManager = new AttributeManager<TemporaryInvoiceDetailAttribute>(AttributeDefinitionsForInvoiceDetail, line.Attribute);
                        // The chain gives Recharge priority over GLRecovery, and GLRecovery over
                        // Recovery, so a line carrying several of these attributes gets only the
                        // first flag. Recharge lines also have their currency made read only.
                        if (tempInvoiceDetailAttributeManager.AttributeExists(TemporaryInvoiceDetailAttribute.Recharge))
                        {
                            line.IsRecharge = true;
                            line.IsCurrencyReadOnly = true;
                        } else if (tempInvoiceDetailAttributeManager.AttributeExists(TemporaryInvoiceDetailAttribute.GLRecovery))
                        {
                            line.IsGLRecovery = true;
                        }
                        else if (tempInvoiceDetailAttributeManager.AttributeExists(TemporaryInvoiceDetailAttribute.Recovery))
                        {
                            line.IsRecovery = true;
                        }
                        // TaxLine is checked separately from that chain, so a tax line can also be
                        // a recharge or recovery line.
                        if (tempInvoiceDetailAttributeManager.AttributeExists(TemporaryInvoiceDetailAttribute.TaxLine))
                        {
                            line.IsTaxLine = true;
                        }
                    }
                }
            }
            if (InvoiceLinesCollection != null)
            {
                // The header flag is true when at least one line is a recharge, recovery or GL
                // recovery line, and false for an empty collection.
                IsRechargeRecovery = InvoiceLinesCollection.Any(x => x.IsRecharge == true || x.IsRecovery == true || x.IsGLRecovery == true);
            }


            // The auxiliary dialog is offered only for copies that are neither reverse nor
            // recharge/recovery and where at least one line has AuxiliaryCount above zero. The
            // dialog reports back through OnCopyWithAuxiliary and OnCopyAuxDialogClosed.
            if (!IsReverse && !IsRechargeRecovery)
            {
                if (_isCopy && InvoiceLinesCollection != null)
                {
                    bool auxiliary = InvoiceLinesCollection.Any(x => x.AuxiliaryCount > 0);
                    if (auxiliary)
                    {
                        VMService.ModuleNavigationService.SalesInvoicing.CopyWithAuxiliaryDialogView(NavigationContext, OnCopyWithAuxiliary, auxiliary, OnCopyAuxDialogClosed);
                    }
                }
            }
            if (InvoiceLinesCollection != null && InvoiceLinesCollection.Any())
            {
                // Customer and client ids and their vessel flags are pushed to the collection
                // before UpdateTaxLine, so the tax line is recalculated with the current customer
                // details.
                InvoiceLinesCollection.SetCustomerDetails(CustomerCompanyId, CustomerAccountingCompanyId, ClientAccountingCompanyId, ClientCompanyId, _isCustomerCompanyTypeVessel, _isClientCompanyTypeVessel);
                InvoiceLinesCollection.UpdateTaxLine();
            }
            // The multi-part flag is set on the collection and copied to every line so that both
            // carry the same value.
            InvoiceLinesCollection.IsMultiPart = IsMultiPart;
            foreach (var dc in InvoiceLinesCollection)
            {
                dc.IsMultiPart = IsMultiPart;
            }

        }

        /// <summary>
        /// Dialog callback that passes the user's choice to AuxiliaryCopy and then calls
        /// SetStartMarkDirty on every line, whether or not the auxiliaries were cleared.
        /// </summary>
        private void OnCopyWithAuxiliary(bool auxiliary)
        {
            this.AuxiliaryCopy(auxiliary);
            if (InvoiceLinesCollection != null)
            {
                foreach (var line in InvoiceLinesCollection)
                {
                    line.SetStartMarkDirty();
                }
            }
        }

        /// <summary>
        /// Records that the copy-with-auxiliary dialog has closed, independent of the choice made.
        /// </summary>
        private void OnCopyAuxDialogClosed()
        {
            IsCopyAuxDialogClosed = true;
        }

        /// <summary>
        /// A null or false choice clears every auxiliary field on every line and rechecks for
        /// missing auxiliaries. A true choice leaves the copied values untouched. For example,
        /// choosing false on a copied line with a vessel auxiliary sets AuxiliaryVessel to null,
        /// and CheckForAuxMissing then re-evaluates that line.
        /// </summary>
        private void AuxiliaryCopy(bool? userChoice)
        {
            if (!userChoice.HasValue || (userChoice.HasValue && !userChoice.Value))
            {
                if (InvoiceLinesCollection != null && InvoiceLinesCollection.Any())
                {
                    foreach (var tempInvoiceDetail in InvoiceLinesCollection)
                    {
                        tempInvoiceDetail.ClearAuxiliaries();
                        tempInvoiceDetail.AuxiliaryGeneral1 = null;
                        tempInvoiceDetail.AuxiliaryGeneral2 = null;
                        tempInvoiceDetail.AuxiliaryGeneral3 = null;
                        tempInvoiceDetail.AuxiliaryNationality = null;
                        tempInvoiceDetail.AuxiliaryRank = null;
                        tempInvoiceDetail.AuxiliarySeasonal = null;
                        tempInvoiceDetail.AuxiliaryShortCode = null;
                        tempInvoiceDetail.AuxiliaryVatable = null;
                        tempInvoiceDetail.AuxiliaryVessel = null;
                        tempInvoiceDetail.AuxiliaryVesselAux = null;
                        tempInvoiceDetail.AuxiliaryHfmc1 = null;
                        tempInvoiceDetail.AuxiliaryHfmc3 = null;
                        InvoiceLinesCollection.CheckForAuxMissing(tempInvoiceDetail);
                    }
                }
            }
        }

        /// <summary>
        /// The selected currency backing field is always set. CurrencyId changes only when
        /// CurrencyList contains an entry whose Identifier equals the value, so an unknown code
        /// leaves CurrencyId as it was. Line rates are refreshed only for a non-empty selection
        /// when lines exist.
        /// </summary>
        private void SetSelectedCurrencyValue(string currencyValue)
        {
            Set(() => SelectedInvoiceCurrency, ref _selectedInvoiceCurrency, currencyValue);
            if (CurrencyList != null && CurrencyList.Any() && CurrencyList.Where(x => x.Identifier == currencyValue) != null && CurrencyList.Where(x => x.Identifier == currencyValue).Any())
            {
                CurrencyId = currencyValue;
            }
            if (!string.IsNullOrEmpty(_selectedInvoiceCurrency))
            {
                if (InvoiceLinesCollection != null)
                {
                    GetCurrencyRateForLine();
                }
            }
        }

        /// <summary>
        /// Holds the busy indicator while the collection applies the header currency to its lines.
        /// As async void, callers cannot await its completion.
        /// </summary>
        public async void GetCurrencyRateForLine()
        {
            AddIsBusy();
            await InvoiceLinesCollection.SetHeaderCurrency(SelectedInvoiceCurrency, true);
            RemoveIsBusy();
        }

        /// <summary>
        /// Returns the company's CntId, or an empty string when the id is blank or no company
        /// entity is found.
        /// </summary>
        public async Task<String> GetSupplierCompany(string supplierCompanyId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(supplierCompanyId))
            {
                var supplierCompany = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(supplierCompanyId, token);
                return supplierCompany != null ? supplierCompany.CntId : "";
            }
            return "";
        }

        /// <summary>
        /// Rewrites each lookup's description as the identifier, a dash and the original
        /// description, for example "EUR" and "Euro" become "EUR - Euro". A null or empty result is
        /// returned unchanged.
        /// </summary>
        private async Task<List<Lookup>> GetCurrencyLookup(CancellationToken token)
        {
            var lookups = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            if (lookups != null && lookups.Any())
                lookups = lookups.Select(l => new Lookup { Identifier = l.Identifier, Description = l.Identifier + " - " + l.Description }).ToList();
            return lookups;
        }
        /// <summary>
        /// Returns null for a blank country id or a null service result. Otherwise it wraps each
        /// tax code and rate in a view model bound to the navigation context.
        /// </summary>
        public async Task<List<TaxCodeAndRateViewModel>> BindTaxCode(string countryId, CancellationToken token)
        {
            List<TaxCodeAndRateViewModel> taxCodeandRate = null;
            if (!string.IsNullOrWhiteSpace(countryId))
            {
                var result = await VMService.DataService.AccountsServiceCoreAPI.GetTaxCodesAndRates(countryId, token);
                if (result != null)
                {
                    taxCodeandRate = result.Select(x => new TaxCodeAndRateViewModel(x, NavigationContext)).ToList();
                }
            }
            return taxCodeandRate;
        }
        /// <summary>
        /// Loads the attribute definitions for the table named by invHeader.
        /// </summary>
        public async Task<List<TableAttribute>> GetHeaderTableAttributeList(CancellationToken token)
        {
            var result = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(invHeader, token);
            return result;
        }

        /// <summary>
        /// Loads the attribute definitions for the table named by _invDetail, which
        /// PrepareInvoiceCollection uses to detect recharge, recovery and tax lines.
        /// </summary>
        private async Task<List<TableAttribute>> GetDetailTableAttributeList(CancellationToken token)
        {
            var result = await VMService.DataService.SSSharedAPI.GetTableAttributesByName(_invDetail, token);
            return result;
        }

        /// <summary>
        /// Fetches the customer company details only after confirming that the company entity
        /// exists, and limits them to the vessel, billable-by-arrangement and inventory company
        /// types. Cancellation is swallowed, and the method returns null in that case.
        /// </summary>
        private async Task<List<CompanySearchResponse>> GetClientCompany(string clientCompanyId, CancellationToken token)
        {
            List<CompanySearchResponse> clientForEdit = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(clientCompanyId))
                {
                    var clientCompany = await VMService.DataService.ShipsureMaintainerService.GetCompanyEntityDetails(clientCompanyId, token);
                    if (clientCompany != null)
                    {
                        clientForEdit = await GetSelectedCustomerCompanyDetails(token, clientCompanyId, new List<string> { EnumsHelper.GetKeyValue(CompanyTypeEnum.Vessel), EnumsHelper.GetKeyValue(CompanyTypeEnum.BillableByArrangement), EnumsHelper.GetKeyValue(CompanyTypeEnum.Inventory) });
                    }
                }
            }
            catch (OperationCanceledException) { }

            return clientForEdit;
        }

        /// <summary>
        /// Only reverse invoices get an outstanding amount: the invoice total minus the total
        /// already reversed. For example, a total of 1000 with 250 reversed gives 750. A blank
        /// invoice id subtracts 0, and a null service result leaves the full total.
        /// </summary>
        public async Task CalculateOutStandingAmount(string invoiceId, decimal invoiceTotalAmount, CancellationToken token)
        {
            if (IsReverse)
            {
                decimal? reverseSumAmount = 0m;
                if (!string.IsNullOrWhiteSpace(invoiceId))
                {
                    reverseSumAmount = await VMService.DataService.AccountsServiceCoreAPI.GetReverseInvoiceTotal(invoiceId, token);
                }
                if (reverseSumAmount != null)
                {
                    OutStandingAmount = invoiceTotalAmount - reverseSumAmount.Value;
                }
                else
                {
                    OutStandingAmount = invoiceTotalAmount;
                }
            }

        }

        /// <summary>
        /// Requests the supplier's bank details with masking turned off. A blank supplier id
        /// returns null without calling the service.
        /// </summary>
        public async Task<List<AccountingCompanyBankDetail>> GetSupplierBanks(string supplierCompanyId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(supplierCompanyId))
            {
                var req = new GetCompanyBankDetailsRequest();
                req.CompanyId = supplierCompanyId;
                req.IsMaskDetails = false;
                var supplierBankList = await VMService.DataService.AccountsServiceCoreAPI.GetCompanyBankDetails(req, token);
                return supplierBankList;
            }
            return null;
        }
        /// <summary>
        /// Asks for currencies using a single-element supplier list. A blank id returns null.
        /// </summary>
        private async Task<List<CmpCurrDetail>> GetSupplierCurrencies(string supplierCompanyId, CancellationToken token)
        {
            List<CmpCurrDetail> supplierCurrencyList = null;
            if (!string.IsNullOrWhiteSpace(supplierCompanyId))
            {
                supplierCurrencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(new List<string> { supplierCompanyId }, token);
            }
            return supplierCurrencyList;
        }

        /// <summary>
        /// Returns the AP origin template for the company, or null when the company id is blank.
        /// </summary>
        private async Task<InvoiceAccCompanyApinhOriginMain> GetTemplateApinhOrigin(string coyId, CancellationToken token)
        {
            InvoiceAccCompanyApinhOriginMain templateApinhOrigin = null;

            if (!string.IsNullOrWhiteSpace(coyId))
            {
                templateApinhOrigin = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceAPOriginByCoy(coyId, token);
            }
            return templateApinhOrigin;
        }

        /// <summary>
        /// Loads only departments valid for an entity and sorts them by description. A null or
        /// empty list is returned unchanged.
        /// </summary>
        private async Task<List<Lookup>> GetInvoiceRoutingList(CancellationToken token)
        {
            var invoiceRouting = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter { IsValidForEntity = true }, false, token);
            if (invoiceRouting != null && invoiceRouting.Any())
                invoiceRouting = invoiceRouting.OrderBy(x => x.Description).ToList();
            return invoiceRouting;
        }
        /// <summary>
        /// Returns every department, with an empty filter, only when fetchAll is true; otherwise it
        /// returns null.
        /// </summary>
        private async Task<List<Lookup>> GetAllInvoiceRouting(bool fetchAll, CancellationToken token)
        {
            List<Lookup> invoiceRouting = null;
            if (fetchAll)
            {
                invoiceRouting = await VMService.DataService.SSSharedAPI.GetDepartmentList(new DepartmentFilter(), false, token);
            }
            return invoiceRouting;
        }
        /// <summary>
        /// The field is reset to null before the call, so if the call is cancelled it stays null
        /// rather than keeping the previous entity's routing. The busy indicator is released in
        /// finally so it is cleared even after cancellation.
        /// </summary>
        private async void GetDefaultInvoiceRoutingForEntity()
        {
            _defInvRoutingForEntity = null;
            AddIsBusy();
            try
            {
                _defInvRoutingForEntity = await VMService.DataService.SSFinanceAPI.GetEntSalesInvRoutingByCoyId(SupplierAccountingCompanyId, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

        }

        #endregion
    }
}

/*
 * Turns selected recharge and recovery lines, and HOB billing lines, into invoice detail lines on
 * this header, and picks the customer for a HOB invoice. Each copy method gathers the ids of its
 * input lines and fetches all related data in one service call while the busy indicator is shown.
 * It then matches every input line to the returned data, wraps a new detail record in a line view
 * model numbered after the highest existing line number, and appends all new lines in one batch.
 * When a service call is cancelled, the exception is swallowed and the fetched data stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.AccountMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.InvoiceOperations.CreateSalesInvoiceWizardViewModels;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public partial class SalesInvoiceHeaderWrapperViewModel : InvoiceHeaderTemporaryMainViewModel
    {
        #region Methods
        /// <summary>
        /// Builds one invoice detail line per input line that has matching auxiliary data, and
        /// appends them to InvoiceLinesCollection. A null or empty input returns at once and raises
        /// no property change.
        /// </summary>
        private async Task CopyRechareRecoveryLinesToInvoiceDetailLines(IEnumerable<EntityRechargeRecoveryLinesResultViewModel> rechargeLines, System.Threading.CancellationToken token)
        {
            if (rechargeLines != null && rechargeLines.Any())
            {
                // Each input line is sorted by which single id it carries. A line with more than
                // one of GltId, IdrId and GlrId set lands in none of the three request lists,
                // though it can still match returned data in the loop below.
                List<string> rechargeIds = rechargeLines.Where(x => x.GltId != null && x.IdrId == null && x.GlrId == null).Select(y => y.GltId).ToList();
                List<string> recoveryIds = rechargeLines.Where(x => x.IdrId != null && x.GltId == null && x.GlrId == null).Select(y => y.IdrId).ToList();
                List<string> GLRecoveryIds = rechargeLines.Where(x => x.IdrId == null && x.GltId == null && x.GlrId != null).Select(y => y.GlrId).ToList();
                List<RechargeRecoveryLineAuxiliary> auxData = null;

                AddIsBusy();
                try
                {
                    // All three id lists go in one request, so a single round trip serves every
                    // selected line.
                    auxData = await VMService.DataService.AccountsServiceCoreAPI.GetAuxByGlrIDGltIDAndIdrId(
                        new Common.Model.Finance.GetAuxByGlrIDGltIDAndIdrIdRequest()
                        {
                            GeneralLedgerTransactionIds = rechargeIds,
                            InvoiceDetailRechargeIds = recoveryIds,
                            GeneralLedgerTransactionRecoveryIds = GLRecoveryIds
                        }, token);
                }
                catch (OperationCanceledException)
                {
                    // don't do anything because we are closing the screen anyway
                }
                RemoveIsBusy();
                int maxLineNumber = 0;
                List<InvoiceDetailTemporaryMainWrapperViewModel> newLines = new List<InvoiceDetailTemporaryMainWrapperViewModel>();
                foreach (var rechargeRecoveryLine in rechargeLines)
                {
                    // A returned row matches when any id that is non-empty on the input line
                    // equals the row's corresponding id; the first such row wins.
                    RechargeRecoveryLineAuxiliary line = auxData.Where(
                        x => (!string.IsNullOrEmpty(rechargeRecoveryLine.GltId) && x.GeneralLedgerTransactionId == rechargeRecoveryLine.GltId)
                        || (!string.IsNullOrEmpty(rechargeRecoveryLine.IdrId) && x.InvoiceDetailRechargeId == rechargeRecoveryLine.IdrId)
                        || (!string.IsNullOrEmpty(rechargeRecoveryLine.GlrId) && x.GLTransactionRecoveryDetailId == rechargeRecoveryLine.GlrId)).FirstOrDefault();
                    // Input lines with no matched row, or a row without AuxiliaryDetails, are
                    // skipped and use up no line number. This check also lets
                    // SetInvoiceDetailsForRechargeRecovery read AuxiliaryDetails without its own
                    // null test.
                    if (line != null && line.AuxiliaryDetails != null && InvoiceLinesCollection != null)
                    {
                        // The three boolean arguments mark which kind of id the line carries, and
                        // the next one is true for credit, partial credit and reverse invoices.
                        InvoiceDetailTemporaryMainWrapperViewModel invoiceLine = new InvoiceDetailTemporaryMainWrapperViewModel(NavigationContext, SetInvoiceDetailsForRechargeRecovery(rechargeRecoveryLine, line), ChartHeaderId, SupplierAccountingCompanyId, CurrencyId, BaseCurrency
                            , null,
                            new Action<InvoiceDetailTemporaryMainWrapperViewModel>(InvoiceLinesCollection.CheckForAuxMissing), new Action(UpdateTotalHeaderAmount)
                            , !string.IsNullOrEmpty(rechargeRecoveryLine.GltId)
                            , !string.IsNullOrEmpty(rechargeRecoveryLine.IdrId)
                            , !string.IsNullOrEmpty(rechargeRecoveryLine.GlrId)
                            , IsCreditInvoice || IsPartialCreditInvoice || IsReverse
                            , false
                            ,_deferredIncomeAccount, ShowServiceDateMandatoryRequired);
                        // The header total updater is attached here as well as passed to the
                        // constructor, so line total changes reach UpdateTotalHeaderAmount.
                        invoiceLine.AttachOnLineTotalChanged(new Action(UpdateTotalHeaderAmount));
                        invoiceLine.HeaderCurrency = CurrencyId;
                        invoiceLine.BaseCurrency = BaseCurrency;
                        // Chart currency and currency type come from the input line here, while
                        // the HOB path takes them from the fetched billing row.
                        invoiceLine.ChartCurrrencyId = rechargeRecoveryLine.ChartCurId;
                        invoiceLine.CurrType = rechargeRecoveryLine.CurrType;
                        invoiceLine.UpdateAccountSelectedItem();
                        invoiceLine.AddTaxAction(new Action(InvoiceLinesCollection.UpdateTaxLine));
                        // The detail's unit text (always "Each" from
                        // SetInvoiceDetailsForRechargeRecovery) is matched to the list trimmed and
                        // case-insensitively. The selection is null when nothing matches.
                        invoiceLine.SelectedUnitOfMeasure = invoiceLine.UnitOfMeasure is null ? null : InvoiceLinesCollection.UnitOfMeasureList.Find(x => string.Equals(x.UnitOfMeasureDesciption.Trim(), invoiceLine.UnitOfMeasure.Trim(), StringComparison.InvariantCultureIgnoreCase));
                        // Raises a change notification named Amount on this header view model, not
                        // on the line.
                        this.RaisePropertyChanged(() => invoiceLine.Amount);
                        if (maxLineNumber == 0 && InvoiceLinesCollection.Any())
                            maxLineNumber = InvoiceLinesCollection.Max(x => x.LineNumber);
                        maxLineNumber++;
                        invoiceLine.LineNumber = maxLineNumber;
                        newLines.Add(invoiceLine);
                    }
                }
                if (newLines.Any())
                {
                    InvoiceLinesCollection.AddRange(newLines);
                }
                // Raised even when no line was added.
                this.RaisePropertyChanged(() => InvoiceLinesCollection);
            }
        }
        /// <summary>
        /// Creates the temporary detail record for one recharge or recovery line. Quantity is 1 and
        /// the rate is the line's amount in line currency. The caller must pass an auxiliary with
        /// non-null AuxiliaryDetails; a null input line returns a record with only defaults.
        /// </summary>
        private InvoiceDetailTemporaryMain SetInvoiceDetailsForRechargeRecovery(EntityRechargeRecoveryLinesResultViewModel rechargeRecoveryLine, RechargeRecoveryLineAuxiliary auxiliary)
        {
            var multipliedBy = 1;
            var invoiceDetail = new InvoiceDetailTemporaryMain();
            // The manager starts from the new record's Attribute value. Flags added below are
            // written back to the record only at the end of the populated branch.
            AttributeManager<TemporaryInvoiceDetailAttribute> attributeManager = new AttributeManager<TemporaryInvoiceDetailAttribute>(AttributeDefinitionsForInvoiceDetail, invoiceDetail.Attribute);


            if (rechargeRecoveryLine != null)
            {
                invoiceDetail.AccountId = rechargeRecoveryLine.AccountId;
                invoiceDetail.Quantity = 1;
                invoiceDetail.Rate = rechargeRecoveryLine.AmtInLineCurr;
                invoiceDetail.CurrencyId = rechargeRecoveryLine.Currency;

                // The date is the invoice date if set, otherwise today. Its Kind is set to
                // Unspecified so the value carries no UTC or local marking.
                if (InvoiceDate.HasValue)
                {
                    var date = InvoiceDate.Value;
                    invoiceDetail.Date = System.DateTime.SpecifyKind(date, DateTimeKind.Unspecified);
                }
                else
                {
                    invoiceDetail.Date = System.DateTime.SpecifyKind(System.DateTime.Today, DateTimeKind.Unspecified);
                }
                invoiceDetail.UnitOfMeasure = "Each";
                invoiceDetail.MultipliedBy = multipliedBy;
                invoiceDetail.ItemDescription = rechargeRecoveryLine.LineText;
                invoiceDetail.GeneralLedgerTransactionId = rechargeRecoveryLine.GltId;
                invoiceDetail.InvoiceDetailRechargeId = rechargeRecoveryLine.IdrId;
                invoiceDetail.GLTransactionRecoveryDetailId = rechargeRecoveryLine.GlrId;
                // Auxiliary analysis fields are copied one to one from the fetched details onto
                // the record's auxiliary slots.
                invoiceDetail.AuxiliaryVessel = auxiliary.AuxiliaryDetails.EntityVesselId;
                invoiceDetail.AuxiliaryGeneral1 = auxiliary.AuxiliaryDetails.DepartmentId;
                invoiceDetail.AuxiliaryGeneral2 = auxiliary.AuxiliaryDetails.EmployeeId;
                invoiceDetail.AuxiliaryGeneral3 = auxiliary.AuxiliaryDetails.ProjectId;
                invoiceDetail.AuxiliaryVesselAux = auxiliary.AuxiliaryDetails.GroupId;
                invoiceDetail.AuxiliarySeasonal = auxiliary.AuxiliaryDetails.ExpenseId;
                invoiceDetail.AuxiliaryNationality = auxiliary.AuxiliaryDetails.Aux7Id;
                invoiceDetail.AuxiliaryRank = auxiliary.AuxiliaryDetails.Aux8Id;
                invoiceDetail.AuxiliaryShortCode = auxiliary.AuxiliaryDetails.Aux9Id;
                invoiceDetail.AuxiliaryHfmc1 = auxiliary.AuxiliaryDetails.Hfmc1ShortCode;
                invoiceDetail.AuxiliaryHfmc3 = auxiliary.AuxiliaryDetails.Hfmc3ShortCode;
                // Precedence is GltId, then IdrId, then GlrId. A GltId line is labelled "Recharge"
                // and gets both ByPassRechargeTax and SelectAuxiliary. An IdrId line gets only
                // SelectAuxiliary. A GlrId line gets PreRechargeRecovery. With no id set, no flag
                // is added.
                if (!string.IsNullOrEmpty(invoiceDetail.GeneralLedgerTransactionId))
                {
                    invoiceDetail.ItemReference = "Recharge";
                    attributeManager.AddAttribute(TemporaryInvoiceDetailAttribute.ByPassRechargeTax);
                    attributeManager.AddAttribute(TemporaryInvoiceDetailAttribute.SelectAuxiliary);
                }
                else if (!string.IsNullOrEmpty(invoiceDetail.InvoiceDetailRechargeId))
                {
                    invoiceDetail.ItemReference = "Recovery";
                    attributeManager.AddAttribute(TemporaryInvoiceDetailAttribute.SelectAuxiliary);
                }
                else if (!string.IsNullOrEmpty(invoiceDetail.GLTransactionRecoveryDetailId))
                {
                    invoiceDetail.ItemReference = "Recovery";
                    attributeManager.AddAttribute(TemporaryInvoiceDetailAttribute.PreRechargeRecovery);
                }
                invoiceDetail.Attribute = (int)attributeManager.CurrentAttributeValue;
            }
            return invoiceDetail;
        }
        /// <summary>
        /// Searches customer companies by the HOB summary's invoiced company name, selects the
        /// result that matches the summary's customer ids, then loads that customer's details and
        /// sets the address preamble from them.
        /// </summary>
        private async Task SetCustomerForHOBInvoice(System.Threading.CancellationToken token)
        {
            CompanySearchRequest companySearchRequest = new CompanySearchRequest();
            // Without a summary the name filter stays unset. The results are then ignored anyway,
            // because the check after the search also requires the summary.
            if (HOBInvoiceSummary != null)
            {
                companySearchRequest.CompanyName = HOBInvoiceSummary.InvoicedCompany;
            }
            companySearchRequest.FetchAPValid = true;
            companySearchRequest.CompanyTypeIds = _customerTypesForSearch;
            // A default paged request is sent, so only the first page the service returns is
            // considered.
            PagedRequest request = new PagedRequest();

            Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request.SearchCompaniesPagedRequest searchReq =
                                                        new Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request.SearchCompaniesPagedRequest()
                                                        {
                                                            SearchRequest = companySearchRequest,
                                                            PageRequest = request
                                                        };

            PagedResponse<List<CompanySearchResponse>> data = null;
            Contracts.Custom.Accounts.AccountingCompanyDetail additionalDetails = null;

            AddIsBusy();
            try
            {
                data = await VMService.DataService.ShipsureMaintainerService.SearchCompaniesPaged(searchReq, token);
            }
            catch (OperationCanceledException)
            {
                // don't do anything because we are closing the screen anyway
            }
            finally
            {
                RemoveIsBusy();
            }

            // Nothing is selected or loaded unless the search returned rows and both the customer
            // lookup and the HOB summary exist.
            if (data != null && data.Result != null && data.Result.Any() && CustomerLookup != null && HOBInvoiceSummary != null)
            {
                if (data.Result.Any(x => x.CompanyId == HOBInvoiceSummary.CustomerCmpId))
                {
                    CustomerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(data.Result.Where(x => x.CompanyId == HOBInvoiceSummary.CustomerCmpId).First());
                }
                // A match on AccountingCompanyId is applied after the CompanyId match, so it
                // overrides it when both exist, even if they are different rows.
                if (data.Result.Any(x => x.AccountingCompanyId == HOBInvoiceSummary.CustomerCoyId))
                {
                    CustomerLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(data.Result.Where(x => x.AccountingCompanyId == HOBInvoiceSummary.CustomerCoyId).First());
                }


                AddIsBusy();
                try
                {
                    // Both lookups read the item selected at this point. If neither id above
                    // matched, that is whatever was selected before this method ran, if anything.
                    if (CustomerLookup.SelectedItem != null)
                    {
                        // Company details load first, then additional info for the same selected
                        // item, one after the other.
                        await GetCustomerCompanyDetails(CustomerLookup.SelectedItem.Entity.CompanyId, token);
                        additionalDetails = await GetCustomerCompanyAdditionalInfo(CustomerLookup.SelectedItem.Entity.AccountingCompanyId, token);
                    }
                }
                catch (OperationCanceledException)
                {
                    // don't do anything because we are closing the screen anyway
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (additionalDetails != null)
                {
                    // Null names become empty strings, so the formatted text is never null.
                    // Example: a 120-character result is cut to its first 96 characters, and a
                    // result of 96 or fewer is kept whole.
                    string addressPreamble = string.Format("The Masters and Owners {0} of {1}.",
                        additionalDetails.AccountingCompanyName ?? "",
                        CustomerLookup.SelectedItem.Entity.VesselName ?? "");
                    InvoiceAddressPreamblePreamble = string.IsNullOrWhiteSpace(addressPreamble) || addressPreamble.Length <= 96 ? addressPreamble : addressPreamble.Substring(0, 96);
                }
            }
        }
        /// <summary>
        /// Builds invoice detail lines from HOB billing input lines, using billing rows fetched for
        /// the current CoyId, then reapplies tax codes to every line in the collection.
        /// </summary>
        private async Task CopyHOBToInvoiceDetailLines(IEnumerable<HOBBillingInputDetailsResponseViewModel> hobLines, System.Threading.CancellationToken token)
        {
            if (hobLines != null && hobLines.Any())
            {
                // Lines with a null HBI_ID are left out of the request. An empty HBI_ID also never
                // matches in the loop below.
                List<string> HBI_IDList = hobLines.Where(x => x.Entity.HBI_ID != null).Select(y => y.Entity.HBI_ID).ToList();
                Common.Model.Finance.HOBBillingLinesByHBIIdReq req = new Common.Model.Finance.HOBBillingLinesByHBIIdReq()
                {
                    CoyId = CoyId,
                    HBI_ID = HBI_IDList
                };
                List<Common.Model.Finance.HOBBillingLinesByHBIIdResponse> auxData = null;
                AddIsBusy();
                try
                {
                    auxData = await VMService.DataService.SSFinanceAPI.GetHOBBillingLinesByHBIId(req, token);
                }
                catch (OperationCanceledException)
                {
                    // don't do anything because we are closing the screen anyway
                }
                finally
                {
                    RemoveIsBusy();
                }
                int maxLineNumber = 0;
                List<InvoiceDetailTemporaryMainWrapperViewModel> newLines = new List<InvoiceDetailTemporaryMainWrapperViewModel>();
                foreach (var headsOnBillingLine in hobLines)
                {
                    Common.Model.Finance.HOBBillingLinesByHBIIdResponse line = auxData.Where(
                        x => (!string.IsNullOrEmpty(headsOnBillingLine.HBI_ID) && x.HBI_Id == headsOnBillingLine.HBI_ID)).FirstOrDefault();

                    // Unlike the recharge path, only a matching billing row is required here; no
                    // auxiliary details are checked.
                    if (line != null && InvoiceLinesCollection != null)
                    {
                        // All three recharge and recovery flags are false for HOB lines, and the
                        // last two constructor arguments are null.
                        InvoiceDetailTemporaryMainWrapperViewModel invoiceLine = new InvoiceDetailTemporaryMainWrapperViewModel(NavigationContext, SetInvoiceDetailsForHOB(headsOnBillingLine, line), ChartHeaderId, SupplierAccountingCompanyId, CurrencyId, BaseCurrency
                            , null, new Action<InvoiceDetailTemporaryMainWrapperViewModel>(InvoiceLinesCollection.CheckForAuxMissing),
                            new Action(UpdateTotalHeaderAmount), false, false, false, IsCreditInvoice || IsPartialCreditInvoice || IsReverse, false, null, null);
                        invoiceLine.AttachOnLineTotalChanged(new Action(UpdateTotalHeaderAmount));
                        invoiceLine.HeaderCurrency = CurrencyId;
                        invoiceLine.BaseCurrency = BaseCurrency;

                        // A currency type that does not convert to an integer becomes 0.
                        invoiceLine.CurrType = line.CHD_CurrType.ToInt().GetValueOrDefault();
                        invoiceLine.ChartCurrrencyId = line.CHD_CurId;

                        invoiceLine.UpdateAccountSelectedItem();

                        invoiceLine.SelectedUnitOfMeasure = invoiceLine.UnitOfMeasure is null ? null : InvoiceLinesCollection.UnitOfMeasureList.Find(x => string.Equals(x.UnitOfMeasureDesciption.Trim(), invoiceLine.UnitOfMeasure.Trim(), StringComparison.InvariantCultureIgnoreCase));
                        this.RaisePropertyChanged(() => invoiceLine.Amount);
                        // Same numbering as the recharge path: continue from the highest existing
                        // LineNumber, or start at 1 on an empty collection.
                        if (maxLineNumber == 0 && InvoiceLinesCollection.Any())
                            maxLineNumber = InvoiceLinesCollection.Max(x => x.LineNumber);
                        maxLineNumber++;
                        invoiceLine.LineNumber = maxLineNumber;
                        newLines.Add(invoiceLine);
                    }
                }
                if (newLines.Any())
                {
                    InvoiceLinesCollection.AddRange(newLines);
                }
                // This pass covers every line in the collection, not only the new ones. Each line
                // whose TaxCode is in TaxCodeList gets that code selected and gains another tax
                // update action; other lines are left as they are.
                if (TaxCodeList != null && TaxCodeList.Any())
                {
                    foreach (var detailLine in InvoiceLinesCollection)
                    {
                        if (TaxCodeList.Any(x => x.TaxCodeId == detailLine.TaxCode))
                        {
                            TaxCodeAndRateViewModel tax = TaxCodeList.Where(x => x.TaxCodeId == detailLine.TaxCode).FirstOrDefault();
                            detailLine.SelectedTaxCode = tax;
                            detailLine.AddTaxAction(new Action(InvoiceLinesCollection.UpdateTaxLine));
                        }
                    }
                }
                // Raised even when no line was added.
                this.RaisePropertyChanged(() => InvoiceLinesCollection);
            }
        }
        #endregion
    }
}
